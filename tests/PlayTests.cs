/*
 * Plays the house as a user would, through typed commands, and checks positions, alphas, sprites,
 * slots and dialogue text. Each test starts from a fresh house with the player at the origin in
 * the hall, in the present era.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the player does, played as typed commands.</summary>
public class PlayTests : HouseTest
{
    [Fact]
    public void WalkAndClimb()
    {
        // The walk has to end on the ladder's column (|x − 2| < 1) for the climb to move the
        // player.
        Play("right 0.4", "up 1");
        AssertAt(House.player, 2, 5);

        // Set directly and stepped once, so direction is read while the stick is still held.
        Host.SetAxis("Horizontal", -1);
        Host.Step();
        Assert.Equal(-1, House.player.GetComponent<Animator>().GetFloat("direction"));
    }

    [Fact]
    public void UseADoor()
    {
        // Walking 1.2 s right reaches the hall door at x 6, and E puts the player on the attic
        // spawn. The hall then dims to half and its door's box turns off.
        Play("right 1.2", "e");

        AssertAt(House.player, -4, 8);
        Assert.Equal(1, Alpha(Attic));
        Assert.True(Child(Attic, "Key").GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.5f, Alpha(Hall));
        Assert.Equal(0.5f, Alpha(Child(Hall, "Teddy")));
        Assert.False(Child(Hall, "Door").GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void CameraFollowsAndZooms()
    {
        // A tenth of a second after the jump, the camera is still between the rooms rather than
        // already at the spawn.
        Play("right 1.2", "e", "wait 0.1");
        Assert.InRange(House.camera.transform.position.y, 0.1f, 7.9f);

        Play("wait 3");
        AssertAt(House.camera, -4, 8);
        Assert.Equal(6, House.camera.GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void PickUpAnItem()
    {
        // Walking 0.8 s left reaches the teddy at x −4.
        Play("left 0.8", "e");

        Assert.False(Child(Hall, "Teddy").activeSelf);
        Assert.Contains("slots: teddy, -, -", House.Screen());
        Assert.Equal(1, Child(Attic, "Key").GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void SwitchEra()
    {
        Play("x");
        Assert.Equal("hall_past", Hall.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("attic_past", Attic.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(Child(Hall, "Television").activeSelf);
        Assert.True(Child(Hall, "Grandfather").activeSelf);
        Assert.True(Child(Hall, "Grandfather").GetComponent<DialogueTrigger>().enabled);

        Play("x");
        Assert.Equal("hall_present", Hall.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Child(Hall, "Television").activeSelf);
        Assert.False(Child(Hall, "Grandfather").activeSelf);
    }

    [Fact]
    public void TalkToAnNpc()
    {
        // The era is switched to the past first, because only then is the grandfather active to
        // talk to at x −7.
        Play("x", "left 1.4", "e");
        Assert.Contains("dialogue [grandfather] Hello Brian", House.Screen());

        Play("wait 4");
        Assert.Contains("dialogue [mother] I am not SHY", House.Screen());

        Play("wait 20");
        Assert.Contains("dialogue [no portrait] The two children", House.Screen());

        // Once the conversation ends, the panel closes and the manager's conversation has moved on
        // to YearsAgo24.
        Play("wait 12");
        Assert.False(House.panel.activeSelf);
        Assert.Equal(Conversation.YearsAgo24, DialogueManager.Instance.Conversation);

        // A second E at the grandfather opens nothing, and switching era twice leaves his trigger
        // off.
        Play("e", "wait 1");
        Assert.False(House.panel.activeSelf);

        Play("x", "x");
        Assert.False(Child(Hall, "Grandfather").GetComponent<DialogueTrigger>().enabled);
    }

    [Fact]
    public void IntroPausesUntilB()
    {
        // The intro sets timeScale to 0, so waiting does not close it; only B does.
        Play("intro Long ago", "wait 5");
        Assert.Contains("dialogue [no portrait] Long ago", House.Screen());
        Assert.Equal(0, Time.timeScale);

        Play("b");
        Assert.False(House.panel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // After repeated intros the era switch must still work.
        Play("intro Again", "b", "intro Once more", "b", "x");
        Assert.False(Child(Hall, "Television").activeSelf);
    }
}
