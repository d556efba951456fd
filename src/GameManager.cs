/*
 * Counts down from _countdownTime seconds once Start runs and writes the remaining time to a text
 * field as MM:SS each frame. Once the time drops below zero it is clamped to zero and the
 * countdown stops.
 */
using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI _timeText;
    public float _countdownTime = 120f;
    private bool _isTimerRunning;

    private void Start()
    {
        _isTimerRunning = true;
    }
    private void Update()
    {
        if (_isTimerRunning)
        {
            if (_countdownTime >= 0f)
            {
                _countdownTime -= Time.deltaTime;
                DisplayTimer(_countdownTime);
            }
            else
            {
                _countdownTime = 0f;
                _isTimerRunning = false;
            }
        }
    }

    private void DisplayTimer(float timeToDisplay)
    {
        // Adding one second shows the time rounded up: 59.5 s left becomes 60.5, shown as 01:00.
        timeToDisplay += 1;
        int minutes = Mathf.FloorToInt(timeToDisplay / 60f);
        int seconds = Mathf.FloorToInt(timeToDisplay % 60f);
        _timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
