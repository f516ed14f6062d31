// The start: lays out the room as Unity's scene loader would, then plays it with keys held down.
// Each argument is KEYS:STEPS, e.g. `w:30` holds W for 30 fixed steps, `:5` holds no key for 5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Room
{
    public static MyAgent[] Agents;
    public static GameObject Door;
    public static GameObject[] Buttons;
    public static Button_logic Logic;

    public static void Main(string[] args)
    {
        Build();
        foreach (string arg in args)
        {
            Play(arg);
        }
    }

    // sets a [SerializeField] by its name, as the scene loader does
    static void Set(Component target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static BoxCollider Box(string name, float x, float z, Vector3 size, bool isTrigger)
    {
        BoxCollider box = new GameObject(name).AddComponent<BoxCollider>();
        box.transform.position = new Vector3(x, 0, z);
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    public static void Build()
    {
        Engine.Objects.Clear();
        Door = new GameObject("Door");
        Logic = new GameObject("Logic").AddComponent<Button_logic>();
        List<button_trigger> triggers = new List<button_trigger>();
        for (int i = 0; i < 2; i++)
        {
            triggers.Add(Box("Button" + (i + 1), -3, 2 * i, new Vector3(1, 2, 1), true).gameObject.AddComponent<button_trigger>());
            Set(triggers[i], "logic", Logic);
        }
        Buttons = triggers.Select(t => t.gameObject).ToArray();
        Set(Logic, "door", Door);
        Set(Logic, "button", Buttons.ToList());
        Agents = new MyAgent[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject body = Box("Agent" + (i + 1), 0, 2 * i, new Vector3(1, 1, 1), false).gameObject;
            body.tag = "Player";
            body.AddComponent<Rigidbody>();
            Agents[i] = body.AddComponent<MyAgent>();
            Set(Agents[i], "moveSpeed", 5f);
            Set(Agents[i], "Start_position", new Vector3(0, 0, 2 * i));
        }
        BoxCollider room2 = Box("Room2", -8, 1, new Vector3(4, 2, 4), false);
        Exit exit = Box("Exit", -11, 1, new Vector3(2, 2, 4), true).gameObject.AddComponent<Exit>();
        Enviroment_reset reset = new GameObject("Reset").AddComponent<Enviroment_reset>();
        Set(reset, "logic", new List<Button_logic> { Logic });
        Set(reset, "buttons", triggers);
        Set(reset, "exit", exit);
        RewardManager rewards = new GameObject("Rewards").AddComponent<RewardManager>();
        Set(rewards, "room2Zone", room2);
        Set(rewards, "logic", Logic);
        Set(rewards, "button1", Buttons[0]);
        Set(rewards, "button2", Buttons[1]);
    }

    public static void Play(string arg)
    {
        string keys = arg.Split(':')[0];
        Keyboard keyboard = Keyboard.current;
        keyboard.aKey.isPressed = keys.Contains('a');
        keyboard.dKey.isPressed = keys.Contains('d');
        keyboard.wKey.isPressed = keys.Contains('w');
        keyboard.sKey.isPressed = keys.Contains('s');
        for (int step = int.Parse(arg.Split(':')[1]); step > 0; step--)
        {
            Engine.Step();
        }
        foreach (MyAgent agent in Agents)
        {
            Console.WriteLine($"{agent.gameObject.name}: position {agent.transform.position}, episode reward {agent.GetCumulativeReward()}");
        }
        Console.WriteLine("door open: " + !Door.activeSelf);
    }
}
