/*
 * Checks the scoring rules against expected point and penalty totals after entering the office, so
 * each scoring call adds to the player data that the scene set up. It also checks that firing or
 * hiring the same person twice raises one event, and the read pattern of mocked mails. Each test
 * starts from a fresh engine through the SceneTest constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Core;
using Runtime.Calvivik.HeroesFacade.Interactables;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using Runtime.Calvivik.HeroesFacade.Interactables.Mail;
using Xunit;

namespace Tests
{
    public class RuleTests : SceneTest
    {
        /// <summary>
        /// Each row lists spam, marked, responded and deleted flags, then the expected totals.
        /// Points are 10 only for a responded non-spam mail. Marking non-spam costs 5, and spam
        /// costs 10 unmarked or 25 if also responded. Deleted never changes a spam row.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, false, 0, 3)]
        [InlineData(false, false, false, true, 0, 3)]
        [InlineData(false, false, true, false, 10, 0)]
        [InlineData(false, false, true, true, 10, 3)]
        [InlineData(false, true, false, false, 0, 8)]
        [InlineData(false, true, false, true, 0, 8)]
        [InlineData(false, true, true, false, 10, 5)]
        [InlineData(false, true, true, true, 10, 8)]
        [InlineData(true, false, false, false, 0, 10)]
        [InlineData(true, false, false, true, 0, 10)]
        [InlineData(true, false, true, false, 0, 25)]
        [InlineData(true, false, true, true, 0, 25)]
        [InlineData(true, true, false, false, 0, 0)]
        [InlineData(true, true, false, true, 0, 0)]
        [InlineData(true, true, true, false, 0, 15)]
        [InlineData(true, true, true, true, 0, 15)]
        public void MailRules(bool spam, bool marked, bool responded, bool deleted, int points, int penalty)
        {
            EnterOffice();
            // A single mail keeps the totals to that mail's own rule. For example, a responded,
            // unmarked real mail gives 10 points and 0 penalty.
            var mail = new Mail { IsSpam = spam, MarkedAsSpam = marked, Responded = responded, Deleted = deleted };
            PointCalculator.CalculatePointsAndPenaltyForMails(new List<Mail> { mail });
            Assert.Equal(points, Data.GetPoints());
            Assert.Equal(penalty, Data.GetPenalty());
        }

        [Fact]
        public void SplitMethodsReturnTheTotalsAfterTheirOwnUpdates()
        {
            EnterOffice();
            // The responded real mail gives 10 points, and the unmarked, unanswered spam gives 10
            // penalty, per the MailRules table.
            var mails = new List<Mail> { new() { Responded = true }, new() { IsSpam = true } };
            var employees = new List<Employee> { new() { IsFired = true, IsPromoted = true } };
            var applicants = new List<Applicant> { new() { IsHired = true }, new() { IsRejected = true } };
            Assert.Equal(10, PointCalculator.CalculatePointsForMails(mails));
            Assert.Equal(10, PointCalculator.CalculatePenaltyForMails(mails));
            // The totals keep growing from 10 to 20 and then 30, so each method returns the
            // running total held in player data, not its own share.
            Assert.Equal(20, PointCalculator.CalculatePointsForEmployees(employees, applicants));
            Assert.Equal(20, PointCalculator.CalculatePenaltyForEmployees(employees, applicants));
            Assert.Equal(30, PointCalculator.CalculatePointsForApplicants(employees, applicants));
            Assert.Equal(30, PointCalculator.CalculatePenaltyForApplicants(employees, applicants));
        }

        [Fact]
        public void FiringOrHiringTwiceRaisesOneEvent()
        {
            EnterOffice();
            var manager = GameManager.Instance;
            var fired = 0;
            var hired = 0;
            // The closures count raised events, so a repeated call that raised a second event
            // would push a counter to 2.
            manager.OnEmployeeFired += _ => fired++;
            manager.OnEmployeeHired += _ => hired++;
            manager.FireEmployee(manager.Employees[0]);
            manager.FireEmployee(manager.Employees[0]);
            manager.HireApplicant(manager.Applicants[0]);
            manager.HireApplicant(manager.Applicants[0]);
            Assert.Equal(1, fired);
            Assert.Equal(1, hired);
            // After one fire and one hire, the office is expected to hold 6 employees.
            Assert.Equal(6, manager.Employees.Count);
        }

        [Fact]
        public void EveryOtherMockMailStartsUnread()
        {
            // No EnterOffice call is needed here, since only the factory output is checked. Index
            // 0 is read, and each odd index is unread.
            var mails = MailFactory.CreateMockedMails(4);
            Assert.Equal(new[] { true, false, true, false }, mails.Select(m => m.IsRead));
        }
    }
}
