/*
 * Turns trigger contacts from objects tagged Player into press reports on its Button_logic and
 * mirrors them in the public State flag.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class button_trigger : MonoBehaviour
{
    [SerializeField] private Button_logic logic;
    public bool State;

    void Start()
    {

    }


    private void OnTriggerEnter(Collider collision )
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            logic.button_press(true, gameObject);
            State = true;
        }
    }

    private void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Reporting on every stay step re-marks the button as pressed after a reset while a
            // Player is still standing on it.
            logic.button_press(true, gameObject);
            State = true;
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Leaving releases the button, but another Player still inside presses it again on its
            // next stay callback.
            logic.button_press(false, gameObject);
            State = false;
        }
    }

    public void reset()
    {
        State = false;
    }

}
