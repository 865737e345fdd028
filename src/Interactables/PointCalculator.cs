/*
 * Scores the player's handling of mails, employees and applicants, writing every result into the
 * data of the scene's PlayerObject. The combined methods add both points and penalties. The
 * separate Points and Penalty methods add only one kind and return the player's value afterwards.
 * None of them reset the data, so each call adds on top of what is there, and calling a combined
 * method and a separate method on the same list counts those items twice.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Core;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using Runtime.Calvivik.HeroesFacade.Interactables.Mail;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public static class PointCalculator
    {
        /// <summary>
        /// Per mail, two penalty checks and one point check apply independently. A spam mail left
        /// unmarked and answered costs 10 + 15 = 25. A real mail marked as spam and not answered
        /// costs 5 + 3 = 8. A real mail that is answered and not deleted costs nothing and earns
        /// 10; the same mail deleted still costs 3 but keeps the 10.
        /// </summary>
        public static void CalculatePointsAndPenaltyForMails(List<Mail.Mail> mails)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            foreach (var mail in mails)
            {
                if(mail.IsSpam && !mail.MarkedAsSpam)
                    playerData.UpdatePenalty(10);
                else if(!mail.IsSpam && mail.MarkedAsSpam)
                    playerData.UpdatePenalty(5);
                
                // A real mail is penalised if it was deleted or left unanswered, even when it was
                // answered before deletion.
                if(!mail.IsSpam && (mail.Deleted || !mail.Responded))
                    playerData.UpdatePenalty(3);
                else if(mail.IsSpam && mail.Responded)
                    playerData.UpdatePenalty(15);
                
                if(!mail.IsSpam && mail.Responded)
                    playerData.UpdatePoints(10);
            }
        }

        /// <summary>
        /// Returns what GetPoints reports after the additions, rather than a count from these mails
        /// alone.
        /// </summary>
        public static int CalculatePointsForMails(List<Mail.Mail> mails)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            
            foreach ( var mail in mails.Where(mail => !mail.IsSpam && mail.Responded) )
            {
                playerData.UpdatePoints(10);
            }
            return playerData.GetPoints();
        }

        /// <summary>
        /// Applies the same penalty rules as the combined mail method but adds no points; the
        /// return is GetPenalty after the additions.
        /// </summary>
        public static int CalculatePenaltyForMails(List<Mail.Mail> mails)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            foreach (var mail in mails)
            {
                if(mail.IsSpam && !mail.MarkedAsSpam)
                    playerData.UpdatePenalty(10);
                else if(!mail.IsSpam && mail.MarkedAsSpam)
                    playerData.UpdatePenalty(5);
                
                if(!mail.IsSpam && (mail.Deleted || !mail.Responded))
                    playerData.UpdatePenalty(3);
                else if(mail.IsSpam && mail.Responded)
                    playerData.UpdatePenalty(15);
            }
            return playerData.GetPenalty();
        }

        /// <summary>
        /// Each fired employee costs 10 and each promoted one earns 10, so an employee both fired
        /// and promoted gets both. The applicants list is not read here.
        /// </summary>
        public static void CalculatePointsAndPenaltyForEmployees(List<Employee.Employee> employees, List<Employee.Applicant> applicants)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            
            foreach (var employee in employees)
            {
                if(employee.IsFired)
                    playerData.UpdatePenalty(10);
                
                if(employee.IsPromoted)
                    playerData.UpdatePoints(10);
            }   
        }
        
        public static int CalculatePointsForEmployees(List<Employee.Employee> employees, List<Employee.Applicant> applicants)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            foreach ( var employee in employees.Where(employee => employee.IsPromoted) )
            {
                playerData.UpdatePoints(10);
            }
            return playerData.GetPoints();
        }
        
        public static int CalculatePenaltyForEmployees(List<Employee.Employee> employees, List<Employee.Applicant> applicants)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData(); 
            foreach ( var employee in employees.Where(employee => employee.IsFired) )
            {
                playerData.UpdatePenalty(10);
            }
            return playerData.GetPenalty();
        }
        
        /// <summary>
        /// Counts only hired applicants, at 10 points each; the employees argument is not read.
        /// </summary>
        public static int CalculatePointsForApplicants(List<Employee.Employee> employees, List<Employee.Applicant> applicants)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData();
            foreach ( var applicant in applicants.Where(applicant => applicant.IsHired) )
            {
                playerData.UpdatePoints(10);
            }
            return playerData.GetPoints();
        }
        
        /// <summary>
        /// Each rejected applicant adds 10 penalty; an applicant neither hired nor rejected affects
        /// neither total.
        /// </summary>
        public static int CalculatePenaltyForApplicants(List<Employee.Employee> employees, List<Employee.Applicant> applicants)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            var playerData = player.GetData(); 
            foreach ( var applicant in applicants.Where(applicant => applicant.IsRejected) )
            {
                playerData.UpdatePenalty(10);
            }
            return playerData.GetPenalty();
        }
    }
}
