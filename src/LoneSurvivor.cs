using UnityEngine;

/// <summary>
/// A hidden survivor, tagged "LoneSurvivor": the player collects it by touching it.
/// </summary>
public class LoneSurvivor : MonoBehaviour
{
    GameManager gameManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        gameManagerScript.loneSurvivorCount++;
        if (gameManagerScript.loneSurvivorCount >= gameManagerScript.loneSurvivorMax)
        {
            gameManagerScript.loneSurvivorCollected = true;
        }
        gameManagerScript.UpdateLoneSurvivorText();
        gameObject.SetActive(false);
    }
}
