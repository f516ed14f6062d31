/*
 * Drives an ML-Agents agent by setting its Rigidbody velocity from two continuous actions. Each
 * new episode puts the agent back at a serialized start position and facing, stops it, and asks
 * the scene's Enviroment_reset to reset buttons, doors and the exit. Keyboard keys can stand in
 * for the policy through the heuristic.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using UnityEngine.InputSystem;

public class MyAgent : Agent
{

    private Rigidbody rb;
    [SerializeField] private float moveSpeed;
    [SerializeField] private float turnSpeed;
    [SerializeField] private Vector3 Start_position;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        
        
    }

    public override void OnEpisodeBegin()
    {
        transform.localPosition = Start_position;
        // The agent faces -90 degrees about Y at every episode start.
        transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));

        Rigidbody rb = GetComponent<Rigidbody>();
        rb.linearVelocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;


        // Only the first Enviroment_reset found in the scene is reset.
        FindFirstObjectByType<Enviroment_reset>().ResetEnvironment();
    }

    public override void OnActionReceived(ActionBuffers actions)
    {
        // Both actions are clamped to the range -1 to 1 before use.
        float forward = Mathf.Clamp(actions.ContinuousActions[0], -1f, 1f);
        float right = Mathf.Clamp(actions.ContinuousActions[1], -1f, 1f);

        Vector3 moveDirection = transform.forward * forward + transform.right * right;
        // Normalizing keeps speed equal to moveSpeed in every direction. For example, forward=1
        // and right=1 gives a length of about 1.41, which is scaled to 1. Zero input gives a zero
        // vector, so the agent stops.
        rb.linearVelocity = moveDirection.normalized * moveSpeed;
    }

    public override void Heuristic(in ActionBuffers actionsOut)
    {
        ActionSegment<float> continuousActions = actionsOut.ContinuousActions;

        Vector2 input = Vector2.zero;

        // Later checks overwrite earlier ones, so holding A and D together gives 1, and holding W
        // and S together gives -1.
        if (Keyboard.current.aKey.isPressed) input.x = -1f;
        if (Keyboard.current.dKey.isPressed) input.x = 1f;
        if (Keyboard.current.wKey.isPressed) input.y = 1f;
        if (Keyboard.current.sKey.isPressed) input.y = -1f;

        continuousActions[0] = input.y; // forward/backward
        continuousActions[1] = input.x; // left/right
    }

}
