using UnityEngine;

/// <summary>
/// Landing on it ends the level: the controls go off and the level-complete panel runs.
/// </summary>
public class LandingPad : MonoBehaviour
{
    GameManager gameManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        gameManagerScript.SetControls(false);
        gameManagerScript.gameCompleteObj.SetActive(true);
    }
}
