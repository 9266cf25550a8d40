/*
 * Each frame, moves this object to an offset from a target, then either aims it at the target or
 * copies the target's rotation. A null target logs a warning and leaves the object unchanged.
 */
using UnityEngine;

public class TransformFollower : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private Vector3 offsetPosition;
    [SerializeField] private Space offsetPositionSpace = Space.Self;
    [SerializeField] private bool lookAt = true;
    // Update is called once per frame
    void Update()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (target == null)
        {
            Debug.LogWarning("Missing target ref !", this);
            return;
        }

        // In Self space the offset turns and scales with the target. For a target turned to face
        // backwards at unit scale, (0,2,-5) lands at the target plus (0,2,5).
        if (offsetPositionSpace == Space.Self)
        {
            transform.position = target.TransformPoint(offsetPosition);
        }
        else
        {
            transform.position = target.position + offsetPosition;
        }

        if (lookAt)
        {
            transform.LookAt(target);
        }
        else
        {
            transform.rotation = target.rotation;
        }
    }
}
