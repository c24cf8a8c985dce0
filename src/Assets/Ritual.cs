/*
 * Drives one ritual tile in the shop grid, in either an open or a closed state. Initialize fills
 * the tile's child texts and image, hooks up its button, and registers it with SpawnRituals in the
 * open or closed list. A closed tile rewires the shared confirmation button to its own Buy, which
 * charges the cost, records the unlock in PlayerPrefs and replaces the tile with an open one. An
 * open tile shows its description through the player's options.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ritual : MonoBehaviour
{
    Player pl;
    SpawnRituals Spwn;
    public string Power;
    string Id;
    public int id;
    public string Name;
    public string Patch;
    public int Cost;
    public bool Open;
    string Descript;
    Vector3 Scale;
    Button Ok;
    Text Nameritual;
    Text Countcost;
    string imgSmall = "/маленькая";
    string imgBigg = "/Большая фотка";
    void Awake()
    {
        // Every tile needs a Player on the main camera; pl supplies translations, money and
        // dialogs.
        pl = Camera.main.GetComponent<Player>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Drops this tile's button listeners when it is destroyed, for example after Buy replaces it.
    /// </summary>
    void OnDestroy()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Initialize(string power, int _id, string name, string patch, int cost, string text, bool open, Vector3 scale, Button ok, Text nameritual, Text countcost, SpawnRituals spwn)
    {
        Power = power;
        // Id matches the PlayerPrefs key format used for unlocks, such as Light0.
        Id = power + _id;
        id = _id;
        Name = name;
        Patch = patch;
        Cost = cost;
        Open = open;
        Descript = text;
        Scale = scale;
        Ok = ok;
        Nameritual = nameritual;
        Countcost = countcost;
        Spwn = spwn;
        if (open)
        {
            Open = true;
        }
        // Open tiles are tagged with the bare power name, which SpawnRituals.CheckBuy counts;
        // closed ones get a Close prefix, which keeps them out of that count. Closed tiles also
        // fill the caption and price texts at children 4 and 5.
        if (Open)
        {
            transform.GetChild(0).GetComponent<Text>().text = name;
            transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>(Patch + imgSmall);
            GetComponent<Button>().onClick.AddListener(OpenDescription);
            gameObject.tag = Power;
            spwn.AddOpen(gameObject);
        }
        else
        {
            transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>(Patch + imgSmall);
            transform.GetChild(0).GetComponent<Text>().text = name;
            transform.GetChild(4).GetComponent<Text>().text = pl.alt.GetTranslate(20);
            transform.GetChild(5).GetComponent<Text>().text = cost.ToString();
            GetComponent<Button>().onClick.AddListener(checkBuy);
            gameObject.tag = "Close" + power;
            spwn.AddClose(gameObject);
        }
        transform.localScale = scale;
    }
    public void ChangeLanguageOpen(string name)
    {
        Name = name;
        transform.GetChild(0).GetComponent<Text>().text = name;
    }
    public void ChangeLanguageClose(string name, string txtopen)
    {
        Name = name;
        transform.GetChild(0).GetComponent<Text>().text = name;
        transform.GetChild(4).GetComponent<Text>().text = txtopen;
    }
    /// <summary>
    /// All closed tiles share the Ok button, so its listeners are cleared first and only the last
    /// tile opened in the dialog gets bought.
    /// </summary>
    void checkBuy()
    {
        Ok.onClick.RemoveAllListeners();
        Ok.onClick.AddListener(Buy);
        Nameritual.text = pl.alt.getglobaltext(11) + "\n<<" + Name + ">>?";
        Countcost.text = Cost.ToString();
        pl.options.OpenMessage(3);
    }

    /// <summary>
    /// Nothing changes if CheckMoneyChange refuses the charge. On success the replacement tile
    /// takes the same parent, position and data, and the per-power counter key is either created at
    /// 1 or incremented.
    /// </summary>
    private void Buy()
    {
        Debug.Log("strt2");
        bool change = pl.CheckMoneyChange(-Cost);
        if (change)
        {
            Debug.Log("strt3");
            PlayerPrefs.SetInt(Id, 1);
            GameObject nObj = Instantiate(Resources.Load<GameObject>("Prefab/OpenMonster"));
            nObj.transform.SetParent(transform.parent);
            nObj.transform.localPosition = transform.localPosition;
            nObj.GetComponent<Ritual>().Initialize(Power, id, Name, Patch, Cost, Descript, true, Scale, Ok, Nameritual, Countcost, Spwn);
            int open = 0;
            if (PlayerPrefs.HasKey(Power))
            {
                open = PlayerPrefs.GetInt(Power);
                open++;
                PlayerPrefs.SetInt(Power, open);
            }
            else
            {
                open = 1;
                PlayerPrefs.SetInt(Power, open);
            }
            pl.options.checkbuy();
            // Removed from the closed list before destruction, so later language changes don't
            // reach a destroyed tile.
            Spwn.RemoveClose(gameObject);
            Destroy(gameObject);
        }
    }

    string getDescript()
    {
        return string.Empty;
    }
    /// <summary>
    /// Loads the large picture from the same resource folder as the small one.
    /// </summary>
    void OpenDescription()
    {
        pl.options.SetDescription(Name, Spwn.ar.GetDescript(id, Power), Patch + imgBigg);
    }
}
