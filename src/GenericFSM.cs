using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;


/// <summary>
/// A very general-purpose finite state machine! C# just rocks.
/// 
/// Create a FSM like the following :
/// 
///		public class VaultTest : GenericFSM<VaultTest.TestState, VaultTest.TestEvent, VaultTest>
///		{
///		 	public enum TestState
///		 	{
///				Inited,
///				ScanCorpus1,
///				TrackCorpus1Simple,
///				TrackCorpus1,
///			};  
///	
///			public enum TestEvent
///		 	{
///				FirstEvent,
///				OnCorpus1Found,
///				OnCorpus2Found,
///				OnCorpus1Lost,
///				OnCorpus2Lost,
///	 	   };   
///			
///			protected override TestState InitFSM()
///			{
///				GetFSMState(TestState.Inited).AddEventConsequence(TestEvent.FirstEvent, TestState.ScanCorpus1);
///				GetFSMState(TestState.Inited).onStateEnter += StateEnterInit; // register an Action
///
///				GetFSMState(TestState.ScanCorpus1).AddEventConsequence(TestEvent.OnCorpus1Found, TestState.TrackCorpus1Simple);
///				GetFSMState(TestState.ScanCorpus1).AddEventConsequence(TestEvent.OnCorpus2Found, TestState.TrackCorpus1);
///				return TestState.Inited;
///			}
///
///			void StateEnterInit()
///			{
///				// do what you please
///			}
///		} //
/// </summary>

public static class GenericFSMConfiguration
{
    /// <summary>
    /// Neither flag is read by the state machine.
    /// </summary>
    public static bool NO_ERROR_LOGGING;
    public static bool NO_GENERAL_LOGGING = true;

}


public abstract class GenericFSM<TState,TStateEvent,T> : Singleton<T>, GenericFSMStatisticsInterface
    where TState: struct  
    where TStateEvent : struct 
    where T : MonoBehaviour
{

    /// <summary>
    /// What is the current state. Good to know
    /// </summary>
    private TState currentState;

    /// <summary>
    /// The last event that triggered some state change. Useful for statistics.
    /// </summary>
    private TStateEvent lastStateEvent;

    /// <summary>
    /// Here we hold the states.
    /// </summary>
    readonly Dictionary <TState, FSMState> states = new Dictionary<TState, FSMState>();




    /// <summary>
    /// Describes a state in this very FSM, holds callback for entering / exiting
    /// State and event logic in here.
    /// </summary>
    
    [Serializable]
    public class FSMState
    {
   
        public Action onStateEnter, onStateExit;
        readonly internal Dictionary<TStateEvent, TState> transitions = new Dictionary<TStateEvent, TState>();
        /// <summary>
        /// Get the target state for a given event. This is how the magic happens.
        /// </summary>
        /// <param name="tevent"></param>
        /// <returns></returns>
        public TState GetEventConsequenceState(TStateEvent tevent) { return transitions[tevent]; }

        /// <summary>
        /// Check if our state is prepared for tha damn event.
        /// </summary>
        /// <param name="tevent"></param>
        /// <returns></returns>
        public bool EventHasConsequenceState (TStateEvent tevent) { return transitions.ContainsKey(tevent); }

        /// <summary>
        /// Define a transition to another state in this state given a certain event.
        /// </summary>
        /// <param name="tev"></param>
        /// <param name="state"></param>
        public void AddEventConsequence(TStateEvent tev, TState state) { transitions.Add(tev,state); }
    }
    
    /// <summary>
    /// We return init state in here. It is quite the convenience since we can setup 
    /// some decent default eventhandlers. 
    /// </summary>
    /// <returns>First state</returns>
    protected abstract TState InitFSM();

    /// <summary>
    /// Just mirrors the guts of our enums into the state-eventhandler dictionary
    /// calls the initFSM. 
    /// </summary>
    private void Init()
    {
        // Every enum value gets an empty state up front, so GetFSMState never returns null for a
        // valid TState and InitFSM can add transitions to any state.
        foreach (var k in Enum.GetValues(typeof (TState)))
        {
            states.Add((TState) k, new FSMState());
        }
        // InitFSM runs inside Awake, before Start, so subclasses must not rely on other objects
        // being initialised.
        currentState = InitFSM();

        FSMState st = GetFSMState(currentState);
        if (null != st)
        {
            print ("["+typeof(T).Name+"]>" + currentState + " - " + st.onStateEnter);
            // The enter callback of the initial state fires once here, not through InvokeEvent,
            // and lastStateEvent stays at its default.
            _ExecuteEvents(st.onStateEnter);
        }
    }

    public override void Awake()
    {
        base.Awake();
        this.Init();
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }




    /// <summary>
    /// Get a state
    /// </summary>
    /// <param name="state"></param>
    /// <returns>null or state</returns>
    public FSMState GetFSMState(TState state)
    {
        if (!states.ContainsKey(state))
            return null;
      
            return states[state];
        
    }

    /// <summary>
    /// Here we invoke events in our FSM. Place this wherever in code. 
    /// </summary>
    /// <param name="evt"></param>
    public void InvokeEvent(TStateEvent evt)
    {
        FSMState st = this.GetFSMState(currentState);
        if (null == st)
        {
            Debug.Log(string.Format("[{0}] No state: {1}", typeof (T).Name, evt));
            return;
        }
        // An event with no transition from the current state is logged and dropped, never queued
        // or raised as an error.
        if (!st.EventHasConsequenceState(evt))
        {
            
            Debug.Log(string.Format("[{0}] No consequence: {1} for state {2}", typeof(T).Name, evt, currentState));
            return;
        }
        this.lastStateEvent = evt; // save for fsm-statistics
        TState newState = st.GetEventConsequenceState(evt);

        Debug.Log(string.Format("[{0}] Invoked event: {1} from state: {2} into state: {3}", typeof(T).Name, evt, currentState, newState));

        FSMState newFSM = GetFSMState(newState);
        // Order matters: the old state's exit callback runs while currentState is still the old
        // state, then the new state's enter runs after the switch.
        _ExecuteEvents(st.onStateExit);
        currentState = newState;
        // A callback that invokes another event nests a second transition inside this one, which
        // then runs before the outer call returns.
        _ExecuteEvents(newFSM.onStateEnter);
    }


    #region HELPERS
    /// <summary>
    /// Is this fsm in some state
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public bool IsIn(TState c) { return c.Equals(currentState); }

    /// <summary>
    /// Be careful here pal!
    /// </summary>
    /// <param name="actions"></param>
    private void _ExecuteEvents(Action actions)
    {
        // Action is a multicast delegate; an exception in one handler stops the rest.
        if (null != actions)
            actions();
    }

    #endregion

    #region statistics

    public string GetFSMName(  ) { return typeof( T ).Name; }
    public string[] GetStates( ) {
        String[] names = new String[this.states.Count];
        int i = 0;
        // Order follows the dictionary keys, filled in enum value order by Init.
        foreach (TState state in states.Keys)
        {
            names[i++] = state.ToString();
        }
        return names;
    }

    public string[] GetEvents( ) {
        // Each enum value is turned to its name by concatenating with an empty string.
        return (from object i in Enum.GetValues(typeof(TStateEvent)) select i + "").ToArray();
    }

    public string GetState(    ) { return currentState.ToString(); }
    public string GetLastEvent(    ) { return lastStateEvent.ToString(); }



    #endregion





}
