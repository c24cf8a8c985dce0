/*
 * Resolves resource paths, names and descriptions of rituals in three categories keyed by the
 * strings "Light", "Normal" and "Hard". Awake reads each category's NameR file into an array of
 * subfolder names, and a ritual id indexes that array. Names are read on each call from a
 * per-ritual Name file with one line per language. Descriptions come from separate Rus, Eng or Jpn
 * files chosen by ALLTEXT's language id. An unknown category or an id past the end gives an empty
 * path or "Nonname".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AllRitual : MonoBehaviour
{
	public ALLTEXT alt;
	
	public List<string> LightpatchImg;
	public List<string> NormalpatchImg;
	
	public List<string> LightText;
	public List<string> NormalText;
	#region всезаголовки
	string[] patchL;
	string[] patchN;
	string[] patchH;
	string patchLight = "Ритуалы/безопасные/";
	string patchNormal = "Ритуалы/опасные/";
	string patchHard = "Ритуалы/смертельные/";
	string small = "/маленькая";
	string big = "/Большая фотка";
	string nameFile = "/Name";
	/// <summary>
	/// Indexed by the ALLTEXT language id: 0 Rus, 1 Eng, 2 Jpn.
	/// </summary>
	string[] content = new string[]{"/Rus","/Eng","/Jpn"};
	#endregion
	
	public SpawnRituals sp;
	
    private void Awake()
    {
		descini();
    }
	
    void Start()
    {
        
    }

    void Update()
    {
        
    }
	
	private void descini()
    {
		LoadNamePatch();
	}
	
	/// <summary>
	/// Split like the language files, so blank lines in NameR are not counted as rituals.
	/// </summary>
	private void LoadNamePatch()
    {
		string FileText = Resources.Load<TextAsset>(patchLight+"NameR").text;
		char[] delimiter = new char[] { '\r', '\n' };
		patchL = FileText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		FileText = Resources.Load<TextAsset>(patchNormal+"NameR").text;
		patchN = FileText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		FileText = Resources.Load<TextAsset>(patchHard+"NameR").text;
		patchH = FileText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
	}
	
	private string getNamebyLanguage(string patch)
    {
		int id = alt.getIDLANGUAGE();
		string fullText = Resources.Load<TextAsset>(patch+nameFile).text;
		char[] delimiter = new char[] { '\r', '\n' };
		string[] names = fullText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		// Line n of the Name file is language n; for example, a two-line file asked for Japanese
		// (id 2) returns "Non".
		if((id < names.Length) && (id>=0))
		{
			return names[id];
		}else
		{
			return("Non");
		}
	}
	
	private string getDescriptbyLanguage(string patch)
    {
		int id = alt.getIDLANGUAGE();
		string fullText = Resources.Load<TextAsset>(patch+content[id]).text;
		return fullText;
	}
	
	public string getPatchSmallImg(int id, string power)
    {
		string temp = string.Empty;
		// For example, "Light" with id 3 gives patchLight + patchL[3], which is the ritual's
		// folder; the big-image variant appends big.
		if(power == "Light" && id <= patchL.Length-1)
		{
			temp = patchLight+ patchL[id];
		}else
		if(power == "Normal" && id <= patchN.Length-1)
		{
			temp = patchNormal+ patchN[id];
		}else
		if(power == "Hard" && id <= patchH.Length-1)
		{
			temp = patchHard+ patchH[id];
		}
		
		return temp;
	}
	
	public string getPatchBiggImg(int id, string power,int f)
    {
		string temp = string.Empty;
		if(power == "Light" && id <= patchL.Length-1)
		{
			temp = patchLight+ patchL[id]+big;
		}else
		if(power == "Normal" && id <= patchN.Length-1)
		{
			temp = patchNormal+ patchN[id]+big;
		}else
		if(power == "Hard" && id <= patchH.Length-1)
		{
			temp = patchHard+ patchH[id]+big;
		}
		return temp;
	}
	
	public string GetName(int id, string power)
    {
		string temp = "Nonname";
		if(power == "Light" && id <= patchL.Length-1)
		{
			temp = getNamebyLanguage(patchLight+ patchL[id]);
		}else
		if(power == "Normal" && id <= patchN.Length-1)
		{
			temp = getNamebyLanguage(patchNormal+ patchN[id]);
		}else
		if(power == "Hard" && id <= patchH.Length-1)
		{
			temp = getNamebyLanguage(patchHard+ patchH[id]);
		}
		return temp;
	}
	
	public string GetDescript(int id, string power)
    {
		string temp = "Nonname";
		if(power == "Light" && id <= patchL.Length-1)
		{
			temp = getDescriptbyLanguage(patchLight+ patchL[id]);
		}else
		if(power == "Normal" && id <= patchN.Length-1)
		{
			temp = getDescriptbyLanguage(patchNormal+ patchN[id]);
		}else
		if(power == "Hard" && id <= patchH.Length-1)
		{
			temp = getDescriptbyLanguage(patchHard+ patchH[id]);
		}
		return temp;
	}
	
	/// <summary>
	/// Any power other than "Light" or "Normal" returns the Hard count.
	/// </summary>
	public int GetCountRituals(string power)
    {
		if(power == "Light")
		{
			return patchL.Length;
		}else
		if(power == "Normal")
		{
			return patchN.Length;
		}
		return patchH.Length;
	}
}
