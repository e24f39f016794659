/*
 * Runs the round timer and the power-up meter bars. Start uses up one stored Plus30 if any exists,
 * shows the starting time, starts ReadyGo and begins draining the timer bar. ReadyGo shows "ready"
 * and "go!", then starts CountDown, enables the block colliders and sets the state to Playing.
 * CountDown updates the label once per tickFrequency and handles the slow power-up. When time runs
 * out it shows the "times up" label and shrinks the blocks, and Exit loads scene 4 three seconds
 * later. PausePlay stops or restarts these coroutines and repeating invokes and sets
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Timer_SoundScript : MonoBehaviour {
    public static Timer_SoundScript Instance;
    byte powerUpPlus30;
    enum State{
		Playing,
		Paused
	}
	#region timer properties
	private float min,sec;
	private float timeRemaining; //the remaining time in seconds
	[SerializeField]
	private float duration;
	[SerializeField]
	private float timeEffectDecrease;
	#endregion
	[SerializeField]
	private Transform lbl_readyGo;
	[SerializeField]
	private Transform lbl_readyGoShadow1;
	[SerializeField]
	private Transform lbl_readyGoShadow2;
	[SerializeField]
	private Transform lbl_timesUp;
	[SerializeField]
	private Transform t_blocks;
	[SerializeField]
	private Transform t_rotate;
	[SerializeField]
	private Transform t_pauseMenu;
	[SerializeField]
	private Transform t_quit;
	[SerializeField]
	private Transform t_timerSprite;
	[SerializeField]
	private Transform t_multiplySprite;
	[SerializeField]
	private Transform t_slowSprite;
	[SerializeField]
	private Transform t_reduceSprite;
	[SerializeField]
	private Transform t_allBlocks;
	State state;
	/// <summary>
	/// Seconds between countdown ticks. It is 2 during the slow power-up, and every meter checks it
	/// to halve its drain rate.
	/// </summary>
	private float tickFrequency =1f; //to make it tick every second
	[SerializeField]
	private float reduceFrequency =0.12f;
	private float timeElapsed;
	/// <summary>
	/// Decimal keeps repeated 0.002 steps exact, so 0.998 reaches 0 after 499 steps.
	/// </summary>
	private decimal timerFill = 0.998m;
	private bool isMultiply;
	private bool isSlow;
	private bool isReduce;
	private decimal multiply = 1;
	private decimal reduce =1 ;
	private decimal slow = 1;
	void Start () {
        Instance = this;
		state = State.Paused;
        powerUpPlus30 = (byte)PlayerPrefs.GetInt("Plus30",0);
        if (powerUpPlus30 > 0)
        {
            powerUpPlus30--;
            PlayerPrefs.SetInt("Plus30", powerUpPlus30);
            duration += 30f;
            // With 0.12 s per 0.002 step the timer bar empties in about 60 s; at 0.18 s per step
            // it takes about 90 s.
            reduceFrequency = 0.18f;
        }
		timeRemaining = duration;
        // Rounded up to whole seconds, so 60.4 shows as "1:01". The following subtraction makes
        // the first tick show one second less.
        timeRemaining = Mathf.CeilToInt(timeRemaining);
        min = Mathf.FloorToInt(timeRemaining / 60);
        sec = timeRemaining % 60;
        GetComponent<UILabel>().text = min.ToString("0") + ":" + sec.ToString("00");
        timeRemaining -= 1;
		StartCoroutine("ReadyGo");
		iTween.ScaleTo(t_allBlocks.gameObject, new Vector3(1,1,1), 2f);
		InvokeRepeating("DecreaseTimeSprite",4.12f, reduceFrequency);
		Bgm.Instance.PlayBGM(1);

	}

	void Update () {
	    
	}
    IEnumerator CountDown(){
		// The loop continues while the value is above -1, so the last pass shows 0:00.
		while(timeRemaining > -1){
				yield return new WaitForSeconds(tickFrequency);
				if(PowerUps.Instance.isInSlow)
				{
					Debug.Log("Slow");
					tickFrequency = 2;
					// timeElapsed counts slow ticks. Starting from 0, the eighth slow tick finds
					// it at 7, restores 1-second ticks and calls Slow.
					if(timeElapsed == 7)
					{
						Debug.Log("slow end");
						tickFrequency = 1;
						PowerUps.Instance.Slow();
						timeElapsed = 0;
					}
					else
						timeElapsed++;
				}
				if(timeRemaining <= 10){
					Debug.Log("10 Seconds Remaining");
				}
				//Update the timer
				timeRemaining = Mathf.CeilToInt(timeRemaining);
		        min = Mathf.FloorToInt(timeRemaining / 60);
		        sec = timeRemaining % 60;
                GetComponent<UILabel>().text = min.ToString("0") + ":" + sec.ToString("00");
		        timeRemaining -= 1;
			
		}
		lbl_timesUp.gameObject.SetActive(true);
		iTween.ScaleTo(lbl_timesUp.gameObject, new Vector3(1,1,1), 1.1f);
		iTween.ScaleTo(t_allBlocks.gameObject, new Vector3(0.001f,0.001f,0),1);
		StartCoroutine("Exit");
		
	}
	void DecreaseTimeSprite( )
	{
			t_timerSprite.GetComponent<UIFilledSprite>().fillAmount = (float)timerFill;
			// The bar drains at half speed while ticks are 2 seconds long.
			if(tickFrequency == 1)
			{
				timerFill-= 0.002m;
			}
			else
			{
				timerFill-= 0.001m;
			}
				
	}
	public void _DecreaseMultiplySprite()
	{
		isMultiply = true;
		// Drains 0.01 every 0.15 s, so a full meter goes below 0 after 101 steps, about 15 s, or
		// longer during slow. After that each call only logs.
		InvokeRepeating("DecreaseMultiplySprite",0f, 0.15f);
	}
	void DecreaseMultiplySprite( )
	{
		if(multiply >=0)
		{
			Debug.Log("multiply");
			t_multiplySprite.GetComponent<UIFilledSprite>().fillAmount =  (float)multiply;
			if(tickFrequency == 1)
			{
				multiply -= 0.01m;
			}
			else
			{
				multiply -= 0.005m;
			}
				
		}
		else
		{
			Debug.Log("end multiply");
			
		}
	}
	public void _DecreaseSlowSprite()
	{
		isSlow = true;
		InvokeRepeating("DecreaseSlowSprite",0f, 0.15f);
	}
	void DecreaseSlowSprite( )
	{
		if(slow >= 0)
		{
			Debug.Log("slow");
			t_slowSprite.GetComponent<UIFilledSprite>().fillAmount = (float)slow;
			if(tickFrequency == 1)
			{
				slow -= 0.01m;
			}
			else
			{
				slow -= 0.005m;
			}
			
		}
		else
		{
			Debug.Log("end slow");
			
		}
	}
		public void _DecreaseReduceSprite()
	{
		isReduce = true;
		InvokeRepeating("DecreaseReduceSprite",0f, 0.15f);
	}
	void DecreaseReduceSprite( )
	{
		if(reduce>=0)
		{
			Debug.Log("reduce");
			t_reduceSprite.GetComponent<UIFilledSprite>().fillAmount =  (float)reduce;
			if(tickFrequency == 1)
			{
				reduce -= 0.01m;
			}
			else
			{
				reduce -= 0.005m;
			}
				
		}
		else
		{
			Debug.Log("end reduce");
			
		}
	}
	IEnumerator Exit()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel(4);
	}
	/// <summary>
	/// One second of blank, one of "ready", one of "go!", then blank and the countdown starts. It
	/// also reruns on resume after a pause.
	/// </summary>
	IEnumerator ReadyGo(){
		byte count = 0;

		while(count <2)
		{
			yield return new WaitForSeconds(1);
			if(count == 0)
			{
				lbl_readyGo.GetComponent<UILabel>().text = "ready";
				lbl_readyGoShadow1.GetComponent<UILabel>().text = "ready";
				lbl_readyGoShadow2.GetComponent<UILabel>().text = "ready";
			}
			else if(count == 1)
			{
				lbl_readyGo.GetComponent<UILabel>().text = "go!";
				lbl_readyGoShadow1.GetComponent<UILabel>().text = "go!";
				lbl_readyGoShadow2.GetComponent<UILabel>().text = "go!";
			}
			count++;
		}
		yield return new WaitForSeconds(1);
		lbl_readyGo.GetComponent<UILabel>().text =string.Empty;
		lbl_readyGoShadow1.GetComponent<UILabel>().text =string.Empty;
		lbl_readyGoShadow2.GetComponent<UILabel>().text =string.Empty;
		StartCoroutine("CountDown");

		for(int i=0;i<t_rotate.childCount;i++)
			t_rotate.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
		PowerUps.Instance.EnablePause(true);
		state = State.Playing;
	}
	public float TimeRemaining()
	{
		return timeRemaining;
	}
	public float GameOnGoing()
	{
		return timeRemaining;
	}
	void PausePlay()
	{
		Sfx.Instance.PlaySFX(2);
		// Pausing stops both coroutines and every running meter invoke, freezes time and disables
		// the block colliders.
		if(state == State.Playing)
		{
			t_allBlocks.gameObject.SetActive(false);
			t_pauseMenu.gameObject.SetActive(true);
			lbl_readyGo.GetComponent<UILabel>().text = string.Empty;
			StopCoroutine("ReadyGo");
			StopCoroutine("CountDown");
			CancelInvoke("DecreaseTimeSprite");
			if(isMultiply) 
			CancelInvoke("DecreaseMultiplySprite");
			if(isReduce)
			CancelInvoke("DecreaseReduceSprite");
			if(isSlow)
			CancelInvoke("DecreaseSlowSprite");
			state = State.Paused;
			Debug.Log(state.ToString());
			Time.timeScale = 0;
			for(int a = 0;a<t_rotate.childCount;a++)
			{
				t_rotate.GetChild(a).GetComponent<BoxCollider2D>().enabled = false;
			}
			PowerUps.Instance.EnablePause(false);
		}
		else
		{
			// Resuming leaves the state as Paused until ReadyGo finishes. The meters restart after
			// the same 4.12 s delay used in Start, and timeRemaining carries over.
			t_allBlocks.gameObject.SetActive(true);
			t_pauseMenu.gameObject.SetActive(false);
			Time.timeScale = 1;
			StartCoroutine("ReadyGo");
			InvokeRepeating("DecreaseTimeSprite",4.12f, reduceFrequency);
			if(isMultiply)
			InvokeRepeating("DecreaseMultiplySprite",4.12f, 0.15f);
			if(isReduce)
			InvokeRepeating("DecreaseReduceSprite",4.12f, 0.15f);
			if(isSlow)
			InvokeRepeating("DecreaseSlowSprite",4.12f, 0.15f);
		}
	}
	public bool IsPlaying()
	{
		if(state == State.Playing)
			return true;
		return false;
	}
	void ShowQuitMessage()
	{
		Sfx.Instance.PlaySFX(2);
		t_quit.gameObject.SetActive(true);
		// The pause menu is visible exactly when the quit panel is hidden.
		t_pauseMenu.gameObject.SetActive(!t_quit.gameObject.activeSelf);
	}
	void CloseQuitMessage()
	{
		Sfx.Instance.PlaySFX(2);
		t_quit.gameObject.SetActive(false);
		t_pauseMenu.gameObject.SetActive(!t_quit.gameObject.activeSelf);
	}
	void Quit()
	{
		Sfx.Instance.PlaySFX(2);
		Bgm.Instance.PlayBGM(0);
		// Restores normal time, because quitting can happen while paused at timeScale 0.
		Time.timeScale = 1;
		Application.LoadLevel(1);
	}
}
