using UnityEngine;

/// <summary>
/// The round's score; the board reports points through AddScore.
/// </summary>
public class ScoreScript : MonoBehaviour {
	public static ScoreScript Instance;
	private int score;

	void Start () {
		Instance = this;
	}
	public void AddScore(int points)
	{
		score += points;
	}
	public int TotalScoreInt()
	{
		return score;
	}
	public string TotalScore()
	{
		// Thousands separators, as the coins are shown.
		return score.ToString("###,###,###,##0");
	}
}
