// The start: plays the engine's part.
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

static class Program
{
    // Fills a private serialized field, as the editor does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Main()
    {
        new GameObject().AddComponent<Camera>().transform.rotation = Quaternion.Euler(new Vector3(30, 0, 0));
        var player = new GameObject();
        var input = player.AddComponent<PlayerInput>();
        // The path is relative to the working directory. The asset's actions start disabled, so no
        // command has any effect until something calls Enable on the asset.
        input.actions = InputActionAsset.FromJson(File.ReadAllText("src/Controls.inputactions"));
        var animator = player.AddComponent<Animator>();
        var rb = player.AddComponent<Rigidbody>();
        var controller = player.AddComponent<Controller>();
        controller._rb = rb;
        Set(controller, "_moveSpeed", 5f);
        Set(controller, "_rotationSpeed", 360f);
        var map = new GameObject().transform;
        Set(player.AddComponent<Gravity>(), "_map", map);
        var clock = new GameObject();
        var text = clock.AddComponent<TextMeshProUGUI>();
        clock.AddComponent<GameManager>()._timeText = text;
        // One frame runs before any command, so every behaviour's Start has run before the first
        // input arrives.
        MonoBehaviour.RunFrame();

        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ');
            // A number is a span of seconds, run as a rounded count of 0.02 s frames, so 1 gives
            // 50 frames and 0.5 gives 25. Three words such as "name 1 0" actuate that action with
            // a 2D value. Any other line actuates the action named by the whole line with 1.
            if (float.TryParse(line, out var seconds))
                for (int i = 0; i < MathF.Round(seconds / Time.fixedDeltaTime); i++) MonoBehaviour.RunFrame();
            else if (words.Length == 3)
                input.actions[words[0]].Actuate(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
            else input.actions[line].Actuate(1f);
            Console.WriteLine($"player {player.transform.position} facing {player.transform.forward} _move {animator.GetFloat("_move"):F2}" +
                $" speed {animator.speed:F2} map up {map.rotation * new Vector3(0, 1, 0)} right {map.right}" +
                $" gravity {(rb.useGravity ? "on" : "off")} clock {text.text}");
        }
    }
}
