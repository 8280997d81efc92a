/*
 * Mission screen. It polls the shared UI state, opens an external page for MoreGames, and once the
 * fader reaches InEnd loads the scene for the static mission number, which Screen3 also reads.
 */
using UnityEngine;

public class Screen2 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;
    LevelContainer lC;
    // Use this for initialization
    public static int mission = 0;
    void Start()
    {
        lC = FindObjectOfType<LevelContainer>();
    }

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    // Update is called once per frame
    void Update()
    {
        UI.ButtonPick(GUICam, 0);

        if (UI.button == "MoreGames" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null; UI.butt = 0;
            Application.OpenURL("https://www.google.ru/?gws_rd=ssl");
        }

        // Nothing loads while mission is 0. Values 1 to 6 load Game1 to Game6, and any other value
        // loads nothing.
        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && mission != 0)
        {
            if (mission == 1) Application.LoadLevel("Game1");
            if (mission == 2) Application.LoadLevel("Game2");
            if (mission == 3) Application.LoadLevel("Game3");
            if (mission == 4) Application.LoadLevel("Game4");
            if (mission == 5) Application.LoadLevel("Game5");
            if (mission == 6) Application.LoadLevel("Game6");
        }
    }
}
