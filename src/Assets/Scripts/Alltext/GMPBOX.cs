/*
 * Simulates a tuned spirit box. While the screen is on, Tic advances a displayed frequency and,
 * after a random delay, shows a random line from the word list named by ALLTEXT. screen and sound
 * are 0/1 flags that checkSound combines: audio plays only when both are 1. ScreenOff clears the
 * word, timers and dots. The volume starts from PlayerPrefs "GMPVolume", defaulting to 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMPBOX : MonoBehaviour
{
	public ALLTEXT alt;
	
	public GameObject Screen;
	public GameObject ButtonOn;
	public GameObject Lamp;
	public GameObject IMGsound;
	public Text FMvalue;
	public Text GMPText;
	public int sound;
	public AudioSource GMPSource;
	public Slider Volume;
	public int screen;

	private float Fvalue;
	private string[] slova;
	public float time;
	public float timefs;
	private string nowslovo = string.Empty;
	private string dots = string.Empty;
	/// <summary>
	/// -1 means no word is shown; setSlova re-displays a word only when this is 0 or more.
	/// </summary>
	int idword = -1;
	
    void Start()
    {
        INI();
    }

    void Update()
    {
        Tic();
    }
	
	public void INI()
    {
		if(PlayerPrefs.HasKey("GMPVolume"))
		{
			float temp = PlayerPrefs.GetFloat("GMPVolume");
			Volume.value = temp;
			GMPSource.volume = temp;
		}else
		{
			float temp = 0.3f;
			PlayerPrefs.SetFloat("GMPVolume",temp);
			Volume.value = temp;
			GMPSource.volume = temp;
		}
		// The int overload of Random.Range excludes its upper bound, so the start value is 60–249.
		Fvalue = Random.Range(60,250);
		// Removed again in OnDestroy.
		Volume.onValueChanged.AddListener(valuechang);
		setSlova(alt.GetGMPWords());
		// First word appears after 5–44 whole seconds; later delays use Random.Range(5,40), i.e.
		// 5–39.
		time = Random.Range(5,45);
	}
	
	public void setSlova(string str)
    {
		string FileText = Resources.Load<TextAsset>(str).text;
		
		char[] delimiter = new char[] { '\r', '\n' };
		slova = FileText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		// After a language change the same line index is shown from the new list, so every word
		// file needs at least idword+1 lines.
		if(idword >= 0)
		{
			GMPText.text = slova[idword];
			nowslovo = slova[idword];
		}
		
	}
	
	public void valuechang(float v)
    {
		GMPSource.volume = v;
	}
	
	/// <summary>
	/// Toggles sound only while powered; with the screen off it forces sound to 0.
	/// </summary>
	public void SoundOn()
    {
		if(screen==1)
		{
			if(sound==0)
			{
				sound=1;
			}else
			{
				sound=0;
			}
		}else
		{
			sound=0;
		}
		
		checkSound();
	}
	
	public void checkSound()
    {
		if(screen==1&&sound==1)
		{
			SoundPlay();
		}else
		{
			SoundPause();
		}
	}
	
	private void SoundPlay()
    {
		GMPSource.Play();
		IMGsound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/аудио оф");
	}
	
	private void SoundPause()
    {
		GMPSource.Pause();
		// Powered and silent shows a different icon from unpowered.
		if(screen==1)
		{
			IMGsound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/аудио оф 2");
		}else
		{
			IMGsound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/аудио оф");
		}
	}
	
	public void ScreenOn()
    {
		if(screen==0)
		{
			screen = 1;
			Screen.SetActive(true);
			ButtonOn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/павер");
			Lamp.SetActive(true);
			checkSound();
		}else
		{
			ScreenOff();
		}
	}
	
	public void ScreenOff()
    {
		nowslovo = string.Empty;
		idword = -1;
		GMPText.text = string.Empty;
		timefs = 0;
		dots = string.Empty;
		time = Random.Range(5,40);
		screen =0;
		Screen.SetActive(false);
		ButtonOn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/павер2");
		Lamp.SetActive(false);
		checkSound();
	}
	
	public void Tic()
    {
		if(screen==1)
		{
			// Unscaled time ignores Time.timeScale; the frequency rises about one unit per second,
			// wraps from above 250 to 60, and is rounded to two decimals for display.
			Fvalue += Time.unscaledDeltaTime; 
			if(Fvalue>250)
			{
				Fvalue = 60;
			}
			Fvalue = (float)System.Math.Round(Fvalue,2);
			FMvalue.text = Fvalue.ToString();
			time -= Time.unscaledDeltaTime;
			if(time <= 0)
			{
				time = Random.Range(5,40);
				// The exclusive upper bound keeps the index within slova; the dots restart for the
				// next wait.
				idword = Random.Range(0, slova.Length);
				nowslovo = slova[idword];
				GMPText.text = nowslovo;
				dots = ". ";
			}
			TicFind();
		}
	}
	
	/// <summary>
	/// Once per second ". " is appended: lengths 2, 4, 6, then 8 resets to 2, so one to three dots
	/// cycle. Dots are shown only while no word is set; after that only the word is displayed.
	/// </summary>
	public void TicFind()
    {
		timefs += Time.unscaledDeltaTime;
		if(timefs>=1)
		{
			timefs = 0;
			dots+=". ";
			if(dots.Length > 6)
			{
				dots = ". ";
			}
			if(nowslovo == string.Empty)
			{
				GMPText.text = nowslovo+dots;
			}else
			{
				GMPText.text = nowslovo;
			}
		}
	}
	
	void OnDestroy() 
    {
        Volume.onValueChanged.RemoveAllListeners();
    }
}
