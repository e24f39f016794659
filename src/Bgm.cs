using UnityEngine;

/// <summary>
/// The music: tune 0 for the menus, 1 for the round, 2 for the results.
/// </summary>
public class Bgm : MonoBehaviour {
	[SerializeField]
	private AudioClip[] tunes;
	public bool isBgmOn;
	public static Bgm Instance;

	/// <summary>
	/// The setting loads in Awake, while Instance is only set in Start.
	/// </summary>
	void Awake () {
		Sounds();
	}
	void Start () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
		PlayBGM(0);
	}
	public void Sounds()
	{
		if(!PlayerPrefs.HasKey("BGM"))
		{
			// When no saved setting exists, music is on by default.
			PlayerPrefs.SetInt("BGM",1);
			isBgmOn = true;
		}
		else{
		isBgmOn = (PlayerPrefs.GetInt("BGM") ==1)? true : false;
		}
		Music();
	}
	public void PlayBGM(int index)
	{
		audio.clip = tunes[index];
		if(isBgmOn)
		{
			audio.Play();
		}
	}
	public void BGM(string sprite){
		// Only the sprite name "CheckBox_Checked" turns music on; any other name stops it and
		// saves 0.
		isBgmOn = (sprite == "CheckBox_Checked")? true : false;
		PlayerPrefs.SetInt("BGM",(isBgmOn)?1:0);
		Music();
	}
	void Music()
	{
		if(isBgmOn)
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
	}
}
