using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level's entry in the level list: its lock and its score.
/// </summary>
public class ScoreItem : MonoBehaviour
{
	public GameObject Lock;
	public Text Score;

	public void SetLocked (bool locked)
	{
		Lock.SetActive (locked);
	}

	/// <summary>
	/// A score that was never saved (-1) shows none.
	/// </summary>
	public void SetScore (int score, int total)
	{
		Score.text = score < 0 ? "" : score + "/" + total;
	}
}
