/*
 * Steers the object along a PathWay's node transforms. Each frame it turns toward the current
 * target with a clamped slerp, then moves a clamped step along its own forward axis. Once it is
 * within 2 units of the current node, it targets the next node. Start leaves following off unless
 * isCustomStart is set, which picks the start node by name and turns following on. setNewPath
 * resets to node 0 and stops following, so a later setCustomStartNode call is needed to move
 * again.
 */
using UnityEngine;

public class TrainWayPointFollow : MonoBehaviour
{
	public Transform objectToMoveTowards;
    public PathWay path;
    public float speed;
    public float turnSpeed;
    public int currentNodeIndex = 0;
    private Transform currentNodeTrasform;

    public bool isCustomStart = false;
    private bool follow = true;

    void Start()
    {
        follow = false;
        if (isCustomStart)
        {
            // The current target transform is used as the start node, so it must share a name with
            // one of the path's nodes.
            setCustomStartNode(objectToMoveTowards.gameObject);
            
        }else
        {
            currentNodeTrasform = path.nodes[currentNodeIndex].transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (follow)
        {
            // The slerp fraction is capped at 1. For example, turnSpeed 3 at a 0.02 s frame gives
            // 0.06 of the remaining turn per frame.
            float stepForRotation = Mathf.Clamp01(turnSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(objectToMoveTowards.position - transform.position), stepForRotation);

            // The move is capped at 1 unit per frame whatever the speed. For example, speed 10 at
            // 0.05 s gives 0.5 units, but at 0.2 s it is capped at 1.
            float stepForMove = Mathf.Clamp01(speed * Time.deltaTime);
            // The object moves along its forward axis rather than straight at the node, so it
            // travels in an arc while it is still turning.
            transform.position += transform.forward * stepForMove;
            Debug.DrawLine(transform.position, objectToMoveTowards.position, Color.cyan);

            checkAndChangeNextNode();
        }
    }

    void checkAndChangeNextNode()
    {
        // A node counts as reached within 2 units of it. The last node of a path that is not
        // circular ends the run, and the wagon stops there.
        if ((transform.position - path.nodes[currentNodeIndex].transform.position).magnitude < 2f)
        {
            if (currentNodeIndex == path.nodes.Length - 1)
            {
                follow = false;
                return;
            }
            currentNodeIndex += 1;
            objectToMoveTowards = path.nodes[currentNodeIndex];
        }
        // On a circular path, the index wraps to 0 as soon as it reaches the last index.
        if (path.isCircular && path.nodes.Length - 1 == currentNodeIndex)
        {
            currentNodeIndex = 0;
            objectToMoveTowards = (path.nodes[currentNodeIndex]);
            currentNodeTrasform = path.nodes[currentNodeIndex].transform;
        }
    }

    public void setNewPath(PathWay path_) {
        path = path_;
        currentNodeIndex = 0;
        objectToMoveTowards = path.nodes[currentNodeIndex];
        currentNodeTrasform = path.nodes[currentNodeIndex].transform;
        follow = false;
    }

    /// <summary>
    /// If no node name matches, the index and target stay as they were, but following is still
    /// turned on.
    /// </summary>
    public void setCustomStartNode(GameObject customStartNode) {
        for (int i = 0; i < path.nodes.Length; i++) {
            if (customStartNode.name == path.nodes[i].name) {
                currentNodeIndex = i;
                objectToMoveTowards = path.nodes[i];
                currentNodeTrasform = objectToMoveTowards.transform;
                break;
            }
        }
        follow = true;
    }

}
