/*
 * Checks the startup loader, the mode selection menu and the scripts that move between scenes.
 * LoadingTests points the loader at a fresh temporary folder through the EXPANSION_FILE_PATH
 * variable and checks which buttons and messages it shows and whether mode selection loads.
 * MenuTests builds the level list, story, join and ad dialogs as the menu scene holds them and
 * drives their clicks. Timed transitions are checked with Engine.Run just before and after they
 * end. Results are read from Application.loads, loadedLevelName, openedURL and quit,
 * Analytics.sent, PlayerPrefs and Cardboard.SDK.VRModeEnabled, with Advertisement.readyAd deciding
 * whether an ad is ready.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LoadingTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own empty temporary folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    OBB_Loader Loader(string expansionFolder)
    {
        // The expansion folder is handed over through this environment variable; passing null
        // removes the variable.
        Environment.SetEnvironmentVariable("EXPANSION_FILE_PATH", expansionFolder);
        // Created inactive so every reference below is wired before activation starts it.
        OBB_Loader loader = Add<OBB_Loader>("Loader", null, false);
        loader.DownloadButton = new GameObject("Download");
        loader.QuitButton = new GameObject("Quit");
        loader.NeedToDownloadMessage = new GameObject("Need to download");
        loader.ErrorMessage = new GameObject("Error");
        loader.ErrorMessage.SetActive(false);
        loader.LoadingMessage = new GameObject("Loading");
        // The error and loading messages start hidden so the test can see which one the loader
        // turns on.
        loader.LoadingMessage.SetActive(false);
        loader.PanelBgImage = Add<Image>("Background");
        loader.gameObject.SetActive(true);
        return loader;
    }

    [Fact]
    public void WithTheMainFileTheMenuLoads()
    {
        // The presence of main.1.vr.obb is what matters; its content is not checked here.
        File.WriteAllText(Path.Combine(folder, "main.1.vr.obb"), "content");
        OBB_Loader loader = Loader(folder);
        Engine.Run(1);
        Assert.True(loader.LoadingMessage.activeSelf);
        Assert.False(loader.DownloadButton.activeSelf || loader.NeedToDownloadMessage.activeSelf || loader.QuitButton.activeSelf);
        // With the file found, the loading message replaces the download and quit controls, the
        // background image is disabled and mode selection loads once.
        Assert.False(loader.PanelBgImage.enabled);
        Assert.Equal(new[] { "modeselection" }, Application.loads);
        loader.OnQuitClick();
        Assert.True(Application.quit);
    }

    [Fact]
    public void WithoutTheMainFileTheMenuLoadsOnceTheDownloadIsThere()
    {
        OBB_Loader loader = Loader(folder);
        Engine.Run(1);
        Assert.True(loader.DownloadButton.activeSelf);
        // After the download click nothing loads while the file is missing, and mode selection
        // loads within 0.6 s of the file appearing.
        loader.OnDOwnloadClick();
        Engine.Run(1);
        Assert.Empty(Application.loads);
        File.WriteAllText(Path.Combine(folder, "main.1.vr.obb"), "content");
        Engine.Run(0.6f);
        Assert.Equal(new[] { "modeselection" }, Application.loads);
    }

    [Fact]
    public void NoStorageOrAnUnreadableFileLoadsNothing()
    {
        // With no expansion folder the loader shows its error message instead of the download
        // button.
        OBB_Loader loader = Loader(null);
        Engine.Run(1);
        Assert.False(loader.DownloadButton.activeSelf);
        Assert.True(loader.ErrorMessage.activeSelf);
        // A link to a missing target makes the file name exist while reading it fails, and nothing
        // is expected to load.
        File.CreateSymbolicLink(Path.Combine(folder, "main.1.vr.obb"), Path.Combine(folder, "gone"));
        Loader(folder);
        Engine.Run(1);
        Assert.Empty(Application.loads);
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void ChoosingTheModePushesThePanelAwayAndShowsTheLevelList()
    {
        PersistentSettings settings = Add<PersistentSettings>("PersistentSettings");
        Menu3D2D menu = Add<Menu3D2D>("Menu");
        menu.Panel = Dialog("Panel");
        menu.Panel.AddComponent<CanvasGroup>();
        menu.Button3D = Rect("3D", menu.Panel);
        menu.Button2D = Rect("2D", menu.Panel);
        menu.Canvas2 = new GameObject("Canvas2");
        menu.Canvas2.SetActive(false);
        // Choosing 3D turns stereoscopic on and locks the panel at once; the panel is pushed past
        // z = 100 by 1.9 s, and at 2 s the level list canvas appears while the panel stays dimmed
        // at half alpha.
        menu.Click3D();
        Assert.True(settings.StereoScopic);
        Assert.False(menu.Panel.GetComponent<CanvasGroup>().interactable);
        Engine.Run(1.9f);
        Assert.True(menu.Panel.transform.position.z > 100);
        Assert.False(menu.Canvas2.activeSelf);
        Engine.Run(0.1f);
        Assert.True(menu.Canvas2.activeSelf);
        Assert.Equal(0.5f, menu.Panel.GetComponent<CanvasGroup>().alpha);
        menu.Click2D();
        Assert.False(settings.StereoScopic);
    }

    // The level list as the mode selection scene holds it, over the list dialog.
    static LevelsScript Levels()
    {
        LevelsScript levels = Add<LevelsScript>("Levels", null, false);
        for (int i = 1; i <= 6; i++)
        {
            ScoreItem item = Add<ScoreItem>("Score" + i);
            item.Lock = new GameObject("Lock");
            item.Score = Add<Text>("Score", item);
            Button button = Add<Button>("Level" + i);
            Add<Text>("Label", button);
            typeof(LevelsScript).GetField("scoreItem" + i).SetValue(levels, item);
            typeof(LevelsScript).GetField("Button" + i).SetValue(levels, button);
            // Only five levels get an info button, hence i < 6; the fields are set by reflection
            // through their numbered names.
            if (i < 6) typeof(LevelsScript).GetField("ButtonInfo" + i).SetValue(levels, Rect("Info" + i, levels.gameObject).gameObject.AddComponent<Button>());
        }
        // Screen1 is the picture expected on the first level's story dialog.
        levels.Screen1 = new Sprite();
        levels.List = Add<ScrollRect>("List");
        levels.Advbutton = Add<Button>("Extra");
        levels.ModeSelectio = Add<ModelSelectionScreen>("ModeSelection");
        levels.ModeSelectio.CurrentDialog = Dialog("Level list");
        // LevelInfoHoock is the inactive story template; opening a story shows a filled copy while
        // the template's own texts stay unset.
        levels.LevelInfoHoock = Dialog("Story");
        levels.LevelInfoHoock.SetActive(false);
        LevelInfo info = levels.LevelInfoHoock.AddComponent<LevelInfo>();
        info.ModeSelection = levels.ModeSelectio;
        info.Title = Add<Text>("Title", info);
        info.StoryAuthor = Add<Text>("Story author", info);
        info.MusicAuthor = Add<Text>("Music author", info);
        info.Story = Add<Text>("Story", info);
        info.Scrollrect = Add<ScrollRect>("Scroll", info);
        info.Image = Add<Image>("Image", info);
        info.BackButton = Rect("Back", info.gameObject);
        levels.gameObject.SetActive(true);
        // One frame after activation lets the list read the saved progress.
        Engine.Step();
        return levels;
    }

    [Fact]
    public void SavedFlagsUnlockLevelsAndTheListReopensAtTheTop()
    {
        // SCORE and TOTAL give the "2/3" text; a saved UNLOCKED of 0 leaves its level locked, and
        // 1 opens it.
        PlayerPrefs.SetInt("cursed2_SCORE", 2);
        PlayerPrefs.SetInt("cursed2_TOTAL", 3);
        PlayerPrefs.SetInt("darkroom2_UNLOCKED", 0);
        PlayerPrefs.SetInt("cliff_UNLOCKED", 1);
        PlayerPrefs.SetInt("cliff_SCORE", 1);
        PlayerPrefs.SetInt("cliff_TOTAL", 4);
        PlayerPrefs.SetInt("labyrinth_UNLOCKED", 1);
        PlayerPrefs.SetInt("bedroom_UNLOCKED", 1);
        LevelsScript levels = Levels();
        Assert.Equal("2/3", levels.scoreItem1.Score.text);
        Assert.Equal("1/4", levels.scoreItem3.Score.text);
        // A level with no saved score shows an empty text.
        Assert.Equal("", levels.scoreItem5.Score.text);
        foreach (var (item, button, open) in new[] { (levels.scoreItem2, levels.Button2, false), (levels.scoreItem3, levels.Button3, true),
            (levels.scoreItem4, levels.Button4, false), (levels.scoreItem5, levels.Button5, true), (levels.scoreItem6, levels.Button6, true) })
        {
            Assert.Equal(!open, item.Lock.activeSelf);
            Assert.Equal(open, button.interactable);
            // Open levels show white labels and interactable buttons with the lock hidden; locked
            // ones get grey labels at 0.4.
            Assert.Equal(open ? new Color(1, 1, 1) : new Color(0.4f, 0.4f, 0.4f), button.GetComponentInChildren<Text>().color);
        }
        // Reopening the list is expected to scroll it back to the top, vertical position 1.
        levels.List.verticalNormalizedPosition = 0;
        levels.gameObject.SetActive(false);
        levels.gameObject.SetActive(true);
        Assert.Equal(1, levels.List.verticalNormalizedPosition);
    }

    [Fact]
    public void AStoryDialogOpensOverTheListWithItsLevelsStory()
    {
        LevelsScript levels = Levels();
        GameObject list = levels.ModeSelectio.CurrentDialog;
        // Opening a story dims the list's panel to half alpha and locks it, pushes the list away
        // for 2 s, then makes a filled copy of the story template the current dialog.
        levels.Info1();
        CanvasGroup panel = list.transform.Find("Panel").GetComponent<CanvasGroup>();
        Assert.False(panel.interactable);
        Assert.Equal(0.5f, panel.alpha);
        Engine.Run(1.9f);
        Assert.Same(list, levels.ModeSelectio.CurrentDialog);
        Assert.True(list.transform.position.z > 100);
        Engine.Run(0.1f);
        LevelInfo info = levels.ModeSelectio.CurrentDialog.GetComponent<LevelInfo>();
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal("TITLE: Cursed Planet", info.Title.text);
        Assert.Equal("Story by: Orbit Crew", info.StoryAuthor.text);
        Assert.Equal("Musics/FX by: Tideline Audio Works", info.MusicAuthor.text);
        Assert.StartsWith("The planet is dark and rocky.", info.Story.text);
        Assert.Same(levels.Screen1, info.Image.sprite);
        // The story opens scrolled to its start, and one analytics event records the level's
        // title.
        Assert.Equal(new Vector2(1, 1), info.Scrollrect.normalizedPosition);
        Assert.Null(levels.LevelInfoHoock.GetComponent<LevelInfo>().Title.text);
        var (name, data) = Assert.Single(Analytics.sent);
        Assert.Equal("menu_storyinfo", name);
        Assert.Equal("Cursed Planet", data["title"]);
    }

    [Fact]
    public void BackFromAStoryBringsTheListBack()
    {
        LevelsScript levels = Levels();
        GameObject list = levels.ModeSelectio.CurrentDialog;
        levels.Info5();
        Engine.Run(2);
        GameObject story = levels.ModeSelectio.CurrentDialog;
        Assert.Equal("TITLE: The Labyrinth", story.GetComponent<LevelInfo>().Title.text);
        // Back pushes the story away for 1 s, then destroys it; the list returns to the origin
        // with its panel unlocked at full alpha.
        story.GetComponent<LevelInfo>().OnBack();
        Engine.Run(0.9f);
        Assert.True(story.transform.position.z > 100);
        Engine.Run(0.1f);
        Assert.False(story);
        Assert.Same(list, levels.ModeSelectio.CurrentDialog);
        Assert.Equal(Vector3.zero, list.transform.position);
        CanvasGroup panel = list.transform.Find("Panel").GetComponent<CanvasGroup>();
        Assert.True(panel.interactable);
        Assert.Equal(1, panel.alpha);
    }

    [Fact]
    public void JoinUsOpensTheContestPageAndGoesBack()
    {
        ModelSelectionScreen screen = Add<ModelSelectionScreen>("ModeSelection");
        GameObject list = screen.CurrentDialog = Dialog("Level list");
        GameObject template = Dialog("Join us");
        template.SetActive(false);
        JoinUs join = template.AddComponent<JoinUs>();
        join.ModeSelection = screen;
        join.BackBUtton = Rect("Back", template);
        // StartDialog shows a copy of the template, so the test fetches JoinUs again from the new
        // current dialog.
        screen.StartDialog(template);
        join = screen.CurrentDialog.GetComponent<JoinUs>();
        join.OnJoinClick();
        Assert.Equal("http://vrgame.example/contest/", Application.openedURL);
        // Back destroys the join dialog within a second and hands the screen back to the list,
        // unlocked.
        join.OnBackClick();
        Engine.Run(1);
        Assert.False(join);
        Assert.Same(list, screen.CurrentDialog);
        Assert.True(list.transform.Find("Panel").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void AFinishedRewardAdGivesAScrewDriverAndHidesTheButtonFor20Minutes()
    {
        LevelsScript levels = Levels();
        // No ad is ready while readyAd is null, so the extra button starts hidden.
        Assert.False(levels.Advbutton.gameObject.activeSelf);
        Advertisement.readyAd = ShowResult.Finished;
        levels.ShowIfNeedAdvButton(levels.Advbutton.gameObject);
        Assert.True(levels.Advbutton.gameObject.activeSelf);
        // A finished ad gives one screwdriver unit and hides the button, and the time saved then
        // keeps it hidden on the next check.
        levels.ClickedExtra();
        Assert.Equal(1f, NinjaPlayer.UserParams.ScrewDriver);
        Assert.False(levels.Advbutton.gameObject.activeSelf);
        levels.ShowIfNeedAdvButton(levels.Advbutton.gameObject);
        Assert.False(levels.Advbutton.gameObject.activeSelf);
    }

    [Fact]
    public void TheAdButtonComesBackAfter20MinutesAndASkippedAdChangesNothing()
    {
        // The last showing is stored as DateTime.ToBinary text; 19 minutes ago lies inside the
        // 20-minute wait and 21 minutes ago is past it.
        string shown = DateTime.Now.AddMinutes(-19).ToBinary().ToString();
        PlayerPrefs.SetString("AdvExtraShown", shown);
        Assert.False(AdvsHelper.isTimeToShowAds("AdvExtraShown", 20));
        shown = DateTime.Now.AddMinutes(-21).ToBinary().ToString();
        PlayerPrefs.SetString("AdvExtraShown", shown);
        // A skipped ad gives nothing, leaves the button shown and leaves the stored time as it
        // was.
        Advertisement.readyAd = ShowResult.Skipped;
        LevelsScript levels = Levels();
        Assert.True(levels.Advbutton.gameObject.activeSelf);
        levels.ClickedExtra();
        Assert.Equal(0f, NinjaPlayer.UserParams.ScrewDriver);
        Assert.True(levels.Advbutton.gameObject.activeSelf);
        Assert.Equal(shown, PlayerPrefs.GetString("AdvExtraShown", ""));
    }

    [Fact]
    public void StartingALevelLoadsItOrInIntroModeReturnsToTheMenu()
    {
        Loader loader = Add<Loader>("Loader");
        loader.SceneName = "cursed2";
        // Without a PersistentSettings object LoadGame loads the scene at once.
        loader.LoadGame();
        Assert.Equal("cursed2", Application.loadedLevelName);
        PersistentSettings settings = Add<PersistentSettings>("PersistentSettings");
        settings.PlayJustIntro = true;
        // In intro mode LoadGame clears the flag and loads nothing more for 4.9 s; at 5 s it
        // returns to mode selection with VR mode off.
        loader.LoadGame();
        Assert.False(settings.PlayJustIntro);
        Engine.Run(4.9f);
        Assert.Equal(new[] { "cursed2" }, Application.loads);
        Engine.Run(0.1f);
        Assert.Equal("modeselection", Application.loadedLevelName);
        Assert.False(Cardboard.SDK.VRModeEnabled);
    }

    [Fact]
    public void TheLevelSwitcherLoadsTheNextLevelOnlyWithTheSettings()
    {
        NextLevelLoader switcher = Add<NextLevelLoader>("Switcher");
        // Without a PersistentSettings object the switcher loads nothing; with one it loads
        // NextLevel.
        switcher.startLevel();
        Assert.Empty(Application.loads);
        Add<PersistentSettings>("PersistentSettings").NextLevel = "cliff";
        switcher.startLevel();
        Assert.Equal(new[] { "cliff" }, Application.loads);
    }

    [Fact]
    public void VrModeFollowsTheSettingsAtStart()
    {
        Add<StereoscopicSettings>("Stereo");
        // With no settings present VR mode is expected on; with StereoScopic false a new
        // StereoscopicSettings turns it off.
        Engine.Step();
        Assert.True(Cardboard.SDK.VRModeEnabled);
        Add<PersistentSettings>("PersistentSettings").StereoScopic = false;
        Add<StereoscopicSettings>("Stereo");
        Engine.Step();
        Assert.False(Cardboard.SDK.VRModeEnabled);
    }

    [Fact]
    public void TheBackKeyReturnsToTheMenu()
    {
        Add<BackButtonHandler>("Back");
        Engine.Step();
        Assert.Empty(Application.loads);
        // The key counts as down during the next frame, when the handler loads mode selection.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.Equal(new[] { "modeselection" }, Application.loads);
    }

    [Fact]
    public void TheEndScreenRestartsFromTheMenuOutOfVrMode()
    {
        Add<EndScreen>("End").RestartFromMenu();
        Assert.False(Cardboard.SDK.VRModeEnabled);
        Assert.Equal("modeselection", Application.loadedLevelName);
    }

    [Fact]
    public void InTheBedroomADragTurnsTheHeadOutOfVrModeAndHomeLeavesIt()
    {
        BedRoomCustomInputMobile input = Add<BedRoomCustomInputMobile>("Input");
        CardboardHead head = input.Head = Add<CardboardHead>("Head");
        // The mouse axes turn the head only with VR mode off; while it is on, the head keeps
        // tracking and its local rotation stays identity.
        CrossPlatformInputManager.SetAxis("Mouse X", 10);
        CrossPlatformInputManager.SetAxis("Mouse Y", 5);
        Engine.Step();
        Assert.True(head.trackPosition && head.trackRotation);
        Assert.Equal(Quaternion.identity, head.transform.localRotation);
        Cardboard.SDK.VRModeEnabled = false;
        Engine.Step();
        Assert.False(head.trackPosition || head.trackRotation);
        Vector3 euler = head.transform.localRotation.eulerAngles;
        // 345 degrees is a pitch of -15, alongside a yaw of 40.
        Assert.Equal(345f, euler.x, 0.01f);
        Assert.Equal(40f, euler.y, 0.01f);
        Engine.Step();
        euler = head.transform.localRotation.eulerAngles;
        // Roll stays 0, allowing for the angle wrapping to just under 360.
        Assert.Equal(0f, Math.Min(euler.z, 360 - euler.z), 0.01f);
        Cardboard.SDK.VRModeEnabled = true;
        // Going home turns VR mode off and loads mode selection.
        Add<BedRoomCustomInit>("Init").GoBackHome();
        Assert.False(Cardboard.SDK.VRModeEnabled);
        Assert.Equal("modeselection", Application.loadedLevelName);
    }
}
