/*
 * Drives the Animator's speed parameter from the NavMeshAgent's current velocity, so the movement
 * animation follows the agent; both components must be on the same object.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC
{
    [RequireComponent(typeof(NavMeshAgent))]
    [RequireComponent(typeof(Animator))]
    public class NPCCharacterAnimation : CharacterAnimation
    {
        private static readonly int Speed = Animator.StringToHash("speed");
        private                 NavMeshAgent agent;

        private void Start()
        {
            agent = GetComponent<NavMeshAgent>();
            base.Start();
        }

        private void Update()
        {
            // Dividing by maxSpeed makes the value relative to it, e.g. a velocity of 1.5 with
            // maxSpeed 3 gives 0.5.
            animator.SetFloat(Speed, agent.velocity.magnitude / maxSpeed);
        }
    }
}
