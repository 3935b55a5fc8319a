// The scenes, built in code as the engine's scene files are not written: every level alike, and
// Menu empty. A name not starting with "Lvl" gives a test scene.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the same object tree for every scene name but Menu, setting by hand the references
/// between objects that the scripts read.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        // Menu builds nothing, so after the load it holds only objects kept across loads.
        if (name == "Menu")
        {
            return;
        }
        Obj("GameData").AddComponent<GameData>();
        GameObject cameraObj = Obj("Main Camera");
        // At z −10; CameraController keeps its own z while following, so it sits at (0, 0, −10)
        // over the Lander at the origin.
        cameraObj.transform.position = new Vector3(0f, 0f, -10f);
        // 50 units per second: at 60 frames per second about 0.83 per frame, so a smooth move
        // across the 100 units to the Carrier takes about 120 frames.
        cameraObj.AddComponent<CameraController>().smoothSpeed = 50f;
        GameObject faderObj = Obj("Fader");
        faderObj.AddComponent<SpriteRenderer>();
        faderObj.AddComponent<Fader>().mainMixer = new AudioMixer();

        // Main thrust burns 0.1 fuel per second on the Lander, about 0.00167 per frame at 60, and
        // none on the Carrier, whose rate is 0.
        GameObject landerObj = Craft("Lander", 0f, 0.1f);
        // Player.DamageReceiver sets wrecked only for "wreck", so a broken Leg only damages the
        // craft while a broken Cabin wrecks it.
        Hinge(landerObj, "Leg", "leg");
        Hinge(landerObj, "Cabin", "wreck");
        GameObject carrierObj = Craft("Carrier", 100f, 0f);
        // No gravity, so the Carrier stays at y = 100 unless a force moves it.
        carrierObj.GetComponent<Rigidbody2D>().gravityScale = 0f;
        ElevatorController elevator = carrierObj.AddComponent<ElevatorController>();
        elevator.speed = 3f;
        elevator.doorSpeed = 50f;
        elevator.elevatorObj = Obj("Elevator", carrierObj);
        elevator.elevatorObj.AddComponent<SliderJoint2D>();
        elevator.elevatorDoorObj = Obj("ElevatorDoor", carrierObj);
        elevator.elevatorDoorObj.AddComponent<HingeJoint2D>();

        GameObject survivorObj = Obj("LoneSurvivor");
        survivorObj.tag = "LoneSurvivor";
        survivorObj.AddComponent<LoneSurvivor>();
        GameObject checkpointObj = Obj("Checkpoint1");
        // A restart from checkpoint 1 puts the Lander here at x = 300, since Checkpoint.Start
        // compares GameData.checkpointNo with its number 1.
        checkpointObj.transform.position = new Vector3(300f, 0f);
        Checkpoint checkpoint = checkpointObj.AddComponent<Checkpoint>();
        checkpoint.checkpointNo = 1;
        checkpoint.playerObj = landerObj;
        Obj("LandingPad").AddComponent<LandingPad>();

        GameObject controlsObj = Obj("Controls");
        controlsObj.AddComponent<ControlManager>();
        // Each group is named after its craft, because ControlManager shows only the child whose
        // name equals the current player's name.
        Buttons(Obj("Lander", controlsObj), "LhsBtn", "RhsBtn", "MainBtn", "GearBtn");
        Buttons(Obj("Carrier", controlsObj), "LhsDirBtn", "RhsDirBtn", "UpBtn", "DownBtn", "DoorBtn", "MagnetBtn");

        // Starts inactive; LevelSpecific.Start turns it on only in a level, so a test scene keeps
        // it hidden.
        GameObject uiObj = Obj("UI", null, false);
        GameObject fuelObj = Obj("Fuel", uiObj);
        fuelObj.AddComponent<Image>();
        fuelObj.AddComponent<Fuel>();
        GameObject survivorTextObj = Obj("LoneSurvivorText", uiObj);
        survivorTextObj.AddComponent<Text>();
        GameObject radarObj = Obj("Radar", uiObj);
        GameObject optionsObj = Obj("GameOptions", null, false);
        GameObject invertObj = Obj("InvertBtn", optionsObj);
        // BtnToggle.OnEnable shows InvertOn from the saved setting each time the options panel is
        // turned on.
        invertObj.AddComponent<BtnToggle>().onObj = Obj("InvertOn", invertObj);

        GameObject completeObj = Obj("GameComplete", null, false);
        GameComplete complete = completeObj.AddComponent<GameComplete>();
        // Every panel starts inactive with an Image, so Show lists its alpha once it is turned on.
        complete.restartObj = Panel("Restart", completeObj);
        complete.restartObjPass = Panel("RestartPass", completeObj);
        complete.hiddenObj = Panel("Hidden", completeObj);
        complete.hiddenObjPass = Panel("HiddenPass", completeObj);
        complete.noDamageObj = Panel("NoDamage", completeObj);
        complete.noDamageObjPass = Panel("NoDamagePass", completeObj);
        complete.stars1Obj = Panel("Stars1", completeObj);
        complete.stars2Obj = Panel("Stars2", completeObj);
        complete.stars3Obj = Panel("Stars3", completeObj);

        LevelSpecific levelSpecific = Obj("LevelSpecific").AddComponent<LevelSpecific>();
        levelSpecific.isLevel = name.StartsWith("Lvl");
        levelSpecific.playerObjs = new[] { landerObj, carrierObj };

        // Made last, so every object assigned to it below already exists.
        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
        gameManager.playerSpeed = 20f;
        // 90 degrees per second, 1.5 per FixedUpdate at 60 frames per second; playerSpeed is the
        // force each held thrust button adds per FixedUpdate.
        gameManager.playerRot = 90f;
        gameManager.faderObj = faderObj;
        gameManager.cameraObj = cameraObj;
        gameManager.controlManagerObj = controlsObj;
        gameManager.uiManagerObj = uiObj;
        gameManager.radarObj = radarObj;
        gameManager.fuelObj = fuelObj;
        gameManager.checkpointObj = Obj("CheckpointBanner", null, false);
        gameManager.loneSurvivorTextObj = survivorTextObj;
        gameManager.gameFailedObj = Obj("GameFailed", null, false);
        gameManager.gameOptionsObj = optionsObj;
        gameManager.gameCompleteObj = completeObj;
        gameManager.btnInvertObj = new[] { invertObj };
        gameManager.helpCarrierObj = Obj("HelpCarrier", null, false);
        gameManager.helpLanderObj = Obj("HelpLander", null, false);
    }

    /// <summary>
    /// A null parent makes a root object; roots that are not kept are removed at the next scene
    /// load.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    static GameObject Craft(string name, float y, float fuelRate)
    {
        GameObject obj = Obj(name);
        obj.transform.position = new Vector3(0f, y);
        obj.AddComponent<Player>().fuelRate = fuelRate;
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<Collider2D>();
        return obj;
    }

    static void Hinge(GameObject craftObj, string name, string breakType)
    {
        GameObject obj = Obj(name, craftObj);
        obj.AddComponent<HingeJoint2D>();
        obj.AddComponent<AudioSource>();
        Hinge hinge = obj.AddComponent<Hinge>();
        hinge.breakType = breakType;
        hinge.particleObj = Obj("Sparks", obj, false);
    }

    static void Buttons(GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            Obj(name, parent).AddComponent<GameBtn>();
        }
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject obj = Obj(name, parent, false);
        obj.AddComponent<Image>();
        return obj;
    }
}
