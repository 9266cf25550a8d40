// Stand-in for the Unity engine: the agent walks straight to its destination and stops there; no
// navigation mesh is baked here.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    Vector3? target;
    public float speed = 3.5f;

    public Vector3 destination
    {
        get => target ?? transform.position;
        set => target = value;
    }

    internal void Walk()
    {
        var gap = destination - transform.position;
        var step = speed * Time.deltaTime;
        transform.position = gap.magnitude <= step ? destination : transform.position + gap.normalized * step;
    }
}
