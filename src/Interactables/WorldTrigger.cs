/*
 * Relays physics trigger enter and exit to events assigned in the inspector. It can fire only for
 * colliders with a given tag, and can destroy itself after firing.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public class WorldTrigger : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent onTriggerEnter;

        [SerializeField]
        private UnityEvent onTriggerExit;

        [SerializeField]
        private string tagFilter;

        [SerializeField]
        private bool destroyOnTrigger;
        
        private void OnTriggerEnter(Collider other)
        {
            Debug.Log("Trigger Entered!: " + gameObject.name);
            // An empty or null filter lets every collider through; the log above runs even for
            // colliders that are filtered out.
            if (!string.IsNullOrEmpty(tagFilter) && !other.gameObject.CompareTag(tagFilter)) {
                return;
            }

            onTriggerEnter?.Invoke();

            // With this set, whichever of enter or exit passes the filter first removes the
            // object, so the other event never fires.
            if (destroyOnTrigger) {
                Destroy(gameObject);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            Debug.Log("Trigger Exited!: " + gameObject.name);
            if (!string.IsNullOrEmpty(tagFilter) && !other.gameObject.CompareTag(tagFilter)) {
                return;
            }

            onTriggerExit?.Invoke();

            if (destroyOnTrigger) {
                Destroy(gameObject);
            }
        }
    }
}
