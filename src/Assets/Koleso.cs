using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Koleso : MonoBehaviour
{
    float WINangle;
    float Startangle;
    float countColeso;
    public Player pl;
    public int costStart;
    public List<float> AllAngle;
    public List<float> AllAngleChanse;
    public List<float> AllAngleWinSkulls;
    float time, mod, anglontic;
    bool start;
    public GameObject canterKoleso;
    public Text money;
    int nowid, needid;
    float chGLO, t2, ty;
    int courul;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        tic();
    }
    void CheckWinTest()
    {
        for (int i = 0; i < 1; i++)
        {
            int p = 0;
            List<int> arr = new List<int>();
            for (int j = 0; j < 16; j++)
            {
                arr.Add(0);
            }
            for (int j = 0; j < 100000; j++)
            {
                p -= 20;
                int id = FindWin();
                if (id >= 0)
                {
                    arr[id]++;
                    float add = AllAngleWinSkulls[id];
                    p += (int)add;
                }
                if (id < 0)
                {
                    Debug.Log(id);
                }
            }
            Debug.Log("WIN === " + p);
        }
    }
    void Initialize()
    {

    }
    public void buyProkrutka()
    {
        if (!start)
        {
            bool buy = pl.CheckMoneyChange(-costStart);
            if (buy)
            {
                StartKoleso();
            }
        }
    }
    void StartKoleso()
    {
        chGLO = 0;
        needid = FindWin();
        start = true;
        float first = Random.Range(3, 5);
        float second = Random.Range(1, 99) / 100f;
        countColeso = Random.Range(4, 8);
        time = first + second;
        float res = 0;
        if ((AllAngle[needid] - AllAngle[nowid]) > 0)
        {
            res = AllAngle[needid] - AllAngle[nowid];
        }
        else
        {
            res = 360f - (Mathf.Abs(AllAngle[needid] - AllAngle[nowid]));
        }
        res /= 360f;
        countColeso += res;
        anglontic = (countColeso) / time * 360;
        mod = anglontic / time;
        nowid = needid;
        ty = countColeso * 360;
    }
    void tic()
    {
        if (start && time > 0)
        {
            float t = Time.unscaledDeltaTime;
            anglontic -= mod * t;
            if (anglontic < 10)
            {
                anglontic = 20;
            }
            t *= anglontic * 2.01f;
            if (chGLO + t > ty)
            {
                t = ty - (chGLO);
                time = 0;
            }
            chGLO += t;
            canterKoleso.transform.eulerAngles = new Vector3(0, 0, canterKoleso.transform.eulerAngles.z + t);
            if (time <= 0)
            {
                ty = countColeso * 360 - chGLO;
                time = 0;
                YouWin(needid);
                start = false;
            }
        }
    }
    int FindWin()
    {
        float sum = 0;
        for (int i = 0; i < AllAngleChanse.Count; i++)
        {
            sum += AllAngleChanse[i];
        }
        List<float> ArrChanse = new List<float>();
        for (int i = 0; i < AllAngleChanse.Count; i++)
        {
            ArrChanse.Add(sum / AllAngleChanse[i]);
        }
        float sum1 = 0;
        for (int i = 0; i < ArrChanse.Count; i++)
        {
            sum1 += ArrChanse[i];
        }
        float value = Random.Range(0, sum1);
        float count = 0;
        for (int i = 0; i < ArrChanse.Count; i++)
        {
            count += ArrChanse[i];
            if (value <= count)
            {
                return i;
            }
        }
        return 1;
    }
    void YouWin(int id)
    {
        bool change = pl.CheckMoneyChange((int)AllAngleWinSkulls[id]);
        money.text = ((int)AllAngleWinSkulls[id]).ToString();
        pl.options.OpenMessage(7);
        courul++;
        if (courul >= 10)
        {
            courul = 0;
            pl.options.uab.ShowVideoNOReaward();
        }
    }
}
