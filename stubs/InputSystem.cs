// Stand-in for the Unity Input System keyboard: the host sets which keys are down.
namespace UnityEngine.InputSystem;

public class KeyControl
{
    /// <summary>
    /// This is writable here; in Unity isPressed is read-only and follows the device.
    /// </summary>
    public bool isPressed;
}

public class Keyboard
{
    public static readonly Keyboard current = new Keyboard();
    public readonly KeyControl aKey = new KeyControl(), dKey = new KeyControl(), wKey = new KeyControl(), sKey = new KeyControl();
}
