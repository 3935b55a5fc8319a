// The start: does the engine host's part on a console. It loads a scene, runs frames and hands
// typed commands to the scripts; `show` stands in for the renderer.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // With no argument LvlE010 loads; in Scenes.Build only a name starting with Lvl makes a
        // real level, any other name a test scene.
        Start(args.Length > 0 ? args[0] : "LvlE010");
        // Stops at end of input, where ReadLine gives null, or on a line that reads quit after
        // trimming.
        for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            Command(line);
        }
    }

    // The load ends the first frame; the scene starts in the second.
    public static void Start(string scene)
    {
        // Engine.Frame calls this builder with the pending scene name after clearing the old
        // scene's root objects, so it has to be set before the first frame runs.
        SceneManager.sceneLoader = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // At most two parts: "touch LoneSurvivor" gives command touch and name LoneSurvivor, a
        // name may itself hold spaces, and "show" alone leaves the name empty.
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = GameObject.Find(name);
        GameManager gameManager = GameObject.Find("GameManager")?.GetComponent<GameManager>();
        // && binds tighter than ||, so press, release, touch and break need the named object, and
        // click and touch also need a GameManager.
        if (target == null && words[0] is "press" or "release" or "touch" or "break" || gameManager == null && words[0] is "click" or "touch")
        {
            Console.WriteLine("no active " + (target == null ? name : "GameManager"));
            return;
        }
        // Only wait advances frames; every other command acts between frames, on the state the
        // last frame left.
        switch (words[0])
        {
            case "press":
                foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(new PointerEventData());
                }
                break;
            case "release":
                foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
                {
                    handler.OnPointerUp(new PointerEventData());
                }
                break;
            case "click":
                // The name is taken as the name of a GameManager method and sent to it.
                gameManager.SendMessage(name);
                break;
            case "key":
                // The key is only recorded: GetKeyDown sees it during the next frame that runs,
                // which then clears it, so a wait has to follow.
                Input.PressKey(name);
                break;
            case "touch":
                // Imitates a trigger contact by the current player's collider; receivers without
                // OnTriggerEnter2D ignore it.
                target.SendMessage("OnTriggerEnter2D", gameManager.playerObj.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
                break;
            case "break":
                Joint2D joint = target.GetComponent<Joint2D>();
                target.SendMessage("OnJointBreak2D", joint, SendMessageOptions.DontRequireReceiver);
                UnityEngine.Object.Destroy(joint);
                break;
            case "wait":
                int frameRate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                // Frames = round(seconds × frame rate): wait 0.5 at the default 60 runs 30 frames,
                // wait 0.01 runs 1, and wait 0.005 rounds to 0 and runs none.
                for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) * frameRate); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show(gameManager);
                break;
            default:
                Console.WriteLine("unknown command " + line);
                break;
        }
    }

    // The screen: one line per active object with what it shows, then the player's state.
    static void Show(GameManager gameManager)
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name} time {Time.time:0.##} timeScale {Time.timeScale}");
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = $"{obj.name} at {obj.transform.position} rot {obj.transform.eulerAngles.z:0.#}";
            SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
            Image image = obj.GetComponent<Image>();
            Text text = obj.GetComponent<Text>();
            SliderJoint2D slider = obj.GetComponent<SliderJoint2D>();
            HingeJoint2D hinge = obj.GetComponent<HingeJoint2D>();
            AudioSource sound = obj.GetComponent<AudioSource>();
            Fader fader = obj.GetComponent<Fader>();
            // Each component present adds its part; a missing one tests false and adds nothing.
            line += sprite ? $" sprite alpha {sprite.color.a:0.##}" : "";
            line += image ? $" image alpha {image.color.a:0.##} fill {image.fillAmount:0.##}" : "";
            line += text ? $" text {text.text}" : "";
            line += slider ? $" translation {slider.jointTranslation:0.##} motor {slider.motor.motorSpeed:0.##}" : "";
            line += hinge ? $" hinge motor {hinge.motor.motorSpeed:0.##}" : "";
            line += sound && sound.isPlaying ? " sound played" : "";
            // Master is listed only once something has set it on the mixer, since GetFloat returns
            // false for a value never set.
            line += fader && fader.mainMixer.GetFloat("Master", out float master) ? $" Master {master:0.#} dB" : "";
            Console.WriteLine(line);
        }
        if (gameManager)
        {
            // Lists the public GameManager fields whose names end in Btn and hold true, such as
            // mainBtn while thrust is held; each such field must be a bool, or the cast throws.
            string held = string.Join(" ", typeof(GameManager).GetFields().Where(f => f.Name.EndsWith("Btn") && (bool)f.GetValue(gameManager)).Select(f => f.Name));
            Console.WriteLine($"player {gameManager.playerObj.name} fuel {gameManager.fuel:0.###} held [{held}] damaged {gameManager.damaged} wrecked {gameManager.wrecked}");
        }
    }
}
