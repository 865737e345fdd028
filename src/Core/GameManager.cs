/*
 * Persistent singleton that holds the mail, employee and applicant data assets, exposes their
 * lists, and carries out hiring and firing. After each hire or fire it notifies the player
 * controller and raises an instance event. The first instance to wake survives scene loads,
 * initializes the data assets, and then attaches the narrator to the player. Any later duplicate
 * destroys its own GameObject. Other managers read Instance in their Awake or Start, so this
 * object must have woken before they do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Character.NPC.Narrator;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using Runtime.Calvivik.HeroesFacade.Interactables.Mail;
using Runtime.Calvivik.HeroesFacade.ScriptableObjects;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Core
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance { get; private set; }
        [SerializeField] private PlayerControllerScript player;
        [SerializeField] private Narrator narrator;
        [SerializeField] private EmployeeData employeeData;
        [SerializeField] private MailData mailData;
        [SerializeField] private ApplicantData applicantData;

        /// <summary>
        /// Each list property returns null when its data asset is unassigned, instead of throwing.
        /// </summary>
        public List<Mail> Mails => mailData == null ? null : mailData.Mails;
        public List<Employee> Employees => employeeData == null ? null : employeeData.Employees;
        public List<Applicant> Applicants => applicantData == null ? null : applicantData.Applicants;

        #region Unity Event Methods

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Initialize();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            // Clearing the handlers drops every subscriber reference when this manager is
            // destroyed.
            OnEmployeeHired = null;
            OnEmployeeFired = null;
        }
        #endregion
        
        #region Events

        public event Action<Employee> OnEmployeeHired;
        public event Action<Employee> OnEmployeeFired;
        #endregion
        private void Initialize()
        {
            mailData?.Initialize();
            employeeData?.Initialize();
            applicantData?.Initialize();
            player?.Attach(narrator);
        }
        
        public void FireEmployee(Employee employee)
        {
            // Null or already-fired employees are ignored, so repeated clicks fire and notify only
            // once.
            if (employee is null || employee.IsFired) return;
            employee.IsFired = true;
            player?.NotifyCustomNotification("The player just fired a person.");
            OnEmployeeFired?.Invoke(employee);
        }

        public void HireApplicant(Applicant applicant)
        {
            if (applicant is null || applicant.IsHired) return;
            applicant.IsHired = true;

            // Fired employees still count toward the average. Average throws
            // InvalidOperationException on an empty list. The int cast truncates: salaries 30000
            // and 30001 average 30000.5, which becomes 30000.
            var averageEmployeeSalary = (int)Employees.Average(employee => employee.Salary);

            // Integer Random.Range excludes the upper bound, so the modifier runs from -25 to 24.
            // With an average of 30000, the salary lands between 29975 and 30024. The clamp only
            // stops it going negative.
            var modifier = UnityEngine.Random.Range(-25, 25);
            var salary = Mathf.Clamp(averageEmployeeSalary + modifier, 0, Int32.MaxValue);

            var employee = new Employee
            {
                Name = applicant.Name,
                Position = applicant.DesiredPosition,
                Salary = salary,
                IsFired = false
            };
            Employees.Add(employee);
            player.NotifyCustomNotification("The player just hired a person.");

            OnEmployeeHired?.Invoke(employee);
        }
    }
}
