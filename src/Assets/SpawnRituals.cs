/*
 * Builds the ritual shop: three grids of tiles, one per difficulty, with each tile open or closed
 * according to its PlayerPrefs key. initstart spawns the Light, Normal and Hard grids with their
 * prices, then CheckBuy stores how many open tiles each grid holds. Ritual tiles report back
 * through AddOpen, AddClose and RemoveClose. These lists drive language changes and the teardown
 * in SetStatONLOAD, which applies loaded progress and rebuilds the grids.
 */
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

public class SpawnRituals : MonoBehaviour
{
    public Player pl;
    public Button ok;
    public Text nameritual;
    public Text Countcost;
    public GameObject LightStart;
    public GameObject NormalStart;
    public GameObject HardStart;
    public GameObject PrefabOpen;
    public GameObject PrefabClose;
    public AllRitual ar;
    Vector3 scale;
    public List<GameObject> objopen;
    public List<GameObject> objclose;
    float sizex = 308;
    float sizey = 321;
    float screensizex = 1080;
    float starty = 50;
    float modY = 20;
    string Light = "Light";
    string Normal = "Normal";
    string Hard = "Hard";
    void Awake()
    {
        // Gives AllRitual a back reference so the two components can reach each other; AllRitual
        // must sit on the same GameObject.
        ar = GetComponent<AllRitual>();
        ar.sp = this;
        objopen = new List<GameObject>();
        objclose = new List<GameObject>();
    }

