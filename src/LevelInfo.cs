/*
 * Story dialog for one level. LevelsScript fills the String fields and Sprite, then calls SetUI to
 * copy them into the Text and Image widgets. OnBack pushes the dialog away and returns one second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour {
    public ModelSelectionScreen ModeSelection;
    public RectTransform BackButton;

    public ScrollRect Scrollrect;
    public string StringTitle;
    public string StringStoryAuthor;
    public string StringMusicAuthor;
    public string StringStory;
    public Sprite Sprite;

    public Text Title;
    public Text StoryAuthor;
    public Text MusicAuthor;
    public Text Story;
    public Image Image;
	// Use this for initialization
	void Start () {
	}

    public void SetUI()
    {
        // The label prefixes are added here, so the String fields hold only the bare values.
        Title.text = "TITLE: " + StringTitle;
        StoryAuthor.text = "Story by: " + StringStoryAuthor;
        MusicAuthor.text = "Musics/FX by: " + StringMusicAuthor;
        Story.text = StringStory;
        // (1,1) moves the scroll view to its top-left corner, so each newly shown story starts at
        // its first line.
        Scrollrect.normalizedPosition = new Vector2(1, 1); // Up..

        Image.sprite = Sprite;
    }

    // Update is called once per frame
    void Update () {
	
	}
    public void OnBack()
    {
        ModeSelection.PushObjectAway(ModeSelection.CurrentDialog, BackButton, true);
        // The one-second delay lets the push-away motion play before ModeSelection.Back replaces
        // the dialog.
        Invoke("done", 1);
    }

    public void done()
    {
        ModeSelection.Back();
    }
}
