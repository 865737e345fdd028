/*
 * Keeps one NPC GameObject in the scene per active employee, keyed by employee name. On Start it
 * subscribes to GameManager's hire and fire events and spawns NPCs for every employee not already
 * fired. A hire spawns a random prefab at spawnPoint, and a fire destroys the matching instance.
 * The subscriptions are removed again when this object is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Core;
using Runtime.Calvivik.HeroesFacade.Interactables.Employee;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC
{
    public class NPCSpawner : MonoBehaviour
    {
        /// <summary>
        /// Maps an employee name to its live NPC, so two employees with the same name share one
        /// entry.
        /// </summary>
        readonly   Dictionary<string, GameObject> spawnedNPCs = new();
        
        public List<GameObject> npcPrefabs;
        public Transform        spawnPoint;

        private void Start()
        {
            GameManager.Instance.OnEmployeeHired += HandleEmployeeHired;
            GameManager.Instance.OnEmployeeFired += HandleEmployeeFired;
            InitializeNPCs(GameManager.Instance.Employees);
        }

        private void OnDestroy() // Clean up event subscriptions.
        {
            GameManager.Instance.OnEmployeeHired -= HandleEmployeeHired;
            GameManager.Instance.OnEmployeeFired -= HandleEmployeeFired;
        }

        private void InitializeNPCs(List<Employee> employees) => employees.Where(employee => !employee.IsFired).ToList().ForEach(SpawnNPC);
        private void HandleEmployeeHired(Employee employee) => SpawnNPC(employee);
        private void HandleEmployeeFired(Employee employee) => DespawnNPC(employee);

        private void SpawnNPC(Employee employee)
        {
            var npc = Instantiate(npcPrefabs[Random.Range(0, npcPrefabs.Count)], spawnPoint.position, spawnPoint.rotation);
            npc.GetComponent<NPCCharacter>().Employee = employee;

            var employeeId = employee.Name; // employeeId is the id of the employee, not the index in the list
            // Respawning a name destroys the older NPC after the new one is made, so only one
            // instance per name remains.
            if (spawnedNPCs.TryGetValue(employeeId, out var existingNPC))
                Destroy(existingNPC);
            spawnedNPCs[employeeId] = npc;
        }

        private void DespawnNPC(Employee employee)
        {
            var employeeId = employee.Name;

            // Unknown names are ignored, so firing an employee who has no NPC does nothing.
            if (!spawnedNPCs.TryGetValue(employeeId, out var npc)) return;

            Destroy(npc);
            spawnedNPCs.Remove(employeeId);
        }
    }
}
