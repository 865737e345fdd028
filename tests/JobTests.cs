/*
 * Drives the game through scripted input and checks what each step leaves behind: the menu,
 * walking and jumping, entering the office, the computer's tabs, mail, employee and applicant
 * lists, the score texts, both endings, worker navigation, world triggers and narrator lines.
 * Tests feed command strings such as click, hold, press and wait to Run, then read state through
 * GameObject.Find, the GameManager and NavigationManager instances, the UI root, Data and Rows.
 * OpenComputer and EnterOffice bring a test to its starting scene, and Listen returns a list that
 * later checks search for announced lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Character.NPC;
using Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator;
using Runtime.Calvivik.HeroesFacade.Core;
using Runtime.Calvivik.HeroesFacade.Interactables;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using Runtime.Calvivik.HeroesFacade.Interactables.Mail;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UIElements;
using Xunit;
using Button = UnityEngine.UIElements.Button;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;

namespace Tests
{
    public class JobTests : SceneTest
    {
        /// <summary>
        /// Find skips inactive objects and returns null for them, so a hidden or missing name
        /// throws here instead of giving an empty text.
        /// </summary>
        private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void MainMenuHighlightsTheChosenDifficultyAndPlayLoadsTheAttic()
        {
            Run("click DifficultyNormal");
            Assert.Equal(Color.yellow, GameObject.Find("DifficultyNormal").GetComponent<Image>().color);
            Assert.Equal(Color.white, GameObject.Find("DifficultyEasy").GetComponent<Image>().color);
            Run("click Play");
            Assert.NotNull(GameObject.Find("CardboardOffice"));
        }

        [Fact]
        public void PlayerWalksForwardAndJumps()
        {
            Run("click Play", "hold W 0.5");
            var player = GameObject.Find("PlayerObject").transform;
            Assert.True(player.position.z > 1);
            // Exactly 0 is expected a second after the jump, so landing has to stop the player at
            // ground height rather than leave it slightly above or below.
            Run("press Space", "wait 0.1");
            Assert.True(player.position.y > 0.1f);
            Run("wait 1");
            Assert.Equal(0, player.position.y);
        }

        [Fact]
        public void CardboardOfficeInReachLoadsTheOffice()
        {
            // Pressing E at the start point does nothing, as the Computer is still absent; half a
            // second forward brings the cardboard office within reach.
            Run("click Play", "press E");
            Assert.Null(GameObject.Find("Computer"));
            Run("hold W 0.5", "press E");
            Assert.NotNull(GameObject.Find("Computer"));
        }

        [Fact]
        public void ComputerInReachShowsTheUIAndTheNarratorsSubtitle()
        {
            OpenComputer();
            Assert.Equal(DisplayStyle.Flex, UI.style.display);
            Assert.Equal(GameObject.Find("Narrator").GetComponent<Narrator>().interactComputerClip.subtitle, Text("NarratorUI"));
        }

        [Fact]
        public void TabsSelectTheirContentAndExitHidesTheUI()
        {
            OpenComputer();
            Run("click EmployeesTab");
            Assert.True(UI.Q("EmployeesTab").ClassListContains("currentlySelectedTab"));
            Assert.False(UI.Q("EmployeesContent").ClassListContains("unselectedContent"));
            Assert.False(UI.Q("MailTab").ClassListContains("currentlySelectedTab"));
            Assert.True(UI.Q("MailContent").ClassListContains("unselectedContent"));
            Run("click ExitButton");
            Assert.Equal(DisplayStyle.None, UI.style.display);
        }

        [Fact]
        public void MailActionsChangeTheMailTheListAndTheScore()
        {
            OpenComputer();
            var mails = GameManager.Instance.Mails;
            foreach (var mail in mails)
            {
                mail.IsSpam = mail.MarkedAsSpam = mail.Responded = false;
                mail.IsRead = false;
            }
            GameObject.Find("ComputerUI").GetComponent<MailListManager>().ReceiveNewMail(new Mail { Sender = "New", ReceiveTime = DateTime.Now });
            Assert.Equal(17, Rows("MailList"));

            // Rows run oldest first: Sender 15, 14, 13 and so on.
            Run("click ↩ 1", "click ↩ 1");
            // Row n holds mails[15 - n]: row 1 is mails[14], row 2 mails[13] and row 3 mails[12].
            Assert.True(mails[14].Responded);
            Assert.Equal(10, Data.GetPoints());
            Run("click ⚠ 2");
            Assert.True(mails[13].MarkedAsSpam);
            Assert.Equal(5, Data.GetPenalty());
            Assert.True(UI.Q("MailList").Children().ElementAt(2).ClassListContains("spam-mail"));
            // Unmarking row 2 and deleting row 3 move the penalty from 5 to 3 and drop the list
            // from 17 rows to 16.
            Run("click ⚠ 2", "click ✗ 3");
            Assert.False(mails[13].MarkedAsSpam);
            Assert.True(mails[12].Deleted);
            Assert.Equal(3, Data.GetPenalty());
            Assert.Equal(16, Rows("MailList"));
            // Sender 11 is mails[10] and Sender 10 is mails[9]: one click leaves a mail unread, a
            // double click reads it.
            Run("click Sender 11", "dblclick Sender 10");
            Assert.False(mails[10].IsRead);
            Assert.True(mails[9].IsRead);
        }

        [Fact]
        public void FiringDropsTheEmployeeAndItsWorkerAndPromotingMarksIt()
        {
            OpenComputer();
            var employees = GameManager.Instance.Employees;
            // Fire removes the first row, so the first Promote then belongs to employees[1]; five
            // employees become four rows and four workers, none tied to the fired one.
            Run("click Fire", "click Promote");
            Assert.True(employees[0].IsFired);
            Assert.True(employees[1].IsPromoted);
            Assert.Equal(4, Rows("EmployeeList"));
            var workers = Object.FindObjectsOfType<NPCCharacter>();
            Assert.Equal(4, workers.Length);
            Assert.DoesNotContain(workers, w => w.Employee == employees[0]);
        }

        [Fact]
        public void HiringMakesAnEmployeeAndRejectingDisablesReject()
        {
            OpenComputer();
            var applicants = GameManager.Instance.Applicants;
            // Hire takes the first applicant, Applicant 1, at a salary within 25 of 32,000;
            // employees go from five rows to six and applicants from five to four.
            Run("click Hire");
            Assert.True(applicants[0].IsHired);
            var hired = GameManager.Instance.Employees.Last();
            Assert.Equal("Applicant 1", hired.Name);
            Assert.InRange(hired.Salary, 32_000 - 25, 32_000 + 25);
            Assert.Equal(6, Rows("EmployeeList"));
            Assert.Equal(4, Rows("ApplicantList"));
            Assert.Contains(Object.FindObjectsOfType<NPCCharacter>(), w => w.Employee == hired);

            // After the hire the first applicant row is applicants[1]; rejecting keeps that row
            // but disables its Reject button, which is why one more applicant makes five rows.
            Run("click Reject");
            Assert.True(applicants[1].IsRejected);
            Assert.False(UI.Q("ApplicantList").Children().First().Query<Button>().Where(b => b.text == "Reject").First().enabledSelf);
            GameObject.Find("ComputerUI").GetComponent<ApplicantListManager>().AddNewApplicant(new Applicant { Name = "Applicant 6" });
            Assert.Equal(5, Rows("ApplicantList"));
        }

        [Fact]
        public void PointsTextsFollowThePlayerData()
        {
            EnterOffice();
            // No frame runs between the updates and the reads, so the texts change within the
            // update calls.
            Data.UpdatePoints(7);
            Data.UpdatePenalty(3);
            Assert.Equal("Points: 7", Text("PointsText"));
            Assert.Equal("Penalty: 3", Text("PenaltyText"));
        }

        [Fact]
        public void ElevatorScoresTheRunAndShowsTheCreditsAfterTwoSeconds()
        {
            EnterOffice();
            foreach (var mail in GameManager.Instance.Mails)
            {
                mail.IsSpam = mail.MarkedAsSpam = mail.Deleted = false;
                mail.Responded = true;
            }
            GameManager.Instance.Employees[0].IsFired = true;
            GameManager.Instance.Employees[1].IsPromoted = true;
            // Counting from the first E, the credits checks fall at 1.9 and 2.1 seconds, on either
            // side of the two-second delay.
            Run("hold D 0.8", "press E", "wait 1", "press E", "wait 0.9");
            Assert.Equal(15 * 10 + 10, Data.GetPoints());
            Assert.Equal(10, Data.GetPenalty());
            var credits = GameObject.Find("Elevator").GetComponent<Elevator>().credits;
            Assert.False(credits.activeSelf);
            Run("wait 0.2");
            Assert.True(credits.activeSelf);
        }

        [Fact]
        public void PictureOfChildScoresTheRunAndLoadsTheAtticAfterTwoSeconds()
        {
            EnterOffice();
            foreach (var mail in GameManager.Instance.Mails)
            {
                mail.MarkedAsSpam = mail.Responded = mail.Deleted = false;
                mail.IsSpam = true;
            }
            // Every mail is spam and unmarked; the Computer is still there 1.9 seconds after the
            // first E, and the attic is loaded by 2.1.
            Run("hold A 0.8", "press E", "wait 1", "press E", "wait 0.9");
            Assert.Equal(15 * 10, Data.GetPenalty());
            Assert.NotNull(GameObject.Find("Computer"));
            Run("wait 0.2");
            Assert.NotNull(GameObject.Find("CardboardOffice"));
        }

        [Fact]
        public void WorkersWalkToSpotsAndNoTwoHoldTheSameSpot()
        {
            EnterOffice();
            var spots = NavigationManager.Instance.points.Select(p => p.position).ToList();
            var agents = Object.FindObjectsOfType<NavMeshAgent>();
            Assert.Equal(5, agents.Length);
            var arrived = new HashSet<NavMeshAgent>();
            for (var frame = 0; frame < 300; frame++)
            {
                Engine.RunFrame();
                // Destinations are compared with Vector3's default struct equality, so each must
                // equal a spot's position exactly, and no two agents may share one in any frame.
                Assert.All(agents, a => Assert.Contains(a.destination, spots));
                Assert.Equal(agents.Length, agents.Select(a => a.destination).Distinct().Count());
                // An agent counts as arrived once it has come within 0.5 in any of the 300 frames;
                // it need not stay there.
                arrived.UnionWith(agents.Where(a => a.remainingDistance < 0.5f));
            }
            Assert.Equal(agents.Length, arrived.Count);
        }

        [Fact]
        public void WorldTriggerNotifiesThePlayerEnteringButNoUntaggedObject()
        {
            // The crate has a body and a box collider set on the hallway trigger, so it overlaps
            // it; the empty list after 0.1 seconds shows an Untagged object goes unannounced.
            EnterOffice();
            var heard = Listen();
            var crate = new GameObject("Crate");
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<BoxCollider>();
            crate.transform.position = GameObject.Find("HallwayTrigger").transform.position;
            Run("wait 0.1");
            Assert.Empty(heard);
            Run("hold S 1.2");
            // Comparing with a one-item array requires the player's entry to be announced exactly
            // once.
            Assert.Equal(new[] { "Hallway" }, heard);
        }

        [Fact]
        public void NarratorRemarksOnTheThirdFiringAndClearsSubtitles()
        {
            // The subtitle is up at 2.8 seconds and gone, as an empty string, by 3.1.
            OpenComputer();
            Run("wait 2.8");
            Assert.NotEqual("", Text("NarratorUI"));
            Run("wait 0.3");
            Assert.Equal("", Text("NarratorUI"));

            var heard = Listen();
            // Each Fire click hits the first remaining employee, and each check follows a penalty
            // update, so the remark is looked for after the second and the third firing.
            Run("click Fire", "click Fire");
            Data.UpdatePenalty(1);
            Assert.DoesNotContain(heard, h => h.StartsWith("The player has fired"));
            Run("click Fire");
            Data.UpdatePenalty(1);
            Assert.Contains("The player has fired 3 employees. Which led people to go into poverty, depression and worse.", heard);

            heard.Clear();
            Data.UpdatePenalty(20);
            Assert.Contains("The player seems to be struggling with their work.", heard);
            Assert.DoesNotContain("The player seems to be doing well with their work.", heard);
        }
    }
}
