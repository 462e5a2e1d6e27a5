/*
 * Tests the room through the same text commands the example host takes, each on a new Room. Play
 * drives the game, and the assertions read the fields that Room wires up. The constructor clears
 * the engine's static scene before building a room. Visit taps a thing and then waits long enough
 * for the player to arrive and for any text to close, so the next command starts from rest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each thing the room does, played through the room as the example builds it.
/// </summary>
public class RoomTests
{
    Room room;

    public RoomTests()
    {
        // PlayerLoop keeps objects, jobs and the step count in static lists. Without Reset,
        // objects left by an earlier test would still be stepped and picked by raycasts.
        PlayerLoop.Reset();
        room = new Room();
    }

    // Taps a thing and waits until its description has been typed and closed.
    void Visit(string name)
    {
        room.Play("tap " + name);
        room.Play("wait 12");
    }

    string[] Slots()
    {
        // An empty slot is a disabled Image, and it reads as "-" here, as in Screen.
        return room.items.item.Select(i => i.enabled ? i.sprite.name : "-").ToArray();
    }

    bool[] Highlights()
    {
        return room.SELECT.select_item.Select(i => i.enabled).ToArray();
    }

    [Fact]
    public void SelectingSlotShowsOnlyItsHighlight()
    {
        room.Play("select 2");
        Assert.Equal(new[] { false, false, true, false }, Highlights());
        // The test expects an out-of-range slot to be stored as the number while the highlights
        // stay as they were.
        room.Play("select 7");
        Assert.Equal(7, room.SELECT.number);
        Assert.Equal(new[] { false, false, true, false }, Highlights());
    }

    [Fact]
    public void TapWalksAndDoubleTapRunsWithoutExamining()
    {
        Transform player = room.player.transform;
        // Hand stands at x=3, but the run is expected to end at x=1 with no text opened.
        room.Play("double hand");
        Assert.Equal(0.32f, player.position.x, 4);
        Assert.True(room.move.anim.GetBool("run"));
        room.Play("wait 1");
        Assert.Equal(1f, player.position.x, 3);
        Assert.False(room.move.anim.GetBool("run"));
        Assert.False(room.move.text_frame.activeSelf);

        // These screen coordinates land right of the player, so the tap reaches the wall collider
        // and only walks.
        room.Play("tap 1400 540");
        Assert.Equal(1.12f, player.position.x, 4);
        Assert.True(room.move.anim.GetBool("wallk"));
        Assert.Equal(1.597f, player.localScale.x);
        room.Play("wait 1");
        Assert.Equal(room.move.pos.x, player.position.x);
        Assert.False(room.move.anim.GetBool("wallk"));

        // Zombie_frame is at x=-4, to the left, so the scale flips negative and the target is
        // expected to be -2.
        room.Play("tap zombie_frame");
        Assert.Equal(-1.597f, player.localScale.x);
        Assert.Equal(-2f, room.move.pos.x, 3);
    }

    [Fact]
    public void DescriptionTypesOnArrivalIgnoresTapsAndClosesAfterThreeSeconds()
    {
        room.Play("tap zombie_frame");
        // At 32 steps nothing shows yet, and one more step brings the first letter.
        room.Play("wait 0.64");
        Assert.False(room.move.text_frame.activeSelf);
        room.Play("wait 0.02");
        Assert.Equal("h", room.move.txt.text);
        room.Play("wait 0.2");
        Assert.Equal("he", room.move.txt.text);
        // A tap while the text is typing is expected to leave the target at -2.
        room.Play("tap 1400 540");
        Assert.Equal(-2f, room.move.pos.x, 3);
        room.Play("wait 2");
        Assert.Equal("hello robin", room.move.txt.text);
        // The frame is still open here and is expected to close, with its text emptied, within the
        // next 0.2 s.
        room.Play("wait 2.8");
        Assert.True(room.move.text_frame.activeSelf);
        room.Play("wait 0.2");
        Assert.False(room.move.text_frame.activeSelf);
        Assert.Equal("", room.move.txt.text);
    }

    [Fact]
    public void PickedUpThingsLeaveTheRoomForTheFirstEmptySlots()
    {
        Visit("hud_keyBlue");
        Visit("planeRed3");
        Assert.Equal(new[] { "hud_keyBlue", "planeRed3", "-", "-" }, Slots());
        Assert.False(room.things["hud_keyBlue"]);
        // The picked-up key is destroyed, so a tap by its name gets the usage text, which leaves
        // it out of the list.
        Assert.StartsWith("tap takes a screen point x y or one of: zombie_frame, hand, playerShip1_red", room.Play("tap hud_keyBlue"));
    }

    [Fact]
    public void PaintingTakesTheSelectedHandAndLaterSlotsMoveLeft()
    {
        room.Play("select 3");
        Visit("painting");
        Visit("hud_keyBlue");
        Visit("hand");
        Visit("planeRed3");
        room.Play("select 0");
        // With a key in slot 0, the painting is expected to stay blank and the slots to keep their
        // order.
        Visit("painting");
        Assert.Null(room.things["painting"].GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { "hud_keyBlue", "hand", "planeRed3", "-" }, Slots());

        room.Play("select 1");
        // Giving the hand from slot 1 is expected to shift planeRed3 left and clear every
        // highlight.
        Visit("painting");
        Assert.Equal("hand", room.things["painting"].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(new[] { "hud_keyBlue", "planeRed3", "-", "-" }, Slots());
        Assert.Equal(new[] { false, false, false, false }, Highlights());
    }

    [Fact]
    public void KeyOpensTheFirstDoorThenDoor1AndLeaves()
    {
        Visit("hud_keyBlue");
        room.Play("select 0");
        // Door1 is expected to stay shut while the first door is still closed.
        Visit("door1");
        Assert.False(room.things["door1"].GetComponent<Animator>().enabled);
        Visit("door_opening0001@3x");
        Assert.True(room.move.animdoor.enabled);
        Assert.Equal(new[] { "hud_keyBlue", "-", "-", "-" }, Slots());
        Visit("door1");
        Assert.True(room.things["door1"].GetComponent<Animator>().enabled);
        Assert.Equal(new[] { "-", "-", "-", "-" }, Slots());
    }

    [Fact]
    public void FingerprintDoorOpensOnlyWhileHeldAtIt()
    {
        GameObject door = room.things["finger_door"];
        room.Play("tap finger_door");
        // The first tap starts the walk, and the hold that follows is expected to open no text.
        room.Play("hold finger_door");
        Assert.False(room.move.text_frame.activeSelf);
        room.Play("release");
        room.Play("wait 8");

        room.Play("hold finger_door");
        room.Play("wait 2");
        room.Play("release");
        room.Play("tap finger_door");
        room.Play("wait 7");
        Assert.Equal("this door opens a finger print", room.move.txt.text);
        Assert.False(room.move.pause);
        Assert.False(room.finger.laser.activeSelf);
        Assert.False(door.GetComponent<Animator>().enabled);

        room.Play("hold finger_door");
        // The laser is expected to turn on between 5.9 and 6.1 s of holding, and the door to open
        // about 5 s after that.
        room.Play("wait 5.9");
        Assert.False(room.finger.laser.activeSelf);
        room.Play("wait 0.2");
        Assert.True(room.finger.laser.activeSelf);
        room.Play("wait 4.8");
        Assert.False(door.GetComponent<Animator>().enabled);
        room.Play("wait 0.2");
        Assert.True(door.GetComponent<Animator>().enabled);
        // The opened door is expected to destroy the laser and disable its own collider.
        Assert.False(room.finger.laser);
        Assert.False(door.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CameraEasesSevenPercentTowardThePlayer()
    {
        Transform camera = Camera.main.transform;
        room.Play("tap 1400 540");
        float before = camera.position.x;
        room.Play("wait 0.02");
        // One step moves the camera 7% of the remaining distance toward the player's x.
        Assert.Equal(before + (room.player.transform.position.x - before) * 0.07f, camera.position.x, 5);
    }
}
