using UnityEngine;

/// <summary>
/// Counts this round's matches by length; the results pay coins for them.
/// </summary>
public class GameScreenGlobal : MonoBehaviour {
	public static GameScreenGlobal Instance;
	private int match3, match4, match5;

	void Start () {
		Instance = this;
	}
	/// <summary>
	/// A match of five blocks or more counts as a match-5.
	/// </summary>
	public void AddMatch(int length)
	{
		if(length == 3)
			match3++;
		else if(length == 4)
			match4++;
		else if(length >= 5)
			match5++;
	}
	public int Match3()
	{
		return match3;
	}
	public int Match4()
	{
		return match4;
	}
	public int Match5()
	{
		return match5;
	}
}
