/*
 * Saves and loads GameProgress through Google Play Games saved games, behind a confirmation
 * dialog. Login enables the save and load buttons. Save and Load both read the cloud file through
 * LoadFromCloud first, then pick a dialog based on whether gmp.skulls is still -1. Reads and
 * writes share the same open step: m_saving, set before the open, tells SavedGameOpened whether to
 * commit ToBytes or read data into gmp, and m_loaded holds the callback run after a successful
 * read. Confirming a load copies gmp into the Player through GameProgress.Load.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MainPlayServises : MonoBehaviour
{
    /// <summary>
    /// Name of the single cloud save slot, used for both reads and writes.
    /// </summary>
    private static string m_saveName = "Spirit_Radar_Save_1";
    public Player pl;
    public Text Title, Content;
    public Button ok, save, load;
    /// <summary>
    /// One snapshot shared by every save and load; once it is filled from the cloud or from
    /// PlayerPrefs, it stays filled for later calls.
    /// </summary>
    GameProgress gmp;
    string mAutoSaveName;

    bool m_saving;
    Action m_loaded;
    string saveString = string.Empty;
    // Use this for initialization
    void Start()
    {
        gmp = new GameProgress();
        // Makes Play Games the active Social platform, which the casts to PlayGamesPlatform below
        // depend on.
        PlayGamesPlatform.Activate();
    }

    // Update is called once per frame
    void Update()
    {

    }
    bool Authenticated
    {
        get
        {
            return Social.Active.localUser.authenticated;
        }
    }
    /// <summary>
    /// Only a successful sign-in enables the buttons; a failed one leaves them as they are.
    /// </summary>
    public void Login()
    {
        Social.localUser.Authenticate(success =>
       {
           if (success)
           {
               save.interactable = true;
               load.interactable = true;
           }
           else
           {
           }
       });
    }
    public void Exit()
    {
        PlayGamesPlatform.Instance.SignOut();
        save.interactable = false;
        load.interactable = false;
    }
    /// <summary>
    /// Null means the slot has no content yet and leaves gmp untouched, so skulls keeps whatever
    /// value it already held.
    /// </summary>
    void ProcessCloudData(byte[] cloudData)
    {
        if (cloudData == null)
        {
            Debug.Log("No data saved to the cloud yet...");
            return;
        }
        Debug.Log("Decoding cloud data from bytes.");
        string str = FromBytes(cloudData);
        Debug.Log("Merging with existing game progress.");
        MergeWith(str);
    }
    /// <summary>
    /// m_saving must be cleared before opening, so that SavedGameOpened reads instead of writing.
    /// </summary>
    void LoadFromCloud(Action loaded)
    {
        Debug.Log("Loading game progress from the cloud.");

        m_saving = false;
        m_loaded = loaded;

        // Open the saved game using the Saved Games API.
        ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(m_saveName,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
    }

    void SaveToCloud()
    {
        if (Authenticated)
        {
            Debug.Log("Saving progress to the cloud... filename: " + m_saveName);
            m_saving = true;
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(m_saveName,
                DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime,
                SavedGameOpened);
        }
        else
        {
            Debug.Log("Not authenticated!");
        }
    }

    /// <summary>
    /// On success, the open is followed by a commit with an empty metadata update or by a binary
    /// read, depending on m_saving.
    /// </summary>
    void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (m_saving)
            {
                // Handling a write operation.
                byte[] data = ToBytes();

                SavedGameMetadataUpdate.Builder builder =
                    new SavedGameMetadataUpdate.Builder();
                SavedGameMetadataUpdate updatedMetadata = builder.Build();

                // Commit the save using the Saved Game API.
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, data,
                    SavedGameWritten);
            }
            else
            {
                // Handling a read operation.
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game,
                      SavedGameLoaded);
            }
        }
        else
        {
            Debug.LogWarning("Error opening game: " + status);
        }
    }

    /// <summary>
    /// m_loaded runs only on a successful read, so on failure no dialog appears. If
    /// ProcessCloudData throws on bad XML, m_loaded is skipped as well.
    /// </summary>
    void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);
            ProcessCloudData(data);
            m_loaded();
        }
        else
        {
            Debug.LogWarning("Error reading game: " + status);
        }
    }


    void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game " + game.Description + " written");
        }
        else
        {
            Debug.LogWarning("Error saving game: " + status);
        }
    }

    /// <summary>
    /// An empty string leaves gmp as it was; otherwise the XML replaces gmp's fields through
    /// SetData.
    /// </summary>
    void MergeWith(string other)
    {
        if (other != string.Empty)
        {
            saveString = other;
            gmp.SetData(saveString);
        }
        else
        {
            Debug.Log("Loaded save string doesn't have any content");
        }
    }

    /// <summary>
    /// Refills gmp from local PlayerPrefs before serializing, so a write always uploads the local
    /// state, and afterwards gmp holds that state instead of the cloud copy.
    /// </summary>
    byte[] ToBytes()
    {
        gmp.Ini();
        saveString = gmp.GetData();
        return Encoding.UTF8.GetBytes(saveString);
    }
    string FromBytes(byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }
    /// <summary>
    /// Reads the cloud first. skulls == -1 means nothing was merged into gmp, so the save goes
    /// ahead directly; otherwise an overwrite prompt shows the cloud contents.
    /// </summary>
    public void Save()
    {
        if (Authenticated)
        {
            LoadFromCloud(() =>
            {
                if (gmp.skulls == -1)
                {
                    SaveContinue();
                }
                else
                {
                    MessageSave();
                }
            });
        }
        else
        {
        }
    }
    /// <summary>
    /// If skulls is still -1 after the read, the empty-save dialog appears; otherwise the dialog
    /// lists the cloud progress and its ok button applies it.
    /// </summary>
    public void Load()
    {
        if (Authenticated)
        {
            LoadFromCloud(() =>
            {
                if (gmp.skulls == -1)
                {
                    MessageNotContent();
                }
                else
                {
                    MessageLoad();
                }
            });
        }
        else
        {
        }
    }
    void SaveContinue()
    {
        SaveToCloud();
    }
    void LoadContinue()
    {
        gmp.Load();
    }
    /// <summary>
    /// Clears ok's listeners before MessageLoad or MessageSave adds its own, so only one action
    /// runs per confirmation. The content text is built from gmp as it stands after the read.
    /// </summary>
    void Message(string title)
    {
        Title.text = title;
        Content.text = "Прогресс в облаке :\nSkulls = " + gmp.skulls + "\nNo ads = " + gmp.CheckNoads() + "\nX2 Skulls = " +
            gmp.CheckX2() + "\nOpen rituals = " + gmp.CheckOpenRituals() + "\n<<DANGEROUS>> category = " + gmp.CheckCategory(gmp.opennormal) + "\n<<DEATH>> category = " +
            gmp.CheckCategory(gmp.openhard) + "\n";
        ok.onClick.RemoveAllListeners();
        pl.options.OpenMessage(6);
    }
    void MessageLoad()
    {
        Message("Загрузить прогресс?");
        ok.onClick.AddListener(LoadContinue);
    }
    void MessageSave()
    {
        Message("Перезаписать файл?");
        ok.onClick.AddListener(SaveContinue);
    }
    void MessageNotContent()
    {
        Title.text = "Сохранений нет";
        Content.text = "Пусто";
        ok.onClick.RemoveAllListeners();
        pl.options.OpenMessage(6);
    }
}
