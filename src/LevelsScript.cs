/*
 * Builds the level-selection list from saved progress and handles its side actions. Start reads
 * each level's score, total and unlock flag from PlayerPrefs, locks levels 2–6, then reopens those
 * whose flag is positive. Each InfoN button disables the current dialog and pushes it away through
 * ModeSelectio; two seconds later InfoLevelN opens the LevelInfo dialog, fills it, calls SetUI and
 * sends an analytics event. A rewarded-ad button, offered again only 20 minutes after a finished
 * ad, grants an extra screwdriver.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System;

public class LevelsScript : MonoBehaviour {
    /// <summary>
    /// Score rows for the six levels in list order. Start never locks row 1; rows 2–6 begin locked.
    /// </summary>
    public ScoreItem scoreItem1;
    public ScoreItem scoreItem2;
    public ScoreItem scoreItem3;
    public ScoreItem scoreItem4;
    public ScoreItem scoreItem5;
    public ScoreItem scoreItem6;
    /// <summary>
    /// Play buttons matching the score rows. Start disables and greys out buttons 2–6 until their
    /// level is unlocked.
    /// </summary>
    public Button Button1;
    public Button Button2;
    public Button Button3;
    public Button Button4;
    public Button Button5;
    public Button Button6;
    /// <summary>
    /// Info buttons exist only for the first five levels. Each one is the point the matching InfoN
    /// pushes the current dialog away from.
    /// </summary>
    public Button ButtonInfo1;
    public Button ButtonInfo2;
    public Button ButtonInfo3;
    public Button ButtonInfo4;
    public Button ButtonInfo5;
    public ModelSelectionScreen ModeSelectio;

    /// <summary>
    /// Passed to StartDialog by every InfoLevelN. The dialog that results must carry a LevelInfo
    /// component, because the following lines read one from CurrentDialog.
    /// </summary>
    public GameObject LevelInfoHoock;
    /// <summary>
    /// The level list's scroll view, reset to the top in OnEnable.
    /// </summary>
    public ScrollRect List;

    /// <summary>
    /// Preview images handed to LevelInfo, one for each level that has an info button.
    /// </summary>
    public Sprite Screen1;
    public Sprite Screen2;
    public Sprite Screen3;
    public Sprite Screen4;
    public Sprite Screen5;

    /// <summary>
    /// Label colours for play buttons: grey while locked, white once unlocked.
    /// </summary>
    Color GrayFont = new Color(0.4f, 0.4f, 0.4f);
    Color WhiteFont = new Color(1, 1, 1);

    /// <summary>
    /// Rewarded-ad button. ShowIfNeedAdvButton sets its visibility, and ClickedExtra hides it after
    /// a finished ad.
    /// </summary>
    public Button Advbutton;

    // Use this for initialization
    void Start () {

        // Visibility is decided only here, so a new 20-minute window is noticed only the next time
        // Start runs.
        ShowIfNeedAdvButton(Advbutton.gameObject);

        // PlayerPrefs returns -1 for keys that were never written, so an unplayed level yields
        // score -1 and total -1.
        int cursedScore = PlayerPrefs.GetInt ("cursed2_SCORE", -1);
		int cursedTotal = PlayerPrefs.GetInt ("cursed2_TOTAL", -1);

		int darkScore = PlayerPrefs.GetInt ("darkroom2_SCORE", -1);
		int darkTotal = PlayerPrefs.GetInt ("darkroom2_TOTAL", -1);
		// An _UNLOCKED value must be greater than zero to unlock a level. A missing key gives -1,
		// which keeps the level locked.
		int darkUnlocked = PlayerPrefs.GetInt ("darkroom2_UNLOCKED", -1);

		int cliffScore = PlayerPrefs.GetInt ("cliff_SCORE", -1);
		int cliffTotal = PlayerPrefs.GetInt ("cliff_TOTAL", -1);
		int cliffUnlocked = PlayerPrefs.GetInt ("cliff_UNLOCKED", -1);

		int cryScore = PlayerPrefs.GetInt ("crystalplanet_SCORE", -1);
		int cryTotal = PlayerPrefs.GetInt ("crystalplanet_TOTAL", -1);
		int cryUnlocked = PlayerPrefs.GetInt ("crystalplanet_UNLOCKED", -1);

		int labyScore = PlayerPrefs.GetInt ("labyrinth_SCORE", -1);
		int labyTotal = PlayerPrefs.GetInt ("labyrinth_TOTAL", -1);
		int labyUnlocked = PlayerPrefs.GetInt ("labyrinth_UNLOCKED", -1);

        // The sixth level stores only an unlock flag; no score or total is read for it.
        int bedroomUnlocked = PlayerPrefs.GetInt("bedroom_UNLOCKED", -1);

        // Every level after the first is locked first, and the branches below reopen the unlocked
        // ones. The order matters, because those branches override this default state.
        scoreItem2.SetLocked (true);
		scoreItem3.SetLocked (true);
		scoreItem4.SetLocked (true);
		scoreItem5.SetLocked (true);
		scoreItem6.SetLocked (true);

        Button2.interactable = false;
        Button2.GetComponentInChildren<Text>().color = GrayFont;
        Button3.interactable = false;
        Button3.GetComponentInChildren<Text>().color = GrayFont;
        Button4.interactable = false;
        Button4.GetComponentInChildren<Text>().color = GrayFont;
        Button5.interactable = false;
        Button5.GetComponentInChildren<Text>().color = GrayFont;
        Button6.interactable = false;
        Button6.GetComponentInChildren<Text>().color = GrayFont;

        // Row 1 always gets SetScore, even with -1 values for a level never played; how -1 appears
        // on screen is left to ScoreItem.
        scoreItem1.SetScore (cursedScore, cursedTotal);
		

		// Example: darkroom2_UNLOCKED = 1 fills row 2 with its score, unlocks it, and enables
		// Button2 with white text. A value of 0 or a missing key leaves it grey and locked.
		if (darkUnlocked >0) {
			scoreItem2.SetScore (darkScore, darkTotal);	
			scoreItem2.SetLocked (false);
            Button2.interactable = true;
            Button2.GetComponentInChildren<Text>().color = WhiteFont;
        }
		if (cliffUnlocked >0) {
			scoreItem3.SetScore (cliffScore, cliffTotal);
			scoreItem3.SetLocked (false);
            Button3.interactable = true;
            Button3.GetComponentInChildren<Text>().color = WhiteFont;
        }
        if (cryUnlocked >0) {
			scoreItem4.SetScore (cryScore, cryTotal);
			scoreItem4.SetLocked (false);
            Button4.interactable = true;
            Button4.GetComponentInChildren<Text>().color = WhiteFont;
        }
        if (labyUnlocked >0) {
			scoreItem5.SetScore (labyScore, labyTotal);
			scoreItem5.SetLocked (false);
            Button5.interactable = true;
            Button5.GetComponentInChildren<Text>().color = WhiteFont;
        }
        // Unlike the other levels, row 6 is only unlocked; SetScore is never called for it.
        if (bedroomUnlocked > 0)
        {
            scoreItem6.SetLocked(false);
            Button6.interactable = true;
            Button6.GetComponentInChildren<Text>().color = WhiteFont;
        }
    }

    public void OnEnable()
    {
        // Runs each time the list becomes active. A vertical normalized position of 1 is the top,
        // so the list always reopens at the first level.
        List.verticalNormalizedPosition = 1;
    }

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Disables and dims the current dialog's Panel child so it can't be clicked during the
    /// transition, pushes the dialog away from this info button, and opens the level 1 story two
    /// seconds later. Info2–Info5 repeat this with their own button and InfoLevel method.
    /// </summary>
    public void Info1()
    {
        // Find looks for a child named Panel that carries a CanvasGroup; without one, GetComponent
        // is called on a null reference.
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().interactable = false;
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().alpha = 0.5f;
        // The last argument here is false, while the back buttons in JoinUs and LevelInfo pass
        // true; its effect is decided inside ModelSelectionScreen.
        ModeSelectio.PushObjectAway(ModeSelectio.CurrentDialog, ButtonInfo1.GetComponent<RectTransform>(), false);
        // Invoke locates the method by this string, so it must match the method name exactly, or
        // nothing is called.
        Invoke("InfoLevel1", 2);
    }

    /// <summary>
    /// Opens the info dialog and fills it for level 1, then records which story was viewed. All
    /// fields must be set before SetUI, because SetUI copies them into the widgets only once.
    /// </summary>
    public void InfoLevel1()
    {
        // Every line below reads the LevelInfo from CurrentDialog, so StartDialog must leave the
        // new dialog as CurrentDialog.
        ModeSelectio.StartDialog(LevelInfoHoock);

        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStory =
            "The planet is dark and rocky. Around you some grey dust keeps falling down and you cannot breath. Explosions in the black sky remind you where you are here: the Cursed planet, in the Large Magellanic Cloud galaxy. \nIt is a planet at the border of the known universe, the same universe that is exploding around you right now! \nToo many cracks in the structure of time have compromised our world and you are the only survivor, witness of the last moments of the universe. \n\nSomething is with you, you can feel its evil presence: angel statues, the Weeping Angels. They move really fast and with a simple touch they can send you in another place and time. Wait! Maybe it is not too late! Maybe you can revert it all, you are a Time Lord!\n\nWeeping Angels cannot move while you look at them and you are the only chance now for the survival of our universe; if you can avoid their touch, you can fix the cracks in time and space around you with your sonic screwdriver. Weeping Angels will do all they can to stop you, they are the guardians of the cracks.";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringMusicAuthor = "Tideline Audio Works";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringTitle = "Cursed Planet";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStoryAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().Sprite = Screen1;
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().SetUI();

        // The analytics title matches the StringTitle set above.
        SendAnalytics("Cursed Planet");
    }

    /// <summary>
    /// Same steps as Info1, pushing away from ButtonInfo2 and opening InfoLevel2.
    /// </summary>
    public void Info2()
    {
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().interactable = false;
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().alpha = 0.5f;
        ModeSelectio.PushObjectAway(ModeSelectio.CurrentDialog, ButtonInfo2.GetComponent<RectTransform>(), false);
        Invoke("InfoLevel2", 2);
    }

    /// <summary>
    /// Same steps as InfoLevel1, with level 2's texts and Screen2.
    /// </summary>
    public void InfoLevel2()
    {
        ModeSelectio.StartDialog(LevelInfoHoock);
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStory =
            "You are in an empty room and you cannot remember how you came here. A moment ago you were on the dark planet, running away from a Weeping Angel and now…It looks like a small, abandoned apartment. For sure this is planet Earth. \nWalking around you admire old dusty books, wooden table, closets and paintings on the walls. They remember you all the people who used to leave on planet Earth, it is so sad. \nA rumour makes you realise you are not alone in the room, something is moving in the darkness. You have to be quick, take your screw driver and fix the cracks around you. \nSomething is wrong, the screwdriver is silent, powerless you need to recharge it. The noise you heard before is getting closer, something is hiding in the next room. ";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringMusicAuthor = "Marco Vellani";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringTitle = "Dark Room";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStoryAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().Sprite = Screen2;
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().SetUI();

        SendAnalytics("Dark Room");
    }

    /// <summary>
    /// Same steps as Info1, pushing away from ButtonInfo3 and opening InfoLevel3.
    /// </summary>
    public void Info3()
    {
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().interactable = false;
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().alpha = 0.5f;
        ModeSelectio.PushObjectAway(ModeSelectio.CurrentDialog, ButtonInfo3.GetComponent<RectTransform>(), false);
        Invoke("InfoLevel3", 2);
    }

    /// <summary>
    /// Same steps as InfoLevel1, with level 3's texts and Screen3.
    /// </summary>
    public void InfoLevel3()
    {
        ModeSelectio.StartDialog(LevelInfoHoock);
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStory =
            "Seagulls crying and ocean waves roaring close to you, that means you are still alive! It is a cliff, you are on a cliff now. It is night, you can see the moon reflected on the surface of the ocean, and close by  an old abandoned lighthouse. \nThere are many cracks to be fixed around you and the weeping angels are hiding for sure. \nYou are tired and you would like to stay there for hours starring at the ocean.\nYou cannot even walk properly because the time travelling has consumed too much energy. You need some energy if you want to keep saving the universe. Something is blinking far away, behind the lighthouse. You can see a blue light, a sphere..it must be what you were looking for…. ";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringMusicAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringTitle = "The Cliff";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStoryAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().Sprite = Screen3;
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().SetUI();

        SendAnalytics("The Cliff");
    }

    /// <summary>
    /// Same steps as Info1, pushing away from ButtonInfo4 and opening InfoLevel4.
    /// </summary>
    public void Info4()
    {
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().interactable = false;
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().alpha = 0.5f;
        ModeSelectio.PushObjectAway(ModeSelectio.CurrentDialog, ButtonInfo4.GetComponent<RectTransform>(), false);
        Invoke("InfoLevel4", 2);
    }

    /// <summary>
    /// Same steps as InfoLevel1, with level 4's texts and Screen4.
    /// </summary>
    public void InfoLevel4()
    {
        ModeSelectio.StartDialog(LevelInfoHoock);
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStory =
            "Crystal Planet was a beautiful place, everything was made of the finest crystal: animals, trees, the whole planet was so brilliant and shiny…now nothing remains anymore, just a really old temple is there, a beautiful example of crystal made architecture, floating in the sky. You are having a look around, but really soon you realise you are not alone…  ";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringMusicAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringTitle = "Crystal Planet";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStoryAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().Sprite = Screen4;
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().SetUI();

        SendAnalytics("Crystal Planet");
    }

    /// <summary>
    /// Same steps as Info1, pushing away from ButtonInfo5 and opening InfoLevel5.
    /// </summary>
    public void Info5()
    {
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().interactable = false;
        ModeSelectio.CurrentDialog.transform.Find("Panel").GetComponent<CanvasGroup>().alpha = 0.5f;
        ModeSelectio.PushObjectAway(ModeSelectio.CurrentDialog, ButtonInfo5.GetComponent<RectTransform>(), false);
        Invoke("InfoLevel5", 2);
    }

    /// <summary>
    /// Same steps as InfoLevel1, with level 5's texts and Screen5.
    /// </summary>
    public void InfoLevel5()
    {
        ModeSelectio.StartDialog(LevelInfoHoock);
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStory =
            "There is something on the floor, it looks like human blood…, yes it is blood! And you are lost in this labyrinth where many other people disappeared running away from something, looking for an exit. If you just could reach the portal, before something bad happens to you…";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringMusicAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringTitle = "The Labyrinth";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().StringStoryAuthor = "Orbit Crew";
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().Sprite = Screen5;
        ModeSelectio.CurrentDialog.GetComponent<LevelInfo>().SetUI();

        SendAnalytics("The Labyrinth");
    }

    /// <summary>
    /// Sends one menu_storyinfo custom event for each opened story dialog, with the level title
    /// under the key "title".
    /// </summary>
    void SendAnalytics(string title)
    {
        string name = "menu_storyinfo";
        Dictionary<string, object> values = new Dictionary<string, object>();
        values.Add("title", title);

        Analytics.CustomEvent(name, values);
    }


    /// <summary>
    /// Shows the button only when an ad is loaded and the last finished ad was more than 20 minutes
    /// ago, or no ad was ever finished. Example: a finished ad 15 minutes ago hides the button; one
    /// 25 minutes ago shows it.
    /// </summary>
    public void ShowIfNeedAdvButton(GameObject button)
    {
        if (Advertisement.IsReady () && AdvsHelper.isTimeToShowAds ("AdvExtraShown", 20)) {
			button.SetActive (true); 
		} else {
			button.SetActive (false);
		}
    }
    /// <summary>
    /// Does nothing if no ad is loaded; the button stays as it is.
    /// </summary>
    public void ClickedExtra()
    {
        if (Advertisement.IsReady())
        {
            // Show with default zone and print result to debug log
            ShowOptions options = new ShowOptions();
            // Runs when the ad ends. Skipped or failed results are only logged and grant nothing.
            options.resultCallback = result =>
            {

                Debug.Log(result.ToString());
                if (result == ShowResult.Finished)
                {
                    // The time is saved as DateTime.ToBinary text, the format isTimeToShowAds
                    // parses back. This starts the next 20-minute wait.
                    PlayerPrefs.SetString("AdvExtraShown", DateTime.Now.ToBinary().ToString());
                    Advbutton.gameObject.SetActive(false);
                    NinjaPlayer.UserParams.ScrewDriver ++; // one more screw driver
                }
            };
            Advertisement.Show(null, options);
        }
    }
}
