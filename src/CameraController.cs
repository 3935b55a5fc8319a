using UnityEngine;

/// <summary>
/// Keeps the camera on the current player; after SmoothTrigger it glides there at smoothSpeed
/// instead, until it arrives.
/// </summary>
public class CameraController : MonoBehaviour
{
    public float smoothSpeed;
    GameManager gameManagerScript;
    bool smooth;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void LateUpdate()
    {
        Vector3 target = gameManagerScript.playerObj.transform.position;
        target.z = transform.position.z;
        if (smooth)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, smoothSpeed * Time.deltaTime);
            smooth = transform.position != target;
        }
        else
        {
            transform.position = target;
        }
    }

    public void SmoothTrigger()
    {
        smooth = true;
    }
}
