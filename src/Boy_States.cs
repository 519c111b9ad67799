/*
 * Shared tuning for the boy's states: Idletime feeds BoyIdle, while _speed and PatrolPoints feed
 * BoyPatrol, which also fills _automaton.
 */
using UnityEngine;

public abstract class Boy_States : AI_Core
{
    public Transform[] PatrolPoints;
    [HideInInspector] public Animator Animctrl;
    [HideInInspector] public GameObject _obj;
    public Boy_Automaton _automaton;
    public float Idletime = 0.5f;
    public float PointDistanceThreshold = 0.2f;
    public float _speed = 100;
}
