/*
 * Turns presses on on-screen buttons into held flags on the GameManager. Each button uses its own
 * GameObject name to pick which flag it sets true on pointer down and false on pointer up.
 * GameManager reads these flags as held input and clears them all when it switches player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    GameManager gameManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        // The manager is looked up by object name once, in Start, so the scene needs an object
        // named "GameManager" carrying that component before any press arrives.
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Names outside this set of ten match nothing, so such a button changes no flag; renaming
        // a button in the scene cuts its link in the same way.
        if (gameObject.name == "LhsBtn")
        {
            gameManagerScript.lhsBtn = true;
        }
        if (gameObject.name == "RhsBtn")
        {
            gameManagerScript.rhsBtn = true;
        }
        if (gameObject.name == "LhsDirBtn")
        {
            gameManagerScript.lhsDirBtn = true;
        }
        if (gameObject.name == "RhsDirBtn")
        {
            gameManagerScript.rhsDirBtn = true;
        }
        if (gameObject.name == "MainBtn")
        {
            gameManagerScript.mainBtn = true;
        }
        if (gameObject.name == "GearBtn")
        {
            gameManagerScript.gearBtn = true;
        }
        if (gameObject.name == "DoorBtn")
        {
            gameManagerScript.doorBtn = true;
        }
        if (gameObject.name == "UpBtn")
        {
            gameManagerScript.upBtn = true;
        }
        if (gameObject.name == "DownBtn")
        {
            gameManagerScript.downBtn = true;
        }
        if (gameObject.name == "MagnetBtn")
        {
            gameManagerScript.magnetBtn = true;
        }
    }

    /// <summary>
    /// Mirrors OnPointerDown name for name. A flag stays true from down until up, so the two lists
    /// must stay in step or a button could stay held.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (gameObject.name == "LhsBtn")
        {
            gameManagerScript.lhsBtn = false;
        }
        if (gameObject.name == "RhsBtn")
        {
            gameManagerScript.rhsBtn = false;
        }
        if (gameObject.name == "LhsDirBtn")
        {
            gameManagerScript.lhsDirBtn = false;
        }
        if (gameObject.name == "RhsDirBtn")
        {
            gameManagerScript.rhsDirBtn = false;
        }
        if (gameObject.name == "MainBtn")
        {
            gameManagerScript.mainBtn = false;
        }
        if (gameObject.name == "GearBtn")
        {
            gameManagerScript.gearBtn = false;
        }
        if (gameObject.name == "DoorBtn")
        {
            gameManagerScript.doorBtn = false;
        }
        if (gameObject.name == "UpBtn")
        {
            gameManagerScript.upBtn = false;
        }
        if (gameObject.name == "DownBtn")
        {
            gameManagerScript.downBtn = false;
        }
        if (gameObject.name == "MagnetBtn")
        {
            gameManagerScript.magnetBtn = false;
        }
    }
}
