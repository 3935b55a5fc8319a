/*
 * Runs a level scene. It holds the on-screen input flags that GameBtn sets, switches which player
 * vehicle is active, watches fuel, wrecking and bounds to end a failed run, and serves the UI
 * buttons for restart, menu, options, help and control inversion. Start copies the player list
 * from the LevelSpecific object, counts lone survivors, activates the first player, and writes the
 * current moon and level, taken from the scene name, into GameData for GameComplete to read later.
 * Panels pause play through Time.timeScale, and buttons that leave the scene reset it to 1 before
 * sending Fade to the fader object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class GameManager : MonoBehaviour
{
    public bool isLevel;

    public bool lhsBtn;
    public bool rhsBtn;
    public bool lhsDirBtn;
    public bool rhsDirBtn;
    public bool mainBtn;
    public bool gearBtn;
    public bool doorBtn;
    public bool upBtn;
    public bool downBtn;
    public bool magnetBtn;

    /// <summary>
    /// Mirrors the last SetControls call and becomes false once the run has ended.
    /// </summary>
    public bool controlsActive;

    //refs
    public GameObject faderObj;
    public GameObject cameraObj;
    public GameObject controlManagerObj;
    public GameObject uiManagerObj;
    public GameObject radarObj;
    public GameObject fuelObj;
    public GameObject checkpointObj;
    public GameObject loneSurvivorTextObj;
    public GameObject gameFailedObj;
    public GameObject gameOptionsObj;
    public GameObject gameCompleteObj;
    public GameObject[] btnInvertObj;
    public GameObject helpCarrierObj;
    public GameObject helpLanderObj;

    //flags
    public bool wrecked; //player destroyed

    public GameObject[] playerObjs;
    public GameObject playerObj;
    int playerIndex;

    //touch controls
    public float playerSpeed;
    public float playerRot;

    //lander fuel
    public float fuel = 1f;
    public float playerZoom = 40;
    public float viewOffset = 40;

    /// <summary>
    /// Latches the first end condition, so EndGame starts only once per scene.
    /// </summary>
    bool gameEnded;

    public int loneSurvivorMax;
    public int loneSurvivorCount;

    public bool loneSurvivorCollected;
    public bool damaged;

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;

        //always start at 1
        Time.timeScale = 1f;

        //level specific settings
        LevelSpecific levelSpecific = GameObject.Find("LevelSpecific").GetComponent<LevelSpecific>();
        isLevel = levelSpecific.isLevel;
        playerObjs = new GameObject[levelSpecific.playerObjs.Length];
        for (int i = 0; i < levelSpecific.playerObjs.Length; i++)
        {
            playerObjs[i] = levelSpecific.playerObjs[i];
        }
        // The first entry is the starting player, so PlayerChange(0) below sends Activate false
        // and then true to this same object.
        playerObj = levelSpecific.playerObjs[0];

        // Counted once at start from tagged objects, so the maximum shown in the survivor text is
        // fixed for the scene.
        loneSurvivorMax = GameObject.FindGameObjectsWithTag("LoneSurvivor").Length;
        UpdateLoneSurvivorText();

        //start controls and set player controls
        PlayerChange(0);

        //manual overrides for testing
        if (isLevel == false)
        {
            // Outside a level the fuel and wreck checks in FixedUpdate never fire, so only the
            // bounds check can end play.
            SetControls(true);
            //no effect on win/pause status
            uiManagerObj.SetActive(true);
            //moon gravity
            Physics2D.gravity = new Vector3(0f, -3f);
        }

        // Any scene using this manager needs a name of at least four characters, since
        // Substring(0, 4) throws on a shorter one, and names with a level prefix need at least
        // six. Example: "LvlE030" sets moon to "europa" and europaLevel to 3, the one-based number
        // GameComplete uses to index progress.
        string currentLevelName = SceneManager.GetActiveScene().name;
        //europa
        if (currentLevelName.Substring(0, 4) == "LvlE")
        {
            GameData.gD.moon = "europa";
            if (currentLevelName.Substring(0, 6) == "LvlE01") { GameData.gD.europaLevel = 1; }
            if (currentLevelName.Substring(0, 6) == "LvlE02") { GameData.gD.europaLevel = 2; }
            if (currentLevelName.Substring(0, 6) == "LvlE03") { GameData.gD.europaLevel = 3; }
            if (currentLevelName.Substring(0, 6) == "LvlE04") { GameData.gD.europaLevel = 4; }
            if (currentLevelName.Substring(0, 6) == "LvlE05") { GameData.gD.europaLevel = 5; }
            if (currentLevelName.Substring(0, 6) == "LvlE06") { GameData.gD.europaLevel = 6; }
            Debug.Log("GameManager europaLevel = " + GameData.gD.europaLevel);
        }
        //ganymede
        if (currentLevelName.Substring(0, 4) == "LvlG")
        {
            GameData.gD.moon = "ganymede";
            if (currentLevelName.Substring(0, 6) == "LvlG01") { GameData.gD.ganymedeLevel = 1; }
            if (currentLevelName.Substring(0, 6) == "LvlG02") { GameData.gD.ganymedeLevel = 2; }
            if (currentLevelName.Substring(0, 6) == "LvlG03") { GameData.gD.ganymedeLevel = 3; }
            if (currentLevelName.Substring(0, 6) == "LvlG04") { GameData.gD.ganymedeLevel = 4; }
            if (currentLevelName.Substring(0, 6) == "LvlG05") { GameData.gD.ganymedeLevel = 5; }
            if (currentLevelName.Substring(0, 6) == "LvlG06") { GameData.gD.ganymedeLevel = 6; }
            Debug.Log("GameManager ganymedeLevel = " + GameData.gD.ganymedeLevel);
        }
        //io
        if (currentLevelName.Substring(0, 4) == "LvlI")
        {
            GameData.gD.moon = "io";
            if (currentLevelName.Substring(0, 6) == "LvlI01") { GameData.gD.ioLevel = 1; }
            if (currentLevelName.Substring(0, 6) == "LvlI02") { GameData.gD.ioLevel = 2; }
            if (currentLevelName.Substring(0, 6) == "LvlI03") { GameData.gD.ioLevel = 3; }
            if (currentLevelName.Substring(0, 6) == "LvlI04") { GameData.gD.ioLevel = 4; }
            if (currentLevelName.Substring(0, 6) == "LvlI05") { GameData.gD.ioLevel = 5; }
            if (currentLevelName.Substring(0, 6) == "LvlI06") { GameData.gD.ioLevel = 6; }
            Debug.Log("GameManager ioLevel = " + GameData.gD.ioLevel);
        }
        //record noPlays, startup
        GameData.gD.noPlays++;
        // Runs on every scene start, restarts included, so noPlays counts scene loads and the file
        // is written each time.
        GameData.gD.Save();
    }

    private void FixedUpdate()
    {

        //DEV KEYS
        //cycle players
        if (Input.GetKeyDown("c"))
        {
            PlayerCycle();
        }
        if (Input.GetKeyDown("p"))
        {
            BtnPause();
        }





        //update UI
        if (playerObj)
        {
            //fuel
            if (fuelObj.activeInHierarchy)
            {
                // The bar gets the raw fuel value each physics step as its fill amount, so fuel is
                // expected to stay in the 0 to 1 range.
                fuelObj.SendMessage("UpdateBar", fuel);
            }
            //out of fuel or damaged
            if (gameEnded == false && isLevel)
            {
                // In a level, running dry or being wrecked ends the run: controls go off at once,
                // and the failed panel follows after EndGame's four-second wait.
                if(fuel <= 0f || wrecked)
                {
                    gameEnded = true;
                    SetControls(false);
                    StartCoroutine(EndGame());
                }
            }
            //out of bounds
            if (gameEnded == false)
            {
                // The bounds check applies in every scene, and there is no lower limit on y.
                if(playerObj.transform.position.x < -750f ||
                    playerObj.transform.position.x > 750f ||
                    playerObj.transform.position.y > 750f )
                {
                    gameEnded = true;
                    SetControls(false);
                    StartCoroutine(EndGame());
                }
            }
        }
    }

    //restart current level
    public void BtnRestart()
    {
        //checkpoint has been used
        if(GameData.checkpointNo > 0)
        {
            // A restart after reaching any checkpoint marks it as used, and GameComplete reads
            // that to deny all stars; a checkpointNo of 0 counts as no checkpoint.
            GameData.checkpointUsed = true;
        }
        //Scene
        Time.timeScale = 1f;
        Scene activeScene = SceneManager.GetActiveScene();
        // Fading to the active scene's own name reloads it. The time scale is restored first
        // because the fader steps by scaled time and would stall at 0.
        faderObj.SendMessage("Fade", activeScene.name);
    }

    //invert controls
    public void BtnInvert()
    {
        Debug.Log("BtnInvert");
        // Flips the saved option, tells every active invert button its new state so the toggles
        // stay in step, and saves at once.
        if (GameData.gD.invertControls == true)
        {
            GameData.gD.invertControls = false;
            for(int i = 0; i < btnInvertObj.Length; i++)
            {
                if(btnInvertObj[i].activeInHierarchy)
                {
                    btnInvertObj[i].SendMessage("Toggle", false);
                }
            }
        }
        else
        {
            GameData.gD.invertControls = true;
            for (int i = 0; i < btnInvertObj.Length; i++)
            {
                if (btnInvertObj[i].activeInHierarchy)
                {
                    btnInvertObj[i].SendMessage("Toggle", true);
                }
            }
        }
        //save
        GameData.gD.Save();
    }

    //menu
    public void BtnMenu()
    {
        //Scene
        Time.timeScale = 1f;
        faderObj.SendMessage("Fade", "Menu");
    }

    //game options
    public void BtnOptions()
    {
        // The panel doubles as a pause: opening it sets the time scale to 0, and closing it
        // restores 1. The two help panels below work the same way.
        if (gameOptionsObj.activeInHierarchy)
        {
            gameOptionsObj.SetActive(false);
            Time.timeScale = 1f;
        }
        else
        {
            gameOptionsObj.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    //screenshot
    public void BtnPause()
    {
        ScreenCapture.CaptureScreenshot("C:/Users/Player/Documents/Videos/LRM/Screens/screen_" + Time.time.ToString() + ".png");
    }

    public void BtnRemoveAds()
    {
        Debug.Log("remove ads btn press");
    }

    public void BtnHelpCarrier()
    {
        if (helpCarrierObj.activeInHierarchy)
        {
            helpCarrierObj.SetActive(false);
            Time.timeScale = 1f;
        }
        else
        {
            helpCarrierObj.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void BtnHelpLander()
    {
        if (helpLanderObj.activeInHierarchy)
        {
            helpLanderObj.SetActive(false);
            Time.timeScale = 1f;
        }
        else
        {
            helpLanderObj.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void PlayerChange(int v)
    {
        // Order matters here: the old player gets Activate false before playerObj is replaced, and
        // the control manager gets the new player's name to pick its layout.
        cameraObj.SendMessage("SmoothTrigger");
        //disable current player
        playerObj.SendMessage("Activate", false);
        //set new current player object
        playerObj = playerObjs[v];
        //enable current player
        playerObj.SendMessage("Activate", true);
        //store state
        playerIndex = v;
        //set correct controls
        controlManagerObj.SendMessage("SetControls", playerObj.name);
        //reset button press
        lhsBtn = false;
        // All held flags are cleared, so a button still down from the previous vehicle does not
        // keep driving the new one.
        rhsBtn = false;
        lhsDirBtn = false;
        rhsDirBtn = false;
        mainBtn = false;
        gearBtn = false;
        doorBtn = false;
        upBtn = false;
        downBtn = false;
        magnetBtn = false;
    }

    public void PlayerCycle()
    {
        // Wraps to 0 after the last player. Example: with three players, index 2 gives 3, which
        // equals the length, so play returns to player 0.
        int playerNext = playerIndex + 1;
        if (playerNext == playerObjs.Length)
        {
            playerNext = 0;
        }
        PlayerChange(playerNext);
    }

    public void SetControls(bool v)
    {
        Debug.Log("set controls " + v);
        controlsActive = v;
        // The ControlManager component is optional; without it only the flag changes.
        if (controlManagerObj.GetComponent<ControlManager>())
        {
            controlManagerObj.GetComponent<ControlManager>().ShowControls(v);
        }
    }

    public void UpdateLoneSurvivorText()
    {
        loneSurvivorTextObj.GetComponent<Text>().text = loneSurvivorCount.ToString() + "/" + loneSurvivorMax.ToString();
    }

    public void SetCheckpoint(int v)
    {
        Debug.Log("set checkpoint " + v);
        // The number goes into a static on GameData, so it outlives the scene reload that
        // BtnRestart triggers.
        GameData.checkpointNo = v;
        checkpointObj.SetActive(true);
        StartCoroutine(HideCheckpoint());
    }

    IEnumerator HideCheckpoint()
    {
        // Each call starts its own timer, and the indicator hides two seconds of scaled time after
        // that call.
        yield return new WaitForSeconds(2);
        checkpointObj.SetActive(false);
    }

    IEnumerator EndGame()
    {
        // Waits four seconds of scaled time before hiding the UI and controls and showing the
        // failed panel.
        yield return new WaitForSeconds(4);
        uiManagerObj.SetActive(false);
        controlManagerObj.SetActive(false);
        gameFailedObj.SetActive(true);
    }
}
