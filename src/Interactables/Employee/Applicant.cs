/*
 * Plain applicant record with hired and rejected flags, plus a factory that builds numbered sample
 * applicants.
 */
namespace Runtime.Calvivik.HeroesFacade.Interactables.Employee
{
    public class Applicant
    {
        public string Name { get; set; }
        public string DesiredPosition { get; set; }
        public int YearsOfExperience { get; set; }
        public bool IsHired { get; set; }
        public bool IsRejected { get; set; }

        /// <summary>
        /// Rejection is not checked here, so a rejected applicant can still be hired.
        /// </summary>
        public bool CanBeHired()
        {
            return !this.IsHired;
        }

        public bool CanBeRejected()
        {
            return !this.IsHired && !this.IsRejected;
        }
    }

    public static class ApplicantFactory
    {
        /// <summary>
        /// Example: count 2 gives Applicant 1 with 1 year and Applicant 2 with 2 years. A zero or
        /// negative count returns an empty list.
        /// </summary>
        public static System.Collections.Generic.List<Applicant> CreateMockedApplicants(int count)
        {
            var applicants = new System.Collections.Generic.List<Applicant>();
            for (int i = 0; i < count; i++)
            {
                applicants.Add(new Applicant
                {
                    Name = $"Applicant {i + 1}",
                    DesiredPosition = "Any available position",
                    YearsOfExperience = i + 1,
                    IsHired = false
                });
            }
            return applicants;
        }
    }
}
