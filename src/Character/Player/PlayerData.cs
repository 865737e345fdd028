/*
 * Holds the player's score counters as unclamped integers and raises static events with the new
 * total after points, penalty or standing change. Loyalty and happiness change silently, and only
 * points and penalty have getters. Because the events are static, every subscriber hears updates
 * from any PlayerData instance.
 */
using System;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.Player
{

    public class PlayerData
    {
        private int penalty;
        private int points;
        private int happiness = 50;
        private int loyalty = 80;
        private int standing;

        /// <summary>
        /// Each event carries the running total, not the delta: standing 0 updated by +5 then -2
        /// invokes with 5, then 3.
        /// </summary>
        public static event Action<int> OnPlayerDataStandingChange;
        public static event Action<int> OnPlayerDataPointsChange;
        public static event Action<int> OnPlayerDataPenaltyChange;

        public void UpdatePoints(int value)
        {
            points += value;
            OnPlayerDataPointsChange?.Invoke(points);
        }

        public void UpdatePenalty(int value)
        {
            penalty += value;
            OnPlayerDataPenaltyChange?.Invoke(penalty);
        }

        public void UpdateStanding(int value)
        {
            standing += value;
            OnPlayerDataStandingChange?.Invoke(standing);
        }

        public void UpdateLoyalty(int value)
        {
            loyalty += value;
        }

        public void UpdateHappiness(int value)
        {
            happiness += value;
        }

        public int GetPoints()
        {
            return points;
        }

        public int GetPenalty()
        {
            return penalty;
        }
    }
}
