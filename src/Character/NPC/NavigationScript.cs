using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

namespace Runtime.Calvivik.HeroesFacade.Character.NPC
{
    public class NavigationScript : MonoBehaviour
    {
        private NavMeshAgent agent;

        private Transform currentPoint;
        private int       destPoint;
        private bool      isWaiting;

        private void Start()
        {
            agent = GetComponent<NavMeshAgent>();
            // Walking speed is derived from the character's max speed, e.g. a max speed of 5.2
            // gives an agent speed of 2.
            agent.speed        = GetComponent<Character>().GetMaxSpeed() / 2.6f;
            agent.angularSpeed = 300;
            agent.acceleration = 4;
            // With braking off the agent keeps its pace up to the spot instead of slowing for
            // arrival.
            agent.autoBraking  = false;
            GotoNextPoint();
        }

        /// <summary>
        /// The waiting flag stops a second wait coroutine from starting every frame while the agent
        /// still stands inside the 0.5 arrival radius.
        /// </summary>
        private void Update() { if (!agent.pathPending && agent.remainingDistance < 0.5f && !isWaiting) StartCoroutine(WaitAtPoint()); }

        private void GotoNextPoint()
        {
            // if no points, return and do nothing
            if (NavigationManager.Instance.points.Length == 0) return;

            // if we have a point, release it
            if (currentPoint) NavigationManager.Instance.ReleasePoint(currentPoint);

            // if every point is taken, do nothing for now
            if (NavigationManager.Instance.points.All(NavigationManager.Instance.IsPointOccupied)) return;

            // try until not occupied
            do
            {
                // choose a random point from the array as the destination
                destPoint = Random.Range(0, NavigationManager.Instance.points.Length);
            } while (NavigationManager.Instance.IsPointOccupied(NavigationManager.Instance.points[destPoint]));

            // set the current point to the destination point and occupy it
            currentPoint       = NavigationManager.Instance.points[destPoint];
            // The point is claimed right after the destination is set, so later callers in the
            // same frame see it as taken.
            agent.destination  = currentPoint.position;

            // occupy current point
            NavigationManager.Instance.OccupyPoint(currentPoint);
        }

        /// <summary>
        /// After arriving, the NPC pauses between 2 and 10 seconds before releasing its spot and
        /// picking a new one.
        /// </summary>
        private IEnumerator WaitAtPoint()
        {
            isWaiting = true;
            var randomDelay = Random.Range(2f, 10f);
            yield return new WaitForSeconds(randomDelay);
            isWaiting = false;
            GotoNextPoint();
        }
    }
}
