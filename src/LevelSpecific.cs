using UnityEngine;

/// <summary>
/// Level setup read by GameManager; a real level starts the run that a test scene gets from
/// GameManager's manual overrides.
/// </summary>
public class LevelSpecific : MonoBehaviour
{
    public bool isLevel;
    public GameObject[] playerObjs;

    // Start is called before the first frame update
    void Start()
    {
        if (isLevel)
        {
            GameManager gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
            gameManagerScript.uiManagerObj.SetActive(true);
            gameManagerScript.SetControls(true);
        }
    }
}
