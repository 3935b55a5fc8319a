/*
 * Fades a full-screen white sprite and the master mixer volume together. It starts opaque and
 * clears; after Fade is called it turns opaque again and then loads the named scene, unless the
 * name is "none".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Fader : MonoBehaviour
{
    public AudioMixer mainMixer;
    public string nextScene;
    bool state;
    SpriteRenderer sprite;
    public float speed = 0.5f;
    float alpha = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        sprite.color = new Color(1f, 1f, 1f, alpha);
    }

    // Update is called once per frame
    void Update()
    {
        if (state == false)
        {
            alpha -= speed * Time.deltaTime;
            if (alpha < 0f)
            {
                alpha = 0f;
            }
        }
        else
        {
            alpha += speed * Time.deltaTime;
            if (alpha > 1f)
            {
                alpha = 1f;
                if (nextScene != "none")
                {
                    SceneManager.LoadScene(nextScene);
                }
            }
        }
        sprite.color = new Color(1f, 1f, 1f, alpha);
        // The mixer value follows alpha, so "Master" sits at -25 when alpha is 1 and at 0 when
        // alpha is 0.
        mainMixer.SetFloat("Master", alpha * -25f);
    }

    public void Fade(string s)
    {
        Debug.Log("Fade to " + s);
        state = true;
        nextScene = s;
    }
}
