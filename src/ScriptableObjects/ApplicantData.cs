/*
 * Asset holding the applicant list; Initialize replaces whatever is stored with five generated
 * test applicants.
 */
using System.Collections.Generic;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    [CreateAssetMenu(fileName = "ApplicantData", menuName = "ScriptableObjects/ApplicantData", order = 1)]
    public class ApplicantData : ScriptableObject
    {
        public List<Applicant> Applicants;

        public void Initialize()
        {
            // Replaces the list rather than appending to it.
            Applicants = ApplicantFactory.CreateMockedApplicants(5);
        }
    }
}
