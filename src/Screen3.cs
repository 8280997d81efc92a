/*
 * Confirmation screen before play. It removes the gameplay music, makes sure the intro music
 * exists, and waits for a back_bt or ok_bt release to start the fader. When the fade reaches InEnd
 * it loads Screen2 or the Game scene. The back and ok flags remember which button started the
 * fade.
 */
using UnityEngine;

public class Screen3 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;
    private bool back, ok;
    // Use this for initialization

    void Start()
    {
        // Music objects are found by name. Gameplay music left over from an earlier scene is
        // destroyed, and the intro music is created only when no object of that name is found.
        GameObject music = GameObject.Find("Music_play");
        if (music != null)
        {
            Destroy(music);
        }

        music = GameObject.Find("Music_intro");
        if (music == null)
        {
            music = (GameObject)Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
            music.transform.position = Vector3.zero;
            music.name = "Music_intro";
        }
    }

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    // Update is called once per frame
    void Update()
    {
        UI.ButtonPick(GUICam, 0);

        if (UI.button == "back_bt")
        {
            if (UI.butt == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Butt);
                UI.button = null; UI.butt = 0;
                back = true;
                screenFader.fadeState = ScreenFader.FadeState.In;
            }
        }

        else if (UI.button == "ok_bt" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null; UI.butt = 0;
            ok = true;
            screenFader.fadeState = ScreenFader.FadeState.In;
            screenFader.textOn = true;
        }

        // Back is checked first. The ok branch loads only when Screen2.mission is 2, so for any
        // other mission this screen stays after the fade ends.
        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && back)
        {
            Application.LoadLevel("Screen2");
        }

        else if (screenFader.fadeState == ScreenFader.FadeState.InEnd && ok && Screen2.mission == 2)
        {
            Application.LoadLevel("Game");
        }
    }
}
