// Stand-in for the ML-Agents package: an Agent that the Engine stand-in steps as the academy does
// under "Heuristic Only", and the action buffers it fills.
using UnityEngine;
using Unity.MLAgents.Actuators;

namespace Unity.MLAgents.Actuators
{
    public struct ActionSegment<T>
    {
        readonly T[] array;
        public ActionSegment(T[] array) { this.array = array; }
        public T this[int index] { get => array[index]; set => array[index] = value; }
    }

    public struct ActionBuffers
    {
        public ActionSegment<float> ContinuousActions { get; }
        public ActionBuffers(float[] continuousActions) { ContinuousActions = new ActionSegment<float>(continuousActions); }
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

        public void EndEpisode()
        {
            Debug.Log($"{gameObject.name}: episode ended with reward {episodeReward}");
            running = false;
        }

        internal void Decide()
        {
            stepReward = 0;
            if (!running)
            {
                running = true;
                episodeReward = 0;
                OnEpisodeBegin();
            }
            ActionBuffers actions = new ActionBuffers(new float[2]);
            Heuristic(actions);
            OnActionReceived(actions);
        }
    }
}
