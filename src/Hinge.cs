/*
 * When a 2D joint on this object breaks, it reports the break type to the parent's DamageReceiver,
 * shows the particle object if one is set, and plays the break sound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Hinge : MonoBehaviour
{
    public string breakType;
    public GameObject particleObj;
    AudioSource breakSfx;

    // Start is called before the first frame update
    void Start()
    {
        breakSfx = GetComponent<AudioSource>();
    }

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        transform.parent.SendMessage("DamageReceiver", breakType);
        if(particleObj)
        {
            particleObj.SetActive(true);
        }
        breakSfx.Play();
    }
}
