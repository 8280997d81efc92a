/*
 * Handles menu button presses by name. EventDown switches scenes, steps the train carousel in
 * TrainSelect, spends the saved "score" to buy trains and records ownership in "store", and starts
 * levels. Level buttons set Global.reverse, which LevelUnLocker reads when the level ends, and ask
 * LevelContainer whether the level is open. Start must run before EventDown so that lC and the
 * score value are ready.
 */
using UnityEngine;

public class MyButtomEvents : MonoBehaviour
{

	public GameObject Score;
	int scoreadd;
    LevelContainer lC;
	void Start()
	{

		// Screen.sleepTimeout is an app-wide setting, so it stays in effect after this scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		scoreadd = PlayerPrefs.GetInt("score",0);
		// The score label is filled here only in Menu2. BUY rewrites it after each purchase.
		if (Application.loadedLevelName == "Menu2")
		{
		Score.GetComponent<TextMesh>().text = scoreadd.ToString();
		}
        // Null when the scene has no LevelContainer. The Level2 to Level10 branches call it.
        lC = FindObjectOfType<LevelContainer>();
	}

	public void EventDown(string nameIn)
	{


		if (nameIn == "playMenu1")
		{
			Application.LoadLevel("Menu2");

		}

		if (nameIn == "playMenu2")
		{

			Application.LoadLevel("Menu3");

	
		}

		if (nameIn == "NextTrain")
		{
		
			TrainSelect _Train = FindObjectOfType<TrainSelect>();
			_Train.Next();

		}

		if (nameIn == "PrevTrain")
		{
		
			TrainSelect _Train = FindObjectOfType<TrainSelect>();
			_Train.Prev();

		}

		if (nameIn == "Back" && Application.loadedLevelName == "Menu3")
		{
			Application.LoadLevel("Menu2");
		
		}
		if (nameIn == "mag")
		{
			GameObject.Find("mag").GetComponent <ShowHideMag>().Mag(true);	
		}
		if (nameIn == "BUY")
		{

			// Trains 0 and 1 cost 900 and train 2 costs 1500. Any other index, or too little
			// score, leaves everything unchanged.
			switch (Global.TrainSelect)
			{
				case (0):
				case (1):
				{
				if (PlayerPrefs.GetInt("score",0) >= 900)
				{
				PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score",0)-900);
				scoreadd = PlayerPrefs.GetInt("score",0);
				Score.GetComponent<TextMesh>().text = scoreadd.ToString();

						// A first purchase stores 1, or 2 for train 2. Any later purchase stores
						// 4, which TrainSelect.play treats as every train owned. For example,
						// buying train 1 with a score of 1000 leaves 100 and sets store to 1.
						if (PlayerPrefs.GetInt("store",0) > 0)
						{
						
						PlayerPrefs.SetInt("store",4);
						TrainSelect _Train = FindObjectOfType<TrainSelect>();
						_Train.play();

						}
						else{
						PlayerPrefs.SetInt("store",1);
						TrainSelect _Train = FindObjectOfType<TrainSelect>();
						_Train.play();
						}
					}
				}break;
				case (2):
				{
				if (PlayerPrefs.GetInt("score",0) >= 1500)
				{
					PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score",0)-1500);
					scoreadd = PlayerPrefs.GetInt("score",0);
					Score.GetComponent<TextMesh>().text = scoreadd.ToString();

						if (PlayerPrefs.GetInt("store",0) > 0)
						{
						PlayerPrefs.SetInt("store",4);
						TrainSelect _Train = FindObjectOfType<TrainSelect>();
						_Train.play();
						}
						else{
						PlayerPrefs.SetInt("store",2);
							TrainSelect _Train = FindObjectOfType<TrainSelect>();
							_Train.play();
						}
					}
				}break;

			}
		}

        // Level1 loads without a lock check. Any other Level n needs LS of at least n-1. Levels 4,
        // 5, 6, 8 and 10 replay Game1, Game2, Game3, Game4 and Game5 with reverse set.
        if (nameIn == "Level1")
        {
            // Reverse is assigned before the lock check, so a click on a locked level still
            // changes it.
            Global.reverse = false;
            Application.LoadLevel("Game1");
        }

        if (nameIn == "Level2")
		{
            Global.reverse = false;
            if (lC.GetLockLevel(1))
            {           
                Application.LoadLevel("Game2");
            }
        }

		if (nameIn == "Level3")
		{
            Global.reverse = false;
            if (lC.GetLockLevel(2))
            {
                Application.LoadLevel("Game3");
            }
        }

        if (nameIn == "Level4")
        {
            Global.reverse = true;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(3))
            {
                Application.LoadLevel("Game1");
            }
        }

        if (nameIn == "Level5")
        {
            Global.reverse = true;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(4))
            {
                Application.LoadLevel("Game2");
            }
        }

        if (nameIn == "Level6")
        {
            Global.reverse = true;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(5))
            {
                Application.LoadLevel("Game3");
            }
        }

        if (nameIn == "Level7")
        {
            Global.reverse = false;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(6))
            {
                Application.LoadLevel("Game4");
            }
        }

        if (nameIn == "Level8")
        {
            Global.reverse = true;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(7))
            {
               Application.LoadLevel("Game4");
            }
        }

        if (nameIn == "Level9")
        {
            Global.reverse = false;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(8))
            {
                Application.LoadLevel("Game5");
            }
        }

        if (nameIn == "Level10")
        {
            Global.reverse = true;
            Debug.Log(Global.reverse);
            if (lC.GetLockLevel(9))
            {
              Application.LoadLevel("Game5");
            }
        }

    }
}
