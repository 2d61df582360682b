/*
 * Scene 0 of the game, built as the scene would be: the managers, the UI screens and the seven rooms
 * of the temple, each field wired as the scene wires it. There is no art: textures are blank
 * placeholders and every sprite is an empty SpriteRenderer. All rooms stand at the origin; paths and
 * the cover's points are exact binary fractions, since the scripts compare them with ==.
 */
using System.Collections.Generic;
using PixelArtRotation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 when Engine.Load calls the registered builder. It creates every object with Make,
/// adds components and sets their fields at once, since Load sends Awake and OnEnable only after
/// the builder returns, and then only to objects active at that moment. Thing, Tile, Tiles, Exit
/// and Path shape the repeated pieces: clickable things, puzzle tiles, doors onward and waypoint
/// lists. Rooms are made first into an array, and the first becomes WorldManager's current level.
/// The other six are switched off only at the very end, so their scripts wait until something
/// activates them.
/// </summary>
public static class Temple {
    public static void Build() {
        // The camera sits at z -10 and everything else at z 0. The ray from a screen point starts
        // at the camera's z, so it reaches every box, and where boxes overlap, the one made later
        // is hit first.
        GameObject camera = Make("Main Camera", null, 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraManager>().ReferenceResolution = new Vector2(320, 180);
        CursorDrawer cursor = camera.AddComponent<CursorDrawer>();
        cursor.CursorSize = new Vector2(16, 16);
        cursor.IdleTexture = Art("Idle");
        cursor.UseTexture = Art("Use");
        cursor.GrabTexture = Art("Grab");
        cursor.LookTexture = Art("Look");
        cursor.GoTexture = Art("Go");
        cursor.GoBackTexture = Art("GoBack");
        GameObject sounds = Make("SoundFX", null, 0, 0);
        sounds.AddComponent<SoundFXManager>();
        foreach(string sound in new[] { "PullLever", "OpenDoor", "TilePush", "TileTurn" }) {
            // AudioSource.Play prints its object's name, so these four names are what the console
            // shows as sounds.
            Make(sound, sounds, 0, 0).AddComponent<AudioSource>();
        }
        WorldManager world = Make("World", null, 0, 0).AddComponent<WorldManager>();
        // Starts empty; Play.View prints it with duplicates removed.
        world.MilestonesCompleted = new List<string>();
        GameObject player = Make("Player", null, 0, 0);
        player.AddComponent<Player>();
        Make("Game", null, 0, 0).AddComponent<Game>().Player = player;
        GameObject cloud = Make("Cloud", null, 0, 0);
        cloud.AddComponent<SpriteRenderer>();
        cloud.AddComponent<Cloud>();
        // Inactive, so Load never wakes it; the spawner gets it as its only pooled type.
        cloud.SetActive(false);
        Make("Sky", null, 0, 0).AddComponent<CloudSpawner>().PooledObjectTypes = new List<GameObject> { cloud };

        GameObject canvas = Make("Canvas", null, 0, 0);
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.MainCanvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        ui.MainMenu = Make("MainMenu", canvas, 0, 0);
        ui.MainMenu.AddComponent<CanvasGroup>();
        MainMenuScreen mainMenu = ui.MainMenu.AddComponent<MainMenuScreen>();
        mainMenu.ClickText = Label("ClickText", ui.MainMenu, "Click to enter the temple").gameObject;
        mainMenu.ClickText.AddComponent<TextBlinking>().BlinkDuration = 0.5f;
        ui.GameMenu = Make("GameMenu", canvas, 0, 0);
        GameMenuScreen gameMenu = ui.GameMenu.AddComponent<GameMenuScreen>();
        gameMenu.TextPanel = Make("TextPanel", ui.GameMenu, 0, 0);
        gameMenu.DescriptionText = Label("DescriptionText", gameMenu.TextPanel, "");
        // The panel is off inside a menu that is also off, so both must be activated before the
        // description shows.
        gameMenu.TextPanel.SetActive(false);
        ui.GameMenu.SetActive(false);
        ui.DeathMenu = Make("DeathMenu", canvas, 0, 0);
        DeathMenuScreen deathMenu = ui.DeathMenu.AddComponent<DeathMenuScreen>();
        deathMenu.ClickText = Label("ClickText", ui.DeathMenu, "Click to try again").gameObject;
        deathMenu.DeathText = Label("DeathText", ui.DeathMenu, "");
        ui.DeathMenu.SetActive(false);
        ui.FadeScreen = Make("FadeScreen", canvas, 0, 0);
        ui.FadeScreen.AddComponent<CanvasGroup>();
        ui.FadeScreen.SetActive(false);
        GameObject endUI = Make("EndCutsceneUI", canvas, 0, 0);
        endUI.AddComponent<EndCutsceneUI>();
        // No field keeps this label; it appears only when its parent is activated.
        Label("EndText", endUI, "The end. Click to play again");
        endUI.SetActive(false);

        GameObject[] rooms = new GameObject[7];
        for(int i = 0; i < rooms.Length; i++) {
            rooms[i] = Make("Room" + (i + 1), null, 0, 0);
        }
        // Matches the only room still active once Build ends.
        world.CurrentLevel = rooms[0];

        // 1. Three tiles: the serpent's opens the door.
        Level1Puzzle level1 = Make("Level1Puzzle", rooms[0], 0, 0).AddComponent<Level1Puzzle>();
        // Left to right at x -2, 0 and 2, each box spanning one unit.
        level1.SerpentTile = Thing<PressableEntity>("Serpent", rooms[0], -2, 0);
        level1.BirdTile = Thing<PressableEntity>("Bird", rooms[0], 0, 0);
        level1.DogTile = Thing<PressableEntity>("Dog", rooms[0], 2, 0);
        // This exit gets no milestone reader; the puzzle holds it as Stage1Door instead.
        level1.Stage1Door = Exit(rooms[0], rooms[1]);
        // The 3 by 0.5 box spans y 1.5 to 2. The tiles' boxes reach only up to y 0.5, so a click
        // can never hit both.
        InteractiveEntity inscription = Thing<InteractiveEntity>("Inscription", rooms[0], 0, 1.75f, 3, 0.5f);
        inscription.Usable = false;
        inscription.NonUsableText = "Only the serpent may open the way.";

        // 2. A handle for the lever, which drops the wall before the memory puzzle.
        Door back = Thing<Door>("BackDoor", rooms[1], -4.5f, -1, 1, 2);
        back.Back = true;
        back.NextRoom = rooms[0];
        Lever lever = Thing<Lever>("Lever", rooms[1], -1.5f, 1);
        lever.Usable = false;
        lever.NonUsableText = "A lever without a handle.";
        // The arm and the half cover are children of the lever, placed at the lever's own point.
        lever.RealLever = Make("LeverArm", lever.gameObject, -1.5f, 1).AddComponent<PixelRotation>();
        lever.HoleHalfCover = Make("HoleHalfCover", lever.gameObject, -1.5f, 1).AddComponent<SpriteRenderer>();
        // The handle names the lever as its target object.
        Thing<PickableEntity>("Handle", rooms[1], -3, -2).TargetObject = lever.gameObject;
        DroppingWall wall = Thing<DroppingWall>("Wall", rooms[1], 2, 0, 4, 2);
        wall.Usable = false;
        wall.NonUsableText = "A wall of carved stone.";
        // The wall reads the lever's state through this StateReader.
        wall.gameObject.AddComponent<StateReader>().Triggers = new List<InteractiveEntity> { lever };
        wall.MemoryPuzzle = Make("MemoryPuzzle", rooms[1], 0, 0);
        Level4Puzzle level4 = wall.MemoryPuzzle.AddComponent<Level4Puzzle>();
        // These tiles overlap the wall's 4 by 2 box, which spans x 0 to 4 and y -1 to 1. Because
        // they are made after the wall, they come first in the ray test once the puzzle is active.
        level4.SerpentTile1 = Tile<TurnableEntity>("Serpent1", wall.MemoryPuzzle, 0.5f, 0.5f);
        level4.BirdTile1 = Tile<TurnableEntity>("Bird1", wall.MemoryPuzzle, 1.5f, 0.5f);
        level4.DogTile1 = Tile<TurnableEntity>("Dog1", wall.MemoryPuzzle, 2.5f, 0.5f);
        level4.FrogTile1 = Tile<TurnableEntity>("Frog1", wall.MemoryPuzzle, 3.5f, 0.5f);
        level4.DogTile2 = Tile<TurnableEntity>("Dog2", wall.MemoryPuzzle, 0.5f, -0.5f);
        level4.FrogTile2 = Tile<TurnableEntity>("Frog2", wall.MemoryPuzzle, 1.5f, -0.5f);
        level4.SerpentTile2 = Tile<TurnableEntity>("Serpent2", wall.MemoryPuzzle, 2.5f, -0.5f);
        level4.BirdTile2 = Tile<TurnableEntity>("Bird2", wall.MemoryPuzzle, 3.5f, -0.5f);
        // Load does not wake it, since it is inactive; its scripts get Awake only when it is
        // activated.
        wall.MemoryPuzzle.SetActive(false);
        Exit(rooms[1], rooms[2], "puzzle_4");

        // 3. Nine glyphs, six of them right.
        Tiles<PressableEntity2>(Make("Level5Puzzle", rooms[2], 0, 0).AddComponent<Level5Puzzle>(), 9, "Glyph", rooms[2], -1, 1);
        Exit(rooms[2], rooms[3], "puzzle_5");

        // 4. Six blocks that flip their neighbours, the serpent lever and the dog statue.
        Tiles<PressableJustEvents>(Make("Level7Puzzle", rooms[3], 0, 0).AddComponent<Level7Puzzle>(), 6, "Block", rooms[3], -3, 1.5f);
        SerpentLever serpentLever = Thing<SerpentLever>("SerpentLever", rooms[3], 0.5f, -1.5f);
        serpentLever.Usable = false;
        serpentLever.NonUsableText = "A serpent carved in the floor. It will not move.";
        // Besides the milestone reader, this lever drives both the dog statue and the exit's
        // StateReader.
        serpentLever.gameObject.AddComponent<InteractiveMilestoneReader>().Milestones = new List<string> { "puzzle_7" };
        serpentLever.Knob = Make("SerpentKnob", serpentLever.gameObject, 0.5f, -1.5f).transform;
        // Three points: the knob's start, then (2, -1.5), then (2, 0.5).
        serpentLever.PathPoints = Path(serpentLever.gameObject, 0.5f, -1.5f, 2, -1.5f, 2, 0.5f);
        DogStatue dog = Make("DogStatue", rooms[3], 3.5f, 1.5f).AddComponent<DogStatue>();
        dog.LeftEye = Make("LeftEye", dog.gameObject, 3.25f, 1.75f).AddComponent<SpriteRenderer>();
        dog.RightEye = Make("RightEye", dog.gameObject, 3.75f, 1.75f).AddComponent<SpriteRenderer>();
        dog.SerpentLever = serpentLever;
        GameObject triangle = Make("TriangularSerpentTile", rooms[3], 3.5f, -1.5f);
        triangle.AddComponent<Animator>();
        triangle.AddComponent<TriangularSerpentTile>().Milestone = "dog_statue_completed";
        // This exit has no milestones; its StateReader follows the serpent lever.
        Exit(rooms[3], rooms[4]).gameObject.AddComponent<StateReader>().Triggers = new List<InteractiveEntity> { serpentLever };

        // 5. The calendar: each sign to its slot.
        CalendarPuzzle calendar = Make("CalendarPuzzle", rooms[4], 0, 0).AddComponent<CalendarPuzzle>();
        calendar.CalendarHoles = new List<CalendarHole>();
        calendar.CalendarTiles = new List<CalendarTile>();
        for(int i = 0; i < 4; i++) {
            GameObject slot = Make("Slot" + (i + 1), rooms[4], 2 * i - 3, 1);
            // Slots are the first name other than Default that NameToLayer sees, so they get layer
            // 8. Since that is not layer 2, the default ray test still finds them.
            slot.layer = LayerMask.NameToLayer("CalendarHoles");
            slot.AddComponent<BoxCollider2D>();
            calendar.CalendarHoles.Add(slot.AddComponent<CalendarHole>());
        }
        foreach(int i in new[] { 2, 0, 3, 1 }) {
            // Signs go left to right in the order 3, 1, 4, 2. For example, on the second pass i =
            // 0 and Count is 1, so Sign1 lands at x -1, while its slot, hole 0, is at x -3.
            calendar.CalendarTiles.Add(Tile<CalendarTile>("Sign" + (i + 1), rooms[4], 2 * calendar.CalendarTiles.Count - 3, -1.5f));
            // Each hole's right tile is the sign with its own number, whatever that sign's
            // starting place.
            calendar.CalendarHoles[i].RightTile = calendar.CalendarTiles[calendar.CalendarTiles.Count - 1].transform;
        }
        Exit(rooms[4], rooms[5], "calendar_completed");

        // 6. The wheel lifts the cover off the sword, which fits the slider.
        WheelLever wheel = Thing<WheelLever>("Wheel", rooms[5], -3, 0, 2, 2);
        wheel.RealWheel = Make("WheelSprite", wheel.gameObject, -3, 0).AddComponent<PixelRotation>();
        wheel.StartingPoint = Make("CoverStart", rooms[5], 0, 0).transform;
        // The cover starts at CoverStart's point (0, 0) and the end point is 2 units above it.
        wheel.EndPoint = Make("CoverEnd", rooms[5], 0, 2).transform;
        SwordSlider slider = Thing<SwordSlider>("Slider", rooms[5], 2.5f, -1.5f);
        slider.Usable = false;
        slider.NonUsableText = "An empty sheath in the stone.";
        slider.Knob = Make("SliderKnob", slider.gameObject, 2.5f, -1.5f).transform;
        slider.PathPoints = Path(slider.gameObject, 2.5f, -1.5f, 2.5f, 0.5f);
        PickableEntity sword = Thing<PickableEntity>("Sword", rooms[5], 0, 0);
        sword.TargetObject = slider.gameObject;
        GameObject cover = Make("Cover", rooms[5], 0, 0);
        cover.AddComponent<SpriteRenderer>();
        CoverAndSword coverAndSword = cover.AddComponent<CoverAndSword>();
        // The same transform as the wheel's end point, not a copy.
        coverAndSword.EndPoint = wheel.EndPoint;
        // This is the box that Thing gave the sword.
        coverAndSword.SwordCollider = sword.GetComponent<BoxCollider2D>();
        wheel.ObjectToMove = cover.transform;
        Exit(rooms[5], rooms[6]).gameObject.AddComponent<StateReader>().Triggers = new List<InteractiveEntity> { slider };

        // 7. Kukulkhan wakes.
        GameObject kukulkhan = Make("Kukulkhan", rooms[6], 0, 0.5f);
        kukulkhan.AddComponent<Animator>();
        kukulkhan.AddComponent<Kukulkhan>().EndCutsceneUI = endUI;

        // Done last, after all wiring, so these rooms' scripts stay unwoken until activated.
        for(int i = 1; i < rooms.Length; i++) {
            rooms[i].SetActive(false);
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root. z stays 0.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static Texture2D Art(string name) {
        return new Texture2D { name = name };
    }

    static Text Label(string name, GameObject parent, string text) {
        Text label = Make(name, parent, 0, 0).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A clickable thing: its box, a sprite, an animator, then its script.
    static T Thing<T>(string name, GameObject room, float x, float y, float width = 1, float height = 1) where T : Component, new() {
        GameObject g = Make(name, room, x, y);
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Every tile shares one non-usable text; its other fields are left to the caller.
    /// </summary>
    static T Tile<T>(string name, GameObject parent, float x, float y) where T : InteractiveEntity, new() {
        T tile = Thing<T>(name, parent, x, y);
        tile.NonUsableText = "This one will not move any more.";
        return tile;
    }

    // Rows of three tiles, wired to the puzzle's fields Tile1, Tile2, ...
    static void Tiles<T>(MonoBehaviour puzzle, int count, string name, GameObject room, float left, float top) where T : InteractiveEntity, new() {
        for(int i = 0; i < count; i++) {
            puzzle.GetType().GetField("Tile" + (i + 1)).SetValue(puzzle, Tile<T>(name + (i + 1), room, left + i % 3, top - i / 3));
        }
    }

    // The room's locked door to the next room, opened by its milestones if it has any.
    static Door Exit(GameObject room, GameObject next, params string[] milestones) {
        // Takes the room name after its first four characters, so "Room3" gives "Door3". Every
        // exit stands at x 4.5 with a 1 by 2 box.
        Door door = Thing<Door>("Door" + room.name.Substring(4), room, 4.5f, -1, 1, 2);
        door.Usable = false;
        door.NextRoom = next;
        door.NonUsableText = "The door is shut.";
        // With no milestones no reader is added, and the door stays unusable unless something else
        // opens it.
        if(milestones.Length > 0) {
            door.gameObject.AddComponent<InteractiveMilestoneReader>().Milestones = new List<string>(milestones);
        }
        return door;
    }

    /// <summary>
    /// Takes x, y pairs, so an odd count throws IndexOutOfRangeException. Points are named by owner
    /// and index: "SliderPath0", "SliderPath1".
    /// </summary>
    static List<Transform> Path(GameObject owner, params float[] points) {
        List<Transform> path = new List<Transform>();
        for(int i = 0; i < points.Length; i += 2) {
            path.Add(Make(owner.name + "Path" + i / 2, owner, points[i], points[i + 1]).transform);
        }
        return path;
    }
}
