using UnityEngine;

/// <summary>
/// Flies this craft from the button flags in GameManager while it is the current player; main
/// thrust burns fuel at fuelRate per second.
/// </summary>
public class Player : MonoBehaviour
{
    public float fuelRate;
    GameManager gameManagerScript;
    Rigidbody2D body;
    bool active;

    // Start is called before the first frame update
    void Start()
    {
        gameManagerScript = GameObject.Find("GameManager").GetComponent<GameManager>();
        body = GetComponent<Rigidbody2D>();
    }

    public void Activate(bool v)
    {
        active = v;
    }

    private void FixedUpdate()
    {
        if (active && gameManagerScript.controlsActive)
        {
            //rotation, swapped when inverted
            float rot = gameManagerScript.playerRot * Time.deltaTime;
            if (GameData.gD.invertControls)
            {
                rot = -rot;
            }
            if (gameManagerScript.lhsBtn)
            {
                transform.Rotate(0f, 0f, rot);
            }
            if (gameManagerScript.rhsBtn)
            {
                transform.Rotate(0f, 0f, -rot);
            }
            //main thrust
            if (gameManagerScript.mainBtn && gameManagerScript.fuel > 0f)
            {
                body.AddForce(transform.up * gameManagerScript.playerSpeed);
                gameManagerScript.fuel -= fuelRate * Time.deltaTime;
            }
            //sideways thrust
            if (gameManagerScript.lhsDirBtn)
            {
                body.AddForce(Vector2.left * gameManagerScript.playerSpeed);
            }
            if (gameManagerScript.rhsDirBtn)
            {
                body.AddForce(Vector2.right * gameManagerScript.playerSpeed);
            }
            //elevator
            if (gameManagerScript.upBtn)
            {
                SendMessage("Operate", "up", SendMessageOptions.DontRequireReceiver);
            }
            if (gameManagerScript.downBtn)
            {
                SendMessage("Operate", "down", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Sent by a breaking Hinge on this craft; a "wreck" break ends a level.
    /// </summary>
    public void DamageReceiver(string breakType)
    {
        gameManagerScript.damaged = true;
        if (breakType == "wreck")
        {
            gameManagerScript.wrecked = true;
        }
    }
}
