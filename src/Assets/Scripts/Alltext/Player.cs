/*
 * Keeps the player's money, saves it under "Money" and mirrors it in each monetTxt label. Awake
 * loads the saved amount, or 150 on first run. CheckMoneyChange spends or adds, and SetMoneyONLOAD
 * overwrites the total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	public Options options;
	public ALLTEXT alt;
	public AllRitual alrit;
	public SpawnRituals spwn;
	private int money;
	public List<Text> monetTxt;
	
    void Awake()
    {
        Initialize();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
	
	private void Initialize()
    {
		if(PlayerPrefs.HasKey("Money"))
		{
			// money is still 0 here, so adding the saved value loads it.
			ChangeMoney(PlayerPrefs.GetInt("Money"));
		}else
		{
			ChangeMoney(150);
			PlayerPrefs.SetInt("Money",150);
		}
	}
	
	private void ChangeMoney(int m)
    {
		money += m;
		PlayerPrefs.SetInt("Money",money);
		for(int i=0;i<monetTxt.Count;i++)
		{
			monetTxt[i].text = money.ToString();
		}
	}
	
	/// <summary>
	/// Negative m is a purchase: with money 100, m -40 leaves 60 and returns true, while m -150
	/// opens global message 0, returns false and leaves money unchanged. Zero or positive m is
	/// always added.
	/// </summary>
	public bool CheckMoneyChange(int m)
    {
		if(m<0)
		{
			m = Mathf.Abs(m);
			if(money >= m)
			{
				money -= m;
				PlayerPrefs.SetInt("Money",money);
				for(int i=0;i<monetTxt.Count;i++)
				{
				monetTxt[i].text = money.ToString();
				}
				return true;
			}else
			{
				options.OpenGlobalMessage(0);
				return false;
			}
		}else
		{
			money += m;
			PlayerPrefs.SetInt("Money",money);
			for(int i=0;i<monetTxt.Count;i++)
			{
			monetTxt[i].text = money.ToString();
			}
			return true;
		}
	}
	
	/// <summary>
	/// Replaces the total rather than adding to it.
	/// </summary>
	public void SetMoneyONLOAD(int m)
    {
		money = m;
		PlayerPrefs.SetInt("Money",money);
		for(int i=0;i<monetTxt.Count;i++)
		{
			monetTxt[i].text = money.ToString();
		}
	}
}
