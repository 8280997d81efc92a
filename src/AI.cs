/*
 * Moves one passenger along a graph of Waypoint nodes with a NavMeshAgent, picking random
 * neighbours, and animates it through either an Animator's switch integer or, when bomj is set,
 * legacy Animation clips. Update runs the loop: it checks the distance to curNode and picks a new
 * node on arrival. While the door button holds, exit1 reports exit and ControlAddon.GetSpeed() is
 * below -2.15, it points curNode at exitObj and keeps the walk node in tempNode. Reaching exitObj
 * or an exit-tagged trigger deactivates the passenger and adds 30 score, and Activate later brings
 * it back at its saved spawn position.
 */
using UnityEngine;
using System.Collections;

public class AI : MonoBehaviour
{
    #region Variables
    public GameObject ragdoll;

    public string Action = "Idle_Combat_Shoulders";
    public string Walk = "Move_Walk225";
    public string Run = "Move_Sprint450";

    /// <summary>
    /// Also serves as the animation state read in Update: 0 selects idle, 1 walking, and 6 or more
    /// with bomj plays walk1.
    /// </summary>
    public float speed = 0.04f;
    public bool doesAnimations = true;

    public float damping = 6.0f;
   
    /// <summary>
    /// Filled by FindNewNode from the current node's Waypoint component.
    /// </summary>
    private GameObject[] possibleNodes;
    public GameObject curNode;

    public int stateAnim;

    /// <summary>
    /// Non-null once StartC has found a start node. It also holds the walk node while the passenger
    /// is sent to the exit, so it can be restored.
    /// </summary>
    private GameObject tempNode;
    private Transform trTrainCar;
	/// <summary>
	/// Node the passenger last left; FindNewNode rejects it when dontBackTrack is set.
	/// </summary>
	private GameObject preNode;
	/// <summary>
	/// While this is non-null, FindNewNode returns it without drawing again. Update clears it after
	/// each arrival.
	/// </summary>
	private GameObject newNode;

    public bool doesActions= false;
	public bool dontBackTrack = false;

    public GameObject exitObj;
    public Exit exit1;
    /// <summary>
    /// True while curNode has been redirected to exitObj by the door check at the end of Update.
    /// </summary>
    bool exit;

    private float distMoveToS = 40;

    public NavMeshAgent agent;
    private Animator animator;
    private Animation anim;
    /// <summary>
    /// Selects legacy Animation clips instead of the Animator.
    /// </summary>
    public bool bomj;
    /// <summary>
    /// Spawn position, restored by Activate when the passenger is reused.
    /// </summary>
    private Vector3 tempPos;

    private Transform myTr;

    /// <summary>
    /// Candidate arrival radii. One is drawn in StartC and again in each DoAction.
    /// </summary>
    private float[] randDistNode = {0.2f, 0.4f, 0.8f, 0.6f};
    private float randomDistCur;
    #endregion

    void Start() { StartC(); }

    void StartC ()
    {
        // Returns early once a start node has been recorded, so Activate can call this again
        // safely.
        if (tempNode != null) return;
        tempPos = transform.position; 
        myTr = transform;
        exit = false;
        
        if (tempNode == null)
        curNode = FindStartNode();

        tempNode = curNode;

        if (curNode == null)
            Debug.LogError("curNode==NULL");

        if (!bomj)
            animator = GetComponent<Animator>();
        else if (GetComponent<Animation>())
            anim = GetComponent<Animation>();

        agent = GetComponent<NavMeshAgent>();
        
        // Integer Random.Range excludes its maximum, so this yields 1 or 2, and the lookup is
        // "tt11" or "tt22".
        int tempEx = Random.Range(1, 3) * 11;
        trTrainCar = GameObject.Find("tt" + tempEx).transform;


        randomDistCur = randDistNode[Random.Range(0, randDistNode.Length)];
    }

    public void Activate()
    {
        // Only an inactive passenger is reactivated; an active one is left alone.
        if (gameObject.activeSelf) return;

        // A reused passenger starts walking to the exit only when within 9 units of trTrainCar,
        // instead of the initial 40.
        distMoveToS = 9;
        if (tempNode != null)
        {
            curNode = tempNode;
            transform.position = tempPos;
            // The agent takes calls only while its object is active.
            gameObject.SetActive(true);
            agent.Resume();
            agent.SetDestination(curNode.transform.position);
        }
        else
            StartC();

        // Also covers the StartC branch, which does not activate the object itself.
        gameObject.SetActive(true);
    }

    public void DeActivate()
    {
        gameObject.SetActive(false);
    }

