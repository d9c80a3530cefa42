/*
 * Checks that two tweening components move scene cubes as expected. Basics swings two cubes out
 * and back. Sequences moves, turns and squashes one cube, then returns it to where it started.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class TweenTests
{
    [Fact]
    public void BasicsCubesYoyoAndTheSequenceMovesTurnsScalesAndEndsAtTheStart()
    {
        New("tweens");
        Basics basics = Add<Basics>("Basics");
        basics.cubeA = Go("CubeA", new Vector3(1, 0, 0)).transform;
        basics.cubeB = Go("CubeB", new Vector3(0, 0, 5)).transform;
        Frames(50);
        Near(new Vector3(-1, 2, 0), basics.cubeA.position);
        Near(new Vector3(-2, 2, 5), basics.cubeB.position);
        Frames(25);
        Near(new Vector3(0, 1, 0), basics.cubeA.position);
        // Seventy-five more frames bring cubeA back to the point it reached at frame 50, so the
        // motion repeats rather than stopping.
        Frames(75);
        Near(new Vector3(-1, 2, 0), basics.cubeA.position);

        New("tweens");
        Sequences sequences = Add<Sequences>("Sequences");
        Transform target = sequences.target = Go("Cube", new Vector3(1, 0, 0)).transform;
        Frames(50);
        Near(new Vector3(3, 2, 0), target.position);
        Assert.Equal(135f, target.eulerAngles.y, 2);
        Assert.Equal(1f, target.localScale.y, 3);
        Frames(50);
        Near(new Vector3(5, 2, 0), target.position);
        Assert.Equal(0.2f, target.localScale.y, 3);
        Frames(150);
        Near(new Vector3(3, 2, 0), target.position);
        Assert.Equal(1f, target.localScale.y, 3);
        // After the final 150 frames the cube is back at its starting position and yaw.
        Frames(150);
        Near(new Vector3(1, 0, 0), target.position);
        Assert.Equal(0f, target.eulerAngles.y, 2);
        // Fifty further frames leave the cube unmoved, so the sequence stops at its start instead
        // of looping.
        Frames(50);
        Near(new Vector3(1, 0, 0), target.position);
    }
}
