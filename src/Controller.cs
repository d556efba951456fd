/*
 * Moves a rigidbody character relative to the main camera and turns it toward its travel
 * direction. One handler on the Move action's started, performed and canceled events stores the
 * normalized input. FixedUpdate turns that input into a flattened camera-relative direction and
 * moves the body, LateUpdate rotates toward that direction, and Update drives the animator.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controller : MonoBehaviour
{
    internal PlayerInput _playerInput;
    Vector3 moveDirection = Vector3.zero;
    [SerializeField] internal Rigidbody _rb;
    Animator _animator;
    internal Transform _cameraTransform;

    Vector2 _currentMovementInput;
    Vector3 _currentMovement;
    bool _movementPressed;

    [SerializeField] float _moveSpeed;
    [SerializeField] float _rotationSpeed;

    void Awake()
    {
        _playerInput = GetComponent<PlayerInput>();
        _cameraTransform = Camera.main.transform;
        _animator = GetComponentInChildren<Animator>();

        var move = _playerInput.actions["Move"];

        move.started += OnMovementInput;
        move.performed += OnMovementInput;
        move.canceled += OnMovementInput;
    }
    void OnDestroy()
    {
        var move = _playerInput.actions["Move"];
        move.started -= OnMovementInput;
        move.performed -= OnMovementInput;
        move.canceled -= OnMovementInput;
    }
    private void Update()
    {
        HandleAnimations();
    }
    private void FixedUpdate()
    {
        // Zeroing y keeps the motion level, but the length is not restored: with the camera
        // pitched 30 degrees down, full forward input gives a length of about 0.87.
        moveDirection = _cameraTransform.right * _currentMovement.x + _cameraTransform.forward * _currentMovement.z;
        moveDirection.y = 0;
        // At a _moveSpeed of 5 and a 0.02 s step, full input moves the body 0.1 units per step.
        _rb.MovePosition(transform.position + _moveSpeed * Time.fixedDeltaTime * moveDirection);
    }
    void OnEnable()
    {
        _playerInput.actions.Enable();
    }
    void OnDisable()
    {
        _playerInput.actions.Disable();
    }

    private void LateUpdate()
    {
        HandleRotation();
    }

    void OnMovementInput(InputAction.CallbackContext context)
    {
        // Normalizing gives even a slight stick tilt full length, and a released stick reads zero,
        // which stops movement.
        _currentMovementInput = context.ReadValue<Vector2>().normalized;
        _currentMovement.x = _currentMovementInput.x;
        _currentMovement.y = 0;
        _currentMovement.z = _currentMovementInput.y;
        // Rotation runs only while input is held.
        _movementPressed = _currentMovementInput != Vector2.zero;
    }

    void HandleRotation()
    {
        if (_movementPressed && moveDirection != Vector3.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(moveDirection);

            // _rotationSpeed is in degrees a second; this runs once a frame.
            _rb.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, _rotationSpeed * Time.deltaTime));
        }
    }
    void HandleAnimations()
    {
        var velocity = _currentMovementInput.magnitude * _moveSpeed;
        _animator.SetFloat("_move", velocity);
        // Input length is 0 or 1 after normalizing, so the animator plays at 0.9 speed when idle
        // and 1 when moving.
        _animator.speed = Mathf.Lerp(1, velocity / _moveSpeed, 0.1f);
    }
}
