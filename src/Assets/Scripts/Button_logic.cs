/*
 * Keeps one pressed flag per button in a list that runs parallel to the button list. Each physics
 * step, the door is deactivated (opened) while any flag is true and activated otherwise. Triggers
 * report presses through button_press. Reward code reads the flags through is_button_pressed.
 * reset clears all flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class Button_logic : MonoBehaviour
{

    [SerializeField] GameObject door;
    [SerializeField] List<GameObject> button = new List<GameObject>();
    [SerializeField] List<bool> pressed_state = new List<bool>();

    private void Start()
    {
        door.SetActive(true);

    }


    void FixedUpdate()
    {
        // When the two list sizes differ, the state list is rebuilt with every flag false, so any
        // earlier presses are lost.
        if (button.Count != pressed_state.Count)
        {
            pressed_state = Enumerable.Repeat(false, button.Count).ToList();
        }
        if (pressed_state.Contains(true))
        {
            door.SetActive(false);

        }
        else
        {
            door.SetActive(true);
        }

    }


    public void button_press(bool pressed, GameObject pressed_button)
    {
        // Find the index of the button in the "button" List
        int index = button.IndexOf(pressed_button);

        // pressed_state is a parallel list tracking the state of each button
        if (index >= 0)
        {
            // The index matches the button list, so the flag lines up with the reporting button.
            pressed_state[index] = pressed;
        }
        else
        {
            Debug.LogWarning("Button not found in list: " + pressed_button.name);
        }
    }

    public bool is_button_pressed(GameObject pressed_button)
    {
        // The flags are rebuilt here as well, so the index read below stays within the state list.
        if (button.Count != pressed_state.Count)
        {
            pressed_state = Enumerable.Repeat(false, button.Count).ToList();
        }

        int index = button.IndexOf(pressed_button);
        if (index >= 0)
        {
            return pressed_state[index];
        }
        else
        {
            Debug.LogWarning("Button not found in list: " + pressed_button.name);
            // An unknown button counts as not pressed.
            return false;
        }
    }

    public void reset()
    {
        // One false flag is set per button, so the sizes match again.
        pressed_state = Enumerable.Repeat(false, button.Count).ToList();
    }
}
