/*
 * Animated on/off switch drawn with a Slider, with its state saved as float 0 or 1 under the key
 * Name. Click flips value and sets start. Update's tic then moves time toward 1 or 0 at mod per
 * second and calls SetOn or SetOff at the end. Those set the sprite, save the state, and call
 * options.ChangeMusic for music switches or uab.ChangeNoAds for no-ads switches.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderButtonOn : MonoBehaviour
{
	public GoogleMobileAdsDemoScript uab;
	
	public string Name;
	public bool Music;
	public bool NoAds;
	public Options options;
    public Slider Slider;
    public Image background;

    public bool value;
	public bool start;
	public float time;
	public float mod;
	private int buyNoads;
	
    void Start()
    {
        
    }
	
	public void Initialize() 
	{
		float PrefsValue = 0;
		buyNoads = 0;
		if (PlayerPrefs.HasKey(Name))
		{
			PrefsValue = PlayerPrefs.GetFloat(Name);
		}else
		{
			PrefsValue = 0f;
			PlayerPrefs.SetFloat(Name,PrefsValue);
		}
		Slider.value = PrefsValue;
		// Any stored value above 0 counts as on.
		if(PrefsValue<=0)
		{
			SetOff();
		}else
		{
			SetOn();
		}
		if(NoAds)
		{
			uab.ChangeNoAds((int)PrefsValue);
		}
		
		if(PlayerPrefs.HasKey("NOADS"))
		{
			buyNoads = PlayerPrefs.GetInt("NOADS");
		}
	}

    void Update()
    {
        tic();
    }
	
	private void tic()
    {
		if(start)
		{
			if(value)
			{
                // With mod 4 the slider takes about a quarter second to travel end to end.
                time+=Time.unscaledDeltaTime * mod;
				Slider.value = time;
				if(time >= 1)
				{
					SetOn();
				}
			}else
			{
                time-=Time.unscaledDeltaTime * mod;
				Slider.value = time;
				if(time <= 0)
				{
					SetOff();
				}
			}
		}
	}
	
	private void SetOn()
    {
		Debug.Log("ON");
		time = 1;
		Slider.value = time;
		start = false;
		background.sprite = Resources.Load<Sprite>("Настройки/dlya_pipki");
		value = true;
		PlayerPrefs.SetFloat(Name,1);
		if(Music)
		{
			Debug.Log("Music");
			options.ChangeMusic(1);
		}else if(NoAds)
		{
			uab.ChangeNoAds(1);
		}
	}
	
	private void SetOff()
    {
		
		Debug.Log("Off");
		time = 0;
		Slider.value = time;
		start = false;
		background.sprite = Resources.Load<Sprite>("Настройки/dlya_pipki_krasn");
		value = false;
		PlayerPrefs.SetFloat(Name,0);
		if(Music)
		{
			Debug.Log("Music");
			options.ChangeMusic(0);
		}else if(NoAds)
		{
			uab.ChangeNoAds(0);
		}
	}
	
	private void checkbuynoads()
    {
		if(PlayerPrefs.HasKey("NOADS"))
		{
			buyNoads = PlayerPrefs.GetInt("NOADS");
		}
	}
	
	public void Click()
    {
		int check = 0;
		if(NoAds)
		{
			checkbuynoads();
		}

		// check: 0 is an ordinary switch, 1 a no-ads switch with "NOADS" saved as 1, 2 a no-ads
		// switch without it, which opens the shop message instead of toggling.
		if(buyNoads==1 && NoAds)
		{
			check = 1;
		}else if(buyNoads==0 && NoAds)
		{
			check = 2;//Покупать надо!!!
		}
		
		if(check==0 || check==1)
		{
			float k = 0;
			if(value)
			{
				value=false;
				k=0;
			}else
			{
				value=true;
				k=1;
			}
			start = true;
			if(Music)
			{
				Debug.Log("Music");
				// Music is changed at the click and again by SetOn or SetOff when the animation
				// ends.
				options.ChangeMusic(k);
			}
		}else if(check ==2)
		{
			options.GlobalMessageOpenShop();
		}
	}
}
