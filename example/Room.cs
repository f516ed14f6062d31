// The start: lays out the room, as Unity's scene loader would, and plays it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Room
{
    /// <summary>
    /// Slot i holds the agent and button of lane i: both sit at z = 2i, the agent at x = 0 and its
    /// button at x = -3.
    /// </summary>
    public static MyAgent[] Agents = new MyAgent[2];
    public static GameObject Door;
    public static GameObject[] Buttons = new GameObject[2];
    public static Button_logic Logic;

    public static void Main(string[] args)
    {
        Build();
        foreach (string arg in args) Play(arg);
    }

    /// <summary>
    /// Writes a non-public instance field by reflection; a public or misspelled name makes GetField
    /// return null, and the call then throws a NullReferenceException.
    /// </summary>
    static void Set(Component target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Box(string name, float x, float z, Vector3 size, bool isTrigger)
    {
        BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = new Vector3(x, 0, z);
        box.size = size;
        box.isTrigger = isTrigger;
        return box.gameObject;
    }

    public static void Build()
    {
        // The GameObject constructor registers each new object in Engine.Objects, so clearing
        // first keeps a rebuilt scene from being stepped beside the old one.
        Engine.Objects.Clear();
        Door = new GameObject("Door");
        Logic = new GameObject("Logic").AddComponent<Button_logic>();
        for (int i = 0; i < 2; i++)
        {
            Buttons[i] = Box("Button" + (i + 1), -3, 2 * i, new Vector3(1, 2, 1), true);
            Set(Buttons[i].AddComponent<button_trigger>(), "logic", Logic);
            GameObject body = Box("Agent" + (i + 1), 0, 2 * i, new Vector3(1, 1, 1), false);
            body.tag = "Player";
            // Engine.Step moves each Rigidbody using a BoxCollider on the same object, so a body
            // without one would throw there.
            body.AddComponent<Rigidbody>();
            Agents[i] = body.AddComponent<MyAgent>();
            Set(Agents[i], "moveSpeed", 5f);
            Set(Agents[i], "Start_position", body.transform.position);
        }
        Set(Logic, "door", Door);
        Set(Logic, "button", Buttons.ToList());
        Enviroment_reset reset = new GameObject("Reset").AddComponent<Enviroment_reset>();
        Set(reset, "logic", new List<Button_logic> { Logic });
        Set(reset, "buttons", Buttons.Select(b => b.GetComponent<button_trigger>()).ToList());
        // The exit trigger spans x -12 to -10 and z -1 to 3, covering both lanes.
        Set(reset, "exit", Box("Exit", -11, 1, new Vector3(2, 2, 4), true).AddComponent<Exit>());
        RewardManager rewards = reset.gameObject.AddComponent<RewardManager>();
        // Not a trigger, so Engine never sends it messages; it spans x -10 to -6 and z -1 to 3.
        Set(rewards, "room2Zone", Box("Room2", -8, 1, new Vector3(4, 2, 4), false).GetComponent<BoxCollider>());
        Set(rewards, "logic", Logic);
        Set(rewards, "button1", Buttons[0]);
        Set(rewards, "button2", Buttons[1]);
    }

    public static void Play(string arg)
    {
        // Takes keys:steps, for example "wd:10" holds W and D for ten 0.02 s steps. Each call sets
        // all four keys, so ":1" releases them, and text without a colon throws at parts[1].
        string[] parts = arg.Split(':');
        Keyboard keyboard = Keyboard.current;
        keyboard.aKey.isPressed = parts[0].Contains('a');
        keyboard.dKey.isPressed = parts[0].Contains('d');
        keyboard.wKey.isPressed = parts[0].Contains('w');
        keyboard.sKey.isPressed = parts[0].Contains('s');
        for (int step = int.Parse(parts[1]); step > 0; step--) Engine.Step();
        foreach (MyAgent agent in Agents)
            Console.WriteLine($"{agent.gameObject.name}: position {agent.transform.position}, episode reward {agent.GetCumulativeReward()}");
        Console.WriteLine("door open: " + !Door.activeSelf);
    }
}
