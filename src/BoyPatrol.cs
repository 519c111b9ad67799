using UnityEngine;


/// <summary>
/// Walks straight toward one random linked point, then returns to Idle.
/// </summary>
public class BoyPatrol : iState // PatrolState class
{
    // Base script variable
    private Boy_States basic;
    private Patrol_Points _currentPoint;
    private Patrol_Points _nextPoint;
    //Getter
    public override StateType Type => StateType.Patrol;

    //OnStateEnter function
    public override bool OnStateEnter()
    {
        // A missing point or empty Links is only logged, and entry still returns true. The last
        // target then stands, or, with none yet, the route's first point.
        try
        {
            basic = (Boy_States)Machine; // Set class base script as base script
            basic._automaton = basic.GetComponent<Boy_Automaton>();
            // The next target is a neighbor of whichever point lies within Radius of the boy now.
            _currentPoint = basic._automaton.GetNearbyPoint();
            Patrol_Points[] _points = _currentPoint.Links;
            int _randomIndex = Random.Range(0, _points.Length);
            _nextPoint = _points[_randomIndex];
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
        if (_nextPoint == null)
        {
            _nextPoint = basic.PatrolPoints[0].GetComponent<Patrol_Points>();
        }
        return true;
    }

    //on exit
    public override void OnStateExit()
    {

    }
    //on update
    public override void OnStateUpdate()
    {
        Vector3 nextPos = _nextPoint.transform.position;

        Vector3 _dirDel = nextPos - basic.transform.position;
        // Z is dropped so a depth difference does not tilt the direction.
        _dirDel.z = 0f;

        Vector3 dir = _dirDel.normalized;

        // Moves the transform directly, not through physics.
        // The step stops at the target, so a fast boy does not overshoot it.
        basic.transform.position += dir * Mathf.Min(basic._speed * Time.deltaTime, _dirDel.magnitude); //move

        Vector2 _currentpos = basic.transform.position;
        basic._automaton.Anim.SetFloat("Speed", 1f);
        basic._automaton.Anim.SetFloat("PosX", dir.x);
        basic._automaton.Anim.SetFloat("PosY", dir.y);

        // Sight is checked along the walking direction only.
        if (basic._automaton.PlayerCheck(dir))
        {
            basic.ChangeState(StateType.Interact);
            return;
        }

        // Arrival means within 0.07 units.
        if (Vector2.Distance(_currentpos, nextPos) < 0.07)
        {
            basic.ChangeState(StateType.Idle);
        }
    }
}
