using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{

    public Transform goal;

    // Start is called before the first frame update
    void Start()
    {
        // The destination is set once, so later moves of the goal are not followed.
        NavMeshAgent agent = this.GetComponent<NavMeshAgent>();
        agent.destination = goal.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
