/*
 * Runs the game's menu layer: it opens and closes panels, pauses play while they are up, drives
 * sound and music from two sliders, and tracks which ritual categories, the no-ads option and the
 * double-money option are unlocked. Persistent state lives in PlayerPrefs under keys such as
 * Volume, Music, NOADS, X2, OpenNormalCategory and OpenHardCategory, mirrored into fields. Awake
 * restores that state before Start attaches the slider listeners. Pausing sets Time.timeScale to
 * 0. The ad script counts its interstitial timer in unscaled time, so that timer keeps running
 * while a panel is open. Notices are shown through OpenMessage, which maps an id to a child of the
 * GlobalMessage container.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public Button NoadsButton,X2Button;
    public GoogleMobileAdsDemoScript uab;
   
    private Player pl;
    public AudioSource Click;
    public AudioSource Flash;
    public AudioSource MusicSource;
    public Slider EMP;
    public Slider Volume;
    public Slider Music;
    public GameObject GMOptions;
    public GameObject GMShop;
    public GameObject GMSpBox;
    public GameObject Rituals;
    public GameObject LightRitual;
    public GameObject NormalRitual;
    public GameObject HardRitual;
    public GameObject DescriptionMonsters;
    public GameObject FlashLight;
    public GameObject Message;
    public GameObject GlobalMessage;
    public GameObject Ruletka;

    public GameObject GMPvolume;

    public OptionIni optin;
    public Text volumetxt;
    public Text musictxt;





    private bool flashlight;
    private float volume;
    private float music;
    private int openlightritual;
    private int opennormalritual;
    private int openhardritual;
    public int gmpon;
    private int premium;

    public int openNormalCategory;
    public int openHardCategory;

    public List<Text> Skull1;
    private float ftickcheat = 2f;

  

   
    private void Awake()
    {
        // NOADS is set to 0 before CheckNoads reads it, so at this point the ad script always
        // receives 0 and NoadsButton is left as it is.
        PlayerPrefs.SetInt("NOADS", 0);
        CheckX2();
        CheckNoads();

        openNormalCategory = 0;
        openHardCategory = 0;
        // The Player component on the main camera handles the money checks for category purchases
        // and the Buy* packs.
        pl = Camera.main.GetComponent<Player>();
        
        // Инициализация звуков
        if (PlayerPrefs.HasKey("Volume"))
        {
            volume = PlayerPrefs.GetFloat("Volume");

            Volume.value = volume;
            // Listeners are only attached in Start, so setting the slider value here does not call
            // ChangeVolume; the explicit call is what updates the label and the audio sources.
            ChangeVolume(volume);
        }
        else
        {
            volume = 1;
            PlayerPrefs.SetFloat("Volume", volume);
            Volume.value = volume;
            ChangeVolume(volume);
        }
        if (PlayerPrefs.HasKey("Music"))
        {
            music = PlayerPrefs.GetFloat("Music");
            Music.value = music;
            // The music slider works as an on/off switch: SetMusicToSource plays only at 1 or
            // more, so a stored 0.5 leaves the music paused.
            ChangeMusic(music);
        }
        else
        {
            music = 1;
            PlayerPrefs.SetFloat("Music", music);
            Music.value = music;
            ChangeMusic(music);
        }



        //Открытие категпий
        if (PlayerPrefs.HasKey("OpenNormalCategory"))
        {
            openNormalCategory = PlayerPrefs.GetInt("OpenNormalCategory");
        }
        else
        {
            openNormalCategory = 0;
            PlayerPrefs.SetInt("OpenNormalCategory", 0);
        }
        if (PlayerPrefs.HasKey("OpenHardCategory"))
        {
            openHardCategory = PlayerPrefs.GetInt("OpenHardCategory");
        }
        else
        {
            openHardCategory = 0;
            PlayerPrefs.SetInt("OpenHardCategory", 0);
        }
        SetVolumeToSource(volume);
        SetMusicToSource(music);
    }
    /// <summary>
    /// Overwrites the premium flag and the category flags and writes NOADS, X2 and the category
    /// keys to PlayerPrefs. It does not call CheckNoads or CheckX2, so the buttons and the ad
    /// script keep their old state until one of those runs.
    /// </summary>
    public void SetStatONLOAD(int _premium,int _noads, int _x2, int _openlight, int _opennorm, int _openhard)
    {
        premium = _premium;
        openHardCategory = _openhard;
        openNormalCategory = _opennorm;
        PlayerPrefs.SetInt("NOADS", _noads);
        PlayerPrefs.SetInt("X2", _x2);
        PlayerPrefs.SetInt("OpenNormalCategory", _opennorm);
        PlayerPrefs.SetInt("OpenHardCategory", _openhard);
    }
    private void Start()
    {
        Inioptions();
        Volume.onValueChanged.AddListener(ChangeVolume);
        Music.onValueChanged.AddListener(ChangeMusic);
    }

    private void Update()
    {
    }

    public void setListenerShopText()
    {

    }

    public void Defence()
    {
       


    }
    public void Inioptions()
    {
        optin.Initialized();
    }

    /// <summary>
    /// Takes the light, normal and hard ritual counts. Each tier unlocks the next one at 20:
    /// inirit(20, 5, 0) opens the normal category and leaves hard as it was. Counts below 20 never
    /// reset a flag that is already 1.
    /// </summary>
    public void inirit(int l,int n, int h)
    {
        Debug.Log(l);
        openlightritual = l;
        opennormalritual = n;
        openhardritual = h;
        if(openlightritual >= 20)
        {
            openNormalCategory = 1;
            PlayerPrefs.SetInt("OpenNormalCategory", 1);
        }
        if(opennormalritual >= 20)
        {
            openHardCategory = 1;
            PlayerPrefs.SetInt("OpenHardCategory", 1);
        }

       
        

    }
    //Подгрузка статуса открытия категорий
    public void checkbuy()
    {
        if (PlayerPrefs.HasKey("Light"))
        {
            openlightritual = PlayerPrefs.GetInt("Light");
           
        }
        else
        {
            Debug.Log("l");
            openlightritual = 0;
            PlayerPrefs.SetInt("Light", openlightritual);
        }
        if (PlayerPrefs.HasKey("Normal"))
        {
            opennormalritual = PlayerPrefs.GetInt("Normal");
           
        }
        else
        {
            opennormalritual = 0;
            PlayerPrefs.SetInt("Normal", opennormalritual);
        }
        if (PlayerPrefs.HasKey("Hard"))
        {
            openhardritual = PlayerPrefs.GetInt("Hard");
            
        }
        else
        {
            openhardritual = 0;
            PlayerPrefs.SetInt("Hard", openhardritual);
        }
        if (PlayerPrefs.HasKey("OpenNormalCategory"))
        {
            openNormalCategory = PlayerPrefs.GetInt("OpenNormalCategory");
        }
        else
        {
            openNormalCategory = 0;
            PlayerPrefs.SetInt("OpenNormalCategory", 0);
        }
        if (PlayerPrefs.HasKey("OpenHardCategory"))
        {
            openHardCategory = PlayerPrefs.GetInt("OpenHardCategory");
        }
        else
        {
            openHardCategory = 0;
            PlayerPrefs.SetInt("OpenHardCategory", 0);
        }
        //Отпрытие категорий
     
        Debug.Log(openlightritual);
        if (openlightritual >= 20)
        {
            openNormalCategory = 1;
            PlayerPrefs.SetInt("OpenNormalCategory", 1);
        }
        if (opennormalritual >= 20)
        {
            openHardCategory = 1;
            PlayerPrefs.SetInt("OpenHardCategory", 1);
        }
    }

    public void FlashLightOn()
    {
       
        // The field starts false, so the first press switches to the FLESh2 sprite and the next
        // press switches back.
        flashlight = !flashlight;
        if (flashlight)
        {
            FlashLight.GetComponent<Image>().sprite = Resources.Load<Sprite>("Настройки/FLESh2");
        }
        else
        {
            FlashLight.GetComponent<Image>().sprite = Resources.Load<Sprite>("Настройки/FLESh");
        }
    }
    /// <summary>
    /// /////УВЕДОМЛЕНИЯ старые
    /// </summary>
    public void OpenMessage(int id)
    {
        // Message ids are offset by one against the GlobalMessage children: OpenMessage(0) shows
        // child 1, and the ad script's OpenMessage(8) shows child 9.
        OpenGlobalMessage(id + 1);
    }
   
    public void OpenGMPboxBuy()
    {
        GMSpBox.transform.GetChild(1).gameObject.SetActive(true);
    }
    public void CloseMessage()
    {
        Message.SetActive(false);
        CloseGlobalMessage();
    }



    public void OpenOptions() 
    {
        PlayClick();
        PauseGame();
        GMOptions.SetActive(true);

    }
    public void CloseOptions() 
    {
        PlayClick();
        returnGame();
        GMOptions.SetActive(false);
    }

    //Открытие и закрытие магазина
    public void OpenShop()
    {
        PlayClick();
        PauseGame();

        GMShop.SetActive(true);

    }
    public void CloseShop()
    {
        PlayClick();
        returnGame();
        GMShop.SetActive(false);
    }

    //Открытие и закрытие ГМП
    public void OpenGMSpBox()
    {
        
       PlayClick();
        PauseGame();
        // The game stays paused on both branches. In the no-premium branch GMSpBox itself is not
        // activated, so only CloseMessage, through CloseGlobalMessage, restores timeScale there.
        Debug.Log(premium);
        if (premium == 0)
        {
            
            
            GMSpBox.transform.GetChild(1).gameObject.SetActive(false);
            GMSpBox.transform.GetChild(2).gameObject.SetActive(false);
            GMSpBox.transform.GetChild(0).gameObject.SetActive(false);
            // Shows GlobalMessage child 6 in place of the box.
            OpenMessage(5);
        }
        else
        {
            GMSpBox.SetActive(true);
            GMSpBox.transform.GetChild(1).gameObject.SetActive(false);
            GMSpBox.transform.GetChild(0).gameObject.SetActive(false);

            // Premium users see only child 2. Child 1 is shown separately by OpenGMPboxBuy.
            GMSpBox.transform.GetChild(2).gameObject.SetActive(true);
        }


    }

    public void BUYPREMIUM()
    {
        Application.OpenURL("market://details?id=com.NorreRel.ScreamerPro");
    }
    public void CloseGMSpBox()
    {
        PlayClick();
        returnGame();
        GMSpBox.SetActive(false);
    }

     //Ритуалы
    public void OpenRituals()
    {
        PlayClick();
        PauseGame();
        Rituals.SetActive(true);
    }
    public void CloseRituals()
    {
        PlayClick();
        returnGame();
        Rituals.SetActive(false);
        // After the rituals panel closes, an interstitial may appear, but only if ads are enabled
        // and one has already loaded.
        uab.ShowVideoNOReaward();
    }

    public void OpenLightRitual()
    {
        PlayClick();
        LightRitual.SetActive(true);
    }
    public void CloseLightRitual()
    {
        PlayClick();
        LightRitual.SetActive(false);
    }

    public void OpenNormalRitual()
    {
        PlayClick();
        // A locked normal category shows GlobalMessage child 1.
        if (openNormalCategory == 0) { OpenMessage(0); }
        else
        {
            NormalRitual.SetActive(true);
        }
    }
    public void CloseNormalRitual()
    {
        PlayClick();
        NormalRitual.SetActive(false);
    }

    public void OpenHardRitual()
    {
        PlayClick();
        // Premium is checked before the category flag. A non-premium user sees child 2 even when
        // the hard category is unlocked; child 5 appears only for premium users with hard still
        // locked.
        if(premium == 0) { OpenMessage(1); }
        else if (openHardCategory == 0) { OpenMessage(4); }
        else
        {
            HardRitual.SetActive(true);
        }
    }
    public void CloseHardRitual()
    {
        PlayClick();
        HardRitual.SetActive(false);
    }


    public void OpenDescriptionMonsters()
    {
        PlayClick();
        DescriptionMonsters.SetActive(true);
    }

    /// <summary>
    /// Unlike the other panels, the roulette opens and closes without the click sound.
    /// </summary>
    public void CloseRuletka()
    {

        Ruletka.SetActive(false);
        returnGame();
    }
    public void OpenRuletka()
    {
        
        Ruletka.SetActive(true);
        PauseGame();
    }

    public void CloseDescriptionMonsters()
    {
        PlayClick();
        DescriptionMonsters.SetActive(false);
    }

    public void ChangeVolume(float v)
    {
        // The label shows a truncated percentage: 0.456 becomes "45%".
        volumetxt.text = ((int)(v * 100)).ToString()+"%";
        PlayerPrefs.SetFloat("Volume", v);
        SetVolumeToSource(v);
    }

    public void ChangeMusic(float v)
    {
        PlayerPrefs.SetFloat("Music", v);
        SetMusicToSource(v);
    }

    public void SetVolumeToSource(float _volume)
    {
        Click.volume = _volume;
        Flash.volume = _volume;
    }

    public void SetMusicToSource(float _volume)
    {
        // Values below 1 pause the music instead of stopping it, so playback resumes where it left
        // off.
        if (_volume >= 1)
        {
            if (!MusicSource.isPlaying)
            {
                MusicSource.Play();
            }
        }
        else
        {
            MusicSource.Pause();
        }
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }
    public void returnGame()
    {
        Time.timeScale = 1;
    }
    public void PlayClick()
    {
        Click.Play();
    }

    public void SetDescription(string name, string text, string imgpatch)
    {
        // The description panel must keep this child layout: child 0 holds the name Text, child 1
        // the Image, and the body Text sits three levels under child 2. imgpatch is a Resources
        // path.
        DescriptionMonsters.transform.GetChild(0).GetComponent<Text>().text = name;
        DescriptionMonsters.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>(imgpatch);
        DescriptionMonsters.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = text;
        OpenDescriptionMonsters();
    }

    
    //Покупка категорий
    public void buyOpenNormalCategory(int cost)
    {
        // The flag is written only when CheckMoneyChange returns true. checkbuy then reloads it
        // into openNormalCategory and reapplies the count rule.
        bool buy = pl.CheckMoneyChange(-cost);
       
        if (buy)
        {
            PlayerPrefs.SetInt("OpenNormalCategory", 1);
            checkbuy();
        }
    }
    public void buyOpenHardCategory(int cost)
    {
       
            bool buy = pl.CheckMoneyChange(-cost);
            
            if (buy)
            {
                // checkbuy is what copies the new pref into openHardCategory. Without it the field
                // would stay 0 until the next reload.
                PlayerPrefs.SetInt("OpenHardCategory", 1);
            checkbuy();

            }
        
    }

    public void CloseGlobalMessage()
    {
        // Every child is hidden before the container, so the next OpenGlobalMessage starts from a
        // blank state.
        for(int i = 0; i < GlobalMessage.transform.childCount; i++)
        {
            GlobalMessage.transform.GetChild(i).gameObject.SetActive(false);
        }
        GlobalMessage.SetActive(false);
        // Sets the time scale directly instead of calling returnGame. This also ends the pause
        // left by OpenGMSpBox.
        Time.timeScale = 1;
    }

    public void GlobalMessageOpenShop()
    {
        //Закрываем открытые окна здесь
        returnGame();
        // Every panel that can lead to the shop is closed first. OpenShop then pauses the game
        // again.
        Rituals.SetActive(false);
        GMSpBox.SetActive(false);
        HardRitual.SetActive(false);
        NormalRitual.SetActive(false);
        LightRitual.SetActive(false);
        Ruletka.SetActive(false);
        GMOptions.SetActive(false);

        OpenShop();
    }


    public void OpenGlobalMessage(int id)
    {
        for (int i = 0; i < GlobalMessage.transform.childCount; i++)
        {
            GlobalMessage.transform.GetChild(i).gameObject.SetActive(false);
        }
        // An id outside the child range leaves every child hidden and does not activate the
        // container.
        if(id >= 0 && id < GlobalMessage.transform.childCount)
        {
            GlobalMessage.SetActive(true);
            GlobalMessage.transform.GetChild(id).gameObject.SetActive(true);
        }
    }
 
    public void Buysmall()
    {
        // These packs add fixed amounts through Player.CheckMoneyChange, here 250, and the Buy*
        // methods that follow add 900, 2000 and 5000. Their result is not checked.
        pl.CheckMoneyChange(250);
    }
    public void Buynormal()
    {
        pl.CheckMoneyChange(900);
    }
    public void Buybig()
    {
        pl.CheckMoneyChange(2000);
    }
    public void Buyverybig()
    {
        pl.CheckMoneyChange(5000);
    }

    //Удаления рекламы 
    public void Buynoads()
    {
       
        PlayerPrefs.SetInt("NOADS", 1);
        // CheckNoads disables the button and passes 1 to the ad script, which then skips timed and
        // on-close interstitials.
        CheckNoads();
    }
    //Удвоение денег
    public void Buyx2()
    {
        PlayerPrefs.SetInt("X2", 1);
        // The ad script's reward handler reads X2 and doubles each video reward when it is 1.
        CheckX2();
    }

    public void CheckNoads()
    {
        // Without a NOADS key, 0 is passed on and ads stay enabled. The button is only ever
        // disabled here, never re-enabled.
        int  noads = 0;

        if (PlayerPrefs.HasKey("NOADS"))
        {
              noads = PlayerPrefs.GetInt("NOADS");
        }

        if (noads == 1)
        {
            NoadsButton.interactable = false;
        }
        uab.ChangeNoAds(noads);

    }
    public void CheckX2()
    {
        int x2 = 0;
        if (PlayerPrefs.HasKey("X2"))
        {
            x2 = PlayerPrefs.GetInt("X2");
        }

        // Only the button state changes here. The doubling itself is read from PlayerPrefs when a
        // reward arrives.
        if (x2 == 1)
        {
            X2Button.interactable = false;
        }

    }

    private void OnDestroy()
    {
        // Only the Volume slider's listeners are removed. The Music slider keeps the listener
        // added in Start.
        Volume.onValueChanged.RemoveAllListeners();
    }
}
