// Stand-in for the ML-Agents package: an Agent that Engine steps as under "Heuristic Only".
using System;
using UnityEngine;
using Unity.MLAgents.Actuators;

namespace Unity.MLAgents.Actuators
{
    public struct ActionSegment<T>
    {
        internal T[] Array;
        public T this[int index] { get => Array[index]; set => Array[index] = value; }
    }

    public struct ActionBuffers
    {
        public ActionSegment<float> ContinuousActions;
        public ActionBuffers(float[] continuousActions) => ContinuousActions.Array = continuousActions;
    }
}

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        float stepReward, episodeReward;
        bool running;
        public virtual void OnEpisodeBegin() { }
        public virtual void OnActionReceived(ActionBuffers actions) { }
        public virtual void Heuristic(in ActionBuffers actionsOut) { }
        public float GetCumulativeReward() => episodeReward;
        public void AddReward(float increment) { stepReward += increment; episodeReward += increment; }
        public void SetReward(float reward) { episodeReward += reward - stepReward; stepReward = reward; }
        /// <summary>
        /// Unlike ML-Agents, which resets the episode at once, this prints and clears running; the
        /// reward stays readable until the next Decide zeroes it and calls OnEpisodeBegin.
        /// </summary>
        public void EndEpisode() { Console.WriteLine($"{gameObject.name}: episode ended with reward {episodeReward}"); running = false; }

        internal void Decide()
        {
            stepReward = 0;
            if (!running) { running = true; episodeReward = 0; OnEpisodeBegin(); }
            ActionBuffers actions = new ActionBuffers(new float[2]);
            Heuristic(actions);
            OnActionReceived(actions);
        }
    }
}
