/*
 * Runs the title scene's menu. Buttons slide panels with iTween between the on-screen point (0,0)
 * and off-screen points such as (3,0) or (0,4), each pair moving over 0.6 or 0.3 seconds. On start
 * it fills the high-score label and the BGM and SFX checkboxes from PlayerPrefs. It also switches
 * the Facebook login label between Login and Logout. Escape swaps every panel for a quit panel.
 */
using UnityEngine;

public class TitleScreenScript : MonoBehaviour {

	[SerializeField] Transform lbl_score;
	[SerializeField] Transform panel_mainScreen;
	[SerializeField] Transform panel_leaderboardScreen;
	[SerializeField] Transform panel_settings;
	[SerializeField] Transform panel_resetData;
	[SerializeField] Transform panel_info;
	[SerializeField] Transform panel_quit;
	[SerializeField] Transform lbl_login;
	[SerializeField] Transform bg_bgm;
	[SerializeField] Transform bg_sfx;

	void Start()
	{
		if (FB.IsLoggedIn) {lbl_login.GetComponent<UILabel> ().text = "Logout";}
			
		GetScoreAndSound ();
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so ShowQuit repeats while Escape is down.
		// It only sets active flags, so repeating it changes nothing further.
		if (Input.GetKey (KeyCode.Escape)) { ShowQuit(); }
	}

	void Tap()
	{
		Sfx.Instance.PlaySFX (3);
		// Loads the scene at build index 2.
		Application.LoadLevel (2);
	}

	void Shop()
	{
		Sfx.Instance.PlaySFX (3);
		Debug.Log ("Shop");
	}

	void Settings()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_mainScreen.gameObject, new Vector3(0, -4), 0.6f);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, 0), 0.6f);
	}

	void ReturnTitle()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_mainScreen.gameObject, new Vector3(0, 0), 0.6f);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, 4), 0.6f);
	}

	void GetScoreAndSound()
	{
		// Reads ten slots with keys "0HName"/"0HScore" through "9HName"/"9HScore". A missing slot
		// shows "ROLL ME" and 0.
		for (int i = 0; i < 10; i++) 
		{
			// Text is appended, so the label must be empty before each call, as OkReset does. With
			// the "##0" tail, 1234567 prints as "1,234,567" and 0 prints as "0".
			lbl_score.GetComponent<UILabel> ().text += string.Format ("{0} - {1:###,###,###,##0}\n", 
				PlayerPrefs.GetString (i + "HName", "ROLL ME"), PlayerPrefs.GetInt (i + "HScore", 0));
		}

		// A missing BGM or SFX key counts as 1, so the box starts checked.
		bg_bgm.GetComponent<UISlicedSprite> ().spriteName = 
			(PlayerPrefs.GetInt ("BGM", 1) == 1) ? "CheckBox_Checked" : "CheckBox_Unchecked" ;

		bg_sfx.GetComponent<UISlicedSprite> ().spriteName = 
			(PlayerPrefs.GetInt ("SFX", 1) == 1) ? "CheckBox_Checked" : "CheckBox_Unchecked" ;
	}

	void Leaderboard()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_mainScreen.gameObject, new Vector3(-3, 0), 0.6f);
		iTween.MoveTo(panel_leaderboardScreen.gameObject, new Vector3(0, 0), 0.6f);
	}

	void OK()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_mainScreen.gameObject, new Vector3(0, 0), 0.6f);
		iTween.MoveTo(panel_leaderboardScreen.gameObject, new Vector3(3, 0), 0.6f);
	}

	void ResetData()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(-3, 0), 0.3f);
		iTween.MoveTo(panel_resetData.gameObject, new Vector3(0, 0), 0.3f);
	}

	void OkReset()
	{
		Sfx.Instance.PlaySFX (3);
		// This wipes every stored pref, including scores and both audio flags.
		PlayerPrefs.DeleteAll ();
		Bgm.Instance.Sounds ();
		Sfx.Instance.Sounds ();
		// The label is cleared first because GetScoreAndSound appends to it.
		lbl_score.GetComponent<UILabel>().text = string.Empty;
		GetScoreAndSound ();
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, 0), 0.3f);
		iTween.MoveTo(panel_resetData.gameObject, new Vector3(3, 0), 0.3f);
	}

	void NoDel()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, 0), 0.3f);
		iTween.MoveTo(panel_resetData.gameObject, new Vector3(3, 0), 0.3f);
	}

	void Info()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, -4), 0.6f);
		iTween.MoveTo(panel_info.gameObject, new Vector3(0, 0), 0.6f);
	}

	void OkInfo()
	{
		Sfx.Instance.PlaySFX (3);
		iTween.MoveTo(panel_settings.gameObject, new Vector3(0, 0), 0.6f);
		iTween.MoveTo(panel_info.gameObject, new Vector3(0, 4), 0.6f);
	}

	public void CallFBLogin()
	{
		Sfx.Instance.PlaySFX (3);
		if (!FB.IsLoggedIn)
		{
			FB.Login("email,publish_actions", LoginCallback);
		}
		else if(lbl_login.GetComponent<UILabel>().text == "Logout")
		{
			FB.Logout ();
			Debug.Log ("Logout");
			lbl_login.GetComponent<UILabel>().text = "Login";
		}
	}

	void LoginCallback(FBResult result)
	{
		if (FB.IsLoggedIn) { lbl_login.GetComponent<UILabel> ().text = "Logout"; }
	}

	void BGM()
	{
		Sfx.Instance.PlaySFX (3);
		// The sprite name is the toggle's only state. Its new value is what gets passed to
		// Bgm.Instance.BGM.
		bg_bgm.GetComponent<UISlicedSprite> ().spriteName = 
			(bg_bgm.GetComponent<UISlicedSprite>().spriteName == "CheckBox_Checked") ? "CheckBox_Unchecked" : "CheckBox_Checked";

		Bgm.Instance.BGM (bg_bgm.GetComponent<UISlicedSprite> ().spriteName);
	}

	void SFX()
	{ 
		bg_sfx.GetComponent<UISlicedSprite> ().spriteName = 
			(bg_sfx.GetComponent<UISlicedSprite>().spriteName == "CheckBox_Checked") ? "CheckBox_Unchecked" : "CheckBox_Checked";

		Sfx.Instance.SFX (bg_sfx.GetComponent<UISlicedSprite> ().spriteName);
		// Here the click sound plays after the new setting is passed on, unlike in the other
		// handlers.
		Sfx.Instance.PlaySFX (3);
	}

	void ShowQuit()
	{
		panel_quit.gameObject.SetActive (true);
		panel_mainScreen.gameObject.SetActive (false);
		panel_leaderboardScreen.gameObject.SetActive (false);
		panel_settings.gameObject.SetActive (false);
		panel_resetData.gameObject.SetActive (false);
		panel_info.gameObject.SetActive (false);
	}

	void NoQuit()
	{
		// This reactivates all panels without moving them, so each one reappears where it last
		// slid.
		panel_quit.gameObject.SetActive (false);
		panel_mainScreen.gameObject.SetActive (true);
		panel_leaderboardScreen.gameObject.SetActive (true);
		panel_settings.gameObject.SetActive (true);
		panel_resetData.gameObject.SetActive (true);
		panel_info.gameObject.SetActive (true);
	}

	void YesQuit()
	{
		Application.Quit ();
	}
}
