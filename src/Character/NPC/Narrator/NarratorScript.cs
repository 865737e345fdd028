/*
 * Turns PlayerData standing, points and penalty changes into narrator notifications. While
 * enabled, it listens to all three events. Each change looks up the object named PlayerObject and
 * sends a struggling or doing-well message based on the new value. It then reports when more than
 * two employees have been fired or more than two applicants hired.
 */
using Runtime.Calvivik.HeroesFacade.Character.Player;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator
{
    using Core;
    using Interactables.Employee;
    using UnityEngine;
    using Player = Runtime.Calvivik.HeroesFacade.Character.Player.Player;

    public class NarratorScript : MonoBehaviour
    {
        private void OnEnable()
        {
            PlayerData.OnPlayerDataStandingChange += NarratorInteraction;
            PlayerData.OnPlayerDataPointsChange   += NarratorInteraction;
            PlayerData.OnPlayerDataPenaltyChange  += NarratorInteraction;
        }

        private void OnDisable()
        {
            PlayerData.OnPlayerDataStandingChange -= NarratorInteraction;
            PlayerData.OnPlayerDataPointsChange   -= NarratorInteraction;
            PlayerData.OnPlayerDataPenaltyChange  -= NarratorInteraction;
        }

        /// <summary>
        /// One handler serves all three events, so the same threshold applies whichever value
        /// changed.
        /// </summary>
        private static void NarratorInteraction(int value)
        {
            // find the player object
            var player                 = GameObject.Find("PlayerObject").GetComponent<Player>();
            // The object named PlayerObject must carry both Player and PlayerControllerScript; it
            // is looked up by name on every change.
            var playerControllerScript = player.GetComponent<PlayerControllerScript>();

            // Values above 20 count as struggling: 21 sends the struggling message, while 20 sends
            // the doing-well one.
            if (value > 20)
                playerControllerScript.NotifyCustomNotification("The player seems to be struggling with their work.");
            else
                playerControllerScript.NotifyCustomNotification("The player seems to be doing well with their work.");
            
            // compute how many employees were fired
            var firedEmployees = GameManager.Instance.Employees.FindAll(employee => employee.IsFired);
            
            var hiredApplicants = GameManager.Instance.Applicants.FindAll(applicant => applicant.IsHired);
            
            // Counts are rebuilt from the full lists each time, so once a count is above two its
            // message repeats on every later change.
            if(firedEmployees.Count > 2)
                playerControllerScript.NotifyCustomNotification($"The player has fired {firedEmployees.Count} employees. " +
                                                                $"Which led people to go into poverty, depression and worse.");
            
            if(hiredApplicants.Count > 2)
                playerControllerScript.NotifyCustomNotification($"The player has hired {hiredApplicants.Count} employees. " +
                                                                $"Which led increased company costs");
        }
    }
}
