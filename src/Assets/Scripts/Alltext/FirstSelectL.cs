/*
 * Shows a first-launch language picker. Awake hides it if "FIRSTLAUNCH" is already saved. Each
 * select button passes language 0, 1 or 2 to ALLTEXT.setlangid, then hides the picker and stores
 * the flag, so it stays hidden on later launches.
 */
using UnityEngine;

public class FirstSelectL : MonoBehaviour
{
	
	public ALLTEXT alt;
	
	private int firstLaunch;
	
    private void Awake()
    {
        Ini();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
	
	private void Ini()
    {
		if(PlayerPrefs.HasKey("FIRSTLAUNCH"))
		{
			firstLaunch = PlayerPrefs.GetInt("FIRSTLAUNCH");
			gameObject.SetActive(false);
		}
	}
	
	public void SelectRus()
    {
		alt.setlangid(0);
		setlang();
	}
	
	public void SelectEng()
    {
		alt.setlangid(1);
		setlang();
	}
	
	public void SelectJpn()
    {
		alt.setlangid(2);
		setlang();
	}
	
	private void setlang()
    {
		gameObject.SetActive(false);
		PlayerPrefs.SetInt("FIRSTLAUNCH",1);
		firstLaunch=1;
	}
}
