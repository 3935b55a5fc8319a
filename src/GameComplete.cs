/*
 * Plays the level-complete screen and records the result. Start caches the Image on each child and
 * starts Sequence, which reveals three result rows in turn, works out a star count, and asks the
 * level fader to fade with "none" so it loads nothing. Sequence then sets fadeOut, and Update
 * fades the child images to transparent. At zero, Update writes completion, best stars and the
 * unlock of the next level into GameData for the current moon, saves, clears the checkpoint
 * statics and loads the next level or the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour
{
    GameObject gameManagerObj;
    GameManager gameManagerScr;
    public GameObject restartObj, restartObjPass;
    public GameObject hiddenObj, hiddenObjPass;
    public GameObject noDamageObj, noDamageObjPass;
    public GameObject stars1Obj, stars2Obj, stars3Obj;
    /// <summary>
    /// Sequence sets this before it raises fadeOut, so the save in Update sees the final count; 0
    /// means a checkpoint was used.
    /// </summary>
    int stars;
    Image[] childImages;
    bool fadeOut;
    float alpha = 1.0f;
    float speed = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // Every child is expected to carry an Image, since Update recolours each slot without
        // checking it.
        childImages = new Image[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childImages[i] = transform.GetChild(i).GetComponent<Image>();
        }
        gameManagerObj = GameObject.Find("GameManager");
        gameManagerScr = gameManagerObj.GetComponent<GameManager>();
        StartCoroutine(Sequence());
    }

    // Update is called once per frame
    void Update()
    {
        //fade out and switch level
        if (fadeOut)
        {
            // At speed 0.5, alpha goes from 1 to 0 in about two seconds of scaled time.
            alpha -= speed * Time.deltaTime;
            if (alpha < 0f)
            {
                alpha = 0f;


                Debug.Log("Moon = " + GameData.gD.moon + " " + GameData.gD.ioLevel);
                Debug.Log("Europa = " + GameData.gD.europaLevel);
                Debug.Log("Ganymede = " + GameData.gD.ganymedeLevel);
                Debug.Log("Io = " + GameData.gD.ioLevel);

                // The level counters are one-based and set by GameManager from the scene name, so
                // level n is stored at index n - 1 and index n unlocks the next level. Example:
                // europaLevel 2 with six slots gives "LvlE030", marks index 1 complete, keeps the
                // higher of the old and new stars at index 1, and makes index 2 available.
                string nextLevel;
                //europa
                if (GameData.gD.moon == "europa")
                {
                    //if not last level
                    if (GameData.gD.europaLevel < GameData.gD.europaLevelAvailable.Length)
                    {
                        //next
                        nextLevel = "LvlE0" + (GameData.gD.europaLevel + 1).ToString() + "0";
                        //current level done
                        GameData.gD.europaLevelComplete[GameData.gD.europaLevel - 1] = true;
                        //save star count
                        if (GameData.gD.europaLevelStars[GameData.gD.europaLevel-1] < stars)
                        {
                            // Only a better result overwrites the stored count, so replaying a
                            // level for fewer stars keeps the best.
                            GameData.gD.europaLevelStars[GameData.gD.europaLevel - 1] = stars;
                        }
                        //next level available
                        GameData.gD.europaLevelAvailable[GameData.gD.europaLevel] = true;
                    } else
                    {
                        // On the last level the counter equals the array length, so there is no
                        // next slot to unlock; only the current level is marked, and play returns
                        // to the menu. Example: europaLevel 6 of 6 fails the check above.
                        nextLevel = "Menu";
                        //current level done
                        GameData.gD.europaLevelComplete[GameData.gD.europaLevel - 1] = true;
                        //save star count
                        if (GameData.gD.europaLevelStars[GameData.gD.europaLevel - 1] < stars)
                        {
                            GameData.gD.europaLevelStars[GameData.gD.europaLevel - 1] = stars;
                        }
                    }
                    GameData.gD.Save();
                    //reset checkpoint data
                    GameData.checkpointUsed = false;
                    // Both statics are cleared before the next scene loads, so its run starts with
                    // no checkpoint position and can earn stars again.
                    GameData.checkpointNo = 0;
                    //load next scene
                    SceneManager.LoadScene(nextLevel);
                }
                //ganymede
                if (GameData.gD.moon == "ganymede")
                {
                    //if not last level
                    if (GameData.gD.ganymedeLevel < GameData.gD.ganymedeLevelAvailable.Length)
                    {
                        //next
                        nextLevel = "LvlG0" + (GameData.gD.ganymedeLevel + 1).ToString() + "0";
                        //current level done
                        GameData.gD.ganymedeLevelComplete[GameData.gD.ganymedeLevel - 1] = true;
                        //save star count
                        if (GameData.gD.ganymedeLevelStars[GameData.gD.ganymedeLevel - 1] < stars)
                        {
                            GameData.gD.ganymedeLevelStars[GameData.gD.ganymedeLevel - 1] = stars;
                        }
                        //next level available
                        GameData.gD.ganymedeLevelAvailable[GameData.gD.ganymedeLevel] = true;
                    }
                    else
                    {
                        nextLevel = "Menu";
                        //current level done
                        GameData.gD.ganymedeLevelComplete[GameData.gD.ganymedeLevel - 1] = true;
                        //save star count
                        if (GameData.gD.ganymedeLevelStars[GameData.gD.ganymedeLevel - 1] < stars)
                        {
                            GameData.gD.ganymedeLevelStars[GameData.gD.ganymedeLevel - 1] = stars;
                        }
                    }
                    GameData.gD.Save();
                    //reset checkpoint data
                    GameData.checkpointUsed = false;
                    GameData.checkpointNo = 0;
                    //load next scene
                    SceneManager.LoadScene(nextLevel);
                }
                //io
                if (GameData.gD.moon == "io")
                {
                    //if not last level
                    if (GameData.gD.ioLevel < GameData.gD.ioLevelAvailable.Length)
                    {
                        //next
                        nextLevel = "LvlI0" + (GameData.gD.ioLevel + 1).ToString() + "0";
                        //current level done
                        GameData.gD.ioLevelComplete[GameData.gD.ioLevel - 1] = true;
                        //save star count
                        if (GameData.gD.ioLevelStars[GameData.gD.ioLevel - 1] < stars)
                        {
                            GameData.gD.ioLevelStars[GameData.gD.ioLevel - 1] = stars;
                        }
                        //next level available
                        GameData.gD.ioLevelAvailable[GameData.gD.ioLevel] = true;
                    }
                    else
                    {
                        nextLevel = "Menu";
                        //current level done
                        GameData.gD.ioLevelComplete[GameData.gD.ioLevel - 1] = true;
                        //save star count
                        if (GameData.gD.ioLevelStars[GameData.gD.ioLevel - 1] < stars)
                        {
                            GameData.gD.ioLevelStars[GameData.gD.ioLevel - 1] = stars;
                        }
                    }
                    GameData.gD.Save();
                    //reset checkpoint data
                    GameData.checkpointUsed = false;
                    GameData.checkpointNo = 0;
                    //load next scene
                    Debug.Log(nextLevel);
                    SceneManager.LoadScene(nextLevel);
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                childImages[i].color = new Color(1f, 1f, 1f, alpha);
            }
        }
    }

    /// <summary>
    /// The waits space out the reveals. Each row picks between a failed object and a passed object,
    /// and a used checkpoint fails all three rows whatever happened in the run.
    /// </summary>
    IEnumerator Sequence()
    {
        //1
        yield return new WaitForSeconds(1f);
        //no restart
        if(GameData.checkpointUsed)
        {
            restartObj.SetActive(true);
        } else
        {
            restartObjPass.SetActive(true);
        }
        //2
        yield return new WaitForSeconds(0.5f);
        //no loner survivor
        if (!gameManagerScr.loneSurvivorCollected || GameData.checkpointUsed)
        {
            // The hidden-survivor row passes only when GameManager has flagged the lone survivor
            // as collected and no checkpoint was used.
            hiddenObj.SetActive(true);
        } else
        {
            hiddenObjPass.SetActive(true);
        }
        //3
        yield return new WaitForSeconds(0.5f);
        //pass damage
        if (gameManagerScr.damaged || GameData.checkpointUsed)
        {
            noDamageObj.SetActive(true);
        } else {
            noDamageObjPass.SetActive(true);
        }
        //4
        yield return new WaitForSeconds(2f);
        //3 star
        if (!GameData.checkpointUsed && !gameManagerScr.damaged && gameManagerScr.loneSurvivorCollected)
        {
            // 3 stars need no checkpoint, no damage and the survivor. 2 need no checkpoint and
            // exactly one of no damage or the survivor, since both together already took the
            // branch above. 1 needs only no checkpoint; otherwise the count is 0. Example:
            // undamaged without the survivor gives 2, and damaged without it gives 1.
            stars3Obj.SetActive(true);
            stars = 3;
        } else
        //2 star
        if (!GameData.checkpointUsed && (!gameManagerScr.damaged || gameManagerScr.loneSurvivorCollected))
        {
            stars2Obj.SetActive(true);
            stars = 2;
        } else
        //1 star
        if (!GameData.checkpointUsed)
        {
            stars1Obj.SetActive(true);
            stars = 1;
        }
        else
        {
            // No star object is shown here, but the 0 still reaches the save, where it never beats
            // a stored count.
            stars = 0;
        }
        //5
        yield return new WaitForSeconds(2f);
        //start fade
        gameManagerScr.faderObj.SendMessage("Fade", "none");
        //6
        yield return new WaitForSeconds(2f);
        // Update's own fade starts only once this flag is raised, two seconds after the fader was
        // started.
        fadeOut = true;
    }
}
