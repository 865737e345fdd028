/*
 * Feeds the Animator's speed parameter every frame with the Rigidbody's speed divided by the
 * sibling Character's maximum speed.
 */
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character
{
    public class CharacterAnimation : MonoBehaviour
    {
        private static readonly int Speed = Animator.StringToHash("speed");

        protected Animator animator;
        protected float maxSpeed;
        private Rigidbody rb;

        protected void Start()
        {
            maxSpeed = GetComponent<Character>().GetMaxSpeed();
            animator = GetComponent<Animator>();
            rb = GetComponent<Rigidbody>();
        }
        
        private void Update()
        {
            // Example: a velocity magnitude of 3 with maxSpeed 6 sets speed to 0.5.
            animator.SetFloat(Speed, rb.velocity.magnitude / maxSpeed);
        }
    }
}
