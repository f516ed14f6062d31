/*
 * Resets the level in one call: each Button_logic's pressed flags, each button_trigger's State,
 * and the Exit's counter and player list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enviroment_reset : MonoBehaviour
{
    [SerializeField] private List<Button_logic> logic = new List<Button_logic>();
    [SerializeField] private List<button_trigger> buttons = new List<button_trigger>();
    [SerializeField] private Exit exit;

    public void ResetEnvironment()
    {
        logic.ForEach(item => item.reset());
        buttons.ForEach(button => button.reset());
        exit.reset();
    }
}
