using UnityEngine;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// The saved game: PlayerSelf as JSON in the persistent folder. The first call loads the save into
/// PlayerSelf.Instance, or starts a new game when there is none.
/// </summary>
public class LocalData
{
    static LocalData instance;

    string FilePath
    {
        get { return Tools.getPersistentFilePath("archive.json"); }
    }

    public static LocalData getInstance()
    {
        if (instance == null)
        {
            instance = new LocalData();
            instance.loadArchive();
        }
        return instance;
    }

    void loadArchive()
    {
        if (File.Exists(FilePath))
            JsonConvert.PopulateObject(File.ReadAllText(FilePath), PlayerSelf.Instance);
        else
        {
            // A new game is read back as a save would be, so that Init rebuilds its heroes from their saved part only.
            PlayerSelf.Instance.CreateData();
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(PlayerSelf.Instance), PlayerSelf.Instance,
                new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public void saveArchive()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(PlayerSelf.Instance, Formatting.Indented));
    }
}
