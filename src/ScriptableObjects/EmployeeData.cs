/*
 * Asset holding the employee list; Initialize replaces whatever is stored, including entries set
 * in the inspector, with five generated test employees.
 */
using System.Collections.Generic;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    [CreateAssetMenu(fileName = "EmployeeData", menuName = "ScriptableObjects/EmployeeData", order = 1)]
    public class EmployeeData : ScriptableObject
    {
        public List<Employee> Employees;

        public void Initialize()
        {
            Employees = EmployeeFactory.CreateMockedEmployees(5);
        }
    }
}
