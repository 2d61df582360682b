/*
 * Tests each room's puzzle by playing the scene with clicks and drags at world coordinates,
 * checking both the right solution and the mistakes its rules must catch. Each test enters its
 * room through the base class's Enter, which plays the menu and intro first. Success is read from
 * components' Usable flags, milestones in the WorldManager, active objects, animator triggers and
 * the printed sound lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rooms' puzzles, each job with the faults that its rules must catch.
public class PuzzleTests : TempleTest {
    [Fact]
    public void Level1SerpentTileOpensTheDoor() {
        Enter(1);
        Click("Serpent");
        Assert.True(Get<Door>("Door1").Usable);
    }

    [Fact]
    public void Level1WrongTileKillsWithItsText() {
        Enter(1);
        // The bird is a wrong answer in the first room: the door stays locked, the player is
        // deactivated and the death text is set.
        Click("Bird");
        Assert.False(Get<Door>("Door1").Usable);
        Assert.False(Find("Player").activeInHierarchy);
        Assert.StartsWith("Your answer was not correct", Get<Text>("DeathText").text);
    }

    [Fact]
    public void ItemDroppedInItsTargetActivatesItElseGoesBack() {
        Enter(2);
        GameObject handle = Find("Handle");
        // A drop away from the lever sends the handle back to (-3, -2); a drop at (-1.5, 1) makes
        // the lever usable and destroys the handle, which then compares equal to null.
        Play.Drag(-3, -2, 0, -2);
        Assert.Equal(new Vector2(-3, -2), (Vector2)handle.transform.position);
        Assert.False(Get<Lever>("Lever").Usable);
        Play.Drag(-3, -2, -1.5f, 1);
        Assert.True(Get<Lever>("Lever").Usable);
        Assert.True(handle == null);
    }

    [Fact]
    public void LeverPulledToNinetySoundsAndLetGoEarlierFallsBack() {
        Enter(2);
        Lever lever = Get<Lever>("Lever");
        int pulled = 0;
        lever.OnLeverPulled += () => pulled++;
        Play.Drag(-3, -2, -1.5f, 1);
        // A sideways drag leaves the lever at 0 degrees with no event; only a drag down to (-1.5,
        // -1) reaches 90, fires the event once and plays the sound.
        Play.Drag(-1.5f, 1, -3, 1);
        Assert.Equal(0, lever.RealLever.Angle);
        Assert.Equal(0, pulled);
        Play.Drag(-1.5f, 1, -1.5f, -1);
        Assert.Equal(90, lever.RealLever.Angle);
        Assert.Equal(1, pulled);
        Assert.Contains("sound: PullLever", Printed);
    }

    [Fact]
    public void StateReaderMakesItsEntityUsableOnItsTriggersEvents() {
        InteractiveEntity inscription = Get<InteractiveEntity>("Inscription");
        // The reader is added before the game starts and watches the serpent in room 1 and the
        // lever in room 2. The serpent alone leaves the inscription locked; it becomes usable only
        // after the lever is pulled as well, with room 2 loaded by the same call that Enter uses.
        inscription.gameObject.AddComponent<StateReader>().Triggers = new List<InteractiveEntity> { Get<PressableEntity>("Serpent"), Get<Lever>("Lever") };
        Enter(1);
        Click("Serpent", "Serpent");
        Assert.False(inscription.Usable);
        WorldManager.Instance.LoadNextRoom(Find("Room2"));
        Play.Wait(1);
        Play.Drag(-3, -2, -1.5f, 1);
        Assert.False(Get<DroppingWall>("Wall").Usable);
        Play.Drag(-1.5f, 1, -1.5f, -1);
        Assert.True(Get<DroppingWall>("Wall").Usable);
        Assert.True(inscription.Usable);
    }

    [Fact]
    public void MilestoneReaderUnlocksOnAllItsMilestones() {
        Enter(2);
        Door door = Get<Door>("Door2");
        WorldManager.Instance.AddMilestone("puzzle_5");
        Play.Wait(0.1f);
        Assert.False(door.Usable);
        WorldManager.Instance.AddMilestone("puzzle_4");
        Play.Wait(0.1f);
        Assert.True(door.Usable);
    }

    [Fact]
    public void UsableWallDropsAndRevealsTheMemoryPuzzle() {
        Enter(2);
        Assert.False(Find("MemoryPuzzle").activeInHierarchy);
        PullLever();
        Assert.Contains("drop", Get<Animator>("Wall").Triggers);
        Assert.True(Find("MemoryPuzzle").activeInHierarchy);
        Assert.Equal(MouseMode.Use, Get<TurnableEntity>("Serpent1").InteractionMode);
    }

    [Fact]
    public void MemoryPairsStayTurnedAndAllPairsGivePuzzle4() {
        Enter(2);
        PullLever();
        // Three matched pairs stay facing forward and locked but give no milestone; puzzle_4 comes
        // only with the fourth pair.
        Click("Serpent1", "Serpent2", "Bird1", "Bird2", "Dog1", "Dog2");
        Assert.True(Get<TurnableEntity>("Serpent1").IsFacingForward);
        Assert.False(Get<TurnableEntity>("Serpent1").Usable);
        Assert.False(Has("puzzle_4"));
        Click("Frog1", "Frog2");
        Assert.True(Has("puzzle_4"));
    }

    [Fact]
    public void MemoryWrongPairOrSameTileTwiceTurnsBack() {
        Enter(2);
        PullLever();
        // Clicking the same tile twice, or two tiles that don't match, turns them back, and
        // neither click stops a later right pair from being locked.
        Click("Serpent1", "Serpent1");
        Assert.False(Get<TurnableEntity>("Serpent1").IsFacingForward);
        Click("Serpent1", "Bird1");
        Assert.False(Get<TurnableEntity>("Serpent1").IsFacingForward);
        Assert.False(Get<TurnableEntity>("Bird1").IsFacingForward);
        Click("Serpent1", "Serpent2");
        Assert.False(Get<TurnableEntity>("Serpent2").Usable);
    }

    [Fact]
    public void Level5SixRightTilesGivePuzzle5AndLockTheRest() {
        Enter(3);
        // Five right glyphs give nothing; the sixth, Glyph8, gives puzzle_5 and locks the glyphs
        // left unpressed, such as Glyph4.
        Click("Glyph1", "Glyph2", "Glyph3", "Glyph5", "Glyph7");
        Assert.False(Has("puzzle_5"));
        Click("Glyph8");
        Assert.True(Has("puzzle_5"));
        Assert.False(Get<PressableEntity2>("Glyph4").Usable);
    }

    [Fact]
    public void Level5WrongTileKills() {
        Enter(3);
        Click("Glyph1", "Glyph6");
        Assert.False(Find("Player").activeInHierarchy);
        Assert.StartsWith("The door closes behind you", Get<Text>("DeathText").text);
    }

    [Fact]
    public void Level5TilePressedTwiceOnlyShowsItsText() {
        Enter(3);
        // The second press only shows the text: the console holds exactly one TilePush line.
        Click("Glyph1", "Glyph1");
        Assert.Equal("This one will not move any more.", Shown);
        Assert.Single(Printed.Split('\n'), line => line == "sound: TilePush");
    }

    [Fact]
    public void Level7TileFlipsItsNeighboursAndAllForwardGivesPuzzle7() {
        Enter(4);
        Click("Block1");
        // After Block1 only Block2 and Block4 face forward, so the clicked block itself is not
        // turned; the later clicks on Block1, Block2 and Block5 end with the milestone and the
        // blocks locked.
        Assert.Equal(new[] { false, true, false, true, false, false }, Enumerable.Range(1, 6).Select(i => Get<PressableJustEvents>("Block" + i).IsFacingForward));
        Click("Block1", "Block2");
        Assert.False(Has("puzzle_7"));
        Click("Block5");
        Assert.True(Has("puzzle_7"));
        Assert.False(Get<PressableJustEvents>("Block1").Usable);
    }

    [Fact]
    public void SerpentLeverAtTheEndOfItsPathCompletesTheDogStatue() {
        Enter(4);
        DogStatue dog = Get<DogStatue>("DogStatue");
        Assert.False(dog.LeftEye.enabled);
        Click("Block2", "Block5");
        Play.Wait(0.1f);
        Assert.True(dog.LeftEye.enabled);
        // A drag only to the right leaves the knob back at its start; the three-point drag right
        // and then up to (2, 0.5) reaches the path's end, which plays the door sound and sets the
        // milestone.
        Play.Drag(0.5f, -1.5f, 2, -1.5f);
        Assert.Equal(new Vector2(0.5f, -1.5f), (Vector2)Find("SerpentKnob").transform.position);
        Assert.False(Has("dog_statue_completed"));
        Play.Drag(0.5f, -1.5f, 2, -1.5f, 2, 0.5f);
        Assert.Contains("sound: OpenDoor", Printed);
        Assert.True(Has("dog_statue_completed"));
        Assert.True(Get<Door>("Door4").Usable);
        Play.Wait(0.1f);
        Assert.True(dog.RightEye.enabled);
        Assert.True(Get<Animator>("TriangularSerpentTile").GetBool("enabled"));
    }

    [Fact]
    public void CalendarWithEveryRightSignIsCompletedAndLocked() {
        Enter(5);
        // The signs start at x = -3, -1, 1 and 3 and go to the slots at x = 1, -3, 3 and -1; after
        // three of the four there is still no milestone.
        Play.Drag(-3, -1.5f, 1, 1);
        Play.Drag(-1, -1.5f, -3, 1);
        Play.Drag(1, -1.5f, 3, 1);
        Play.Wait(0.1f);
        Assert.False(Has("calendar_completed"));
        Play.Drag(3, -1.5f, -1, 1);
        Play.Wait(0.1f);
        Assert.True(Has("calendar_completed"));
        Assert.False(Get<CalendarTile>("Sign2").Usable);
    }

    [Fact]
    public void CalendarSignDroppedOnAnOccupiedSlotGoesBackAndKeepsNoSlot() {
        Enter(5);
        Play.Drag(-3, -1.5f, -3, 1);
        // The drop on the slot the first sign already fills sends Sign1 back to (-1, -1.5), and a
        // later drop at (-1, 1) still leaves Slot1 occupied.
        Play.Drag(-1, -1.5f, -3, 1);
        Assert.Equal(new Vector2(-1, -1.5f), (Vector2)Find("Sign1").transform.position);
        Play.Drag(-1, -1.5f, -1, 1);
        Assert.True(Get<CalendarHole>("Slot1").Occupied);
    }

    [Fact]
    public void WheelMovesTheCoverByTheDegreesTurnedAndFreesTheSwordAtTheEnd() {
        Enter(6);
        Transform cover = Find("Cover").transform;
        // Each quarter turn raises the cover by 1/6: four give 2/3, and eight more make twelve, 12
        // × 1/6 = 2, the end that frees the sword.
        TurnWheel(0, 4);
        Assert.Equal(2f / 3, cover.position.y, 4);
        // The sword can't go into the slider before the cover reaches its end.
        Play.Drag(0, 0, 2.5f, -1.5f);
        Assert.False(Get<SwordSlider>("Slider").Usable);
        TurnWheel(0, 8);
        Assert.Equal(2, cover.position.y);
        Assert.True(Get<BoxCollider2D>("Sword").enabled);
    }

    [Fact]
    public void WheelTurnedBackAcrossTheTopCountsBack() {
        Enter(6);
        TurnWheel(0, 5);
        // Five quarters counter-clockwise from the top end at the left point (5/6); two clockwise
        // from there pass the top to the right point, taking two back: 3/6 = 0.5.
        TurnWheel(1, -2);
        Assert.Equal(0.5f, Find("Cover").transform.position.y);
    }

    [Fact]
    public void SwordInTheSliderSlidesToTheEndAndOpensTheDoor() {
        Enter(6);
        TurnWheel(0, 12);
        Play.Drag(0, 0, 2.5f, -1.5f);
        SwordSlider slider = Get<SwordSlider>("Slider");
        int ends = 0;
        slider.OnLeverReachedEnd += () => ends++;
        // With the sword in the slider, a drag up to (2.5, 0.5) fires the end event once and
        // unlocks Door6.
        Play.Drag(2.5f, -1.5f, 2.5f, 0.5f);
        Assert.Equal(1, ends);
        Assert.True(Get<Door>("Door6").Usable);
    }

    [Fact]
    public void KukulkhanSpeaksTwiceThenTheEndAndAClickRestarts() {
        Enter(7);
        // The first speech shows after 6 s; a click 1 s later closes it, the second speech follows
        // within 3 s, and 2 s after the next click the end screen is up.
        Play.Wait(6);
        Assert.StartsWith("For ages", Shown);
        Play.Wait(1);
        Play.Click(-4, 2.5f);
        Play.Wait(3);
        Assert.StartsWith("Oh mortal", Shown);
        Play.Click(-4, 2.5f);
        Play.Wait(2);
        Assert.True(Find("EndCutsceneUI").activeInHierarchy);
        Assert.Contains("endCutscene", Get<Animator>("Kukulkhan").Triggers);
        Play.Click(0, 0);
        Assert.True(Find("MainMenu").activeInHierarchy);
        Assert.False(Find("EndCutsceneUI").activeInHierarchy);
    }
}
