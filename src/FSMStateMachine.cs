/*
 * Minimal state machine that holds one current state and announces every change with the old and
 * new states.
 */
using System;

namespace FSM
{
    public class FSMStateMachine
    {
        public event Action<FSMState, FSMState> OnStateChange;

        private FSMState currentState;

        public FSMState GetCurrentState()
        {
            return currentState;
        }

        public void ChangeState(FSMState _newState)
        {
            // Fires even when the new state equals the current one; the first change reports a
            // null old state.
            FSMState oldState = currentState;
            currentState = _newState;
            if (OnStateChange != null)
            {
                OnStateChange(oldState, _newState);
            }
        }
    }
}
