/*
 * Concrete player component that creates its own PlayerData in Start and hands out that same
 * instance through GetData, which returns null before Start has run.
 */
using Runtime.Calvivik.HeroesFacade.Core;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.Player
{
    public class Player : PlayerCharacter
    {
        private PlayerData data;

        void Start()
        {
            data = new PlayerData();
        }

        public PlayerData GetData()
        {
            return data;
        }
    }
}
