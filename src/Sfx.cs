/*
 * Plays sound effects across scenes. Awake reads the "SFX" preference and creates it as on if it
 * is missing. Start publishes Instance and keeps the object alive across scene loads. PlaySFX
 * plays a clip by index only when sound is on, and SFX sets that flag from a checkbox sprite name
 * and saves it.
 */
using UnityEngine;

public class Sfx : MonoBehaviour {
    public AudioClip[] growlSounds;
    [SerializeField]
    private AudioClip[] sounds;
	public bool isSfxOn;
    public static Sfx Instance;

	void Awake () {
		Sounds();
	}
	void Start () {
        Instance = this;
	    DontDestroyOnLoad(gameObject);
	}
	

	void Update () {

	}
	public void Sounds()
	{
		if(!PlayerPrefs.HasKey("SFX"))
		{
			PlayerPrefs.SetInt("SFX",1);
			isSfxOn = true;
		}
		else{
		isSfxOn = (PlayerPrefs.GetInt("SFX") ==1)? true : false;
		}
	}
    public void PlaySFX(byte index = 0)
    {
		if(isSfxOn)
		{
			// Uses the AudioSource on this object, replacing the clip each time.
			audio.clip = sounds[index];
			audio.Play();
		}
    }
    public void SFX(string sprite){
    	isSfxOn = (sprite == "CheckBox_Checked")? true : false;
		PlayerPrefs.SetInt("SFX",(isSfxOn)?1:0);
    }
}
