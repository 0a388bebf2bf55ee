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

[Serializable]
public class MecanimEvent
{
	public MecanimEvent() { }
	public MecanimEvent(MecanimEvent other) { }
}
