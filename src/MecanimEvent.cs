using UnityEngine;
using System;

public enum MecanimEventParamTypes
{
	/// <summary>
	/// None is first, so an unset parameter type defaults to None.
	/// </summary>
	None,Int32,Float,String,Boolean
}

public enum MecanimEventEmitTypes
{
	Default,Upwards,Broadcast
}

/// <summary>
/// An event at a point of a Mecanim state: the function to call, its one parameter, how it is
/// sent, and the condition over the Animator's parameters under which it fires.
/// </summary>
[Serializable]
public class MecanimEvent
{
	public string functionName;
	/// <summary>
	/// Where in the state the event fires, 0 at its start and 1 at its end.
	/// </summary>
	public float normalizedTime;

	/// <summary>
	/// Says which of the four values is the parameter; None sends none.
	/// </summary>
	public MecanimEventParamTypes paramType;
	public int intParam;
	public float floatParam;
	public string stringParam;
	public bool boolParam;

	public MecanimEventEmitTypes emitType;
	public EventCondition condition = new EventCondition();

	public MecanimEvent() { }

	/// <summary>
	/// Deep copy: the condition and each of its entries are new objects.
	/// </summary>
	public MecanimEvent(MecanimEvent other)
	{
		functionName = other.functionName;
		normalizedTime = other.normalizedTime;
		paramType = other.paramType;
		intParam = other.intParam;
		floatParam = other.floatParam;
		stringParam = other.stringParam;
		boolParam = other.boolParam;
		emitType = other.emitType;

		foreach (EventConditionEntry entry in other.condition.conditions)
		{
			EventConditionEntry copy = new EventConditionEntry();
			copy.conditionParam = entry.conditionParam;
			copy.conditionParamType = entry.conditionParamType;
			copy.conditionMode = entry.conditionMode;
			copy.floatValue = entry.floatValue;
			copy.intValue = entry.intValue;
			copy.boolValue = entry.boolValue;
			condition.conditions.Add(copy);
		}
	}
}
