/*
 * Builds the level-select labels from child buttons and unlocks levels up to the saved progress
 * value "LS", which LevelUnLocker raises. GetLockLevel reports whether a level index is open.
 */
using UnityEngine;

public class LevelContainer : MonoBehaviour
{
    public TextMesh[] textLevels;
    public Sprite spriteUnLock;
    // Use this for initialization
    void Start()
    {
        Transform[] childs;
        childs = GetComponentsInChildren<Transform>();

        textLevels = new TextMesh[10];

        // Index 0 is this object itself. The loop reads children 1, 3, 5 and so on, expecting each
        // button to be followed by its text child, so child 3 fills slot (3-1)/2 = 1.
        for (int i = 1; i < childs.Length; i += 2)
        {
            if (childs[i].GetComponent<ButtonMy>())
            {
                textLevels[(i - 1) / 2] = childs[i].GetChild(0).GetComponent<TextMesh>();
            }
        }

        int curLevel = PlayerPrefs.GetInt("LS", 0);

        // Opens slots 0 through LS, capped at ten. With LS = 2 the first three buttons get labels
        // 1, 2, 3 and the unlocked sprite.
        for (int i = 0; i <= curLevel && i < textLevels.Length; i++)
        {
            textLevels[i].text = (i + 1).ToString();
            textLevels[i].transform.parent.GetComponent<SpriteRenderer>().sprite = spriteUnLock;
        }
    }

    /// <summary>
    /// Returns true when i is at or below LS, meaning the level is open. MyButtomEvents passes the
    /// level number minus one.
    /// </summary>
    public bool GetLockLevel(int i)
    {
        Debug.Log("Тыкнули:" + i);
        Debug.Log("Статус:" + PlayerPrefs.GetInt("LS", 0));

        if (i > PlayerPrefs.GetInt("LS", 0))
        {
            return false;
        }

        return true;
    }
}
