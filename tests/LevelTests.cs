/*
 * Drives the level scripts through short simulated scenes and checks what they do to the player,
 * the angels, the cracks and portal, the panels, the music and scene loads. Small builders put the
 * pieces together the way a level holds them: a player whose camera child carries its only
 * collider, a crack container with an inactive portal and completion panel, and angel groups whose
 * members move by agent. Tests advance single frames with Engine.Step or simulated seconds with
 * Engine.Run. Many read static state such as NinjaPlayer.UserParams,
 * TimeSpaceCrack.DestroyedCracksCount, Application.loads and Analytics.sent, so they rely on that
 * state starting fresh in each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    // The player, with its camera "NinjaCam" looking along +z and its failure panel.
    static NinjaPlayer Player()
    {
        // NinjaPlayer and NinjaFPSController share this object; AngelGroup is wired to the
        // controller, and the walking tests read its Backward flag.
        GameObject player = new GameObject("Player", typeof(NinjaPlayer), typeof(NinjaFPSController));
        // The camera child holds the player's only collider, so trigger tests pass
        // player.GetComponentInChildren<Collider>() to OnTriggerEnter to stand for the player
        // touching something.
        new GameObject("NinjaCam", typeof(Camera), typeof(Collider)).transform.SetParent(player.transform);
        // Restart is true for the failure panel and false for the portal's completion panel built
        // in Cracks.
        player.GetComponent<NinjaPlayer>().FailurePanel = Panel(true);
        return player.GetComponent<NinjaPlayer>();
    }

    // A mission-completed panel with its texts, inactive as in the scene.
    static MissionCompleted Panel(bool restart)
    {
        MissionCompleted panel = Add<MissionCompleted>("Panel", null, false);
        panel.Restart = restart;
        // Each public Text field of MissionCompleted, such as text1, text2, TextCoins and
        // TextSpeed, gets its own child Text named after the field, so tests can read whatever the
        // panel writes without listing the fields by hand.
        foreach (var field in typeof(MissionCompleted).GetFields().Where(f => f.FieldType == typeof(Text)))
            field.SetValue(panel, Add<Text>(field.Name, panel));
        return panel;
    }

    // The cracks, and the portal that they open, inactive with its mission-completed panel.
    static TimeCracksContainer Cracks(int count)
    {
        TimeCracksContainer cracks = Add<TimeCracksContainer>("Cracks");
        for (int i = 0; i < count; i++) Add<TimeSpaceCrack>("Crack", cracks);
        // The portal starts inactive, so opening it shows up as activeSelf turning true.
        cracks.Portal = Add<PortalScript>("Portal", null, false);
        cracks.Portal.MissionCompletedPanel = Panel(false);
        return cracks;
    }

    static AngelGroup Angels(NinjaPlayer player, params Vector3[] places)
    {
        AngelGroup group = Add<AngelGroup>("Angels");
        // Without this link a visible angel would have no walker whose Backward flag it could set.
        group.Ninjacontroller = player.GetComponent<NinjaFPSController>();
        foreach (Vector3 place in places)
        {
            // Each angel is moved by its NavMeshAgent; tests reach the angels through GetAngel in
            // the order of places.
            GameObject angel = new GameObject("Angel", typeof(NavMeshAgent), typeof(Angel), typeof(AngelNavigator));
            angel.transform.SetParent(group.transform);
            angel.transform.position = place;
        }
        return group;
    }

    static AudioTheme Music()
    {
        AudioTheme music = new GameObject("Music", typeof(AudioSource), typeof(AudioTheme)).GetComponent<AudioTheme>();
        // Two distinct named clips let Assert.Same tell which theme the AudioSource holds.
        music.MainTheme = new AudioClip { name = "main" };
        music.RunAwayTheme = new AudioClip { name = "run" };
        return music;
    }

    [Fact]
    public void TheTitleFadesOutThenThePlayerWalksAndShowFadesItIn()
    {
        Player();
        HelpAnimation help = Add<HelpAnimation>("Help");
        help.help1 = Add<CanvasGroup>("Help1", null, false);
        GameObject hud = new GameObject("Hud");
        LevelName title = Add<LevelName>("Title", Add<Transform>("Canvas", hud.transform));
        title.gameObject.AddComponent<CanvasGroup>();
        title.Duration = 1;
        // After the first frame the title's Canvas is expected to have left Hud for the scene
        // root.
        Engine.Step();
        Assert.Null(title.transform.parent.parent);
        // With Duration 1 the title still shows at 2.9 s and is gone by 3.2 s, when the first help
        // card appears.
        Engine.Run(2.9f);
        Assert.True(title.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.False(title.gameObject.activeSelf);
        Assert.True(help.help1.gameObject.activeSelf);
        // The player is held still for about 7 s: NinjaSpeed is still 0 after 2.9 + 0.3 + 3.8 =
        // 7.0 s and is 1 after another 0.2 s.
        Engine.Run(3.8f);
        Assert.Equal(0f, NinjaFPSController.NinjaSpeed);
        Engine.Run(0.2f);
        Assert.Equal(1f, NinjaFPSController.NinjaSpeed);
        // Show is expected to fade the reactivated title back in to full alpha within 4.1 s.
        title.gameObject.SetActive(true);
        title.Show();
        Engine.Run(4.1f);
        Assert.True(title.GetComponent<CanvasGroup>().alpha > 0.99f);
    }

    [Fact]
    public void ThePlayerWalksLevelAlongTheViewAndBackward()
    {
        NinjaPlayer player = Player();
        // The camera is turned 90 degrees to face +x and pitched 30 degrees; the walk follows the
        // heading only, so y stays 0.
        player.transform.GetChild(0).localRotation = Quaternion.Euler(30, 90, 0);
        NinjaPlayer.UserParams.Speed = 2;
        NinjaFPSController.NinjaSpeed = 1;
        Engine.Step();
        Assert.Equal(Vector3.zero, player.transform.position);
        // Set again after the first frame, which leaves the player at the origin, so the timed
        // walk below runs at full speed.
        NinjaFPSController.NinjaSpeed = 1;
        Engine.Run(1);
        // Speed 2 times NinjaSpeed 1 over 1 s gives 2 units along x.
        Assert.Equal(2f, player.transform.position.x, 0.01f);
        Assert.Equal(0f, player.transform.position.y, 0.001f);
        player.GetComponent<NinjaFPSController>().Backward = true;
        Engine.Run(0.5f);
        // Backing up for 0.5 s at the same rate takes 1 unit off, from x = 2 back to 1.
        Assert.Equal(1f, player.transform.position.x, 0.01f);
    }

    [Fact]
    public void AVisibleAngelNearbyMakesThePlayerBackAway()
    {
        NinjaPlayer player = Player();
        NinjaFPSController walker = player.GetComponent<NinjaFPSController>();
        AngelGroup group = Angels(player, new Vector3(0, 0, 4), new Vector3(0, 0, 30));
        Engine.Step();
        Assert.False(walker.Backward);
        // Before either angel is seen, the nearer one at z = 4 gives the closer distance.
        Assert.Equal(4f, group.CloserAngelDistance, 0.1f);
        group.GetAngel(0).gameObject.SendMessage("OnBecameVisible");
        Engine.Step();
        Assert.True(walker.Backward);
        // Once the angel at z = 4 is seen the player backs away, and the closer distance is
        // expected to come from the other angel at z = 30.
        Assert.Equal(30f, group.CloserAngelDistance, 0.5f);
        // A long backing duration keeps time from ending the retreat during the loop, so only
        // distance decides.
        NinjaPlayer.UserParams.BackwardWalkingDuration = 50;
        // At 19 units the retreat holds and at 21 it ends; moving the angel back to 19 afterwards
        // does not start it again.
        foreach (var (distance, backward) in new[] { (19f, true), (21f, false), (19f, false) })
        {
            group.GetAngel(0).transform.position = new Vector3(0, 0, distance);
            Engine.Step();
            Assert.Equal(backward, walker.Backward);
        }
        // StopAngels(true) is expected to freeze the whole group, so even the unseen angel at z =
        // 30 stays put for a second.
        group.StopAngels(true);
        Vector3 place = group.GetAngel(1).transform.position;
        Engine.Run(1);
        Assert.Equal(place, group.GetAngel(1).transform.position);
    }

    [Fact]
    public void AWaitingAngelChasesOnceSeenNearAndStandsWhileSeenOrStopped()
    {
        Angel angel = Angels(Player(), new Vector3(0, 0, 12)).GetAngel(0);
        // With ActivateWhenUserFound the angel waits until it has seen the player near; at z = 12
        // neither visibility change starts it.
        angel.GetComponent<AngelNavigator>().ActivateWhenUserFound = true;
        foreach (string seen in new[] { "OnBecameInvisible", "OnBecameVisible", "OnBecameInvisible" })
        {
            angel.gameObject.SendMessage(seen);
            Engine.Run(1);
            Assert.Equal(12f, angel.transform.position.z);
        }
        // At z = 8 it counts as near, yet it still stands while visible.
        angel.transform.position = new Vector3(0, 0, 8);
        angel.gameObject.SendMessage("OnBecameVisible");
        Engine.Run(1);
        Assert.Equal(8f, angel.transform.position.z);
        // Out of sight it moves at the NavMeshAgent default speed of 3.5, so one second takes it
        // from z = 8 to 4.5.
        angel.gameObject.SendMessage("OnBecameInvisible");
        Engine.Run(1);
        Assert.Equal(4.5f, angel.transform.position.z, 0.1f);
        // A FollowingEye in the scene is expected to hold the angel still even while it is unseen.
        FollowingEye eye = Add<FollowingEye>("Eye");
        Engine.Run(1);
        Assert.Equal(4.5f, angel.transform.position.z, 0.1f);
        Object.Destroy(eye.gameObject);
        // With the eye gone, StopAngel(true) keeps the angel standing.
        angel.StopAngel(true);
        Engine.Run(1);
        Assert.Equal(4.5f, angel.transform.position.z, 0.1f);
    }

    [Fact]
    public void AnAngelsTouchRestartsTheLevel()
    {
        // Loading cursed2 first makes it the current level, so the restart shows up as a second
        // load of it.
        Application.LoadLevel("cursed2");
        NinjaPlayer player = Player();
        Cracks(3);
        Add<MissionGenerator>("Generator");
        AngelTrigger trigger = Add<AngelTrigger>("Trigger", Angels(player, new Vector3(0, 0, 20)).GetAngel(0));
        Engine.Step();
        // A nonzero crack count lets the test see the restart set it back to 0.
        TimeSpaceCrack.DestroyedCracksCount = 2;
        // A collider that is not the player's camera does not count as a touch.
        trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Rock"));
        Assert.False(player.FailurePanel.gameObject.activeSelf);
        trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponentInChildren<Collider>());
        Assert.True(player.FailurePanel.gameObject.activeSelf);
        Assert.Equal("They got you", player.FailurePanel.text1.text);
        // About 4 s after the touch the level restarts: the crack count is 0, cursed2 is loaded
        // again, the failure panel is hidden and one level_missionfinish event names the restarted
        // level.
        Engine.Run(4.1f);
        Assert.Equal(0, TimeSpaceCrack.DestroyedCracksCount);
        Assert.Equal(new[] { "cursed2", "cursed2" }, Application.loads);
        Assert.False(player.FailurePanel.gameObject.activeSelf);
        var (name, data) = Assert.Single(Analytics.sent);
        Assert.Equal("level_missionfinish", name);
        Assert.Equal("cursed2", data["restarting level"]);
    }

    [Fact]
    public void FallingBelowTheMinimumHeightIsAHit()
    {
        NinjaPlayer player = Player();
        Cracks(3);
        player.gameObject.AddComponent<CustomHeightController>();
        Engine.Step();
        Assert.False(player.FailurePanel.gameObject.activeSelf);
        // y = -11 lies below the minimum height, so the next frame shows the failure panel just as
        // an angel's touch does.
        player.transform.position = new Vector3(0, -11, 0);
        Engine.Step();
        Assert.True(player.FailurePanel.gameObject.activeSelf);
    }

    [Fact]
    public void FixingTheTargetCracksOpensThePortal()
    {
        // Three screwdriver units are enough for three fixes at one unit each, ending at 0.
        NinjaPlayer.UserParams.ScrewDriver = 3;
        TimeCracksContainer cracks = Cracks(3);
        Engine.Step();
        TimeSpaceCrack[] all = cracks.GetComponentsInChildren<TimeSpaceCrack>();
        all[0].OnFixClick();
        all[1].OnFixClick();
        // The portal is checked a frame after the clicks; two of three cracks fixed leaves it
        // shut.
        Engine.Step();
        Assert.False(cracks.Portal.gameObject.activeSelf);
        all[2].OnFixClick();
        Engine.Step();
        Assert.True(cracks.Portal.gameObject.activeSelf);
        // Fixed cracks are destroyed, yet GetCracksCount still reports the target of 3.
        Assert.Empty(cracks.GetComponentsInChildren<TimeSpaceCrack>());
        Assert.Equal(3, cracks.GetCracksCount());
        Assert.Equal(0f, NinjaPlayer.UserParams.ScrewDriver);
    }

    [Fact]
    public void ACrackIsFixedOnlyWithEnergyAndWhileInteractable()
    {
        // Half a unit is too little for a fix, so the first click does nothing.
        NinjaPlayer.UserParams.ScrewDriver = 0.5f;
        TimeCracksContainer cracks = Cracks(1);
        Engine.Step();
        TimeSpaceCrack crack = cracks.GetComponentInChildren<TimeSpaceCrack>();
        crack.OnFixClick();
        NinjaPlayer.UserParams.ScrewDriver = 1;
        // With a full unit but the cracks made non-interactable, the click still does nothing.
        cracks.TimeCrakcsInteractable(false);
        crack.OnFixClick();
        Assert.Equal(0, TimeSpaceCrack.DestroyedCracksCount);
        cracks.TimeCrakcsInteractable(true);
        crack.OnFixClick();
        Assert.Equal(1, TimeSpaceCrack.DestroyedCracksCount);
        // The fixed crack is destroyed, so the component converts to false.
        Assert.False(crack);
    }

    [Fact]
    public void EnteringTheOpenPortalCompletesTheMissionAndMovesOn()
    {
        Application.LoadLevel("cursed2");
        NinjaPlayer player = Player();
        TimeCracksContainer cracks = Cracks(3);
        MissionCompleted panel = cracks.Portal.MissionCompletedPanel;
        panel.Nextlevel = "darkroom2";
        NinjaPlayer.UserParams.Coins = 7;
        Engine.Step();
        // Three destroyed cracks out of three open the portal on the next frame.
        TimeSpaceCrack.DestroyedCracksCount = 3;
        Engine.Step();
        // Entering saves score and total under the level's name as 3 and 3 and fills the panel
        // texts, but the current level stays cursed2 until about 4 s later, when darkroom2 is
        // unlocked and loaded and one analytics event names the finished level.
        cracks.Portal.gameObject.SendMessage("OnTriggerEnter", player.GetComponentInChildren<Collider>());
        Assert.Equal(3, PlayerPrefs.GetInt("cursed2_SCORE", -1));
        Assert.Equal(3, PlayerPrefs.GetInt("cursed2_TOTAL", -1));
        Assert.Equal("Coins: 7", panel.TextCoins.text);
        Assert.Equal("Walking speed: 1", panel.TextSpeed.text);
        Assert.Equal("Nice Job!", panel.text1.text);
        Assert.Equal("Moving to the next dimension", panel.text2.text);
        Assert.Equal("cursed2", Application.loadedLevelName);
        Engine.Run(4);
        Assert.Equal(1, PlayerPrefs.GetInt("darkroom2_UNLOCKED", -1));
        Assert.Equal("darkroom2", Application.loadedLevelName);
        Assert.Equal("cursed2", Assert.Single(Analytics.sent).data["finished level"]);
    }

    [Fact]
    public void TheMissionEndsThroughTheLevelSwitcherOrInTheEndScene()
    {
        Application.LoadLevel("crystalplanet");
        AudioTheme music = Music();
        MissionCompleted panel = Cracks(0).Portal.MissionCompletedPanel;
        panel.Nextlevel = "labyrinth";
        // With LoadWithLevelSwitcher the next level is not loaded directly: after about 4 s a
        // PersistentSettings object carries NextLevel, the LevelSwitcher scene loads, the music
        // stops and SceneObjectToHide is hidden.
        panel.LoadWithLevelSwitcher = true;
        panel.SceneObjectToHide = new GameObject("World");
        Engine.Step();
        // Activating the panel by itself starts the completion sequence; no portal entry is
        // needed.
        panel.gameObject.SetActive(true);
        Engine.Run(4);
        Assert.Equal("labyrinth", GameObject.Find("PersistentSettings").GetComponent<PersistentSettings>().NextLevel);
        Assert.Equal(new[] { "crystalplanet", "LevelSwitcher" }, Application.loads);
        Assert.Equal(1, PlayerPrefs.GetInt("labyrinth_UNLOCKED", -1));
        Assert.False(music.GetComponent<AudioSource>().isPlaying);
        Assert.False(panel.SceneObjectToHide.activeSelf);
        // A panel with LevelToUnlock and SceneToLoad acts as soon as it is activated, unlocking
        // bedroom and loading endscreen with no wait.
        MissionCompleted last = Panel(false);
        last.LevelToUnlock = "bedroom";
        last.SceneToLoad = "endscreen";
        last.gameObject.SetActive(true);
        Assert.Equal(1, PlayerPrefs.GetInt("bedroom_UNLOCKED", -1));
        Assert.Equal("Your are great!", last.text2.text);
        Assert.Equal("endscreen", Application.loadedLevelName);
    }

    [Fact]
    public void TheFirstFixedCrackShowsTheAngelHintAndStartsTheRunMusic()
    {
        Player();
        AudioTheme music = Music();
        AngelArrowScript arrow = Add<AngelArrowScript>("Arrow holder");
        arrow.arrow = new GameObject("Arrow");
        // The arrow starts hidden, so showing it on the first fix can be seen.
        arrow.arrow.SetActive(false);
        Add<AngelHelper>("Helper");
        NinjaPlayer.UserParams.ScrewDriver = 2;
        TimeCracksContainer cracks = Cracks(2);
        Engine.Step();
        // The level's first fix shows the angel arrow and switches the music to the run theme.
        cracks.GetComponentInChildren<TimeSpaceCrack>().OnFixClick();
        Assert.True(arrow.arrow.activeSelf);
        Assert.Same(music.RunAwayTheme, music.GetComponent<AudioSource>().clip);
        Object.Destroy(arrow.gameObject);
        music.PlayMainTheme();
        // Resetting the count makes the next click the first fix again; with the arrow holder
        // destroyed, the music is expected to stay on the main theme.
        TimeSpaceCrack.DestroyedCracksCount = 0;
        cracks.GetComponentInChildren<TimeSpaceCrack>().OnFixClick();
        Assert.Same(music.MainTheme, music.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void HelpFadesInAndOnceOverTheCracksCanBeFixed()
    {
        TimeCracksContainer cracks = Cracks(1);
        HelpAnimation help = Add<HelpAnimation>("Help");
        help.generator = Add<MissionGenerator>("Generator");
        help.help1 = Add<CanvasGroup>("Help1", null, false);
        help.help2 = Add<CanvasGroup>("Help2", null, false);
        Engine.Step();
        // Made non-interactable first, so the end of the help can be seen turning the cracks back
        // on.
        cracks.TimeCrakcsInteractable(false);
        help.ShowHelp1();
        help.ShowHelp2();
        Assert.True(help.help1.gameObject.activeSelf && help.help2.gameObject.activeSelf);
        // Each card becomes active at alpha 0 and fades to 1 within half a second.
        Assert.Equal(0f, help.help1.alpha);
        Engine.Run(0.5f);
        Assert.Equal(1f, help.help1.alpha);
        Assert.Equal(1f, help.help2.alpha);
        // Ending the help hides both cards and makes the cracks fixable again.
        help.HelpAnimationIsOver();
        Assert.False(help.help1.gameObject.activeSelf || help.help2.gameObject.activeSelf);
        Assert.True(cracks.GetComponentInChildren<TimeSpaceCrack>().Interactable);
    }

    [Fact]
    public void TheCursedPlanetRaisesTheScrewDriverToThreeAndNeverLowersIt()
    {
        // The cursed planet setup raises a screwdriver count below 3 up to 3 but leaves 5
        // unchanged.
        NinjaPlayer.UserParams.ScrewDriver = 1;
        new GameObject("Generator", typeof(MissionGenerator), typeof(CursedPlanetSpecificInit));
        Engine.Step();
        Assert.Equal(3f, NinjaPlayer.UserParams.ScrewDriver);
        NinjaPlayer.UserParams.ScrewDriver = 5;
        new GameObject("Generator", typeof(MissionGenerator), typeof(CursedPlanetSpecificInit));
        Engine.Step();
        Assert.Equal(5f, NinjaPlayer.UserParams.ScrewDriver);
    }

    [Fact]
    public void TheLabyrinthKeepsThePortalActive()
    {
        PortalScript portal = Add<PortalScript>("Portal", null, false);
        LabyrintCustomInit init = Add<LabyrintCustomInit>("Init", null, false);
        init.portal = portal;
        // Enabling the init activates the portal at once, and it turns the portal on again the
        // next frame after it is switched off.
        init.gameObject.SetActive(true);
        Assert.True(portal.gameObject.activeSelf);
        portal.gameObject.SetActive(false);
        Engine.Step();
        Assert.True(portal.gameObject.activeSelf);
    }

    [Fact]
    public void TheSecretPathShowsItsObjectAndTheFirstAngel()
    {
        Angel angel = Angels(Player(), new Vector3(0, 0, 20)).GetAngel(0);
        // The angel starts inactive; enabling the secret path shows both the hidden bridge and the
        // group's first angel.
        angel.gameObject.SetActive(false);
        SecretPath path = Add<SecretPath>("Path", null, false);
        path.InvisibleObject = new GameObject("Bridge");
        path.InvisibleObject.SetActive(false);
        path.gameObject.SetActive(true);
        Assert.True(path.InvisibleObject.activeSelf && angel.gameObject.activeSelf);
    }

    [Fact]
    public void MessagesShowOneAtATimeUnderTheCameraForThreeSeconds()
    {
        Camera camera = Add<Camera>("Camera");
        NinjaMessage hook = Add<NinjaMessage>("Message", null, false);
        hook.label = Add<Text>("Label", hook);
        Add<NinjaMessageController>("Messages").NinjaMessageHook = hook;
        // Both messages are queued before the first frame: the first shows as the single
        // NinjaMessage under the camera, the second replaces it after 3 s, and after 3 s more none
        // remain.
        NinjaMessageController.AddMessage("first");
        NinjaMessageController.AddMessage("second");
        Engine.Step();
        Assert.Equal("first", Assert.Single(camera.GetComponentsInChildren<NinjaMessage>()).label.text);
        Engine.Run(3.1f);
        Assert.Equal("second", Assert.Single(camera.GetComponentsInChildren<NinjaMessage>()).label.text);
        Engine.Run(3);
        Assert.Empty(camera.GetComponentsInChildren<NinjaMessage>());
        // The hook's label stays null, so the messages shown under the camera are copies of it.
        Assert.Null(hook.label.text);
    }

    [Fact]
    public void TheMusicPlaysItsThemesAndStops()
    {
        AudioTheme music = Music();
        AudioSource source = music.GetComponent<AudioSource>();
        // The first frame starts the main theme playing.
        Engine.Step();
        Assert.Same(music.MainTheme, source.clip);
        Assert.True(source.isPlaying);
        music.PlayRunTheme();
        Assert.Same(music.RunAwayTheme, source.clip);
        music.PlayMainTheme();
        Assert.Same(music.MainTheme, source.clip);
        music.StopAll();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void ATriggerEntryPlaysTheCollisionSound()
    {
        GameObject box = new GameObject("Box", typeof(AudioSource), typeof(ObjectCollisionSound));
        // A collider entering the trigger plays the box's sound; the AudioSource only records
        // isPlaying.
        box.SendMessage("OnTriggerEnter", Add<Collider>("Player"));
        Assert.True(box.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ExplosionsComeEveryTwoToFourSecondsUntilTheListIsEmpty()
    {
        randomexplosions explosions = Add<randomexplosions>("Explosions");
        GameObject prefab = new GameObject("Boom");
        prefab.SetActive(false);
        explosions.ExplosionsPrefabs = new[] { prefab };
        // No explosion comes in the first 2 s, since each delay is at least 2 s.
        Engine.Run(2);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Boom(Clone)");
        Engine.Run(2.02f);
        // By 4 s one has come, or two when both delays were 2 s.
        GameObject[] booms = Engine.objects.Where(o => o.name == "Boom(Clone)").ToArray();
        Assert.InRange(booms.Length, 1, 2);
        Assert.All(booms, b => Assert.True(b.activeSelf));
        // With the prefab list empty no new explosion spawns over 10 s, and the spawned ones stay
        // in place.
        explosions.ExplosionsPrefabs = new GameObject[0];
        Engine.Run(10);
        Assert.Equal(booms.Length, Engine.objects.Count(o => o.name == "Boom(Clone)"));
    }

    [Fact]
    public void TheBillboardFacesTheMainCamera()
    {
        Add<Camera>("Camera");
        Billboard board = Add<Billboard>("Board");
        // The camera stays at the origin while the board sits at (0, 5, 5), so facing it means
        // forward along (0, -5, -5) normalized, about (0, -0.7071, -0.7071).
        board.transform.position = new Vector3(0, 5, 5);
        Engine.Step();
        Vector3 forward = board.transform.forward;
        Assert.Equal(0f, forward.x, 0.001f);
        Assert.Equal(-0.7071f, forward.y, 0.001f);
        Assert.Equal(-0.7071f, forward.z, 0.001f);
    }

    [Fact]
    public void TheWindDriftsAlongX()
    {
        // One second later the leaf has drifted 0.2 units along x.
        CustomWindScript wind = Add<CustomWindScript>("Leaf");
        Engine.Run(1);
        Assert.Equal(0.2f, wind.transform.position.x, 0.001f);
    }

    [Fact]
    public void ALoaderItemMovesUnderItsRoot()
    {
        GameObject root = new GameObject("Root");
        // The item starts under Middle, which is under Root; after the first frame it is expected
        // to sit directly under Root.
        LoaderItemScript item = Add<LoaderItemScript>("Item", Add<Transform>("Middle", root.transform));
        Engine.Step();
        Assert.Same(root.transform, item.transform.parent);
    }
}
