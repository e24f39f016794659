/*
 * Shows the end-of-round results and updates saved progress. ShowResult compares the round total
 * from ScoreScript with the saved best under "Score" and saves it when beaten. It also picks the
 * share text and picture and shows the score. From the match counts in GameScreenGlobal it
 * computes the coins earned and adds them to the saved "Heroes" balance. Ok saves the player name,
 * inserts the score into a ten-slot high-score table and returns to scene 1. CallFBLogin shares
 * the score through the FB SDK, logging in first if needed.
 */
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;

public class ResultScript : MonoBehaviour {
	#region labels

	[SerializeField]
	private Transform lbl_match3Total;
	[SerializeField]
	private Transform lbl_match4Total;
	[SerializeField]
	private Transform lbl_match5Total;
	[SerializeField]
	private Transform lbl_totalCoins;
	[SerializeField]
	private Transform lbl_totalCoinsShadow;
	[SerializeField]
	private Transform lbl_score;
	[SerializeField]
	private Transform lbl_scoreShadow;
	[SerializeField]
	private Transform lbl_playerName;
	#endregion

	/// <summary>
	/// oldCoins holds the saved balance. newCoins holds first this round's earnings, then the
	/// combined total.
	/// </summary>
	int oldCoins;
	int newCoins;
	int score;
	string name;
	[SerializeField]
	private GameObject txt_newHighScore,txt_score;
    private TouchScreenKeyboard keyboard;


    #region fb
    private string FeedToId = string.Empty;
    private string FeedLink = "https://game.example/page";
    private string FeedLinkName = "RPG: Roll Playing Game";
    private string FeedLinkCaption = "Can you beat my score?";
    private string FeedLinkDescription = string.Empty;
    private string FeedPicture = "http://images.example/red.png";
    private string FeedMediaSource = string.Empty;
    private string FeedActionName = string.Empty;
    private string FeedActionLink = string.Empty;
    private string FeedReference = string.Empty;
	#endregion
	void Start () {
		txt_newHighScore.SetActive(false);
		txt_score.SetActive(false);
		ShowResult();
		Bgm.Instance.PlayBGM(2);
	}
	
	void Update () {
	
	}
	void ShowResult()
	{
		 score = PlayerPrefs.GetInt("Score",0);
		 name = PlayerPrefs.GetString("Name","Hero");
		// Strictly greater, so a score that only equals the best does not count as a new best.
		if(ScoreScript.Instance.TotalScoreInt()> score)
		{
            txt_newHighScore.SetActive(true);
			txt_score.SetActive(false);
			PlayerPrefs.SetInt("Score",ScoreScript.Instance.TotalScoreInt());
			FeedLinkDescription = "Check out my new Highscore! "+ ScoreScript.Instance.TotalScore();
			FeedPicture = "http://images.example/green.png";
		}
       	else
		{
			txt_newHighScore.SetActive(false);
			txt_score.SetActive(true);
			FeedLinkDescription = "Check out my score! "+ ScoreScript.Instance.TotalScore();
			FeedPicture = "http://images.example/red.png";
		}
        lbl_score.GetComponent<UILabel>().text = ScoreScript.Instance.TotalScore().ToString();
        lbl_scoreShadow.GetComponent<UILabel>().text = ScoreScript.Instance.TotalScore().ToString();
		oldCoins = PlayerPrefs.GetInt("Heroes",0);
		lbl_match3Total.GetComponent<UILabel>().text = GameScreenGlobal.Instance.Match3() + " x 25 = " + (GameScreenGlobal.Instance.Match3() * 25)+ " coins.";
		// Coins are 25, 50 and 150 per match of 3, 4 and 5. For example, 4, 2 and 1 matches give
		// 100 + 100 + 150 = 350.
		newCoins += GameScreenGlobal.Instance.Match3()*25;
		lbl_match4Total.GetComponent<UILabel>().text = GameScreenGlobal.Instance.Match4() + " x 50 = " + (GameScreenGlobal.Instance.Match4() * 50)+ " coins.";
		newCoins +=  GameScreenGlobal.Instance.Match4() * 50;
		lbl_match5Total.GetComponent<UILabel>().text =  GameScreenGlobal.Instance.Match5() + " x 150 = " + (GameScreenGlobal.Instance.Match5() * 150) + " coins";
		newCoins += (GameScreenGlobal.Instance.Match5() * 150);
		lbl_totalCoins.GetComponent<UILabel>().text = newCoins.ToString();
		lbl_totalCoinsShadow.GetComponent<UILabel>().text = newCoins.ToString();
		// Added only after the labels are set, so they show this round's earnings alone.
		newCoins += oldCoins;
		lbl_playerName.GetComponent<UILabel>().text = name;
		// Saved while the screen is being shown, before any button is pressed.
		PlayerPrefs.SetInt("Heroes", newCoins);
	}
	void Ok()
	{
		// The name is read back from the label text, not from the stored preference.
		name = lbl_playerName.GetComponent<UILabel>().text;
		Sfx.Instance.PlaySFX(2);
		Bgm.Instance.PlayBGM(0);
		AddScore(ScoreScript.Instance.TotalScoreInt(),name);
		Application.LoadLevel(1);
	}
	/// <summary>
	/// Inserts into slots 0–9, stored under keys such as "3HScore"/"3HName". When the new score
	/// beats a slot, it swaps with that slot and carries the displaced entry down. For example,
	/// with slots [500, 300] and a new score of 400, slot 0 stays, slot 1 becomes 400 and 300 moves
	/// to slot 2. Slots 3–9 then get 0/"Hero".
	/// </summary>
	void AddScore(int newScore, string newName) {
		PlayerPrefs.SetString("Name", newName);
 
		for (int i = 0; i < 10; i++) {
			if (PlayerPrefs.HasKey(i + "HScore")) {
				if (PlayerPrefs.GetInt(i+"HScore") < newScore){
					int tempScore=PlayerPrefs.GetInt(i+"HScore");
					string tempName=PlayerPrefs.GetString(i+"HName");
 
					PlayerPrefs.SetInt(i+"HScore", newScore);
					PlayerPrefs.SetString(i+"HName", newName);
 
					newName=tempName;
					newScore=tempScore;
				}
			} else {
				PlayerPrefs.SetInt(i+"HScore", newScore);
				PlayerPrefs.SetString(i+"HName", newName);
				// After filling an empty slot, the carried entry becomes 0/"Hero", so every later
				// empty slot is filled with that placeholder.
				newScore=0;
				newName="Hero";
			}
		}
	}

    void CallFBLogin()
    {
        Sfx.Instance.PlaySFX(2);
        // LoginCallback does nothing, so after logging in the player must press again to reach
        // CallFBFeed.
        if (FB.IsLoggedIn)
        {
            CallFBFeed();
        }
        else
        {
            FB.Login("email,publish_actions", LoginCallback);
        }
    }

    void LoginCallback(FBResult result)
    {
    }

    /// <summary>
    /// Posts using the description and picture chosen in ShowResult.
    /// </summary>
    void CallFBFeed()
    {
        FB.Feed(
            toId: "",
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: "",
            actionName: "",
            actionLink: "",
            reference: "",
            properties: null,
            callback: null
        );
    }
	 void PlayerName()
        {
			Sfx.Instance.PlaySFX(2);
        }
}
