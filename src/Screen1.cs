/*
 * Title screen. It creates the intro music object if none exists, polls the shared UI state every
 * frame, and on a play_bt release starts the fade and then loads Screen2.
 */
using UnityEngine;

public class Screen1 : MonoBehaviour
{
    public AudioClip Butt;
    public ScreenFader screenFader;
    public Camera GUICam;
    private bool play;
    // Use this for initialization
    void Start()
    {
        GameObject music = GameObject.Find("Music_intro");
        if (music == null)
        {
            music = (GameObject)Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
            music.transform.position = Vector3.zero;
            music.name = "Music_intro";
        }
    }

    /// <summary>
    /// For the mouse, mode 1 here only refreshes pointer coordinates, while mode 0 in Update
    /// handles press and release.
    /// </summary>
    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    // Update is called once per frame
    void Update()
    {
        UI.ButtonPick(GUICam, 0);

        if (UI.button == "play_bt" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            // Clearing the shared UI fields stops the same release from being handled again.
            UI.button = null; UI.butt = 0;
            play = true;
            screenFader.fadeState = ScreenFader.FadeState.In;
        }

        // The play flag ensures that only a fade started by play_bt leads to Screen2.
        if (screenFader.fadeState == ScreenFader.FadeState.InEnd && play)
        {
            Application.LoadLevel("Screen2");
        }
    }
}
