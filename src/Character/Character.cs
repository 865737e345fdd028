/*
 * Abstract base component exposing the movement force and maximum speed held in a serialized
 * properties asset; that asset must be assigned before either getter runs.
 */
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character
{
    public abstract class Character : MonoBehaviour
    {
        [SerializeField] protected CharacterPropertiesScriptableObject properties;

        public float GetMovementForce()
        {
            return properties.movementForce;
        }

        public float GetMaxSpeed()
        {
            return properties.maxSpeed;
        }
    }
}
