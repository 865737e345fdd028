/*
 * Persistent singleton registry of waypoints: the child transforms of this object, captured in
 * Awake, plus a set of the ones currently claimed. NavigationScript picks unclaimed points,
 * occupies them and releases them when it moves on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC
{
    public class NavigationManager : MonoBehaviour
    {
        private readonly HashSet<Transform> occupiedPoints = new();
        public Transform[] points;
        public static NavigationManager Instance { get; private set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                PopulatePoints();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void PopulatePoints()
        {
            // Replaces any points set in the Inspector with the direct children only, in hierarchy
            // order.
            points = transform.Cast<Transform>().ToArray();
        }

        public bool IsPointOccupied(Transform point)
        {
            return occupiedPoints.Contains(point);
        }

        public void OccupyPoint(Transform point)
        {
            occupiedPoints.Add(point);
        }

        public void ReleasePoint(Transform point)
        {
            occupiedPoints.Remove(point);
        }
    }
}