    // Use this for initialization
    void Start()
    {
        // bw_DoWork() is invoked while the handler is being built, so initstart runs synchronously
        // on the main thread here and the worker receives a null handler.
        BackgroundWorker bw = new BackgroundWorker();
        bw.WorkerSupportsCancellation = true;
        bw.WorkerReportsProgress = true;

        bw.DoWork += bw_DoWork();
        bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

        if (!bw.IsBusy)
        {
            bw.RunWorkerAsync();
        }
    }
    void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        Debug.Log("END THREAD");
    }

    void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        Debug.Log("THREAD !");
    }
    DoWorkEventHandler bw_DoWork()
    {
        initstart(); return null;
    }
    void initstart()
    {
        objopen = new List<GameObject>();
        objclose = new List<GameObject>();
        scale = transform.localScale;
        // Light and Normal get up to 21 tiles each and Hard up to 15; SetTrigerClose removes
        // closed cells that have no data in AllRitual.
        Spawn(LightStart, 3, 7, Light, 50);
        Spawn(NormalStart, 3, 7, Normal, 100);
        Spawn(HardStart, 3, 5, Hard, 200);
        CheckBuy();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Lays tiles out in rows within a fixed 1080-wide reference space. pad = (1080 - 3*308)/4 = 39
    /// and padY = (1698 - 5*321)/6 = 15.5, so the first tile sits at x = 201.6, y = -196, with
    /// columns 347 apart and rows 336.5 apart. The container height for 7 rows is 321*7 + 15.5*8 +
    /// 20 = 2391. padY always assumes 5 rows, whatever county is.
    /// </summary>
    public void Spawn(GameObject Start, int countx, int county, string power, int cost)
    {
        float StartScreenY = 1698;
        float pad = (screensizex - sizex * 3) / 4;
        float padY = (StartScreenY - sizey * 5) / 6;
        float Xpos = pad + sizex / 2 + 8.6f;
        float YPos = -padY - sizey / 2 - modY;
        Start.GetComponent<RectTransform>().sizeDelta = new Vector2(Start.GetComponent<RectTransform>().sizeDelta.x, sizey * county + padY * (county + 1) + modY);
        for (int i = 0; i < county; i++)
        {
            for (int j = 0; j < countx; j++)
            {
                // Tile ids run row by row as i * countx + j, matching the key suffix used in
                // PlayerPrefs.
                bool checkbuy = CheckBuy(i * countx + j, power);
                GameObject nObj;
                if (checkbuy)
                {
                    nObj = Instantiate(PrefabOpen);
                    SetTrigerOpen(nObj, i * countx + j, power, cost);
                }
                else
                {
                    nObj = Instantiate(PrefabClose);
                    SetTrigerClose(nObj, i * countx + j, power, cost);
                }
                nObj.transform.SetParent(Start.transform);
                nObj.transform.localPosition = new Vector3(Xpos, YPos);
                Xpos += pad + sizex;
            }
            YPos -= sizey + padY;
            Xpos = pad + sizex / 2 + 8.6f;
        }
    }
    /// <summary>
    /// Creates any missing key with 0, so after a build every cell's key exists. Only the value 1
    /// counts as open.
    /// </summary>
    public bool CheckBuy(int id, string power)
    {
        int open = 0;
        if (PlayerPrefs.HasKey(power + id))
        {
            open = PlayerPrefs.GetInt(power + id);
        }
        else
        {
            PlayerPrefs.SetInt(power + id, 0);
        }
        if (open == 1)
        {
            return true;
        }
        return false;
    }
    public void SetTrigerOpen(GameObject gm, int id, string power, int cost)
    {
        string patch = ar.getPatchSmallImg(id, power);
        string name = ar.GetName(id, power);
        if (patch != string.Empty && name != string.Empty)
        {
            gm.GetComponent<Ritual>().Initialize(power, id, name, patch, cost, string.Empty, true, scale, ok, nameritual, Countcost, this);
        }
    }
    /// <summary>
    /// Closed cells without a path or name are destroyed, so a grid can hold fewer tiles than
    /// countx * county.
    /// </summary>
    public void SetTrigerClose(GameObject gm, int id, string power, int cost)
    {
        string patch = ar.getPatchSmallImg(id, power);
        string name = ar.GetName(id, power);
        if (patch != string.Empty && name != string.Empty)
        {
            gm.GetComponent<Ritual>().Initialize(power, id, name, patch, cost, string.Empty, false, scale, ok, nameritual, Countcost, this);
        }
        else
        {
            Destroy(gm);
        }
    }
    /// <summary>
    /// Counts children tagged with the bare power name, which only open tiles carry, and stores
    /// each count under the key Light, Normal or Hard, overwriting the counter that Ritual.Buy
    /// increments. Options must sit on the same GameObject.
    /// </summary>
    public void CheckBuy()
    {
        int Lcount = 0;
        int Ncount = 0;
        int Hcount = 0;
        for (int i = 0; i < LightStart.transform.childCount; i++)
        {
            if (LightStart.transform.GetChild(i).tag == Light)
            {
                Lcount++;
            }
        }
        PlayerPrefs.SetInt(Light, Lcount);

        for (int i = 0; i < NormalStart.transform.childCount; i++)
        {
            if (NormalStart.transform.GetChild(i).tag == Normal)
            {
                Ncount++;
            }
        }
        PlayerPrefs.SetInt(Normal, Ncount);

        for (int i = 0; i < HardStart.transform.childCount; i++)
        {
            if (HardStart.transform.GetChild(i).tag == Hard)
            {
                Hcount++;
            }
        }
        PlayerPrefs.SetInt(Hard, Hcount);

        Debug.Log(Lcount + " " + Ncount + " " + Hcount);
        GetComponent<Options>().checkbuy();
    }
    public void AddOpen(GameObject gm)
    {
        objopen.Add(gm);
    }
    public void AddClose(GameObject gm)
    {
        objclose.Add(gm);
    }
    public void RemoveClose(GameObject gm)
    {
        objclose.Remove(gm);
    }
    /// <summary>
    /// Closed tiles take their names from pl.alrit and open tiles from ar; closed tiles also get
    /// the current translation of their caption.
    /// </summary>
    public void ChangeLanguage(string txt)
    {
        for (int i = 0; i < objclose.Count; i++)
        {
            Ritual r = objclose[i].GetComponent<Ritual>();
            r.ChangeLanguageClose(pl.alrit.GetName(r.id, r.Power), pl.alt.GetTranslate(20));
        }
        for (int i = 0; i < objopen.Count; i++)
        {
            Ritual r = objopen[i].GetComponent<Ritual>();
            Debug.Log("TTT1 = " + ar.GetName(r.id, r.Power) + " id = " + r.id + " name = " + r.Power + " Open = " + r.Open);
            r.ChangeLanguageOpen(ar.GetName(r.id, r.Power));
        }
    }
    /// <summary>
    /// value must be at least as long as iD. DestroyImmediate removes the old tiles at once so that
    /// CheckBuy in initstart doesn't count them as children; Destroy would defer removal to the end
    /// of the frame.
    /// </summary>
    public void SetStatONLOAD(string[] iD, int[] value)
    {
        for (int i = 0; i < iD.Length; i++)
        {
            PlayerPrefs.SetInt(iD[i], value[i]);
        }
        for (int i = 0; i < objclose.Count; i++)
        {
            DestroyImmediate(objclose[i]);
        }
        for (int i = 0; i < objopen.Count; i++)
        {
            DestroyImmediate(objopen[i]);
        }
        objopen.Clear();
        objclose.Clear();
        initstart();
    }
}
