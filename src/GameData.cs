using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Plain serializable copy of the persistent fields, used only for JSON save and load.
/// </summary>
[Serializable]
class GameDataClass {
    public bool dev;    //dev mode
    public bool video;  //recording
    public bool sound;  //sfx on
    public bool music;  //music on
    public int noPlays;  //no plays
    //game options
    public string moon;
    public bool invertControls;
    //Europa
    public int europaLevel; //current level
    public bool[] europaLevelComplete; //completed flag
    public bool[] europaLevelAvailable; //available flag
    public int[] europaLevelStars; //stars collected in level
    //Ganymede
    public int ganymedeLevel; //current level
    public bool[] ganymedeLevelComplete; //completed flag
    public bool[] ganymedeLevelAvailable; //available flag
    public int[] ganymedeLevelStars; //stars collected in level
    //Io
    public int ioLevel; //current level
    public bool[] ioLevelComplete; //completed flag
    public bool[] ioLevelAvailable; //available flag
    public int[] ioLevelStars; //stars collected in level
}

/// <summary>
/// Persistent singleton holding settings and per-moon progress; each moon has six levels in 0-based
/// arrays.
/// </summary>
public class GameData : MonoBehaviour
{
    //SINGLETON
    public static GameData gD = null;

    public int startCheckPoint;
    bool testAds;

    //checkpoint state
    public static bool checkpointUsed;//if true win cannot get a star
    public static int checkpointNo; //player position

    void Awake()
    {
        // The first instance survives scene loads; duplicates that later scenes bring in destroy
        // themselves.
        if (gD == null)
        {
            // Only the first instance's inspector value is used.
            checkpointNo = startCheckPoint;
            DontDestroyOnLoad(gameObject);
            gD = this;

            Load();

            StartCoroutine(RemoteAnalytics());
        }
        else
        {
            Debug.Log("KILLING GAMEDATA");
            Destroy(gameObject);
        }
    }

    //PERSISTENT SETTINGS
    //dev mode
    public bool dev;
    //recording
    public bool video;
    //sound
    public bool sound;
    //music
    public bool music;
    //no plays
    public int noPlays;

    //game options
    public string moon;
    public bool invertControls;

    public int europaLevel;
    public bool[] europaLevelComplete; //completed flag
    public bool[] europaLevelAvailable; //available flag
    public int[] europaLevelStars; //stars collected in level

    public int ganymedeLevel;
    public bool[] ganymedeLevelComplete; //completed flag
    public bool[] ganymedeLevelAvailable; //available flag
    public int[] ganymedeLevelStars; //stars collected in level

    public int ioLevel;
    public bool[] ioLevelComplete; //completed flag
    public bool[] ioLevelAvailable; //available flag
    public int[] ioLevelStars; //stars collected in level

    private void OnDisable()
    {
        Debug.Log("DISABLED GAMEDATA");
    }

    /// <summary>
    /// Arrays are assigned by reference into the DTO, and the file is overwritten in full on every
    /// call.
    /// </summary>
    public void Save()
    {
        Debug.Log("SAVE GAMEDATA");
        //write 
        GameDataClass data = new GameDataClass();

        data.dev = dev;
        data.video = video;
        data.sound = sound;
        data.music = music;
        data.noPlays = noPlays;
        data.moon = moon;
        data.invertControls = invertControls;
        data.europaLevel = europaLevel;
        data.europaLevelComplete = europaLevelComplete;
        data.europaLevelAvailable = europaLevelAvailable;
        data.europaLevelStars = europaLevelStars;
        data.ganymedeLevel = ganymedeLevel;
        data.ganymedeLevelComplete = ganymedeLevelComplete;
        data.ganymedeLevelAvailable = ganymedeLevelAvailable;
        data.ganymedeLevelStars = ganymedeLevelStars;
        data.ioLevel = ioLevel;
        data.ioLevelComplete = ioLevelComplete;
        data.ioLevelAvailable = ioLevelAvailable;
        data.ioLevelStars = ioLevelStars;

        File.WriteAllText(Application.persistentDataPath + "/gameData.json", JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Fields missing from the file keep JsonUtility defaults, and arrays absent from older files
    /// may then be null.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/gameData.json"))
        {
            Debug.Log("Loading GameData from disk");
            //read 
            GameDataClass data = JsonUtility.FromJson<GameDataClass>(File.ReadAllText(Application.persistentDataPath + "/gameData.json"));

            //player data
            dev = data.dev;
            video = data.video;
            sound = data.sound;
            music = data.music;
            noPlays = data.noPlays;
            moon = data.moon;
            invertControls = data.invertControls;
            europaLevel = data.europaLevel;
            europaLevelComplete = data.europaLevelComplete;
            europaLevelAvailable = data.europaLevelAvailable;
            europaLevelStars = data.europaLevelStars;
            ganymedeLevel = data.ganymedeLevel;
            ganymedeLevelComplete = data.ganymedeLevelComplete;
            ganymedeLevelAvailable = data.ganymedeLevelAvailable;
            ganymedeLevelStars = data.ganymedeLevelStars;
            ioLevel = data.ioLevel;
            ioLevelComplete = data.ioLevelComplete;
            ioLevelAvailable = data.ioLevelAvailable;
            ioLevelStars = data.ioLevelStars;
        }
        else
        {
            //inital value
            dev = false;
            video = false;
            sound = true;
            music = true;
            noPlays = 0;
            moon = "europa";
            invertControls = false;
            //initial level settings
            //Europa
            europaLevel = 0; //current level
            europaLevelComplete = new bool[6];
            europaLevelAvailable = new bool[6];
            europaLevelStars = new int[6];
            for (int i = 0; i < 6; i++)
            {
                europaLevelComplete[i] = false; //completed flag
                europaLevelAvailable[i] = false; //available flag
                europaLevelStars[i] = 0; //stars collected in level
            }
            europaLevelAvailable[0] = true; //available flag
            //Ganymede
            ganymedeLevel = 0; //current level
            ganymedeLevelComplete = new bool[6];
            ganymedeLevelAvailable = new bool[6];
            ganymedeLevelStars = new int[6];
            for (int i = 0; i < 6; i++)
            {
                ganymedeLevelComplete[i] = false; //completed flag
                ganymedeLevelAvailable[i] = false; //available flag
                ganymedeLevelStars[i] = 0; //stars collected in level
            }
            ganymedeLevelAvailable[0] = true; //available flag
            //Io
            ioLevel = 0; //current level
            ioLevelComplete = new bool[6];
            ioLevelAvailable = new bool[6];
            ioLevelStars = new int[6];
            for (int i = 0; i < 6; i++)
            {
                ioLevelComplete[i] = false; //completed flag
                ioLevelAvailable[i] = false; //available flag
                ioLevelStars[i] = 0; //stars collected in level
            }
            ioLevelAvailable[0] = true; //available flag

            Debug.Log("Creating GameData presets...");
            // Writes the defaults right away so later runs take the file path.
            Save();
        }
    }


    //REMOTE ANALYTICS
    public IEnumerator RemoteAnalytics()
    {
        Debug.Log("RA");
        WWWForm form = new WWWForm();
        form.AddField("function", "Analytics");
        form.AddField("game", "LRMP");
        form.AddField("os", "ANDROID");
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        using UnityWebRequest www = UnityWebRequest.Post("https://game-analytics.example/RA", form);
        yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
            }
            else
            {
                Debug.Log(www.downloadHandler.text);
            }
    }
}
