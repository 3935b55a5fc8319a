using UnityEngine;

/// <summary>
/// Passing it records its number; a restart from it puts playerObj at its position.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    public int checkpointNo;
    public GameObject playerObj;
    GameManager gameManagerScript;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        //restart from this checkpoint
        if (GameData.checkpointNo == checkpointNo)
        {
            playerObj.transform.position = transform.position;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        gameManagerScript.SetCheckpoint(checkpointNo);
    }
}
