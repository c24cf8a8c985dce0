// Stand-in for Google Play Games (GooglePlayGames) and Unity's UnityEngine.SocialPlatforms, a sign-in and cloud
// service that can't be reached here: signing in answers success, and saved games live in memory for the run, one
// per name, every saved-game request answering through its callback from the helper object's Update, as the
// service answers later.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }
        public SavedGameClient SavedGame { get; } = new SavedGameClient();
        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
            {
                Instance = new PlayGamesPlatform();
                UnityEngine.Object.DontDestroyOnLoad(new UnityEngine.GameObject("PlayGamesHelperObject").AddComponent<PlayGamesHelperObject>());
            }
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            // The callback runs at once, before Authenticate returns, where the real platform
            // answers later.
            authenticated = true;
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
        }
    }

    public class PlayGamesHelperObject : UnityEngine.MonoBehaviour
    {
        internal static readonly Queue<Action> callbacks = new Queue<Action>();

        void Update()
        {
            while (callbacks.Count > 0)
            {
                callbacks.Dequeue()();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success
    }

    public interface ISavedGameMetadata
    {
        string Description { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public class SavedGameClient
    {
        readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();

        class Metadata : ISavedGameMetadata
        {
            public string Description { get; set; }
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            PlayGamesHelperObject.callbacks.Enqueue(() => callback(SavedGameRequestStatus.Success, new Metadata { Description = filename }));
        }

        /// <summary>
        /// The metadata update is ignored in this stub, and the data is kept under the name that
        /// Description carries; the real client applies the update to the save's description and
        /// keeps the name apart in Filename.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            saves[metadata.Description] = updatedBinaryData;
            PlayGamesHelperObject.callbacks.Enqueue(() => callback(SavedGameRequestStatus.Success, metadata));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
        {
            PlayGamesHelperObject.callbacks.Enqueue(() => callback(SavedGameRequestStatus.Success, saves.TryGetValue(metadata.Description, out byte[] data) ? data : new byte[0]));
        }
    }
}
