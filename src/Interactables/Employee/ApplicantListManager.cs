/*
 * Singleton UI Toolkit component that lists every applicant not yet hired, each with Hire and
 * Reject buttons. It rebuilds the whole list after any change. It keeps the applicant list
 * reference GameManager returns at startup, and appended applicants go into that same list. Hiring
 * is delegated to GameManager, after which EmployeeListManager is asked to redraw. Both singletons
 * must therefore exist by the time a Hire button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace Runtime.Calvivik.HeroesFacade.Interactables.Employee
{
    public class ApplicantListManager : MonoBehaviour
    {
        /// <summary>
        /// This instance field is private: it only blocks duplicates and cannot be reached from
        /// other classes.
        /// </summary>
        private static ApplicantListManager _instance;
        private VisualElement applicantList;
        private List<Applicant> applicants;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
                Initialize();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Initialize()
        {
            var root = GetComponent<UIDocument>().rootVisualElement;
            applicantList = root.Q<VisualElement>("ApplicantList");

            // This read happens during Awake, so GameManager must already have woken. The
            // reference is null when the applicant asset is unassigned.
            applicants = GameManager.Instance.Applicants;

            DisplayApplicants(); // Initial population of applicant list
        }

        private void DisplayApplicants()
        {
            applicantList.Clear();

            // Only hired applicants are filtered out. Rejected ones stay listed, with their Reject
            // button disabled but Hire still enabled.
            var filteredApplicants = applicants.Where(applicant => !applicant.IsHired);
            foreach (var applicant in filteredApplicants)
            {
                applicantList.Add(CreateApplicantItem(applicant));
            }
        }

        private VisualElement CreateApplicantItem(Applicant applicant)
        {
            var applicantItem = new VisualElement();
            applicantItem.AddToClassList("applicant-item");

            applicantItem.Add(CreateLabel(applicant.Name, "name-label", "applicant-label"));
            applicantItem.Add(CreateLabel($"For: {applicant.DesiredPosition}", "position-label", "applicant-label"));
            applicantItem.Add(CreateLabel($"XP: {applicant.YearsOfExperience} years", "experience-label", "applicant-label"));

            var buttons = new VisualElement();
            buttons.AddToClassList("buttons");
            // Each button's enabled state is fixed when the item is built, which is why every
            // action redraws the list afterwards.
            buttons.Add(CreateIconButton("Hire", applicant.CanBeHired(), () => HireApplicant(applicant)));
            buttons.Add(CreateIconButton("Reject", applicant.CanBeRejected(), () => RejectApplicant(applicant)));
            applicantItem.Add(buttons);

            return applicantItem;
        }

        private static Label CreateLabel(string text, params string[] classNames)
        {
            var label = new Label(text);
            foreach (var className in classNames)
            {
                label.AddToClassList(className);
            }
            return label;
        }

        /// <summary>
        /// The click callback is attached through the Button constructor, and a disabled button
        /// ignores clicks.
        /// </summary>
        private static Button CreateIconButton(string text, bool enabled, Action onClick)
        {
            var button = new Button(onClick)
            {
                text = text,
            };

            button.AddToClassList("icon-button");
            button.SetEnabled(enabled);

            return button;
        }

        private void HireApplicant(Applicant applicant)
        {
            GameManager.Instance.HireApplicant(applicant);
            DisplayApplicants();
            // Redrawing the employee list shows the new hire there as well. This needs
            // EmployeeListManager.Instance to be set, or the call throws.
            EmployeeListManager.Instance.DisplayEmployees();
        }

        private void RejectApplicant(Applicant applicant)
        {
            // Rejecting only sets the applicant's flag; GameManager is not involved.
            applicant.IsRejected = true;
            Debug.Log("Rejecting " + applicant.Name + " for " + applicant.DesiredPosition + " position.");
            DisplayApplicants(); // Refresh list after rejecting an applicant
        }

        public void AddNewApplicant(Applicant newApplicant)
        {
            // The applicant is appended to the list captured in Initialize and appears at the end
            // of the next redraw.
            applicants.Add(newApplicant);
            DisplayApplicants(); // Refresh list when a new applicant is added
        }
    }
}
