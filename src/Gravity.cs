using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;

public class Gravity : MonoBehaviour
{
    Controller _controller;
    InputAction _forwardAction;
    InputAction _backwardAction;
    InputAction _leftAction;
    InputAction _rightAction;
    InputAction _enter;
    [SerializeField] private Transform _map;
    void Awake()
    {
        _controller = GetComponent<Controller>();
    }
    void Start()
    {
        // This runs in Start, not Awake, because Controller sets _playerInput in its own Awake.
        _forwardAction = _controller._playerInput.actions["Forward"];
        _forwardAction.performed += Forward;

        _backwardAction = _controller._playerInput.actions["Backward"];
        _backwardAction.performed += Backward;

        _leftAction = _controller._playerInput.actions["Left"];
        _leftAction.performed += Left;

        _rightAction = _controller._playerInput.actions["Right"];
        _rightAction.performed += Right;

        _enter = _controller._playerInput.actions["Enter"];
    }
    void OnDestroy()
    {
        _forwardAction.performed -= Forward;
        _backwardAction.performed -= Backward;
        _leftAction.performed -= Left;
        _rightAction.performed -= Right;
    }

    /// <summary>
    /// Gravity stays off for the 0.75 s tween so the body does not fall while the level turns. It
    /// is restored only on completion; a turn asked meanwhile is dropped.
    /// </summary>
    void RotateMap(Vector3 rotationEuler, Action onComplete = null)
    {
        if (!_controller._rb.useGravity) return;
        _controller._rb.useGravity = false;
        // Multiplying on the left turns the map about the world's axes, so each turn brings another
        // face down.
        Quaternion targetRotation = Quaternion.Euler(rotationEuler) * _map.localRotation;
        _map.DOLocalRotateQuaternion(targetRotation, 0.75f).OnComplete(() =>
        {
            _controller._rb.useGravity = true;
            onComplete?.Invoke();
        });
    }

    void Forward(InputAction.CallbackContext context)
    {
        RotateMap(new Vector3(90f, 0f, 0f));
    }

    void Backward(InputAction.CallbackContext context)
    {
        RotateMap(new Vector3(-90f, 0f, 0f));
    }

    void Left(InputAction.CallbackContext context)
    {
        RotateMap(new Vector3(0f, 0f, 90f));
    }

    void Right(InputAction.CallbackContext context)
    {
        RotateMap(new Vector3(0f, 0f, -90f));
    }
}
