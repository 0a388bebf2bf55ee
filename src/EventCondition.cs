/*
 * Checks a list of conditions against an Animator's parameters and passes only when every
 * applicable entry holds. Each entry names a parameter, its type, a comparison mode and a value.
 * Test reads that parameter from the animator and returns false at the first failing entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class EventCondition 
{
	public List<EventConditionEntry> conditions = new List<EventConditionEntry>();
	
	public bool Test (Animator animator)
	{
		if (conditions.Count == 0)
			return true;
		
		foreach (EventConditionEntry cond in conditions)
		{
			// Entries with no parameter name are skipped, so a list made only of unnamed entries
			// passes.
			if (string.IsNullOrEmpty(cond.conditionParam))
			{
				continue;
			}
			
			switch (cond.conditionParamType)
			{
				case EventConditionParamTypes.Int:
					int intParam = animator.GetInteger(cond.conditionParam);
					// Example: with intValue 3 and GreaterEqualThan, a parameter value of 3 passes
					// and 2 fails. A mode with no case here leaves the entry passing.
					switch (cond.conditionMode)
					{
						case EventConditionModes.Equal:
							if (intParam != cond.intValue)
								return false;
							break;
						case EventConditionModes.NotEqual:
							if (intParam == cond.intValue)
								return false;
							break;
						case EventConditionModes.GreaterThan:
							if (intParam <= cond.intValue)
								return false;
							break;
						case EventConditionModes.LessThan:
							if (intParam >= cond.intValue)
								return false;
							break;
						case EventConditionModes.GreaterEqualThan:
							if (intParam < cond.intValue)
								return false;
							break;
						case EventConditionModes.LessEqualThan:
							if (intParam > cond.intValue)
								return false;
							break;
					}
					break;
				case EventConditionParamTypes.Float:
					float floatParam = animator.GetFloat(cond.conditionParam);
					// Only GreaterThan and LessThan are checked for floats; any other mode, Equal
					// included, lets the entry pass.
					switch (cond.conditionMode)
					{
						case EventConditionModes.GreaterThan:
							if (floatParam <= cond.floatValue)
								return false;
							break;
						case EventConditionModes.LessThan:
							if (floatParam >= cond.floatValue)
								return false;
							break;
					}
					break;
				case EventConditionParamTypes.Boolean:
					bool boolParam = animator.GetBool(cond.conditionParam);
					// Booleans ignore conditionMode and only test equality with boolValue.
					if (boolParam != cond.boolValue)
						return false;
					break;
			}
		}
		
		return true;
	}
}

[System.Serializable]
public class EventConditionEntry
{
	public string conditionParam;
	public EventConditionParamTypes conditionParamType;
	public EventConditionModes conditionMode;
	public float floatValue = 0;
	public int intValue = 0;
	public bool boolValue = false;
}
