// Stand-in for TextMesh Pro: a UI text.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.MonoBehaviour
{
    public string text;
}
