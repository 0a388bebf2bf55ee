/*
 * Comparison modes and parameter types used by event condition entries.
 */
using UnityEngine;
using System;

public enum EventConditionModes
{
	Equal,NotEqual,GreaterThan,LessThan,GreaterEqualThan,LessEqualThan
}

public enum EventConditionParamTypes
{
	Int,Float,Boolean
}
