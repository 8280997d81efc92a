/*
 * Any collider entering this trigger turns the linked people on, or off when on is false.
 */
using UnityEngine;

public class TriggerPeople : MonoBehaviour
{
    public PeopleSpawn pS;
    public bool on = true;
    
    void OnTriggerEnter()
    {
        if (on)
        {
            pS.On();
        }
        else
        {
            pS.Off();
        }
    }
}
