/*
 * Tests the game's work around the puzzles by playing the whole scene through the base class's
 * helpers and Play's mouse and clock calls: the main menu and intro, the text panel, the cursor,
 * death and reload, doors between rooms, camera scaling, the cloud pool and the blinking text. The
 * base constructor starts each test from a fresh scene. The asserts read the singletons' modes,
 * which named objects are active, component fields and the console text, where sounds are printed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The jobs around the puzzles: menus, texts, the cursor, death, doors, camera, clouds.
public class FrameTests : TempleTest {
    [Fact]
    public void ClickOnTheMainMenuFadesItAndStartsWithTheIntro() {
        // Clicking the menu only starts loading, and the player stays inactive until the 1.5 s
        // wait is over, by which time the menu is gone and the intro text is up.
        Play.Click(0, 0);
        Assert.Equal(GameMode.Loading, Game.Instance.CurrentMode);
        Assert.False(Find("Player").activeInHierarchy);
        Play.Wait(1.5f);
        Assert.False(Find("MainMenu").activeInHierarchy);
        Assert.Equal(UIMode.Game, UIManager.Instance.CurrentMode);
        Assert.StartsWith("You are a famous archeologist", Shown);
        Assert.True(Find("Player").activeInHierarchy);
        UIManager.Instance.ChangeMode(UIMode.Main);
        Assert.Equal(1, Get<CanvasGroup>("MainMenu").alpha);
    }

    [Fact]
    public void TextPanelHoldsPlayUntilAClickAfterItsDelay() {
        Enter(1);
        Click("Inscription");
        Assert.Equal(GameMode.Cutscene, Game.Instance.CurrentMode);
        // The first click comes inside the panel's delay and changes nothing; the same click after
        // 0.7 s closes the panel and returns the game to its play mode.
        Play.Click(-4, 2.5f);
        Assert.NotNull(Shown);
        Play.Wait(0.7f);
        Play.Click(-4, 2.5f);
        Assert.Null(Shown);
        Assert.Equal(GameMode.Game, Game.Instance.CurrentMode);
    }

    [Fact]
    public void CursorFollowsWhatIsUnderTheMouseAndIsDrawnThere() {
        Enter(1);
        Play.Hold(-2, 0, false);
        Assert.Equal(MouseMode.Use, CursorDrawer.Instance.CurrentMode);
        Assert.Equal("Use", GUI.DrawnTexture.name);
        // 352 and 328 plus half of 64 give 384 and 360, so the 64-pixel cursor texture is drawn
        // centred on the screen point the mouse is at.
        Assert.Equal(new[] { 352f, 328, 64, 64 }, new[] { GUI.DrawnRect.x, GUI.DrawnRect.y, GUI.DrawnRect.width, GUI.DrawnRect.height });
        Play.Hold(-4, 2.5f, false);
        Assert.Equal(MouseMode.Idle, CursorDrawer.Instance.CurrentMode);
        Assert.Equal("Idle", GUI.DrawnTexture.name);
        Click("Serpent");
        Assert.Contains("sound: TilePush", Printed);
    }

    [Fact]
    public void LockedThingShowsItsTextUnderTheLookCursor() {
        Enter(1);
        Play.Hold(4.5f, -1, false);
        Assert.Equal(MouseMode.Look, CursorDrawer.Instance.CurrentMode);
        Click("Door1");
        Assert.Equal("The door is shut.", Shown);
        Assert.Equal("Room1", WorldManager.Instance.CurrentLevel.name);
    }

    [Fact]
    public void DeathScreenFadesInAndAClickLoadsTheSceneAgain() {
        Enter(1);
        Click("Dog");
        Play.Wait(1.5f);
        Assert.True(Find("DeathMenu").activeInHierarchy);
        Assert.False(Find("FadeScreen").activeInHierarchy);
        Assert.StartsWith("Your answer was not correct", Get<Text>("DeathText").text);
        // Kept to show that the click reloads the scene: the old Game is destroyed, and a
        // destroyed object compares equal to null.
        Game dead = Game.Instance;
        Play.Click(0, 0);
        Assert.True(dead == null);
        Assert.True(Find("MainMenu").activeInHierarchy);
        Assert.Equal(GameMode.Menu, Game.Instance.CurrentMode);
    }

    [Fact]
    public void OpenDoorSoundsShowsItsCursorAndFadesToItsRoom() {
        Enter(1);
        Click("Serpent");
        Play.Wait(0.1f);
        Assert.Contains("sound: OpenDoor", Printed);
        Assert.Equal(MouseMode.Go, Get<Door>("Door1").InteractionMode);
        // Once the serpent tile unlocks the door, a click starts the fade, and 1 s later Room2 is
        // current, Room1 is hidden and the fade screen is gone.
        Click("Door1");
        Assert.True(Find("FadeScreen").activeInHierarchy);
        Play.Wait(1);
        Assert.Equal("Room2", WorldManager.Instance.CurrentLevel.name);
        Assert.False(Find("Room1").activeInHierarchy);
        Assert.False(Find("FadeScreen").activeInHierarchy);
        Assert.Equal(MouseMode.GoBack, Get<Door>("BackDoor").InteractionMode);
    }

    [Fact]
    public void CameraKeepsAWholePixelScaleAndLetterboxes() {
        // At 1000×720 the 320×180 picture fits three whole times (960×540), leaving 20 px at each
        // side and 90 px above and below: 20/1000 = 0.02, 90/720 = 0.125, 960/1000 = 0.96 and
        // 540/720 = 0.75. At 1280×720 it fits four times exactly, so the rect fills the screen.
        Assert.Equal(4, CameraManager.Instance.Scale);
        Screen.SetResolution(1000, 720, false);
        Play.Wait(0.1f);
        Camera camera = Camera.main;
        Assert.Equal(3, CameraManager.Instance.Scale);
        Assert.Equal(new[] { 0.02f, 0.125f, 0.96f, 0.75f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }, (a, b) => System.Math.Abs(a - b) < 1e-5);
        Assert.Equal(2.8125f, camera.orthographicSize);
        Assert.Equal(3, Get<CanvasScaler>("Canvas").scaleFactor);
        Screen.SetResolution(1280, 720, false);
        Play.Wait(0.1f);
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height });
    }

    [Fact]
    public void CloudsDriftRightAndAreRecycled() {
        CloudSpawner sky = Get<CloudSpawner>("Sky");
        GameObject cloud = sky.PooledObjects[0];
        float x = cloud.transform.position.x;
        Play.Wait(1);
        Assert.True(cloud.transform.position.x > x);
        // Both loops are capped at 200 and 100 simulated seconds, so a cloud that never leaves or
        // never comes back fails the asserts after them instead of hanging the test.
        for(int s = 0; s < 200 && cloud.activeInHierarchy; s++) {
            Play.Wait(1);
        }
        Assert.False(cloud.activeInHierarchy);
        for(int s = 0; s < 100 && cloud.transform.position.x >= 4; s++) {
            Play.Wait(1);
        }
        Assert.True(cloud.activeInHierarchy);
        Assert.True(cloud.transform.position.x < -3);
        Assert.True(sky.PooledObjects.Count <= sky.MaxAmountPooled);
    }

    [Fact]
    public void ClickTextBlinks() {
        Text text = Get<Text>("ClickText");
        Play.Wait(0.25f);
        Assert.Equal(1, text.color.a);
        Play.Wait(0.5f);
        Assert.Equal(0, text.color.a);
        Play.Wait(0.5f);
        Assert.Equal(1, text.color.a);
    }
}
