using UnityEngine;
using UnityEngine.UI;

public class Fuel : MonoBehaviour
{
    Image bar;

    void Awake()
    {
        bar = gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Expects amt in 0..1, as Image.fillAmount clamps to that range.
    /// </summary>
    public void UpdateBar(float amt)
    {
        bar.fillAmount = amt;
    }
}
