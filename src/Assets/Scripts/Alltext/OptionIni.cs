/*
 * Drives the camera filter option and the settings toggles. num selects a filter: 0 negative, 1
 * thermal, 2 night. Next and Previous cycle num, and setVision applies it by setting
 * CameraEffect.m_Enable, the negative overlay, the imgcam tint and the caption from
 * ALLTEXT.GetNowFilterText. ALLTEXT also calls setVision after a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionIni : MonoBehaviour
{
	public ALLTEXT alt;
	public GameObject BuyPro;
	
	public SliderButtonOn music;
	public SliderButtonOn premium;
	public SliderButtonOn noads;
	
	public GameObject negative;
	public CameraEffect termalvision;
	public RawImage imgcam;
	
	public Text txt;
	
	public int num;
	
    void Start()
    {
        
    }

    void Update()
    {
        
    }
	
	/// <summary>
	/// Restores the three switches from PlayerPrefs and sets the caption.
	/// </summary>
	public void Initialized() 
	{
		music.Initialize();
		premium.Initialize();
		noads.Initialize();
		txt.text = alt.GetNowFilterText(num);
	}
	
	public void Next()
	{
		if(num == 0)
		{
			num = 1;
		}else if(num==1)
		{
			num = 2;
		}else if(num==2)
		{
			num = 0;
		}
		setVision();
	}

	public void Previous()
    {
		if(num == 0)
		{
			num = 2;
		}else if(num == 1)
		{
			num = 0;
		}else if(num==2)
		{
			num = 1;
		}
		setVision();
	}
	
	/// <summary>
	/// A num outside 0–2 changes nothing.
	/// </summary>
	public void setVision()
    {
		if(num==0)
		{
			Negative();
			txt.text = alt.GetNowFilterText(num);
		}
		if(num==1)
		{
			TermalVision();
			txt.text = alt.GetNowFilterText(num);
		}
		if(num==2)
		{
			NightVision();
			txt.text = alt.GetNowFilterText(num);
		}
	}

	public void Negative()
	{
		termalvision.m_Enable = false;
		negative.SetActive(true);
		// White leaves the camera image untinted.
		imgcam.color = new Color(1,1,1);
	}

	public void TermalVision()
	{
		termalvision.m_Enable = true;
		negative.SetActive(false);
		imgcam.color = new Color(1,1,1);
	}

	public void NightVision()
	{
		termalvision.m_Enable = false;
		negative.SetActive(false);
		// Night vision tints the camera image green (R 0, G 0.78, B 0).
		imgcam.color = new Color(0,0.78f,0);
	}
	
	public void closeBuyOptions()
    {
		BuyPro.SetActive(false);
	}
	
	public void openBuyPro()
    {
		BuyPro.SetActive(true);
	}
}
