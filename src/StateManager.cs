/*
 * Watches which scene is loaded on every physics step, maps that scene's name to a GAME_STATE, and
 * raises the matching static event only when the state changes. Other code subscribes to the
 * static events. The object survives scene loads, so one instance keeps polling across every
 * scene.
 */
using UnityEngine;

public class StateManager : MonoBehaviour {

	public enum GAME_STATE
	{
		DEFAULT,
		MAIN_MENU,
		SHOP,
		INGAME,
		RESULTS,
	}
	/// <summary>
	/// Starting at MAIN_MENU means a first check in "TitleScreen" raises no OnMainMenuScreen event,
	/// because GetState only fires on a change.
	/// </summary>
	public GAME_STATE currentState = GAME_STATE.MAIN_MENU;

	public delegate void GameState();
	public static event GameState OnDefaultScreen;
	public static event GameState OnMainMenuScreen;
	public static event GameState OnShopScreen;
	public static event GameState OnInGameScreen;
	public static event GameState OnResultScreen;

	void Start()
	{
		DontDestroyOnLoad (gameObject);
	}

	void FixedUpdate () {
		CheckState ();
	}

	void CheckState()
	{
		// Any scene name not listed falls to DEFAULT, which raises OnDefaultScreen.
		switch (Application.loadedLevelName) 
		{
		case "TitleScreen":
			GetState (GAME_STATE.MAIN_MENU);
			break;
		case "PowerUpShopScreen":
			GetState (GAME_STATE.SHOP);
			break;
		case "GameScreen":
			GetState (GAME_STATE.INGAME);
			break;
		case "ResultScreen":
			GetState (GAME_STATE.RESULTS);
			break;
		default:
			GetState (GAME_STATE.DEFAULT);
			break;
		}
	}

	void GetState(GAME_STATE thisState)
	{
		// The comparison keeps repeated polls of the same scene from re-raising the event on every
		// step.
		if (currentState != thisState) {
			currentState = thisState;

			switch (currentState) {
			case GAME_STATE.MAIN_MENU:
				if(OnMainMenuScreen != null) {OnMainMenuScreen();}
				break;
			case GAME_STATE.SHOP:
				if(OnShopScreen != null) {OnShopScreen();}
				break;
			case GAME_STATE.INGAME:
				if(OnInGameScreen != null) {OnInGameScreen();}
				break;
			case GAME_STATE.RESULTS:
				if(OnResultScreen != null) {OnResultScreen();}
				break;
			default:
				if(OnDefaultScreen != null) {OnDefaultScreen();}
				break;
			}
		}
	}
}
