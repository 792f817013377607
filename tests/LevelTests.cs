/*
 * Drives the level components through scripted frames. Each test builds its objects inactive with
 * their fields set, activates them, advances time with fixed frame lengths and checks positions,
 * rotations, body types, scenes and the console lines printed for sounds and errors. Timings are
 * chosen so that frame count times frame length lands exactly on each reach time or delay. Scene
 * tests register build callbacks with EngineHost.LoadBuild and rely on a requested scene loading
 * only at the end of the next frame.
 */
using System.Collections.Generic;
using CysaTo.CombatModule;
using CysaTo.FMODUtils;
using CysaTo.InteractionInterfaces;
using CysaTo.InteractionModule;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : TestScene
{
    /// <summary>
    /// Compares by the sum of absolute component differences, so small float drift from repeated
    /// steps still passes.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(System.Math.Abs(expected.x - actual.x) + System.Math.Abs(expected.y - actual.y) + System.Math.Abs(expected.z - actual.z) < 1e-4, $"{actual} is not {expected}");

    /// <summary>
    /// Uses the absolute dot product because q and -q describe the same rotation; a value near 1
    /// means the rotations match.
    /// </summary>
    private static void Near(Quaternion expected, Quaternion actual) =>
        Assert.True(System.Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w) > 0.99999f, "rotations differ");

    /// <summary>
    /// Takes an object that already holds an Elevator. A one-second reach time and a top at (0,4,0)
    /// mean four 0.25-second frames finish a trip.
    /// </summary>
    private static Elevator MakeElevator(GameObject gameObject) =>
        gameObject.GetComponent<Elevator>().SetField("reachTime", 1f).SetField("finalPosition", new Vector3(0, 4, 0));

    /// <summary>
    /// Half a second to turn to 90 degrees about z, so two 0.25-second frames complete the turn.
    /// </summary>
    private static Plank MakePlank() =>
        Inactive("Plank").AddComponent<Plank>().SetField("reachTime", 0.5f).SetField("finalRotation", Quaternion.Euler(0, 0, 90));

    [Fact]
    public void ElevatorDoorMovesThereAndBackWithItsSounds()
    {
        GameObject door = Inactive("Door");
        var source = new GameObject("Speaker");
        source.transform.position = new Vector3(1, 2, 0);
        DoorSoundPlay sounds = door.AddComponent<DoorSoundPlay>()
            .SetField("openSound", new GameObject("Open").AddComponent<PlaySound>().SetField("sound", "event:/Door/Open").SetField("sourceObject", source.transform))
            .SetField("closeSound", new GameObject("Close").AddComponent<PlaySound>().SetField("sound", "event:/Door/Close"));
        Elevator elevator = MakeElevator(door);
        door.SetActive(true);
        var lever = new UnityEvent();
        lever.AddListener(elevator.ActivateElevator);
        lever.AddListener(sounds.PlaySound);
        Frames(1, 0.25f);

        // The lever runs both listeners: the elevator starts up, and the expected output shows the
        // open one-shot printed at the Speaker position (1,2,0).
        lever.Invoke();
        Frames(2, 0.25f);
        // Calling ActivateElevator again while the door is still rising is expected to leave the
        // trip unchanged. The door is at (0,3,0) and still reaches (0,4,0) after two more frames,
        // which makes four frames, or one second, in all.
        elevator.ActivateElevator();
        Assert.Equal(new Vector3(0, 3, 0), door.transform.position);
        Frames(2, 0.25f);
        Assert.Equal(new Vector3(0, 4, 0), door.transform.position);

        // The second pull sends the door back down over another second and plays the close
        // one-shot. That PlaySound was given no source object, and the output reports it at
        // (0,0,0).
        lever.Invoke();
        Frames(4, 0.25f);
        Assert.Equal(Vector3.zero, door.transform.position);
        // Removing carriage returns lets the \n-joined expectation match the console's line
        // endings on any platform.
        Assert.Equal("FMOD one-shot event:/Door/Open at (1.00, 2.00, 0.00)\nFMOD one-shot event:/Door/Close at (0.00, 0.00, 0.00)\n", Output.Replace("\r", ""));
    }

    [Fact]
    public void PlankTurnsOnceToItsFinalRotation()
    {
        Plank plank = MakePlank();
        plank.gameObject.SetActive(true);
        Frames(1, 0.25f);

        plank.ActivatePlank();
        Frames(2, 0.25f);
        Near(Quaternion.Euler(0, 0, 90), plank.transform.rotation);

        // A second activation after the turn is checked to leave the plank at 90 degrees rather
        // than turning it further.
        plank.ActivatePlank();
        Frames(1, 0.25f);
        Near(Quaternion.Euler(0, 0, 90), plank.transform.rotation);
    }

    [Fact]
    public void ActivateOnNumberFiresOnlyOnTheRequiredCount()
    {
        Plank plank = MakePlank();
        GameObject door = Inactive("Door");
        Elevator elevator = MakeElevator(door.AddComponent<Elevator>().gameObject);
        GameObject counter = Inactive("Counter");
        // With requiredQuantity 3, the first two AddQuantity calls must not start anything. The
        // third starts both the plank and the elevator, and four 0.25-second frames then bring
        // both to their end states.
        ActivateOnNumber number = counter.AddComponent<ActivateOnNumber>()
            .SetField("requiredQuantity", 3).SetField("planks", new List<Plank> { plank }).SetField("elevator", elevator);
        plank.gameObject.SetActive(true);
        door.SetActive(true);
        counter.SetActive(true);
        Frames(1, 0.25f);

        number.AddQuantity();
        number.AddQuantity();
        Assert.False(elevator.GoingBack);

        number.AddQuantity();
        Frames(4, 0.25f);
        Near(Quaternion.Euler(0, 0, 90), plank.transform.rotation);
        Assert.Equal(new Vector3(0, 4, 0), door.transform.position);

        // After a fourth call past the count, the elevator reports GoingBack as true.
        number.AddQuantity();
        Assert.True(elevator.GoingBack);
    }

    [Fact]
    public void FallingObjectsDropOneByOneUntilReset()
    {
        var bodies = new List<Rigidbody2D>();
        var transforms = new List<Transform>();
        // Two rocks at (0,5,0) and (1,5,0) start as static bodies; a fall shows as a switch to
        // Dynamic.
        for (int i = 0; i < 2; i++)
        {
            var rock = new GameObject("Rock");
            rock.transform.position = new Vector3(i, 5, 0);
            Rigidbody2D body = rock.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Static;
            bodies.Add(body);
            transforms.Add(rock.transform);
        }
        GameObject trapObject = Inactive("Trap");
        FallingObjects trap = trapObject.AddComponent<FallingObjects>().SetField("delay", 1f).SetField("fallingObjects", transforms);
        trapObject.SetActive(true);
        Frames(1, 0.5f);

        // The first rock drops at once. The repeated ActivateTrap call does not drop the second
        // rock early: with the 1-second delay it stays Static after 0.5 s and turns Dynamic only
        // after a full second.
        trap.ActivateTrap();
        trap.ActivateTrap();
        Assert.Equal(RigidbodyType2D.Dynamic, bodies[0].bodyType);
        Frames(1, 0.5f);
        Assert.Equal(RigidbodyType2D.Static, bodies[1].bodyType);
        Frames(1, 0.5f);
        Assert.Equal(RigidbodyType2D.Dynamic, bodies[1].bodyType);

        // Moving a dropped rock and then resetting checks that ResetObjects restores the start
        // position (0,5,0) and static bodies, and that the trap can be fired again afterwards.
        transforms[0].position = new Vector3(0, -3, 0);
        trap.ResetObjects();
        Assert.All(bodies, body => Assert.Equal(RigidbodyType2D.Static, body.bodyType));
        Assert.Equal(new Vector3(0, 5, 0), transforms[0].position);
        trap.ActivateTrap();
        Frames(2, 0.5f);
        Assert.Equal(RigidbodyType2D.Dynamic, bodies[0].bodyType);
    }

    private static SwitchingPlatform MakePlatform(GameObject gameObject, bool deactivateOnStart, Material active, Material inactive)
    {
        // Euler(0,0,90) turns the local up axis (0,1,0) into world (-1,0,0), so a hideDeep of 2
        // along it gives the expected hidden position (-2,0,0).
        gameObject.transform.rotation = Quaternion.Euler(0, 0, 90);
        gameObject.AddComponent<BoxCollider2D>();
        // The tests read slot 1 of sharedMaterials to see which of the two platform materials is
        // current.
        gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), active };
        return gameObject.AddComponent<SwitchingPlatform>().SetField("hideDeep", 2f).SetField("deactivateOnStart", deactivateOnStart)
            .SetField("activePlatform", active).SetField("deactivePlatform", inactive);
    }

    [Fact]
    public void SwitchingPlatformHidesAlongItsUpAxisAndShowsAgain()
    {
        Material active = new Material(), inactive = new Material();
        GameObject shown = Inactive("Platform");
        SwitchingPlatform platform = MakePlatform(shown, false, active, inactive);
        SwitchPlatformActivate toggle = shown.AddComponent<SwitchPlatformActivate>();
        shown.SetActive(true);
        Frames(1, 0.1f);

        // Hiding moves the platform, puts the inactive material in slot 1 and disables the
        // collider; the second toggle undoes all three.
        toggle.TogglePlatform();
        Near(new Vector3(-2, 0, 0), shown.transform.position);
        Assert.Same(inactive, shown.GetComponent<MeshRenderer>().sharedMaterials[1]);
        Assert.False(shown.GetComponent<BoxCollider2D>().enabled);

        toggle.TogglePlatform();
        Near(Vector3.zero, shown.transform.position);
        Assert.Same(active, shown.GetComponent<MeshRenderer>().sharedMaterials[1]);
        Assert.True(platform.Activated && shown.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void SwitchPlatformUpdateShowsAndHidesOnItsTimers()
    {
        GameObject timed = Inactive("Timed Platform");
        SwitchingPlatform platform = MakePlatform(timed, true, new Material(), new Material());
        // The platform starts hidden because of deactivateOnStart. Traced with 0.5-second frames:
        // it is shown after two frames (1 s, showingTime), still shown at 2.5 s, and hidden at 3
        // s, which is hidingTime (2 s) after it appeared.
        timed.AddComponent<SwitchPlatformUpdate>().SetField("showingTime", 1f).SetField("hidingTime", 2f);
        timed.SetActive(true);
        Assert.False(platform.Activated);

        Frames(2, 0.5f);
        Assert.True(platform.Activated);
        Frames(3, 0.5f);
        Assert.True(platform.Activated);
        Frames(1, 0.5f);
        Assert.False(platform.Activated);
    }

    [Fact]
    public void RotateObjectKeepsItsRotationAcrossScenes()
    {
        var planet = ScriptableObject.CreateInstance<PlanetTransformScriptableObject>();
        planet.Rotation = Quaternion.identity;
        RotateObject rotating = null;
        // Build runs for whichever of the two scenes loads, so rotating points at the current
        // scene's RotateObject while planet carries the rotation between scenes.
        void Build()
        {
            GameObject gameObject = Inactive("Planet");
            rotating = gameObject.AddComponent<RotateObject>().SetField("rotationSpeed", new Vector3(0, 0, 90)).SetField("planetTransform", planet);
            gameObject.SetActive(true);
        }
        // LoadBuild builds Planet A straight away. At 90 degrees per second about z, one
        // 0.5-second frame turns the stored rotation to 45 degrees.
        EngineHost.LoadBuild(("Planet A", Build), ("Planet B", Build));

        Frames(1, 0.5f);
        Near(Quaternion.Euler(0, 0, 45), planet.Rotation);

        RotateObject first = rotating;
        // The load waits for the end of the next frame. During that frame the old object turns the
        // stored rotation to 90 degrees; it is then destroyed, and the new object starts from 90
        // degrees. One more frame takes it to 135.
        SceneManager.LoadScene("Planet B");
        EngineHost.RunFrame(0.5f);
        // The comparison with null treats the destroyed object as null even though the reference
        // is still held.
        Assert.True(first == null);
        Near(Quaternion.Euler(0, 0, 90), rotating.transform.rotation);
        EngineHost.RunFrame(0.5f);
        Near(Quaternion.Euler(0, 0, 135), planet.Rotation);
    }

    [Fact]
    public void SaveSystemAndChangeSceneLoadTheirScenes()
    {
        GameObject menu = null;
        // Every scene in the build list runs this same Build, so menu is reassigned to the new
        // scene's object after each load, and the components are fetched from it afresh.
        void Build()
        {
            menu = new GameObject("Menu");
            menu.AddComponent<SaveSystem>();
            menu.AddComponent<Quit>();
            menu.AddComponent<ChangeScene>().SetField("sceneName", "Level 1");
        }
        EngineHost.LoadBuild(("Menu", Build), ("Level 1", Build), ("Level 2", Build));

        // Save(2) followed by LoadSavedLevel loads build index 2 after the frame; Restart makes
        // the next LoadSavedLevel load index 0.
        menu.GetComponent<SaveSystem>().Save(2);
        menu.GetComponent<SaveSystem>().LoadSavedLevel();
        EngineHost.RunFrame(0.1f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        menu.GetComponent<SaveSystem>().Restart();
        menu.GetComponent<SaveSystem>().LoadSavedLevel();
        EngineHost.RunFrame(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        menu.GetComponent<ChangeScene>().ChangeToScene();
        EngineHost.RunFrame(0.1f);
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        GameObject before = menu;
        // ReloadScene destroys and rebuilds Level 1, so the old menu reads as null while menu now
        // holds the rebuilt object. ChangeToNextScene then moves from index 1 to Level 2 at index
        // 2.
        menu.GetComponent<ChangeScene>().ReloadScene();
        EngineHost.RunFrame(0.1f);
        Assert.True(before == null && SceneManager.GetActiveScene().name == "Level 1");
        menu.GetComponent<ChangeScene>().ChangeToNextScene();
        EngineHost.RunFrame(0.1f);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);

        // SceneManager refuses an unknown name: it logs an error and sets no pending load, so the
        // active scene stays Level 2.
        menu.GetComponent<ChangeScene>().SetField("sceneName", "Nowhere").ChangeToScene();
        EngineHost.RunFrame(0.1f);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        Assert.Contains("Error: Scene 'Nowhere'", Output);

        // Quitting is observed through EngineHost.QuitRequested.
        menu.GetComponent<Quit>().AppQuit();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ReappearPlayerOnDeathMovesThePlayerToTheCheckpoint()
    {
        var player = new GameObject("Player");
        GameObject checkpoint = Inactive("Checkpoint");
        checkpoint.transform.position = new Vector3(3, 1, 0);
        ReappearPlayerOnDeath reappear = checkpoint.AddComponent<ReappearPlayerOnDeath>().SetField("playerBodyTransform", player.transform);
        checkpoint.SetActive(true);

        // The player is moved to the checkpoint's own position, (3,1,0).
        reappear.ReappearPlayer();

        Assert.Equal(new Vector3(3, 1, 0), player.transform.position);
    }

    [Fact]
    public void ToggleSoundStartsAndStopsItsEventAtTheSource()
    {
        var source = new GameObject("Radio");
        GameObject speaker = Inactive("Speaker");
        ToggleSound sound = speaker.AddComponent<ToggleSound>().SetField("sound", "event:/Music")
            .SetField("sourceObject", source.transform).SetField("sourceRigidbody", source.AddComponent<Rigidbody2D>());
        speaker.SetActive(true);

        // Toggles alternate between start and stop at the source's current position: start at the
        // origin, then stop and restart at (2,0,0) after the move. Disabling the component then
        // stops the running event, which gives the fourth line.
        sound.ToggleSoundAtObject();
        source.transform.position = new Vector3(2, 0, 0);
        sound.ToggleSoundAtObject();
        sound.ToggleSoundAtObject();
        sound.enabled = false;

        Assert.Equal("FMOD start event:/Music at (0.00, 0.00, 0.00)\nFMOD stop event:/Music at (2.00, 0.00, 0.00)\n"
            + "FMOD start event:/Music at (2.00, 0.00, 0.00)\nFMOD stop event:/Music at (2.00, 0.00, 0.00)\n", Output.Replace("\r", ""));
    }

    [Fact]
    public void ToggleSoundWithoutASourceLogsAndPlaysNothing()
    {
        ToggleSound sound = new GameObject("Silent").AddComponent<ToggleSound>().SetField("sound", "event:/Music");

        sound.ToggleSoundAtObject();

        // The error names the component's object, and no FMOD line is printed.
        Assert.Equal("Error: Source Rigidbody o Source Object not set in Silent\n", Output.Replace("\r", ""));
    }

    [Fact]
    public void ActivateAndDisableHandsItsModulesToTheActivableAndFreezes()
    {
        var key = new GameObject("Key");
        var effects = new EffectList { Effects = { "burn" } };
        var weapon = new GameObject("Weapon");
        weapon.AddComponent<MonoEffectListProperty>().Property = effects;
        var received = new List<EffectList>();
        var receiver = new GameObject("Receiver").AddComponent<EffectReceiver>();
        receiver.OnEffectsReceived.AddListener(received.Add);

        var block = new GameObject("Block");
        GameObject lockObject = Inactive("Lock");
        lockObject.AddComponent<DestroyObject>().AssignedObject = block;
        DestoyAfterCheck check = lockObject.AddComponent<DestoyAfterCheck>().SetField("objectoToCheck", key);
        GetEffectList getEffects = lockObject.AddComponent<GetEffectList>();
        getEffects.EffectReceiver = receiver;
        Activable activable = lockObject.AddComponent<Activable>();
        // Each activation reaches both listeners. The test expects block to be destroyed only for
        // a player carrying the key, and the effect list to reach the receiver from a player
        // carrying the weapon.
        activable.OnActivated.AddListener(check.CheckAndDestroy);
        activable.OnActivated.AddListener(getEffects.ReceiveInteraction);
        lockObject.SetActive(true);
        Frames(1, 0.1f);

        // Builds a separate player whose Activator carries the given module objects; its rigidbody
        // is handed over so the constraints can be checked.
        ActivateAndDisable Player(params GameObject[] modules)
        {
            GameObject player = Inactive("Player");
            Activator activator = player.AddComponent<Activator>();
            activator.ModuleContainers.ModuleGameObjects.AddRange(modules);
            ActivateAndDisable activate = player.AddComponent<ActivateAndDisable>()
                .SetField("activator", activator).SetField("rigidbody2D", player.AddComponent<Rigidbody2D>());
            player.SetActive(true);
            return activate;
        }

        // A player holding only the weapon delivers its burn effect list to the receiver but
        // leaves block in place.
        Player(weapon).Activate(activable);
        EngineHost.RunFrame(0.1f);
        Assert.True(block);
        Assert.Equal(new[] { effects }, received);

        ActivateAndDisable withKey = Player(key);
        // For the player holding the key, block is destroyed by the end of the frame and the
        // player's body is frozen on every axis. Assert.False(block) relies on a destroyed object
        // converting to false.
        withKey.Activate(activable);
        EngineHost.RunFrame(0.1f);
        Assert.False(block);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, withKey.GetComponent<Rigidbody2D>().constraints);
    }
}
