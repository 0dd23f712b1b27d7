using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game from a scene, as the start joins it, with saved values of its own and the
/// static state a fresh start of the program has.
/// </summary>
public class Play : IDisposable
{
    public readonly Shell Shell;

    public Play(string scene = "MainMenu", params (string key, object value)[] prefs)
    {
        Console.SetError(TextWriter.Null);
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "racing-tests", Guid.NewGuid() + ".json");
        foreach (var pref in prefs)
        {
            if (pref.value is int n) PlayerPrefs.SetInt(pref.key, n); else PlayerPrefs.SetString(pref.key, (string)pref.value);
        }
        MainMenuButtonsControllerScript.MainMenuNameBoolean = false;
        MultiPlayerSceneFlag.multiPlayerFlag = scene == "GrassLandMultiPlayerScene";
        NetworkManagerGrassLand.SpawnPoint1_Occupied = NetworkManagerGrassLand.SpawnPoint2_Occupied = false;
        NetworkManagerGrassLand.SpawnPoint3_Occupied = NetworkManagerGrassLand.SpawnPoint4_Occupied = false;
        NetworkManagerGrassLand.PlayerNameGivenAtLobby = null;
        Time.timeScale = 1;
        PhotonNetwork.Server = new PhotonServer();
        Shell = new Shell(scene);
    }

    /// <summary>Runs the commands and gives all they print.</summary>
    public string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Shell.Run));
    }

    public T Get<T>(string path)
    {
        return Shell.Find(path).GetComponent<T>();
    }

    public bool Active(string path)
    {
        return Shell.Find(path).activeInHierarchy;
    }

    public string Text(string path)
    {
        return Get<UnityEngine.UI.Text>(path).text;
    }

    public void Dispose()
    {
        PhotonNetwork.Disconnect();
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.Release(key);
        Engine.Frame();
    }
}
