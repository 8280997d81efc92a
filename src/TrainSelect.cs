/*
 * Train showroom carousel. Next and Prev show the train, panel and title at the selected index and
 * publish that index in Global.TrainSelect for the BUY branch in MyButtomEvents. Both then call
 * play, which chooses between the Play and Buy buttons from the saved "store" value.
 */
using UnityEngine;

public class TrainSelect : MonoBehaviour
{
    int indexTrain;
    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;
    public GameObject buttonNext, buttonPrev;
    public GameObject Play, Buy;
    public TextMesh nameTrain;
    public GameObject lockTrain;
    // Use this for initialization
    void Start()
    {
        Global.TrainSelect = 0;
        play();
    }
    /// <summary>
    /// A train counts as owned when store equals its index or store is 4. Owned trains show Play
    /// instead of Buy and have titles 0 to 2 hidden. Because store defaults to 0, train 0 is owned
    /// from the start. title needs at least three entries.
    /// </summary>
    public void play()
    {

        title[0].SetActive(false);
        if (PlayerPrefs.GetInt("store", 0) == Global.TrainSelect)
        {

            title[0].SetActive(false);
            Buy.SetActive(false);
            Play.SetActive(true);
        }

        if (PlayerPrefs.GetInt("store", 0) == Global.TrainSelect)
        {
            title[1].SetActive(false);
            title[0].SetActive(false);
            Buy.SetActive(false);
            Play.SetActive(true);
        }

        if (PlayerPrefs.GetInt("store", 0) == Global.TrainSelect)
        {
            title[2].SetActive(false);
            title[0].SetActive(false);
            Play.SetActive(true);
            Buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("store",0) == 4)
        {
            title[2].SetActive(false);
            title[1].SetActive(false);
            title[0].SetActive(false);
            Play.SetActive(true);
            Buy.SetActive(false);
        }
    }
    /// <summary>
    /// Next stays in range only while buttonNext is hidden at the last index, and Prev relies on
    /// buttonPrev being hidden at 0. panels and title must be at least as long as trains.
    /// </summary>
    public void Next()
    {
        indexTrain++;
        buttonPrev.SetActive(true);
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
            panels[i].SetActive(false);
			title[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        panels[indexTrain].SetActive(true);
		title[indexTrain].SetActive(true);
        // Buy is shown first, and play then switches to Play for an owned train. For example, with
        // store 2, moving to index 2 shows Play.
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        play();
    }
    public void Prev()
    {
        indexTrain--;
        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
			title[i].SetActive(false);
            panels[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        panels[indexTrain].SetActive(true);
		title[indexTrain].SetActive(true);
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

		if (PlayerPrefs.GetInt("store",0) > -1)
		{
        play();
		}
    }
}
