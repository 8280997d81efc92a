/*
 * Switches every AI person under this object on or off together. TriggerPeople calls On and Off.
 * Awake switches the people off unless firstStation is set.
 */
using UnityEngine;

public class PeopleSpawn : MonoBehaviour
{
    public AI[] peopleScr;
    Transform camTr;
    public bool firstStation;
    // Use this for initialization
    void Awake()
    {
        camTr = Camera.main.transform;

        // Collected once in Awake, so AI children added later are not switched.
        peopleScr = transform.GetComponentsInChildren<AI>();

        if (!firstStation)
        {
            Off();
        }
    }
    public void On() {
        for (int i = 0; i < peopleScr.Length; i++)
        {
            peopleScr[i].Activate();
        }
    

    }
    public void Off()
    {
        for (int i = 0; i < peopleScr.Length; i++)
        {
            peopleScr[i].DeActivate();
        }
    }

}
