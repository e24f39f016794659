using UnityEngine;

/// <summary>
/// The in-game power-up buttons. Slow time uses one stored SlowTime power-up, as bought in the
/// shop.
/// </summary>
public class PowerUps : MonoBehaviour {
	public static PowerUps Instance;
	public bool isInSlow;
	[SerializeField]
	private Transform btn_pause;

	void Start () {
		Instance = this;
	}
	public void EnablePause(bool enable)
	{
		btn_pause.GetComponent<BoxCollider>().enabled = enable;
	}
	/// <summary>
	/// The slow-time button's handler, and the timer's call when slow ends.
	/// </summary>
	public void Slow()
	{
		if(isInSlow)
		{
			isInSlow = false;
			return;
		}
		int slowTimeInv = PlayerPrefs.GetInt("SlowTime",0);
		if(Timer_SoundScript.Instance.IsPlaying() && slowTimeInv > 0)
		{
			slowTimeInv--;
			PlayerPrefs.SetInt("SlowTime", slowTimeInv);
			isInSlow = true;
			Timer_SoundScript.Instance._DecreaseSlowSprite();
		}
	}
}
