/*
 * Plays the farmAnimals sound the first time an object tagged Player enters this trigger; the flag
 * keeps later entries silent.
 */
using UnityEngine;

//--	randomFarmSound							    --//
//--	Nov 29, 2016								--//
//--	Plays a farm animal sound once.				--//

public class randomFarmSound : MonoBehaviour
{

    bool soundTriggered;

    //--------------//
    void OnTriggerEnter(Collider other)
    {
        if (soundTriggered)
        {
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            soundTriggered = true;
            audioManager.AM.playSound("farmAnimals");
        }
    }
}
