/*
 * Gives every agent the same shaped reward each physics step, picked by the furthest stage
 * reached. The stages, from furthest, are: all agents in the second-room zone, button2 held, some
 * agent in the zone, button1 held.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    [SerializeField] private List<MyAgent> agents;
    [SerializeField] private BoxCollider room2Zone;
    [SerializeField] private Button_logic logic;
    [SerializeField] private GameObject button1;
    [SerializeField] private GameObject button2;

    void Start()
    {
        agents = new List<MyAgent>(FindObjectsByType<MyAgent>(FindObjectsSortMode.None));
    }

    void FixedUpdate()
    {
        float timepenalty = -0.0f;
        foreach (MyAgent agent in agents)
        {
            agent.AddReward(timepenalty);
        }
        int count = 0;
        foreach (MyAgent agent in agents)
        {
            // bounds is a world-space axis-aligned box, so rotation of the collider is not
            // followed exactly.
            if (room2Zone.bounds.Contains(agent.transform.position))
                count++;
        }
        float reward = 0f;
        // The first true case wins. With two agents, one of them in the zone and button2 not
        // pressed, count is 1, so each agent gets 1.
        if (count == agents.Count)
        {
            reward = 1.75f;
        }
        else if (logic.is_button_pressed(button2) == true)
            reward = 1.5f;
        else if (count > 0)
            reward = 1f;
        else if (logic.is_button_pressed(button1) == true)
            reward = 0.5f;

        foreach (MyAgent agent in agents)
        {
            agent.AddReward(reward);
        }
    }
}
