/*
 * Checks the rules that play rests on: climbing needs a ladder, and the door prompt follows the
 * overlap. It also checks that E with nothing near changes nothing, that only the current room's
 * items can be picked, that dimming and slot order hold on the way back, and how dialogues
 * overlap.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : HouseTest
{
    [Fact]
    public void VerticalInputMovesThePlayerOnlyOnALadder()
    {
        Play("up 1");
        AssertAt(House.player, 0, 0);
    }

    [Fact]
    public void PromptShowsAtADoorAndHidesOnLeaving()
    {
        SpriteRenderer prompt = House.player.transform.GetChild(0).GetComponent<SpriteRenderer>();
        Play("right 1.2");
        Assert.True(prompt.enabled);

        Play("left 1");
        Assert.False(prompt.enabled);
    }

    [Fact]
    public void EWithNothingNearDoesNothing()
    {
        string before = House.Screen();
        Play("e");
        Assert.Equal(before, House.Screen());
    }

    [Fact]
    public void ItemOfARoomThatIsNotCurrentCannotBePicked()
    {
        // Placed on the key directly, so the attic never becomes current. The short wait gives
        // physics a frame to report the overlap.
        House.player.transform.position = new Vector3(4, 8);
        Play("wait 0.1", "e");

        Assert.True(Child(Attic, "Key").activeSelf);
        Assert.Contains("slots: -, -, -", House.Screen());
    }

    [Fact]
    public void WayBackDimsTheHigherRoomAndSlotsFillLeftToRight()
    {
        // The player goes up through the door, walks to the attic door and comes back down. The
        // attic, now the higher room left behind, fades to 0.1 while the hall returns to full.
        Play("right 1.2", "e", "right 1.6", "e", "left 2", "e");
        Assert.Equal(0.1f, Alpha(Attic));
        Assert.Equal(0.1f, Alpha(Child(Attic, "Door")));
        Assert.Equal(1, Alpha(Hall));

        Play("left 1.6", "e");
        Assert.Contains("slots: key, teddy, -", House.Screen());
    }

    [Fact]
    public void ChildSpeaksWithThePlayersPortraitAndADialogueOnScreenDropsTheNext()
    {
        DialogueManager manager = DialogueManager.Instance;
        // The second dialogue starts while the first is still shown, so its text and its speaker
        // never appear.
        manager.StartDialogue(new Dialogue(new List<SubDialogue> { new SubDialogue(Speaker.Child, "Hello?") }));
        manager.StartDialogue(new Dialogue(new List<SubDialogue> { new SubDialogue(Speaker.Mother, "Dinner!") }));

        Assert.Equal("Hello?", manager.dialogueText.text);
        Assert.True(manager.dialogueImagePlayer.enabled);
        Assert.False(manager.dialogueImageOther.enabled);
        Assert.Equal(Conversation.YearsAgo24, manager.Conversation);
    }
}
