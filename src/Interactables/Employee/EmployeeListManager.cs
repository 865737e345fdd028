/*
 * Singleton UI Toolkit component that renders the employees not yet fired, each with Fire and
 * Promote buttons, and rebuilds the whole list after any change. Its Instance is public so
 * ApplicantListManager can request a redraw after a hire. Firing is delegated to GameManager,
 * while promotion only sets the employee's flag here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace Runtime.Calvivik.HeroesFacade.Interactables.Employee
{
    public class EmployeeListManager : MonoBehaviour
    {
        /// <summary>
        /// The first instance to wake claims this public field, and later duplicates destroy
        /// themselves.
        /// </summary>
        public static EmployeeListManager Instance;
        private VisualElement employeeList;
        private List<Employee> employees;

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

        private void Initialize()
        {
            var root = GetComponent<UIDocument>().rootVisualElement;
            employeeList = root.Q<VisualElement>("EmployeeList");

            // Captured once during Awake, which needs GameManager.Instance to be set already. The
            // list is null when the employee asset is unassigned, and DisplayEmployees then
            // throws.
            employees = GameManager.Instance.Employees;

            DisplayEmployees(); // Initial population of employee list
        }

        public void DisplayEmployees()
        {
            employeeList.Clear();
            
            // Fired employees are hidden, so every Fire button that is shown is enabled.
            var filteredEmployee = employees.Where(employee => !employee.IsFired);
            foreach (var employee in filteredEmployee)
            {
                employeeList.Add(CreateEmployeeItem(employee));
            }
        }

        private VisualElement CreateEmployeeItem(Employee employee)
        {
            var employeeItem = new VisualElement();
            employeeItem.AddToClassList("employee-item");

            employeeItem.Add(CreateLabel(employee.Name, "name-label", "employee-label"));
            employeeItem.Add(CreateLabel(employee.Position, "position-label", "employee-label"));
            employeeItem.Add(
                CreateLabel($"Salary: {employee.Salary}", "salary-label", "employee-label"));

            var buttons = new VisualElement();
            buttons.AddToClassList("buttons");
            buttons.Add(CreateIconButton("Fire", employee.CanBeFired(), () => FireEmployee(employee)));
            // Promote stays enabled after promotion because CanBePromoted looks only at IsFired.
            // The item shows no promoted state, so a repeat promotion changes nothing visible.
            buttons.Add(
                CreateIconButton("Promote", employee.CanBePromoted(), () => PromoteEmployee(employee)));
            employeeItem.Add(buttons);

            return employeeItem;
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

        private void FireEmployee(Employee employee)
        {
            // GameManager ignores null or already-fired employees; otherwise it raises
            // OnEmployeeFired before this redraw.
            GameManager.Instance.FireEmployee(employee);
            DisplayEmployees();
        }

        private void PromoteEmployee(Employee employee)
        {
            employee.IsPromoted = true;
            DisplayEmployees();
        }
    }
}
