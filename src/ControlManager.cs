using UnityEngine;

/// <summary>
/// Holds one child of touch buttons per player object, named after it; only the current player's
/// child is shown, and none while the controls are hidden.
/// </summary>
public class ControlManager : MonoBehaviour
{
    string playerName;
    bool show;

    public void SetControls(string v)
    {
        playerName = v;
        UpdateControls();
    }

    public void ShowControls(bool v)
    {
        show = v;
        UpdateControls();
    }

    void UpdateControls()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject childObj = transform.GetChild(i).gameObject;
            childObj.SetActive(show && childObj.name == playerName);
        }
    }
}
