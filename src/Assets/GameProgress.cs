/*
 * Holds a snapshot of player progress (currency, purchase flags, difficulty unlocks and per-ritual
 * unlock values) and moves it between PlayerPrefs, an XML string and the live Player. Ini() fills
 * the snapshot from PlayerPrefs, GetData() serializes it, SetData() replaces it from XML through
 * Ini(GameProgress), and Load() pushes the fields into Player, its options and its spawner. The
 * Check methods turn fields into text for display. A skulls value of -1, set by the constructor,
 * marks a snapshot that has not been filled from either source.
 */
using System.IO;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

[System.Serializable]
public class GameProgress
{
    public int skulls;
    public int premium;
    public int noads;
    public int x2;
    public int openlight;
    public int opennormal;
    public int openhard;
    public string[] ritualName;
    public int[] ritualvalue;
    /// <summary>
    /// The defaults also mark an empty snapshot: skulls = -1 lets callers tell it apart from filled
    /// data, since Ini() starts skulls at 150.
    /// </summary>
    public GameProgress()
    {
        skulls = -1;
        premium = 0;
        noads = 0;
        x2 = 0;
        openlight = 1;
        opennormal = 0;
        openhard = 0;
        ritualName = new string[0];
        ritualvalue = new int[0];
    }
    /// <summary>
    /// Copies every field from g. The two arrays are assigned by reference, so this instance and g
    /// share them afterwards.
    /// </summary>
    public void Ini(GameProgress g)
    {
        skulls = g.skulls;
        premium = g.premium;
        noads = g.noads;
        x2 = g.x2;
        openlight = g.openlight;
        opennormal = g.opennormal;
        openhard = g.openhard;
        ritualName = g.ritualName;
        ritualvalue = g.ritualvalue;
    }
    /// <summary>
    /// Requires Camera.main to carry a Player whose alrit reports the ritual count for each
    /// difficulty. Any absent PlayerPrefs key leaves the default set above, so with no saved data
    /// skulls becomes 150 and each ritual value is 0.
    /// </summary>
    public void Ini()
    {
        skulls = 150;
        premium = 0;
        noads = 0;
        x2 = 0;
        openlight = 1;
        opennormal = 0;
        openhard = 0;
        Player pl = Camera.main.GetComponent<Player>();
        int countlight = pl.alrit.GetCountRituals("Light");
        int countnormal = pl.alrit.GetCountRituals("Normal");
        int counthard = pl.alrit.GetCountRituals("Hard");
        // The arrays are laid out as Light, then Normal, then Hard. With 2 Light and 3 Normal
        // rituals, indices 0-1 hold Light0-Light1 and indices 2-4 hold Normal0-Normal2, where k =
        // i - 2.
        int count = countlight + countnormal + counthard;
        ritualName = new string[count];
        ritualvalue = new int[count];
        for (int i = 0; i < countlight; i++)
        {
            ritualName[i] = "Light" + i;
            int c = 0;
            if (PlayerPrefs.HasKey("Light" + i))
            {
                c = PlayerPrefs.GetInt("Light" + i);
            }
            ritualvalue[i] = c;
            Debug.Log(i);
        }
        for (int i = countlight; i < countlight + countnormal; i++)
        {
            int k = i - countlight;
            ritualName[i] = "Normal" + k;
            int c = 0;
            if (PlayerPrefs.HasKey("Normal" + k))
            {
                c = PlayerPrefs.GetInt("Normal" + k);
            }
            ritualvalue[i] = c;
            Debug.Log(i);
        }
        for (int i = (countlight + countnormal); i < countlight + countnormal + counthard; i++)
        {
            int k = i - countlight - countnormal;
            ritualName[i] = "Hard" + k;
            int c = 0;
            if (PlayerPrefs.HasKey("Hard" + k))
            {
                c = PlayerPrefs.GetInt("Hard" + k);
            }
            ritualvalue[i] = c;
            Debug.Log(i);
        }

        if (PlayerPrefs.HasKey("Money"))
        {
            skulls = PlayerPrefs.GetInt("Money");
        }
        if (PlayerPrefs.HasKey("PremiumBig"))
        {
            premium = PlayerPrefs.GetInt("PremiumBig");
        }
        if (PlayerPrefs.HasKey("NOADS"))
        {
            noads = PlayerPrefs.GetInt("NOADS");
        }
        if (PlayerPrefs.HasKey("X2"))
        {
            x2 = PlayerPrefs.GetInt("X2");
        }
        if (PlayerPrefs.HasKey("OpenNormalCategory"))
        {
            opennormal = PlayerPrefs.GetInt("OpenNormalCategory");
        }
        if (PlayerPrefs.HasKey("OpenHardCategory"))
        {
            openhard = PlayerPrefs.GetInt("OpenHardCategory");
        }
    }
    /// <summary>
    /// Ini() runs first, so the XML always reflects current PlayerPrefs and discards anything an
    /// earlier SetData placed in this instance.
    /// </summary>
    public string GetData()
    {
        Ini();
        XmlSerializer formatter = new XmlSerializer(typeof(GameProgress));
        StringWriter writer = new StringWriter();
        formatter.Serialize(writer, this);
        writer.Close();
        // StringWriter keeps its text after Close, so ToString still returns the full XML.
        return writer.ToString();
    }
    /// <summary>
    /// XmlSerializer builds a fresh GameProgress through the parameterless constructor, so fields
    /// missing from the XML keep its defaults, including skulls = -1. Malformed XML makes
    /// Deserialize throw before Ini(g), leaving this instance unchanged.
    /// </summary>
    public void SetData(string data)
    {
        XmlSerializer formatter = new XmlSerializer(typeof(GameProgress));
        StringReader reader = new StringReader(data);
        XmlReader xmlReader = XmlReader.Create(reader);
        GameProgress g = (GameProgress)formatter.Deserialize(xmlReader);
        reader.Close();
        Ini(g);
    }
    public void Load()
    {
        Player pl = Camera.main.GetComponent<Player>();
        pl.SetMoneyONLOAD(skulls);
        pl.options.SetStatONLOAD(premium, noads, x2, openlight, opennormal, openhard);
        pl.spwn.SetStatONLOAD(ritualName, ritualvalue);
    }
    /// <summary>
    /// Counts only entries equal to exactly 1; other non-zero values are not counted.
    /// </summary>
    public int CheckOpenRituals()
    {
        int count = 0;
        for (int i = 0; i < ritualvalue.Length; i++)
        {
            if (ritualvalue[i] == 1)
            {
                count++;
            }
        }
        return count;
    }
    public string CheckNoads()
    {
        if (noads == 0)
        {
            return "No";
        }
        return "Yes";
    }
    public string CheckX2()
    {
        if (x2 == 0)
        {
            return "No";
        }
        return "Yes";
    }
    /// <summary>
    /// Zero means closed; any other value, including a negative one, reads as open.
    /// </summary>
    public string CheckCategory(int category)
    {
        if (category == 0)
        {
            return "Close";
        }
        return "Open";
    }
}
