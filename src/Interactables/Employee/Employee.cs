/*
 * Plain employee record with fired and promoted flags, plus a factory that builds numbered sample
 * junior developers.
 */
namespace Runtime.Calvivik.HeroesFacade.Interactables.Employee
{
    public class Employee
    {
        public string Name { get; set; }
        public string Position { get; set; }
        public int Salary { get; set; }
        public bool IsFired { get; set; }
        public bool IsPromoted { get; set; }

        public bool CanBeFired()
        {
            return !this.IsFired;
        }

        /// <summary>
        /// IsPromoted is not checked, so an employee stays promotable after promotion; only firing
        /// blocks it.
        /// </summary>
        public bool CanBePromoted()
        {
            return !this.IsFired;
        }
    }

    public static class EmployeeFactory
    {
        /// <summary>
        /// Salaries rise by 1000 per index: count 3 gives 30000, 31000 and 32000. A count of zero
        /// or less yields an empty list.
        /// </summary>
        public static System.Collections.Generic.List<Employee> CreateMockedEmployees(int count)
        {
            var employees = new System.Collections.Generic.List<Employee>();
            for (int i = 0; i < count; i++)
            {
                employees.Add(new Employee
                {
                    Name = $"Employee {i + 1}",
                    Position = "Junior Developer",
                    Salary = 30_000 + i * 1_000,
                    IsFired = false
                });
            }
            return employees;
        }
    }
}
