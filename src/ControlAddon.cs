/*
 * Watches the engine car's speed and ends the run on a rule break. Each Update runs the overspeed
 * and station checks until Lose turns them off. Lose freezes time, marks the level paused and
 * shows a failure sign, and Update then counts 65 frames, which keep running at timeScale 0,
 * before loading Menu3.
 */
using UnityEngine;

public class ControlAddon : MonoBehaviour
{

    public SpriteRenderer engine;
    public Renderer stationFailed;
    public Renderer stopFailed, engineFailed;
    private trainCar trainCar;
    private bool myUpdate = true;
    private static ControlAddon cA;
    private int count;

    private bool timerSart;

    private int timerDelay;

    public float tempMinSpeed = 5;



    public float warnSpeedTime;
    public int signWarn;

    private void Awake()
    {
        cA = this;
        // If several cars have engine set, the last one found is used.
        trainCar[] temp = FindObjectsOfType<trainCar>();
        for(int i = 0; i < temp.Length; i++)
        {
            if (temp[i].engine)
                trainCar = temp[i];
        }

        tempMinSpeed = 5;
    }

    public static float GetSpeed()
    {
        return cA.trainCar.speedLerpN;
    }

    private void Update()
    {
        if(timerSart)
        {
            timerDelay++;
            // Lose sets timeScale to 0, so frames are counted here instead of game time.
            if(timerDelay == 65)
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu3");
            }
        }
        if(myUpdate)
        {
            ControlSpeed();
            ControlStation();
        }
    }

    private void ControlSpeed()
    {
        // A 30-frame blink cycle: the sign is on for counts 1–14, unchanged at 15, and off for
        // 16–29, and 30 resets the count. Time above 20 adds up and is cleared only below 0.15, so
        // 6 s fast, a slowdown to 10, then 5 s fast totals 11 s and loses.
        if (trainCar.speedLerpN > 20)
        {

            warnSpeedTime += Time.deltaTime;
            signWarn++;
            if(signWarn < 15)
                engine.enabled = true;
            if(signWarn > 15)
                engine.enabled = false;
            if (signWarn == 30)
                signWarn = 0;

            if(warnSpeedTime > 10)
            {
                Lose("Engine");
            }
        }
        if(trainCar.speedLerpN < 0.15f)
        {
            warnSpeedTime = 0;
            signWarn = 0;
        }
    }

    /// <summary>
    /// At a station it tracks the lowest speed. On leaving, a lowest speed under 5 but above -2.49
    /// loses: a minimum of -1 loses, and -2.5 passes.
    /// </summary>
    private void ControlStation()
    {
        if(Control.Stantion)
        {
            if (tempMinSpeed > trainCar.speedLerpN)
                tempMinSpeed = trainCar.speedLerpN;
        }
        else
        {

            if(tempMinSpeed < 5)
            {
                if(tempMinSpeed > -2.49f)
                {
                    Lose("Station");
                }
                tempMinSpeed = 5;
            }
        }     
    }

    public void Lose(string type)
    {

        // count stops the call to GBNHZshow.Instance.ShowNow() from repeating when Lose is called
        // again.
        if(count == 0)
        {
            GBNHZshow.Instance.ShowNow();
            count++;
        }

        // This turns off the checks so they cannot call Lose again while the 65-frame delay runs.
        myUpdate = false;

        timerSart = true;

        if (type == "Engine")
            engineFailed.enabled = true;
        if (type == "Station")
            stationFailed.enabled = true;
        if (type == "Semafor")
            stopFailed.enabled = true;

        Control.control.Pause = true;
        Control.control.screenFader.fadeState = ScreenFader.FadeState.Pausa;
        Train train = FindObjectOfType<Train>();
        train.GetComponent<AudioSource>().enabled = false;
        Time.timeScale = 0;
    }

}
