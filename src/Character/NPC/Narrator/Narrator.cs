/*
 * Player observer that logs each event to the console. For objects named exactly "Computer" or
 * "Elevator", it also plays the matching narration clip through the Vocals singleton.
 */
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator
{
    public class Narrator : MonoBehaviour, IPlayerObserver
    {
        public AudioObject interactComputerClip;
        public AudioObject interactElevatorClip;

        public void OnPlayerInteractsWithObject(string objectName)
        {
            Debug.Log("Narrator: Player interacts with " + objectName);

            // Matching is exact and case-sensitive, so any other object name is only logged.
            switch (objectName)
            {
                case "Computer":
                    // A Vocals instance must already exist here; Say returns early when the clip's
                    // audio is null.
                    Vocals.Instance.Say(interactComputerClip);
                    break;
                case "Elevator":
                    Vocals.Instance.Say(interactElevatorClip);
                    break;
            }
        }

        public void OnPlayerEntersArea(string areaName)
        {
            Debug.Log("Narrator: Player enters " + areaName);
        }

        public void OnPlayerChoseTask(string taskName)
        {
            Debug.Log("Narrator: They chose to manage " + taskName);
        }

        public void OnCustomNotification(string notification)
        {
            Debug.Log("Narrator: " + notification);
        }
    }
}
