/*
 * Concrete boy machine: Awake registers Idle, Patrol, Interact and Done and enters Idle. Update
 * then drives the current state each frame, and GetNearbyPoint and PlayerCheck give the states
 * their physics queries.
 */
using UnityEngine;

public class Boy_Automaton : Boy_States
{
    public int NumberOfCaught = 3;
    public float Radius;
    private int _layerMask;

    private RaycastHit2D _playerHit;

    public Animator Anim;
    public float Distance;
    private int _playerLayerMask;

    private void Awake()
    {
        RegisterState(new BoyIdle());
        RegisterState(new BoyPatrol());
        RegisterState(new BoyInteract());
        RegisterState(new BoyDone());

        // Idle's entry only reads Idletime, so it does not need the masks and Animator that Start
        // sets up afterwards.
        ChangeState(StateType.Idle);
    }

    private void Start()
    {
        // Single-bit masks from layer names. Start runs before the first Update, so they exist
        // before Patrol can query them.
        _layerMask = 1 << LayerMask.NameToLayer("PatrolPoint");
        _playerLayerMask = 1 << LayerMask.NameToLayer("Player");
        Anim = GetComponent<Animator>();
    }
    private void Update()
    {
        UpdateBrain();
    }

    private void OnDrawGizmos()
    {
        int n = PatrolPoints.Length;
        if (n == 0)
            return;

        Vector2 startpoint = PatrolPoints[0].position;
        Vector2 startPointStart = startpoint;

        // Draws the patrol loop through PatrolPoints in order. With 3 points it draws 0 to 1, 1 to
        // 2, a zero-length 2 to 2 from the clamp, then closes with 2 to 0.
        for (int i = 0; i < n; i++)
        {
            int nextIndex = i + 1;

            nextIndex = Mathf.Min(nextIndex, n - 1);

            Vector2 endpoint = PatrolPoints[nextIndex].position;

            Gizmos.DrawLine(startpoint, endpoint);

            startpoint = endpoint;
        }

        Gizmos.DrawLine(startpoint, startPointStart);

        Gizmos.DrawWireSphere(transform.position, Radius);
    }

    public Patrol_Points GetNearbyPoint()
    {
        // Takes one collider on the PatrolPoint layer within Radius; null comes back when there is
        // none or it lacks Patrol_Points.
        Collider2D _getNearbyObject = Physics2D.OverlapCircle(transform.position, Radius, _layerMask);

        if (_getNearbyObject != null)
        {
            Patrol_Points point = _getNearbyObject.GetComponent<Patrol_Points>();
            if (point != null)
            {
                return point;
            }
        }
        Debug.Log("p is null");
        return null;
    }

    public bool PlayerCheck(Vector3 dir)
    {
        // Casts from the boy along the movement direction for Distance units, hitting only the
        // Player layer.
        _playerHit = Physics2D.Raycast(transform.position, dir, Distance, _playerLayerMask);


        if (_playerHit.collider != null)
        {
            return true;
        }

        return false;
    }
}
