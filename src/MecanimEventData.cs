/*
 * Holds animator event lists, each entry keyed by a controller, a layer and a state name hash. Its
 * copy constructor deep-copies another entry.
 */
using UnityEngine;

public class MecanimEventData : MonoBehaviour 
{
	
	public MecanimEventDataEntry[] data;
	public Object lastEdit;
}

[System.Serializable]
public class MecanimEventDataEntry
{
	public Object animatorController; // can be AnimatorController or AnimatorOverrideController
	public int layer = 0;
	public int stateNameHash;
	public MecanimEvent[] events;
	
	public MecanimEventDataEntry()
	{
		events = new MecanimEvent[0];
	}
	
	public MecanimEventDataEntry (MecanimEventDataEntry other)
	{
		animatorController = other.animatorController;
		layer = other.layer;
		stateNameHash = other.stateNameHash;
		if (other.events == null)
			events = new MecanimEvent[0];
		else
		{
			// Each event goes through MecanimEvent's copy constructor, and a null source list
			// becomes an empty array, so events is never null after copying.
			events = new MecanimEvent[other.events.Length];
			for (int i = 0; i < events.Length; i++)
			{
				events[i] = new MecanimEvent(other.events[i]);
			}
		}
	}
}
