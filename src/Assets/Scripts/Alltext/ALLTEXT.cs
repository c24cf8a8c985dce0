/*
 * Localizes the UI in three languages, chosen by an index from 0 to 2 that is kept in PlayerPrefs
 * under "Language". Awake reads or seeds that index. loadText then loads a one-entry-per-line text
 * resource for the language, copies lines into inspector-assigned Text controls by fixed position,
 * and fills the rest from built-in string arrays. nextL, previousL and setlangid change the index,
 * save it and rerun loadText. loadText ends by making GMPBOX reload its word list and OptionIni
 * refresh its filter caption. Other classes read strings through getglobaltext, GetNowFilterText
 * and GetTranslate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ALLTEXT : MonoBehaviour {
	/// <summary>
	/// Per-language UI text resources indexed by language id; line order inside each file decides
	/// which control receives which string.
	/// </summary>
	private string[] patch = new string[]{"Lenguage/rus","Lenguage/eng","Lenguage/jpn"};
	/// <summary>
	/// Word-list resources indexed by language id; GMPBOX loads whichever path is passed to its
	/// setSlova.
	/// </summary>
	private string[] patchGMP = new string[]{"Lenguage/Rus_words","Lenguage/Eng_words","Lenguage/Jap_words"};
	/// <summary>
	/// Entries 0–2 follow OptionIni.num (negative, thermal, night) and entry 3 is the prize button
	/// label; eng and jpn must keep the same positions.
	/// </summary>
	private string[] rus = new string[]{"Негатив","Тепловизор","Ночная сьемка","Получить\nприз"};
	private string[] eng = new string[]{"Negative","Thermal camera","Night vision","Get\nprize"};
	private string[] jpn = new string[]{"負","熱カメラ","夜間視力","取得する\n賞"};
	
	/// <summary>
	/// Buy button label, indexed by language id.
	/// </summary>
	private string[] buyTEXT = new string[]{"Купить","Buy","購入"};
	
	/// <summary>
	/// Global messages: entry i goes to listLngMassage[i], so that list needs at least as many
	/// items as this array, and the three Glob arrays must keep matching positions for
	/// getglobaltext.
	/// </summary>
	private string[] rusGlob = new string[]{"Недостаточно черепков","ПОЛУЧИТЬ БЕСПЛАТНО","в магазин","ДАННАЯ КАТЕГОРИЯ НЕДОСТУПНА","ДЛЯ ТОГО ЧТО-БЫ АКТИВИРОВАТЬ КАТЕГОРИЮ <<ОПАСНЫЕ>> НУЖНО СНАЧАЛА ПОЛНОСТЬЮ ОТКРЫТЬ ВСЕ РИТУАЛЫ В КАТЕГОРИИ <<БЕЗОПАСНЫЕ>>","ОТКРЫТЬ КАТЕГОРИЮ <<ОПАСНЫЕ>> ВНЕ ОЧЕРЕДИ?","КАТЕГОРИЯ <<СМЕРТЕЛЬНЫЕ>> ДОСТУПНА ТОЛЬКО В ПОЛНОЙ ВЕРСИИ ПРИЛОЖЕНИЯ.\n\nкупите полную версию <<SPIRIT RADAR>> ЧТОБЫ ПОЛУЧИТЬ ПОЛНЫЙ ДОСТУП КО ВСЕМ ФУНКЦИЯМ ПРИЛОЖЕНИЯ.","ПОДРОБНЕЕ","SPIRIT RADAR PRO","ПОЛНАЯ ВЕРСИЯ ПРИЛОЖЕНИЯ СОДЕРЖИТ:","- БОНУС +1000 ЧЕРЕПКОВ\n- СПИРИТ БОКС + РАСШИФРОВКА\n- ОТКРЫТА КАТЕГОРИЯ <<СМЕРТЕЛЬНЫЕ>>\n- ОТСУТСТВУЕТ РЕКЛАМА\n- 2 НОВЫХ ФИЛЬТРА","ОТКРЫТЬ РИТУАЛ","СТОИМОСТЬ:","ДЛЯ ТОГО ЧТО-БЫ АКТИВИРОВАТЬ КАТЕГОРИЮ <<СМЕРТЕЛЬНЫЕ>> НУЖНО СНАЧАЛА ПОЛНОСТЬЮ ОТКРЫТЬ ВСЕ РИТУАЛЫ В КАТЕГОРИИ <<ОПАСНЫЕ>>","ОТКРЫТЬ КАТЕГОРИЮ <<СМЕРТЕЛЬНЫЕ>> ВНЕ ОЧЕРЕДИ?","ОБЩЕНИЕ С ДУХОМ","ОБЩЕНИЕ С ДУХОМ ВОЗМОЖНО ТОЛЬКО В ПОЛНОЙ ВЕРСИИ ПРИЛОЖЕНИЯ.\n\nС ПОМОЩЬЮ ТЕХНОЛОГИИ ЭЛЕКТРОМАГНИТНОЙ ВОЛНЫ - МОЖНО УСЛЫШАТЬ ФЕНОМЕН ЭЛЕКТРОННОГО ГОЛОСА, ТАК ЖЕ МЫ МОЖЕМ ПЕРЕВЕСТИ СИГНАЛ В РЕАЛЬНЫЕ СЛОВА","ПОДРОБНЕЕ","ПОЗДРАВЛЯЮ!","ВЫ ВЫИГРАЛИ:","Забрать","РУЛЕТКА","КРУТИТЬ"};
	private string[] engGlob = new string[]{"There are not enough skulls","GET FREE","to the store","THIS CATEGORY IS NOT AVAILABLE","FOR WHAT TO ACTIVATE THE <<DANGEROUS>> CATEGORY NEEDED TO FULLY OPEN ALL RITUALS IN THE <<SAFE>> CATEGORY","TO OPEN THE <<DANGEROUS>> CATEGORY OUTSIDE?","CATEGORY <<DEATH>> IS AVAILABLE ONLY IN THE FULL VERSION OF THE APP.\n\nbuy the full version of <<SPIRIT RADAR>> TO GET FULL ACCESS TO ALL FUNCTIONS OF THE APP.","READ MORE","SPIRIT RADAR PRO","FULL VERSION OF THE APPLICATION CONTAINS:","- BONUS +1000 CHEREPOV\n- SPIRIT BOXING + DECAY\n- CATEGORY <<DEATHED>> OPENED\n- MISSING ADVERTISING\n- 2 NEW FILTERS","OPEN RITUAL","COST:","FOR WHAT TO ACTIVATE THE CATEGORY <<DEATH>> NEEDED TO FULLY OPEN ALL RITUALS IN THE CATEGORY <<DANGEROUS>>","OPEN THE CATEGORY <<DEATH>> OUTSIDE OF THE COURSE?","COMMUNICATION WITH THE SPIRIT","COMMUNICATION WITH THE SPIRIT IS POSSIBLE ONLY IN THE FULL VERSION OF THE APP.\n\nWith the help of the technology of the electromagnetic wave - it is possible to hear the phonomen of an electronic voice, as we can translate a signal into real words","READ MORE","CONGRATULATIONS!","YOU WON:","Take","ROULETTE","TWIST"};
	private string[] jpnGlob = new string[]{"十分なシャードがありません","自由になる","店に","このカテゴリは利用できません","「危ない」カテゴリのすべての儀式を完全に開くために必要な 「危険な」カテゴリをアクティブにするには、","<<危険な>> カテゴリを外に開くには？","カテゴリー「死」は、 アプリケーションの完全版でのみ利用可能です\n\nアプリケーションのすべての機能に完全なアクセスを得るために、 <<スピリットレーダー>> のフルバージョンを購入してください","もっと読む","スピリットレーダープロ","アプリケーションの完全なバージョン：","- +1000スカルボーナス\n- スピリットボクシング+ディケイ\n- カテゴリー「死んだ」オープン\n- 失われた広告\n- 2つの新しいフィルター","儀式を開く","コスト：","カテゴリを活性化するためにどのようなカテゴリーですべての儀式を完全に開く必要があるか<<危険>>","コースの外側に「死」のカテゴリを開きますか？","スピリットとのコミュニケーション","精神とのコミュニケーションは、 フルバージョンのアプリケーションでのみ可能です\n\n電磁波の技術の助けを借りて、 信号を実際の言葉に変換することができるので、 電子音声の音韻を聞くことが可能です","もっと読む","おめでとう!","あなたは元気です:","取る","ルーレット","ねじれ"};
	
	public GMPBOX gmp;
	public SpawnRituals spwn;
	public OptionIni optini;
	public Text textleng;
	public Text Ritualsinterface;
	public Text OptionsSettingsTXT;
	public List<Text> ScullsTEXT;
	public List<Text> OpenTXT;
	public List<Text> RitualNameTXT;
	public Text GetSkull;
	public Text BuyBut;
	public List<Text> allText;
	
	public List<Text> listLngMassage;
	public List<Text> CategoryNot;
	public List<Text> CategoryOpen;
	public List<Text> SprradInOptions;
	
	/// <summary>
	/// Non-empty lines of the current language file, kept for GetTranslate; null until loadText
	/// first runs.
	/// </summary>
	private string[] slova;
	/// <summary>
	/// 0 Russian, 1 English, 2 Japanese; every array above is indexed by this value.
	/// </summary>
	private int idlanguage;
	
	/// <summary>
	/// Runs in Awake so the language is known before GMPBOX.INI calls GetGMPWords from its Start.
	/// </summary>
	private void Awake()
    {
		findLanguage();
		loadText();
    }
	
	private void Start()
    {
		Debug.Log("Count text = "+rusGlob.Length);
    }

    void Update()
    {
        
    }
	
	private void findLanguage()
    {
		// On first run 0 is stored, so the key exists from then on.
		if(PlayerPrefs.HasKey("Language"))
		{
			idlanguage = PlayerPrefs.GetInt("Language");
		}else
		{
			idlanguage = 0;
			PlayerPrefs.SetInt("Language",idlanguage);
		}
	}
	
	/// <summary>
	/// Returns a resource path, not the words themselves.
	/// </summary>
	public string GetGMPWords()
    {
		return patchGMP[idlanguage];
	}
	
	private void loadText()
    {
		// Splitting on both CR and LF and dropping empty entries means blank lines are skipped;
		// for example, "A\r\n\r\nB" yields ["A","B"].
		string FileText = Resources.Load<TextAsset>(patch[idlanguage]).text;
		char[] delimiter = new char[] { '\r', '\n' };
		slova = FileText.Split(delimiter,System.StringSplitOptions.RemoveEmptyEntries);
		// Line i goes to allText[i], so allText needs at least as many entries as the file has
		// non-empty lines.
		for(int i =0;i<slova.Length;i++)
		{
			allText[i].text = slova[i];
		}
		Ritualsinterface.text = slova[1];
		OptionsSettingsTXT.text = slova[2];
		// The loop bound is OpenTXT.Count, so ScullsTEXT must have at least as many entries as
		// OpenTXT.
		for(int i =0;i<OpenTXT.Count;i++)
		{
			ScullsTEXT[i].text = slova[19];
		}
		for(int i =0;i<OpenTXT.Count;i++)
		{
			OpenTXT[i].text = slova[20];
		}
		RitualNameTXT[0].text = slova[12];
		RitualNameTXT[1].text = slova[13];
		RitualNameTXT[2].text = slova[14];
		
		CategoryOpen[0].text = slova[20];
		CategoryOpen[1].text = slova[20];
		CategoryOpen[2].text = slova[20];
		
		spwn.ChangeLanguage(slova[20]);
		
		// Entries 8–10 of the global arrays make up the pro-version block in the options screen.
		SprradInOptions[0].text = getglobaltext(8);
		SprradInOptions[1].text = getglobaltext(9);
		SprradInOptions[2].text = getglobaltext(10);

		BuyBut.text = buyTEXT[idlanguage];
		
		// Runs last, after the file-based texts, to apply the hard-coded strings and notify GMPBOX
		// and OptionIni.
		changeLanguageTexts();
	}
	
	/// <summary>
	/// Cycles 0→1→2→0, saves the choice and reapplies all texts.
	/// </summary>
	public void nextL()
    {
		idlanguage++;
		if(idlanguage>2)
		{	
			idlanguage=0;
		}
		PlayerPrefs.SetInt("Language",idlanguage);
		loadText();
	}
	
	/// <summary>
	/// Reverse cycle: 0 wraps to 2.
	/// </summary>
	public void previousL()
    {
		idlanguage--;
		if(idlanguage<0)
		{	
			idlanguage=2;
		}
		PlayerPrefs.SetInt("Language",idlanguage);
		loadText();
	}
	
	/// <summary>
	/// Any id other than language 0 or 1 falls through to the Japanese array.
	/// </summary>
	public string getglobaltext(int id)
    {
		if(idlanguage == 0)
		{
			return rusGlob[id];
		}else	if(idlanguage == 1)
		{
			return engGlob[id];
		}
		return jpnGlob[id];
	}
	
	private void changeLanguageTexts()
    {
		if(idlanguage == 0)
		{
			textleng.text = "Русский";
			GetSkull.text = rus[3];
			for(int i =0;i<rusGlob.Length;i++)
			{
				listLngMassage[i].text = rusGlob[i];
			}
			// Both CategoryNot labels show global message 3.
			CategoryNot[0].text = rusGlob[3];
			CategoryNot[1].text = rusGlob[3];
		}else	if(idlanguage == 1)
		{
			textleng.text = "English";
			GetSkull.text = eng[3];
			for(int i =0;i<engGlob.Length;i++)
			{
				listLngMassage[i].text = engGlob[i];
			}
			CategoryNot[0].text = engGlob[3];
			CategoryNot[1].text = engGlob[3];
		}else	if(idlanguage == 2)
		{
			textleng.text = "日本";
			GetSkull.text = jpn[3];
			for(int i =0;i<jpnGlob.Length;i++)
			{
				listLngMassage[i].text = jpnGlob[i];
			}
			CategoryNot[0].text = jpnGlob[3];
			CategoryNot[1].text = jpnGlob[3];
		}
		
		// The GMP word list is reloaded so a word already on screen switches language, and
		// setVision rewrites the filter caption through GetNowFilterText.
		gmp.setSlova(patchGMP[idlanguage]);
		optini.setVision();
	}
	
	/// <summary>
	/// ids 0–2 give filter names and id 3 gives the prize label; language ids other than 0 or 1 use
	/// Japanese.
	/// </summary>
	public string GetNowFilterText(int id)
    {
		if(idlanguage == 0)
		{
			return rus[id];
		}else	if(idlanguage == 1)
		{
			return eng[id];
		}
		return jpn[id];
	}
	
	/// <summary>
	/// Stores id without a range check, saves it and reloads every text.
	/// </summary>
	public void setlangid(int id)
    {
		idlanguage = id;
		PlayerPrefs.SetInt("Language",id);
		
		loadText();
	}
	
	private void setfilter()
    {
		
	}
	
	/// <summary>
	/// Index into the current language file's non-empty lines.
	/// </summary>
	public string GetTranslate(int id)
    {
		return slova[id];
	}
	
	public int getIDLANGUAGE()
    {
		return idlanguage;
	}
}
