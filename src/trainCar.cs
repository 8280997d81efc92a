/*
 * Moves one train car. An engine car aims at trainScr.path points in turn and eases speedLerpN
 * toward control.accelerationT, then moves forward by 0.15 × (speedLerpN + 2.5) per frame, so -2.5
 * is standstill. Other cars trail their target car. Trigger entries advance the path index and
 * handle map, switch, station and semaphore markers.
 */
using UnityEngine;

public class trainCar : MonoBehaviour {

    public Control control;

    public GameObject target;

    public Train trainScr;

    public bool engine;

    public float distanceMin;

	public float smoothRot = 2;

	/// <summary>
	/// Index of the next path point; OnTriggerEnter advances it as points are passed.
	/// </summary>
	int i=1;

    public GameObject Train;
	public AudioSource audiobrakes;
	public AudioSource audiost;
	/// <summary>
	/// Counts down each engine frame. The brake sound waits until it is below zero and then resets
	/// it to 1000.
	/// </summary>
	int timesnd;
	bool sndbrk;
	// The first start from rest plays the start sound; each sound then arms the other.
	bool playsndst = true;

    private Transform myTr;

    public float rotCorrector = 1;
    public float trainDistCorrector = 3;

    private SemaforManager semofManager;
    private ControlAddon contrAddon;


    private static trainCar tc;

    
    /// <summary>
    /// Speed state, where -2.5 is rest. For example, -1.5 moves 0.15 × 1.0 = 0.15 units per frame.
    /// </summary>
    public float speedLerpN = -2.5f;


    public float timeLerp = 0.2f;
    
    void Start() {
        tc = this;
        i = 0;
        
        myTr = transform;
        
        semofManager = FindObjectOfType<SemaforManager>();
        contrAddon = FindObjectOfType<ControlAddon>();

        speedLerpN = -2.5f;
    }

    

	void Update () {
         
        if (!control.Pause) {          
            if (engine) {
				timesnd--;
                // At the last point the index wraps to 0, and that frame skips LookAt.
                if (i == trainScr.path.Length - 1) {
                    i = 0;
                } else { 
                    transform.LookAt(trainScr.path[i]); 
                }
				// The stop button triples the easing rate so braking converges faster.
				if(Control.Butt_stop) {timeLerp = 0.6f;} else timeLerp = 0.2f;
                // At 60 fps with timeLerp 0.2, each frame closes about 0.33% of the gap to the
                // target.
                speedLerpN = Mathf.Lerp(speedLerpN, control.accelerationT, Time.deltaTime*timeLerp);
                // Lerp only approaches its target, so near rest it snaps to exactly -2.5 when the
                // target is also near -2.5.
                if (speedLerpN < -2.48f)
                    if (control.accelerationT < -2.4f)
                        speedLerpN = -2.5f;
                 
                Train.transform.position = target.transform.position;

				// A brake sound needs a prior start sound (sndbrk), falling speed below -2.3 and
				// an expired timesnd. It then arms the start sound again.
				if(speedLerpN > control.accelerationT && (speedLerpN < -2.3f ) && sndbrk && timesnd < 0){Debug.Log("break");audiobrakes.Play();timesnd = 1000;sndbrk = false;playsndst = true;}
				// The start sound plays once when speeding up above -2.3 and then arms the brake
				// sound.
				if(speedLerpN < control.accelerationT && playsndst && speedLerpN > -2.3f){sndbrk = true;audiost.Play();playsndst = false;}
                // Below -2.44 the car does not move, so values just above rest cannot creep it
                // forward.
                if (speedLerpN > -2.44f) {
                    myTr.Translate(Vector3.forward * 0.15f * (speedLerpN + 2.5f));
                    
                    Train.transform.localPosition = myTr.transform.localPosition;
                    Train.transform.localRotation = Quaternion.Slerp(Train.transform.localRotation, myTr.localRotation, smoothRot);
                }
                 
                
            } else {
                // A trailing car turns toward its target faster as the engine speeds up, and Slerp
                // clamps the factor to 0–1. It then sits trainDistCorrector units behind the
                // target along its own forward axis.
                myTr.rotation = Quaternion.Slerp(myTr.rotation, target.transform.rotation, (trainScr.trainCar.speedLerpN + 2.5f) * smoothRot);
                myTr.position = target.transform.position - myTr.TransformDirection(Vector3.forward * trainDistCorrector);
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        // In reverse, point names count down from the end. With 100 points and i = 0, the expected
        // name is Point99; forward, it is Point1.
        if (Global.reverse) {
            if (other.name == "Point" + (trainScr.path.Length - i - 1))
                i++;
        } else {
            if(other.name == "Point" + (i + 1))
            i++;
        }
		Debug.Log (i);
		if (other.name == "MapInvertBack")
		{
			MapStation mIB = FindObjectOfType<MapStation>();
			if (mIB) 
			{
				mIB.Back();
			}
		}
		
		if (other.name == "BOOLL")
		{
			Debug.Log(other.tag);
			// These markers set Global.right, with the opposite value when reversing.
			if (!Global.reverse){Global.right = false;Debug.Log ("Лево и едем Вперед");}
			if (Global.reverse ){Global.right = true;Debug.Log ("Лево и едем Назад");}
		}
		if (other.name == "BOOLR")
		{
			Debug.Log(other.tag);
			if (!Global.reverse){Global.right = true;Debug.Log ("Right и едем Вперед");}
			if (Global.reverse ){Global.right = false;Debug.Log ("Right и едем Назад");}
		}
		
		if (other.name == "MapInvertForw")
		{
			MapStation mIB = FindObjectOfType<MapStation>();
			if (mIB) 
			{
				mIB.Forw();
			}
		}
		
		if (other.GetComponent<Exit>())
		{
			MapStation mIB = FindObjectOfType<MapStation>();
			if (mIB) 
			{
				// The station name comes from the StationInfo two levels above the exit trigger.
				string st = other.transform.parent.parent.GetComponent<StationInfo>().GetName();
				mIB.AddKMST(st);
			}
			
		}
		if (other.name == "SemaforPref")
		{
			// Passing a semaphore that is not green ends the run through ControlAddon.Lose.
			if(!semofManager.isGreen) FindObjectOfType<ControlAddon>().Lose("Semafor"); 
		}
    }
}
