/*
 * A MonoBehaviour component that declares no members of its own.
 */
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.Player
{
    public class PlayerStatsObserver : MonoBehaviour
    {
        
    }
}
