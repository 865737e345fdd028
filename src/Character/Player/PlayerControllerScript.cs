using System.Collections.Generic;
using Runtime.Calvivik.HeroesFacade.Interactables;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.Player
{
    /// <summary>
    /// Moves and jumps the player from the input, lets it interact with what is in reach, and tells
    /// the attached observers what the player does.
    /// </summary>
    public class PlayerControllerScript : MonoBehaviour
    {
        private readonly List<IPlayerObserver> observers = new();
        private PlayerCharacter character;
        private Rigidbody rb;

        private void Awake()
        {
            character = GetComponent<PlayerCharacter>();
            rb = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            // The movement force only pushes while the ground speed is under the max speed.
            var groundVelocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            if (groundVelocity.magnitude < character.GetMaxSpeed())
            {
                var direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                rb.AddForce(direction * character.GetMovementForce(), ForceMode.Force);
            }

            if (Input.GetKeyDown(KeyCode.Space))
                rb.AddForce(Vector3.up * character.GetJumpForce(), ForceMode.Impulse);

            if (Input.GetKeyDown(KeyCode.E))
                Interact();
        }

        /// <summary>
        /// Uses the first interactable whose collider lies within the interaction range.
        /// </summary>
        private void Interact()
        {
            foreach (var hit in Physics.OverlapSphere(transform.position, character.GetInteractionRange()))
            {
                if (hit.TryGetComponent<IInteractable>(out var interactable))
                {
                    interactable.Interact();
                    return;
                }
            }
        }

        public void Attach(IPlayerObserver observer)
        {
            observers.Add(observer);
        }

        public void NotifyAreaEnter(string areaName)
        {
            observers.ForEach(observer => observer.OnPlayerEntersArea(areaName));
        }

        public void NotifyObjectInteraction(string objectName)
        {
            observers.ForEach(observer => observer.OnPlayerInteractsWithObject(objectName));
        }

        public void NotifyCustomNotification(string notification)
        {
            observers.ForEach(observer => observer.OnCustomNotification(notification));
        }
    }
}
