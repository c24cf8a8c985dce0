/*
 * Runs a paid prize wheel. A purchase picks the winning sector by weighted random choice, and
 * per-frame updates rotate the wheel so it stops on that sector before paying out. StartKoleso
 * computes the total angle and a linear slowdown, tic applies the rotation each frame until the
 * target is reached, and YouWin credits the prize and counts spins toward a video. AllAngle,
 * AllAngleChanse and AllAngleWinSkulls are parallel lists indexed by sector, and nowid remembers
 * the sector the wheel currently rests on.
 */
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
    float time, slowdown, angleSpeed;
    bool start;
    public GameObject canterKoleso;
    public Text money;
    int nowid, needid;
    float turnedAngle, t2, targetAngle;
    int spinCount;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        tic();
    }
    /// <summary>
    /// Simulates 100000 spins at 20 skulls each and logs the net balance. Wins are tallied per
    /// sector in 16 slots, so at most 16 sectors fit.
    /// </summary>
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
    /// <summary>
    /// Ignored while a spin is running; the spin starts only when CheckMoneyChange accepts the
    /// charge.
    /// </summary>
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
        turnedAngle = 0;
        needid = FindWin();
        start = true;
        // Integer Random.Range excludes its max, so first is 3 or 4, second is 0.01 to 0.98, and
        // countColeso is 4 to 7 full turns.
        float first = Random.Range(3, 5);
        float second = Random.Range(1, 99) / 100f;
        countColeso = Random.Range(4, 8);
        time = first + second;
        float res = 0;
        // Adds the fraction of a turn from the current sector to the winning one. From 90 to 30
        // degrees the difference is -60, so res = 300/360 = 0.833; with 5 turns the target becomes
        // 5.833 * 360 = 2100 degrees. Equal angles fall into the else branch and add a full turn.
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
        // Gives a speed in degrees per second, plus a slowdown that would bring that speed to zero
        // after time seconds.
        angleSpeed = countColeso / time * 360;
        slowdown = angleSpeed / time;
        nowid = needid;
        targetAngle = countColeso * 360;
    }
    /// <summary>
    /// Uses unscaled time so the wheel keeps turning when Time.timeScale is zero. The spin ends
    /// only when turnedAngle reaches targetAngle; time is not counted down and is only zeroed by
    /// the clamp below.
    /// </summary>
    void tic()
    {
        if (start && time > 0)
        {
            float t = Time.unscaledDeltaTime;
            angleSpeed -= slowdown * t;
            // Keeps a minimum speed so the wheel never stalls before it reaches the target.
            if (angleSpeed < 10)
            {
                angleSpeed = 20;
            }
            t *= angleSpeed * 2.01f;
            // Trims the last step so the wheel stops exactly on targetAngle, and so on the chosen
            // sector.
            if (turnedAngle + t > targetAngle)
            {
                t = targetAngle - turnedAngle;
                time = 0;
            }
            turnedAngle += t;
            canterKoleso.transform.eulerAngles = new Vector3(0, 0, canterKoleso.transform.eulerAngles.z + t);
            if (time <= 0)
            {
                targetAngle = countColeso * 360 - turnedAngle;
                time = 0;
                YouWin(needid);
                start = false;
            }
        }
    }
    /// <summary>
    /// Weights are sum / chance, so a larger chance entry gets a smaller share. With chances 1, 2
    /// and 7 (sum 10) the weights are 10, 5 and about 1.43, and any roll up to 10 picks sector 0.
    /// Index 1 is returned if the float roll passes every bound.
    /// </summary>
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
    /// <summary>
    /// spinCount lives only as long as this component, so every tenth spin since the component was
    /// created triggers the video.
    /// </summary>
    void YouWin(int id)
    {
        pl.CheckMoneyChange((int)AllAngleWinSkulls[id]);
        money.text = ((int)AllAngleWinSkulls[id]).ToString();
        pl.options.OpenMessage(7);
        spinCount++;
        if (spinCount >= 10)
        {
            spinCount = 0;
            pl.options.uab.ShowVideoNOReaward();
        }
    }
}
