// Stand-in for Unity's Input System; Actuate plays the device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem;

public class PlayerInput : MonoBehaviour
{
    /// <summary>
    /// This PlayerInput never enables its actions. Unity's PlayerInput enables them when the
    /// component is enabled.
    /// </summary>
    public InputActionAsset actions;
}

public class InputActionAsset
{
    Dictionary<string, InputAction> _actions;
    internal bool _enabled;

    public static InputActionAsset FromJson(string json)
    {
        var asset = new InputActionAsset();
        asset._actions = JsonDocument.Parse(json).RootElement.GetProperty("maps").EnumerateArray()
            .SelectMany(map => map.GetProperty("actions").EnumerateArray())
            .ToDictionary(action => action.GetProperty("name").GetString(), _ => new InputAction { _asset = asset });
        return asset;
    }
    public InputAction this[string actionName] => _actions[actionName];
    public void Enable() => _enabled = true;
    public void Disable() => _enabled = false;
}

public class InputAction
{
    internal InputActionAsset _asset;
    public event Action<CallbackContext> started, performed, canceled;

    // A non-zero value starts and performs the action, a zero value cancels it.
    public void Actuate<T>(T value)
    {
        if (!_asset._enabled) return;
        var context = new CallbackContext { _value = value };
        if (Equals(value, default(T))) canceled?.Invoke(context);
        else { started?.Invoke(context); performed?.Invoke(context); }
    }

    public struct CallbackContext
    {
        internal object _value;
        public T ReadValue<T>() => (T)_value;
    }
}
