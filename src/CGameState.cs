/*
 * Tree node that pairs a state type with the system types it uses and its child states.
 */
using System;

class CGameState
{
    public EStateType mStateType;
    public Type[] mSystems;
    public CGameState[] mChildState;

    public CGameState(EStateType stateType, Type[] systems, CGameState[] childState)
    {
        mStateType = stateType;
        mSystems = systems;
        mChildState = childState;
    }
}
