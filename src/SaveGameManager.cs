/*
 * Saves GameData and UserSaveGame together as one JSON file in the persistent data folder.
 * LoadOrCreate fills GameFSM's static fields, reading the file only while gameData is unset, and
 * creates empty objects for whatever is still missing. SaveGame writes the file, and
 * SaveGameSoftWithUpload also sends the same JSON to the server with a reason.
 */
using System.IO;
using GameSparks.Api.Requests;
using Newtonsoft.Json;
using UnityEngine;

public class SaveGameManager : MonoBehaviour
{
    public class SaveFile
    {
        public GameData gameData;
        public UserSaveGame userSaveGame;
    }

    public static SaveGameManager Instance { get; private set; }

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "savegame.json"); }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static void LoadOrCreate()
    {
        // An existing gameData is never replaced, so a second call keeps the in-memory state.
        if (GameFSM.gameData == null && File.Exists(SavePath))
        {
            SaveFile save = JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(SavePath));
            GameFSM.gameData = save.gameData;
            GameFSM.userSaveGame = save.userSaveGame;
        }
        if (GameFSM.gameData == null)
        {
            GameFSM.gameData = new GameData();
        }
        if (GameFSM.userSaveGame == null)
        {
            GameFSM.userSaveGame = new UserSaveGame();
        }
    }

    private static string WriteSave()
    {
        SaveFile save = new SaveFile { gameData = GameFSM.gameData, userSaveGame = GameFSM.userSaveGame };
        // Reference loops are skipped instead of making serialization throw.
        string data = JsonConvert.SerializeObject(save, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, data);
        return data;
    }

    public void SaveGame()
    {
        WriteSave();
    }

    public void SaveGameSoftWithUpload(string _reason)
    {
        new LogEventRequest().SetEventKey("UploadSaveGame").SetEventAttribute("reason", _reason).SetEventAttribute("data", WriteSave()).Send(null);
    }
}
