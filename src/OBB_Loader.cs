/*
 * Start screen that waits for the Google Play expansion (OBB) file before loading modeselection.
 * Start gets the storage path: with none, it shows an error; if the main OBB exists, it hides the
 * download UI and runs loadLevel; otherwise the download prompt stays until OnDOwnloadClick
 * fetches the file. loadLevel polls every half second until the main file exists, opens it through
 * the WWW cache, and switches scenes on success.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OBB_Loader : MonoBehaviour {
	public GameObject DownloadButton;
	public GameObject ErrorMessage;
	public GameObject QuitButton;
	public GameObject LoadingMessage;
	public GameObject NeedToDownloadMessage;
	public Image PanelBgImage;

	string nextScene = "modeselection";

	/// <summary>
	/// Set only by CheckOBB; OnFGUI returns at once while it is false.
	/// </summary>
	bool checkOBB = false;
	string expPath;
	string logtxt;

	/// <summary>
	/// alreadyLogged makes the path logging and the automatic start happen once. downloadStarted
	/// lets only the first loadLevel coroutine past polling load the file, even when several were
	/// started.
	/// </summary>
	bool alreadyLogged = false;
	bool downloadStarted = false;

	void Start () {
		CheckForOBB ();
	}
	
	void Update () {
	
	}

	public void CheckOBB () {
		checkOBB = true;
	}

	void log (string t) {
		logtxt += t + "\n";
		print ("MYLOG " + t);
	}

	void CheckForOBB () {
		expPath = GooglePlayDownloader.GetExpansionFilePath ();

		// A null path means external storage can't be reached. The download button is hidden,
		// leaving only the error.
		if (expPath == null) {
			DownloadButton.SetActive (false);
			ErrorMessage.SetActive (true);
			return;
		} 

		string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
		string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);

		if (!alreadyLogged) {
			alreadyLogged = true;
			log ("expPath = " + expPath);
			log ("Main = " + mainPath);
			if (mainPath != null)
				log ("Main = " + mainPath.Substring (expPath.Length));

			if (mainPath != null) {
				DownloadButton.SetActive (false);
				NeedToDownloadMessage.SetActive (false);
				QuitButton.SetActive (false);
				PanelBgImage.enabled = false;

				LoadingMessage.SetActive (true);
				StartCoroutine (loadLevel());
			}
		}
	}

	public void OnDOwnloadClick () {
		GooglePlayDownloader.FetchOBB ();

		// toggle loading screen
		StartCoroutine (loadLevel());
	}
	public void OnQuitClick () {
		Application.Quit ();
	}
	/// <summary>
	/// Immediate-mode GUI version of the same check, active only after CheckOBB. It draws its own
	/// label and download button while the main OBB is missing.
	/// </summary>
	void OnFGUI () {
		if (!checkOBB)
			return;

		expPath = GooglePlayDownloader.GetExpansionFilePath ();
		if (expPath == null) {
			GUI.Label (new Rect (10, 10, Screen.width-10, 20), "External storage is not available!");
		} else {
			string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);

			if (!alreadyLogged) {
				alreadyLogged = true;
				log ("expPath = " + expPath);
				log ("Main = " + mainPath);
				if (mainPath != null)
					log ("Main = " + mainPath.Substring (expPath.Length));

				if (mainPath != null) {
                    StartCoroutine(loadLevel());
                }
			}

			if (mainPath == null) {
				GUI.Label(new Rect(Screen.width-600, Screen.height-230, 430, 60), "The game needs to download 200MB of game content. It's recommanded to use WIFI connexion.");

				if(GUI.Button(new Rect(Screen.width-500, Screen.height-170, 250, 60), "Start Download !")) {
					GooglePlayDownloader.FetchOBB();
					StartCoroutine(loadLevel());
				}
			}
		}
	}

	protected IEnumerator loadLevel()
	{
		string mainPath;

		// Waits at least once and keeps polling, because mainPath stays null until the download
		// completes.
		do {
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			log ("waiting mainPath " + mainPath);
		} while (mainPath == null);
		
		if (!downloadStarted) {
			downloadStarted = true;
			
			string uri = "file://" + mainPath;
			
			log ("downloading " + uri);
			// On error the message is only logged and the loading screen stays up; the scene
			// changes only on success.
			WWW www = WWW.LoadFromCacheOrDownload (uri, 0);	
			yield return www;
			
			if (www.error != null) {
				log ("wwww error " + www.error);
			} else {
                Application.LoadLevel(nextScene);
            }
		}
	}
}
