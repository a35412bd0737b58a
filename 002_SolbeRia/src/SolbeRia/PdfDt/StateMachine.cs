/*
 * Table-driven state machine: each transition pairs a source state and a command with a target
 * state and a callback, and MakeTransition moves the current state along the first matching entry.
 * States and commands are compared with CompareTo, so any IComparable types such as enums work.
 */
using System;
using System.Collections.Generic;

namespace SolbeRia.PdfDt
{
    public class StateMachine<TState, TCommand> where TState : IComparable
                                                where TCommand : IComparable
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private TState _actState;

        public StateMachine(TState initState)
        {
            _actState = initState;
        }

        /// <summary>
        /// Placeholder texts; subclasses can override these to name states and commands.
        /// </summary>
        public virtual string StateToString(TState state)
        {
            return "::state::";
        }

        public virtual string CmdToString(TCommand cmd)
        {
            return "::cmd::";
        }

        public class Transition
        {
            public Transition(TState state0, TState state1, TCommand cmd, TransitionFunc func)
            {
                State0 = state0;
                State1 = state1;
                Command = cmd;
                TransitionFunc = func;
            }
            public TState State0 { get; set; }
            public TState State1 { get; set; }
            public TCommand Command { get; set; }
            public TransitionFunc TransitionFunc { get; set; }
        };

        /// <summary>
        /// Searched in insertion order, so for duplicate state and command pairs only the first one
        /// added takes effect.
        /// </summary>
        private List<Transition> _transitions = new List<Transition>();

        public void AddTransition(Transition t)
        {
            _transitions.Add(t);
        }

        public void AddTransition(TState state0, TState state1, TCommand cmd, TransitionFunc func)
        {
            Transition t = new Transition(state0, state1, cmd, func);
            _transitions.Add(t);
        }

        public TState GetActState()
        {
            return _actState;
        }

        /// <summary>
        /// Sets the state directly without running any callback.
        /// </summary>
        public void InitState(TState state)
        {
            _actState = state;
        }

        /// <summary>
        /// With no matching transition it returns false and leaves the state as it was. Otherwise
        /// the state switches before the callback runs, so the callback already sees the new state
        /// through GetActState.
        /// </summary>
        public bool MakeTransition(TCommand cmd)
        {
            bool retval = false;
            Transition transition = _transitions.Find(item => item.State0.CompareTo(_actState) == 0 && item.Command.CompareTo(cmd) == 0);
            if (transition != null)
            {
                // Transit to new state
                _actState = transition.State1;
                // Execute transition function
                transition.TransitionFunc();
                retval = true;
            }
            return retval;
        }

        public delegate void TransitionFunc();




    }


}
