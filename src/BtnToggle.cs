using UnityEngine;

/// <summary>
/// Shows onObj while the setting is on.
/// </summary>
public class BtnToggle : MonoBehaviour
{
    public GameObject onObj;

    // GameManager.BtnInvert only reaches active buttons, so the setting is shown again on enable.
    void OnEnable()
    {
        Toggle(GameData.gD.invertControls);
    }

    public void Toggle(bool v)
    {
        onObj.SetActive(v);
    }
}
