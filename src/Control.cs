/*
 * Runs the train cab's controls and the level's game flow. Each Update reads the UI button state
 * to open or close doors, set the throttle target, switch cameras, and pause, resume, quit or
 * replay, while FixedUpdate eases accelerationT toward that target. Static fields hold state other
 * components use: Exit sets Stantion and calls CloseDoor, CharHit adds to score, and ControlAddon
 * and MapStation reach the running instance through control. Start must run before any static
 * call, because it assigns control.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Control : MonoBehaviour
{
    public GameObject GOURL;

    public AudioClip sound_door;
    public AudioClip Butt;
    public AudioClip ad;
    public AudioClip ad1;
    public AudioClip Toot;

    public Camera GUICam;

    public bool Pause = false;
    private bool Quit = false;
    public ScreenFader screenFader;

    public GameObject resume, replay, quit;

    private bool Butt_acceleration = false;

    public float acceleration;
    public float accelerationT;

    public GameObject Icon_acceleration;

    public GameObject Cabin;

    public GameObject spriteLevelCompl;



    public GameObject Train;

    public Camera cam;
    public int camN;

    public TextMesh scoreText;
    /// <summary>
    /// The running total for this level; Start sets it to 0, and PauseCall adds it to the saved
    /// "score" preference.
    /// </summary>
    public static int score = 0;
    public static bool Butt_door;
    public static bool Stantion;
    public GameObject openDoor;
    /// <summary>
    /// Set in Start, so the static methods and other scripts act on the Control that started most
    /// recently.
    /// </summary>
    public static Control control;
    /// <summary>
    /// Extra step sizes read from preferences and scaled by 0.001; they are added to the fixed
    /// speed-up and braking steps in FixedUpdate.
    /// </summary>
    private float trainengine;
    private float trainbrakes;
    private AudioSource snd;
    public AudioSource snd1;
    public Sprite sprite_open, sprite_close;

    public GameObject center;



    

    public Animator[] traindoor;

    public float distance;
    public GameObject dist;



    /// <summary>
    /// Refilled from the "camst" tag on every station frame and indexed by camN, so a station needs
    /// at least three such objects for camN to reach 2.
    /// </summary>
    public GameObject[] camST;

    


    public static bool Butt_stop = false;
    private bool playsnd;
    /// <summary>
    /// True only while doors opened by the door button are open; the station check uses it to end
    /// the run if the train moves with open doors.
    /// </summary>
    private bool doorb;
    public GameObject[] spawn;
    /// <summary>
    /// Keeps passengers from spawning more than once per station; it is cleared when the train
    /// leaves.
    /// </summary>
    private bool spawnp;
    /// <summary>
    /// Set on station frames so the call to GBNHZshow.Instance.ShowNow() runs once, on the first
    /// frame after leaving.
    /// </summary>
    public bool adsStation;
    public trainCar trainCar;
    

    private void Start()
    {
        // Example: a stored "TrainEngine" of 5 gives 0.005, so each fixed step of speed-up becomes
        // 0.002 + 0.005 = 0.007.
        trainengine = PlayerPrefs.GetInt("TrainEngine", 0) * 0.001f;
        trainbrakes = PlayerPrefs.GetInt("TrainBrakes", 0) * 0.001f;

        // Every static reference is reset here because static fields keep their values when a
        // scene reloads.
        control = this;
        Stantion = false;
        Butt_door = false;
        score = 0;
        camN = 1;
        // -2.5 is the lowest value the slider allows; with target and current value equal,
        // FixedUpdate makes no change until the player sets a new target.
        acceleration = -2.5f;
        accelerationT = -2.5f;

        Cabin.SetActive(false);
        Train.GetComponent<Renderer>().enabled = true;
        cam.transform.localPosition = new Vector3(5f, 1.2f, 0.2f);
        cam.transform.localEulerAngles = new Vector3(10f, 90f, 0);
        Butt_stop = false;

        Butt_acceleration = false;



        snd = GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        // accelerationT moves toward acceleration by a fixed amount each physics step; the step
        // sizes depend on whether the stop button is held.
        if(!Butt_stop)
        {
            if(accelerationT == acceleration)
            {


            }
            else if(accelerationT < acceleration)
            {
                // Normal speed-up: 0.002 plus the engine bonus from preferences on each fixed
                // step.
                accelerationT += 0.002f + trainengine;

            }
            else if(accelerationT > acceleration)
            {
                // Normal slow-down is five times the base speed-up step, plus the brake bonus.
                accelerationT -= 0.01f + trainbrakes;

            }
        }
        else
            if(accelerationT == acceleration)
            {
                // The method already ends here, so this return changes nothing.
                return;

            }
            else if(accelerationT < acceleration)
            {
                // While stop is held, both directions use a larger 0.02 step, and braking also
                // gets the brake bonus.
                accelerationT += 0.02f;

            }
            else if(accelerationT > acceleration)
            {
                accelerationT -= 0.02f + trainbrakes;

            }

    }

    private void LateUpdate()
    {
        // Update calls ButtonPick with 0 and LateUpdate calls it with 1, so it runs twice in every
        // frame.
        UI.ButtonPick(GUICam, 1);

    }

    public static void CloseDoor()
    {
        // Does something only when the doors are open, so the sound does not play again each time
        // Exit reports the train leaving.
        if(Butt_door)
        {
            control.GetComponent<AudioSource>().PlayOneShot(control.sound_door);
            Butt_door = false;
            UI.button = null;
            UI.butt = 0;
        }
        else
            return;
    }

    public static void AddScore(int sc)
    {
        // The level name replaces the amount passed in: AddScore(50) adds 100 in Game3, 400 in
        // Game5, and 50 in any other level.
        string level = Application.loadedLevelName;
        if(level == "Game3")
            sc = 100;
        else if(level == "Game5")
            sc = 400;
        score += sc;
        control.scoreText.text = score.ToString();
    }

	/// <summary>
	/// Level-complete path: shows the completion sprite, unlocks the next level, saves the level's
	/// points and freezes time; LevelUnLock returns to Menu3 after 120 frames.
	/// </summary>
	public void PauseCall(){
		Pause = true;
		PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) + score);
		screenFader.fadeState = ScreenFader.FadeState.Pausa;
		LevelUnLocker temp = FindObjectOfType<LevelUnLocker>();
		control.spriteLevelCompl.SetActive(true);
		temp.LevelUnLock();
		Train train = FindObjectOfType<Train>();
		train.GetComponent<AudioSource>().enabled = false;
		Time.timeScale = 0;
	}

    void Update()
    {
        // This runs even with timeScale at 0, so the pause buttons below still react while the
        // game is frozen.
        UI.ButtonPick(GUICam, 0);
        if(Pause)
            GOURL.SetActive(true);
        else
            GOURL.SetActive(false);
        if(!Pause)
        {
            // One button toggles the doors: Butt_door chooses between opening and closing, and
            // each branch clears the UI state so that press is not handled again.
            if(UI.button == "open_door" && UI.butt == 1)

                if(!Butt_door)
                {
                    openDoor.GetComponent<SpriteRenderer>().sprite = sprite_open;
                    
                    snd.clip = sound_door;
                    snd.Play();
                    Butt_door = true;
                    doorb = true;
                    for(int i = 0; i < traindoor.Length; i++)
                        traindoor[i].Play("opendoor");

                    UI.button = null;
                    UI.butt = 0;




                    // Passengers spawn at every spawn point on the first door opening at a
                    // station; spawnp is cleared only when the train leaves.
                    if(!spawnp)
                    {
                        for(int i = 0; i < spawn.Length; i++)
                        {
                            Instantiate(Resources.Load("peoples"), spawn[i].transform.position, Quaternion.identity);
                        }
                        spawnp = true;
                    }


                }
                else
                {
                    // Closing clears doorb, which stops the moving-with-open-doors check from
                    // ending the run.
                    doorb = false;
                    for(int i = 0; i < traindoor.Length; i++)
                        traindoor[i].Play("closedoor");


                    openDoor.GetComponent<SpriteRenderer>().sprite = sprite_close;
                    snd.clip = sound_door;
                    snd.Play();
                    Butt_door = false;
                    UI.button = null;
                    UI.butt = 0;





                }
            // Stop and throttle presses only set flags here; the holds are handled further down
            // while UI.Click stays 1.
            if(UI.button == "stop_btn" && !Butt_stop)
            {
                snd1.clip = Butt;
                snd1.Play();
                Butt_stop = true;
            }
            if(UI.button == "acceleration_btn" && !Butt_acceleration)
            {
                snd1.clip = Butt;
                snd1.Play();
                Butt_acceleration = true;
            }

            // The !Stantion guard leaves camera_btn at stations to the station branch, which
            // cycles station cameras instead.
            if(UI.button == "camera_btn" && UI.butt == 1 && !Stantion)
            {
                snd.clip = Butt;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
                // After a press, camN is 1 when the cab view is shown, with the cabin on and the
                // train body hidden, and 0 when the outside view at (10.26, 1.8, 0.5) facing 270°
                // is shown.
                if(camN == 0)
                {
                    Cabin.SetActive(true);
                    Train.GetComponent<Renderer>().enabled = false;
                    cam.transform.localPosition = new Vector3(5f, 1.2f, 0.2f);
                    cam.transform.localEulerAngles = new Vector3(10f, 90f, 0);
                    cam.nearClipPlane = 0.3f;
                    camN = 1;
                }
                else if(camN == 1)
                {
                    Cabin.SetActive(false);
                    Train.GetComponent<Renderer>().enabled = true;
                    cam.transform.localPosition = new Vector3(10.26f, 1.8f, 0.5f);
                    cam.transform.localEulerAngles = new Vector3(10f, 270f, 0);
                    cam.nearClipPlane = 0.3f;
                    camN = 0;
                }


            }
            if(UI.button == "toot_btn" && UI.butt == 1)
            {
                snd.clip = Butt;
                snd.Play();
                snd.clip = Toot;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
            }
            // Pausing freezes time and shows the resume, quit and replay buttons; the else branch
            // below handles them.
            if(UI.button == "pause_btn" && UI.butt == 1)
            {
                GBNHZshow.Instance.ShowNow();
                snd.clip = Butt;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
                Pause = true;
                screenFader.fadeState = ScreenFader.FadeState.Pausa;
                resume.GetComponent<Renderer>().enabled = true;
                quit.GetComponent<Renderer>().enabled = true;
                replay.GetComponent<Renderer>().enabled = true;
                Time.timeScale = 0;
            }
            // While the throttle is held, the target follows UI.y + 100 clamped to [-2.5, 1.5].
            // Example: UI.y = -99 gives 1, and UI.y = -97 gives 3, which clamps to 1.5. Releasing
            // clears the flag.
            if(Butt_acceleration == true)
            {
                if(UI.Click == 1)
                {
                    acceleration = UI.y + 100;
                    if(acceleration <= -2.5f)
                        acceleration = -2.5f;
                    else if(acceleration >= 1.5f)
                        acceleration = 1.5f;
                    // The slider icon's local y is set to the target, so its position shows the
                    // value FixedUpdate is moving toward.
                    Icon_acceleration.transform.localPosition = new Vector3(Icon_acceleration.transform.localPosition.x, acceleration, Icon_acceleration.transform.localPosition.z);
                }
                else
                    Butt_acceleration = false;


            }
            // Holding stop pins the target at -2.5, the same floor the throttle uses; releasing
            // clears the flag, and the target stays at -2.5.
            if(Butt_stop == true)
            {
                if(UI.Click == 1)
                {
                    acceleration = -2.5f;
                    Icon_acceleration.transform.localPosition = new Vector3(Icon_acceleration.transform.localPosition.x, acceleration, Icon_acceleration.transform.localPosition.z);
                }
                else
                    Butt_stop = false;


            }
            // Runs on every frame while the train is at a station: it shows the door button, hides
            // the cabin and moves the camera to a station viewpoint.
            if(Stantion)
            {
                camST = GameObject.FindGameObjectsWithTag("camst");
                openDoor.GetComponent<Renderer>().enabled = true;
                Cabin.SetActive(false);
                // Each roll passes on 81–99 of 0–99, about 19%. If both rolls fail, they are tried
                // again next frame until one clip plays, and playsnd then blocks any more until
                // the train leaves.
                if(!playsnd)
                {
                    if(Random.Range(0, 100) > 80)
                    {
                        snd.clip = ad;
                        snd.Play();
                        playsnd = true;
                    }
                    else if(Random.Range(0, 100) > 80)
                    {
                        snd.clip = ad1;
                        snd.Play();
                        playsnd = true;
                    }

                }
                Debug.Log(Global.right);
                // At a station the camera button cycles camN through 0, 1 and 2 as an index into
                // camST, not through the cab views.
                if(UI.button == "camera_btn" && UI.butt == 1)
                {
                    snd.clip = Butt;
                    snd.Play();
                    UI.button = null;
                    UI.butt = 0;
                    if(camN == 0)
                    {
                        camN = 1;
                    }
                    else if(camN == 1)
                    {
                        camN = 2;
                    }
                    else if(camN == 2)
                    {
                        camN = 0;
                    }


                }

                // The camera's world position is set every frame, so the station view holds even
                // while the train moves.
                cam.transform.position = camST[camN].transform.position;
                cam.transform.LookAt(center.transform.position);
                cam.nearClipPlane = 0.1f;
                // Any speedLerpN above -2.4 with the doors open ends the run. ControlAddon.Lose
                // has no "Door" case, so none of its three failure signs is shown.
                if(trainCar.speedLerpN > -2.4 && doorb)
                {
                    ControlAddon cs = FindObjectOfType<ControlAddon>();
                    cs.Lose("Door");
                }
                adsStation = true;

            }
            else
            {
                // The door button's renderer is on only after station frames, so this reset runs
                // once, on the first frame after leaving: it restores the cab view and clears the
                // sound, spawn and ad flags.
                if(openDoor.GetComponent<Renderer>().enabled == true)
                {
                    openDoor.GetComponent<Renderer>().enabled = false;
                    Cabin.SetActive(true);
                    Train.GetComponent<Renderer>().enabled = false;
                    cam.transform.localPosition = new Vector3(5f, 1.2f, 0.2f);
                    cam.transform.localEulerAngles = new Vector3(10f, 90f, 0);
                    cam.nearClipPlane = 0.3f;
                    camN = 1;
                    playsnd = false;
                    spawnp = false;
                    if(adsStation)
                    {
                        GBNHZshow.Instance.ShowNow();
                        adsStation = false;
                    }
                }


            }



        }
        else
        {
            // Resuming restores timeScale 1, fades the screen out and hides the three pause
            // buttons again.
            if(UI.button == "resume_btn" && UI.butt == 1)
            {
                snd.clip = Butt;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
                Pause = false;
                Time.timeScale = 1;
                screenFader.fadeState = ScreenFader.FadeState.Out;
                resume.GetComponent<Renderer>().enabled = false;
                replay.GetComponent<Renderer>().enabled = false;
                quit.GetComponent<Renderer>().enabled = false;
            }
            // Quit starts the fade in; the scene changes only at the check below, once the fader
            // reports InEnd.
            if(UI.button == "quit_btn" && UI.butt == 1)
            {
                snd.clip = Butt;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
                Quit = true;
                Time.timeScale = 1;
                screenFader.fadeState = ScreenFader.FadeState.In;
            }
            if(UI.button == "replay_btn" && UI.butt == 1)
            {
                snd.clip = Butt;
                snd.Play();
                UI.button = null;
                UI.butt = 0;
                Quit = true;
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevelName);
            }

        }
        // Quit keeps this load from firing on a fade that the quit button did not start.
        if(screenFader.fadeState == ScreenFader.FadeState.InEnd && Quit)
        {
            Quit = false;
            Application.LoadLevel("Menu3");
        }

    }

    



    private GameObject closedbot(GameObject[] obj, GameObject ob)
    {
        float t = 10000;
        if(obj.Length > 0)
        {
            GameObject go = obj[Random.Range(0, obj.Length)];
            for(int i = 0; i < obj.Length; i++)
            {
                if((ob.transform.position - obj[i].transform.position).sqrMagnitude < t)
                {
                    // Example: squared distances 400, 90 and 2500 narrow t to 400, then to 90, so
                    // the second element is returned.
                    t = (ob.transform.position - obj[i].transform.position).sqrMagnitude;
                    go = obj[i];
                }

            }
            return go;
        }
        return null;
    }
}
