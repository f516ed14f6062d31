/*
 * Drives the scene Room builds, mostly through Room.Play strings of keys and step counts at 0.02 s
 * per step. Each test calls Build first, since Build clears Engine.Objects and replaces every
 * static reference. Results are read back from Room's static fields: positions, episode rewards
 * and the door's active flag. Some tests skip ahead by calling scene methods directly or by moving
 * a transform.
 */
using Unity.MLAgents.Actuators;
using UnityEngine;
using Xunit;

// The scene is static: its tests stay in one class, which xunit runs one at a time.
public class RoomTests
{
    [Theory]
    [InlineData("w", -1, 0)]
    [InlineData("wd", -0.71, 0.71)]
    [InlineData("sa", 0.71, -0.71)]
    public void KeysMoveAnAgentAlongItsOwnFacing(string keys, double x, double z)
    {
        Room.Build();
        // Ten steps of 0.02 s at moveSpeed 5 cover 1 unit; the test expects W alone to give x -1,
        // and two keys to split that as 0.71 on each axis.
        Room.Play(keys + ":10");
        Assert.Equal(x, Room.Agents[0].transform.position.x, 2);
        Assert.Equal(z, Room.Agents[0].transform.position.z, 2);
    }

    [Fact]
    public void TrainerActionsAreClampedToOne()
    {
        Room.Build();
        // One step runs Start first. At speed 5, a clamped (1, 1) gives 5/√2 ≈ 3.54 on both axes,
        // while (2, 1) would not give equal sizes.
        Room.Play(":1");
        Room.Agents[0].OnActionReceived(new ActionBuffers(new[] { 2f, 1f }));
        Vector3 velocity = Room.Agents[0].GetComponent<Rigidbody>().linearVelocity;
        Assert.Equal(-3.54, velocity.x, 2);
        Assert.Equal(3.54, velocity.z, 2);
    }

    [Fact]
    public void AButtonHoldsTheDoorOpenOnlyWhileAPlayerStandsOnIt()
    {
        Room.Build();
        // Agents move 0.1 per step and touch a button once x ≤ -2 (half-widths 0.5 + 0.5 around x
        // -3): x -1 is short, x -3 is on it, x -6 is past.
        Room.Play("w:10");
        Assert.True(Room.Door.activeSelf);
        Room.Play("w:20");
        Assert.False(Room.Door.activeSelf);
        Room.Play("w:30");
        Assert.True(Room.Door.activeSelf);

        System.IO.StringWriter log = new System.IO.StringWriter();
        // The stub Debug.LogWarning writes to Console, so this redirect captures the warning.
        System.Console.SetOut(log);
        GameObject stray = new GameObject("Stray");
        Room.Logic.button_press(true, stray);
        Assert.False(Room.Logic.is_button_pressed(stray));
        Assert.Contains("Button not found in list: Stray", log.ToString());
    }

    [Fact]
    public void TheTeamRewardTiersAsTheAgentsGoFurther()
    {
        Room.Build();
        Room.Play(":1");
        // Each call runs one step with no keys held, so nothing moves and the difference is that
        // step's reward alone.
        float Gain()
        {
            float before = Room.Agents[1].GetCumulativeReward();
            Room.Play(":1");
            return Room.Agents[1].GetCumulativeReward() - before;
        }
        Assert.Equal(0f, Gain());
        Room.Logic.button_press(true, Room.Buttons[0]);
        Assert.Equal(0.5f, Gain());
        Room.Agents[0].transform.position = new Vector3(-8, 0, 0);
        Assert.Equal(1f, Gain());
        Room.Logic.button_press(true, Room.Buttons[1]);
        Assert.Equal(1.5f, Gain());
        Room.Agents[1].transform.position = new Vector3(-8, 0, 2);
        Assert.Equal(1.75f, Gain());
    }

    [Fact]
    public void ReachingTheExitTogetherPaysEachAgentAndEndsTheEpisodeOnce()
    {
        Room.Build();
        Room.Play("w:95");
        Object.FindFirstObjectByType<Exit>().reset();
        Room.Play("s:1");
        Room.Play("w:2");
        for (int round = 0; round < 2; round++)
        {
            Room.Play("w:96");
            Assert.All(Room.Agents, agent => Assert.InRange(agent.GetCumulativeReward(), 1000, 1100));
            Room.Logic.button_press(true, Room.Buttons[0]);
            // The stub clears an ended episode's reward at the next Decide, so this idle step
            // shows 0, and the test expects the door shut despite the press just before.
            Room.Play(":1");
            Assert.True(Room.Door.activeSelf);
            Assert.All(Room.Agents, agent => Assert.Equal(0, agent.GetCumulativeReward()));
            Assert.Equal(new Vector3(0, 0, 2), Room.Agents[1].transform.position);
        }
    }
}
