using UnityEngine;

/// <summary>
/// Shows or hides the shop panel.
/// </summary>
public class ShowHideMag : MonoBehaviour
{
    public GameObject panel;

    public void Mag(bool show)
    {
        panel.SetActive(show);
    }
}