    public void Update() {
        if (doesAnimations)
        {
            // Reapplies the idle or walk animation every frame from speed, except while heading
            // for the exit, where the branch further down sets the animation.
            if (speed == 0) { if (curNode != exitObj) { if (!bomj) { animator.speed = 1.0f; animator.SetInteger("switch", 0); } else { anim.Play("idle"); } } }
            else if (speed == 1) { if (curNode != exitObj) { if (!bomj) { animator.speed = 0.7f; animator.SetInteger("switch", 1); } else { anim.Play("walk1"); } } }
            else if (speed >= 6 && bomj) { anim.Play("walk1"); }
        }

        // Falls back to the saved node and re-targets the agent, for example after FindNewNode
        // returned null.
        if (curNode == null)
        { curNode = tempNode; agent.SetDestination(curNode.transform.position); }

        // Still outside the arrival radius chosen from randDistNode.
        if (Vector3.Distance(curNode.transform.position, myTr.position) > randomDistCur)
        {
            // Toward the exit, the passenger walks only within distMoveToS of trTrainCar. That range
            // starts at 40, becomes 9 after Activate and 30 once walking starts.
            if (curNode != exitObj)
            {
                // On frames 1, 301, 601 and so on, the agent is sent toward curNode, and curNode
                // then moves on to a newly drawn neighbour.
                if (Time.frameCount % 300 == 1)
                {
                    agent.Resume();
                    agent.SetDestination(curNode.transform.position);
                    curNode = FindNewNode();
                }
                // Away from the exit route the agent is held at zero speed, so it only walks when
                // heading for exitObj.
                agent.speed = 0; speed = 0;
            }
            else
                if (Vector3.Distance(myTr.position, trTrainCar.position) < distMoveToS)
                {
                    if (Time.frameCount % 300 == 1)
                    {
                        agent.Resume();
                        agent.SetDestination(curNode.transform.position);
                    }
                    speed = 1; agent.speed = 1;
                    if (!bomj)
                    {
                        animator.speed = 1.0f;
                        animator.SetInteger("switch", 1);
                    }
                    else
                    { GetComponent<Animation>().Play("walk1"); }
                    stateAnim = 1;
                    // Once walking has started, the range grows to 30 so small moves away from the
                    // car do not stop the passenger.
                    distMoveToS = 30;
                }
                else
                {
                    // Too far from the car: the passenger shows idle and waits.
                    stateAnim = 0;
                    if (!bomj)
                    { animator.SetInteger("switch", 0); }
                    else
                    { GetComponent<Animation>().Play("idle"); }
                }
        }
        else
        {            
            // Arrival at exitObj ends this passenger; the return skips the door check below.
            if (curNode == exitObj)
            {
                DeActivate();
                Control.AddScore(30);
                return;
            }
            // Action nodes pause the passenger through DoAction before the next node is chosen.
            if (doesActions && curNode.GetComponent<Waypoint>().actionNode)
                StartCoroutine(DoAction());
            curNode = FindNewNode();
            // A null node is replaced by tempNode on the next frame.
            if (curNode != null)
                agent.SetDestination(curNode.transform.position);
            // Clears the pick so the next FindNewNode call draws a fresh neighbour.
            newNode = null;
        }

        if (curNode == null)
            return;

        // Diverts to the exit once per door opening and saves the walk node. Releasing the button
        // restores that node.
        if (Control.Butt_door && !exit && exit1.exit && ControlAddon.GetSpeed() < -2.15f) { exit = true; tempNode = curNode; curNode = exitObj; }
        else if (!Control.Butt_door && exit) { exit = false; curNode = tempNode; }
    }

    /// <summary>
    /// Draws up to 10 random entries from the current node's list, discarding preNode when
    /// dontBackTrack is set. If every draw is rejected, it returns null. preNode is updated even
    /// then.
    /// </summary>
    public GameObject FindNewNode()
    {
        int entrance = 10;
        possibleNodes = curNode.GetComponent<Waypoint>().possibleNodes;
        while (newNode == null && (entrance--)>0 )
        {
            newNode = possibleNodes[Random.Range(0, possibleNodes.Length)];
			if (dontBackTrack && newNode == preNode) newNode=null;
        }
		preNode = curNode;
        return newNode;
    }

    public GameObject FindStartNode()
    {
        // Returns the last node in search order that lies within 5 units, or the nearest node if
        // none is that close.
        GameObject closest = gameObject;
        // Both start as this object, used as a marker for "no node found". With no Node-tagged
        // objects, the passenger itself is returned.
        GameObject nearest = gameObject;
        float nearestDistance = Mathf.Infinity;
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");

        float nodeDistance = 5;
        Vector3 position = transform.position;

        for (int i = 0; i < nodes.Length; i++)
        {
            float distance = Vector3.Distance(nodes[i].transform.position, position);
            if (distance < nodeDistance)
                closest = nodes[i];
            if (distance < nearestDistance)
            {
                nearest = nodes[i];
                nearestDistance = distance;
            }
        }

        return closest != gameObject ? closest : nearest;
    }

    /// <summary>
    /// Halts the passenger and picks a new arrival radius. Integer Random.Range gives a wait of 50
    /// to 59 whole seconds before speed returns to 1.
    /// </summary>
    IEnumerator DoAction()
    {
        agent.Stop();
        agent.speed = 0;
        speed = 0;

        randomDistCur = randDistNode[Random.Range(0, randDistNode.Length)];

        yield return new WaitForSeconds(Random.Range(50, 60));
        speed = 1;
    }

    /// <summary>
    /// An exit-tagged trigger has the same effect as reaching exitObj.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if( other.tag == "exit" )
        {
            DeActivate();
            Control.AddScore(30);
        }
         
    }
} 
