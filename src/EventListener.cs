/*
 * Implements a string-typed event system. AddEventListener stores each callback as a ListenerPair
 * owned by the registering component. DispatchEvent sets the event's target to that same
 * component, then calls every entry whose type matches. Listeners receive a TheEvent and cast it
 * back to the subclass they expect.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListenerPair {
	public string type;
	public EventFunction listener;
	public object owner;
	
	public ListenerPair( string type, EventFunction listener, object owner)
	{
		this.type = type;
		this.listener = listener;
		this.owner = owner;
	}// end constructor
}

public class TheEvent {
	private string _type;
	public EventListener target;
	
	public TheEvent(string type) {
		_type = type;
		target = null;
	}// end constructor
	
	public string type {
		get {
			return _type;
		}// end get
	}// end type
}

public class EventListener : MonoBehaviour {
	public const string DEFAULT_EVENT	= "DEFAULT_EVENT";
	
	public List<ListenerPair> listenerPairList;
	
	public void AddEventListener(string type, EventFunction listener) {
		// The list is created lazily, so a listener with no registrations dispatches nothing.
		if (listenerPairList == null)
		    listenerPairList = new List<ListenerPair>();
		    
		listenerPairList.Add ( new ListenerPair( type, listener, this ) );
	}// end AddEventListener
	
	public void DispatchEvent(TheEvent e)
	{
		if (listenerPairList == null || listenerPairList.Count == 0)
			return;
			
		e.target = this;
		
		// Walks backwards, so the most recently registered listener runs first, and entries
		// appended during a dispatch are skipped in that pass.
		for( int i = listenerPairList.Count - 1; i >= 0; i-- ) 
		{
			if( listenerPairList[i].type == e.type &&  listenerPairList[i].owner == (object)e.target ) 
			{
				listenerPairList[i].listener (e);
			}
		}
	}// end DispatchEvent
}
