/*
 * Base class for the tests. Each test gets a fresh house with its first frame already run and
 * standard error captured, and Dispose fails the test if any script exception was logged. Tests
 * run one at a time because House and Host keep static state. The helpers find rooms and children
 * by name and compare positions to three decimal places.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's house afresh for each test; a script's exception, which the engine only
/// logs, fails the test.
/// </summary>
public abstract class HouseTest : IDisposable
{
    readonly StringWriter errors = new StringWriter();

    protected HouseTest()
    {
        Console.SetError(errors);
        // Clears whatever the previous test left in Host's static lists, input and time before
        // building again.
        Host.Unload();
        House.Build();
        Host.Step();
    }

    public void Dispose()
    {
        Assert.Equal("", errors.ToString());
    }

    protected static GameObject Hall => House.rooms[0];

    protected static GameObject Attic => House.rooms[1];

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands) Assert.True(House.Play(command));
    }

    protected static GameObject Child(GameObject room, string name)
    {
        foreach (Transform child in room.transform)
        {
            if (child.name == name) return child.gameObject;
        }
        return null;
    }

    protected static float Alpha(GameObject thing) => thing.GetComponent<SpriteRenderer>().color.a;

    protected static void AssertAt(GameObject thing, float x, float y)
    {
        Assert.Equal(x, thing.transform.position.x, 3);
        Assert.Equal(y, thing.transform.position.y, 3);
    }
}
