/*
 * Empty virtual hooks for per-state game logic; StateManager calls Start, Update, End and the
 * touch methods on the current state's system.
 */
using UnityEngine;


public class GameSystem
{
    public virtual void Start()
    { }

    public virtual void Update()
    { }

    public virtual void End(eState nextState)
    { }

    public virtual void TouchBegin(Touch touch)
    { }

    public virtual void TouchMoved(Touch touch)
    { }

    public virtual void TouchEnded(Touch touch)
    { }
}
