/*
 * Counts the agents inside the exit trigger. On any physics step where that count equals the
 * number of known agents, every agent is rewarded and its episode is ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class Exit : MonoBehaviour
{
    [SerializeField] private List<GameObject> Players = new List<GameObject>();
    private int PlayerCounter;

    public void Start()
    {
        foreach (MyAgent agent in FindObjectsByType<MyAgent>(FindObjectsSortMode.None))
        {
            Players.Add(agent.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (Players.Contains(other.gameObject))
        {
            PlayerCounter++;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // The guard keeps the counter from going below zero.
        if (Players.Contains(other.gameObject) && PlayerCounter > 0)
        {
            PlayerCounter--;
        }
    }

    public void FixedUpdate()
    {

        if (PlayerCounter == Players.Count)
        {
            // Iterating a copy keeps the loop valid if the list changes while episodes end,
            // because each episode start calls ResetEnvironment, which rebuilds this list.
            foreach (GameObject agentObject in Players.ToArray())
            {
                MyAgent agent = agentObject.GetComponent<MyAgent>();
                // SetReward replaces the reward already added this step rather than adding to it.
                agent.SetReward(1000f);
                agent.EndEpisode();
            }
        }


    }

    public void reset()
    {
        PlayerCounter = 0;
        // The list is cleared before agents are found again, so no agent is listed twice.
        Players.Clear();
        foreach (MyAgent agent in FindObjectsByType<MyAgent>(FindObjectsSortMode.None))
        {
            Players.Add(agent.gameObject);
        }
    }
}
