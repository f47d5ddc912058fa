using UnityEngine;
using Xunit;

// The engine stand-in's loop is one for the process, so tests take it in turn.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds a small scene from the room's parts on a cleared loop, and drives it with the
/// example's typed commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Loop.Reset();
    }

    protected static void Do(string command)
    {
        Assert.True(Program.Run(command.Split(' ')));
    }

    protected static void Near(float expected, float actual)
    {
        Assert.Equal(expected, actual, 3);
    }

    // q and -q are the same turn.
    protected static void Same(Quaternion expected, Quaternion actual)
    {
        Near(1, Mathf.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w));
    }
}
