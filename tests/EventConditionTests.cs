/*
 * Unit tests for EventCondition and MecanimEventDataEntry that need no running level, only a bare
 * Animator with three parameters set. Condition builds a condition holding a single entry, and
 * each assert checks one comparison mode against those parameters. The copy test checks that
 * copying an entry reaches down to its events and their condition entries.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class EventConditionTests
	{
		/// <summary>
		/// Only the value that matches type matters to a given assert. The other two keep their
		/// defaults of 0, 0 or false.
		/// </summary>
		static EventCondition Condition(string param, EventConditionParamTypes type, EventConditionModes mode, float f = 0, int i = 0, bool b = false)
		{
			EventCondition condition = new EventCondition();
			condition.conditions.Add(new EventConditionEntry { conditionParam = param, conditionParamType = type, conditionMode = mode, floatValue = f, intValue = i, boolValue = b });
			return condition;
		}

		[Fact]
		public void EntriesTestTheAnimatorsParameters()
		{
			GameObject go = new GameObject("animated");
			Animator animator = go.AddComponent<Animator>();
			animator.SetInteger("count", 3);
			animator.SetFloat("speed", 0.5f);
			animator.SetBool("happy", true);

			// count is 3, so GreaterEqualThan 3 passes while GreaterThan 3 and NotEqual 3 fail.
			Assert.True(Condition("count", EventConditionParamTypes.Int, EventConditionModes.GreaterEqualThan, i: 3).Test(animator));
			Assert.False(Condition("count", EventConditionParamTypes.Int, EventConditionModes.GreaterThan, i: 3).Test(animator));
			Assert.False(Condition("count", EventConditionParamTypes.Int, EventConditionModes.NotEqual, i: 3).Test(animator));
			// speed is exactly 0.5, so LessThan 0.5 fails on equality.
			Assert.False(Condition("speed", EventConditionParamTypes.Float, EventConditionModes.LessThan, f: 0.5f).Test(animator));
			// Float parameters only compare greater or less; any other mode passes.
			Assert.True(Condition("speed", EventConditionParamTypes.Float, EventConditionModes.Equal, f: 9f).Test(animator));
			Assert.False(Condition("happy", EventConditionParamTypes.Boolean, EventConditionModes.NotEqual, b: false).Test(animator));
			// An entry with no parameter name passes, and so does a condition with no entries at
			// all.
			Assert.True(Condition("", EventConditionParamTypes.Boolean, EventConditionModes.Equal, b: false).Test(animator));
			Assert.True(new EventCondition().Test(animator));
			Object.DestroyImmediate(go);
		}

		[Fact]
		public void CopyingAnEntryCopiesItsEventsAndConditions()
		{
			MecanimEvent wave = new MecanimEvent { functionName = "OnWave" };
			wave.condition.conditions.Add(new EventConditionEntry { conditionParam = "happy" });
			MecanimEventDataEntry entry = new MecanimEventDataEntry { events = new[] { wave } };

			// The copy's event name and condition parameter are changed. The original must keep
			// OnWave and happy, so both levels were copied rather than shared.
			MecanimEventDataEntry copy = new MecanimEventDataEntry(entry);
			copy.events[0].functionName = "OnBye";
			copy.events[0].condition.conditions[0].conditionParam = "sad";

			Assert.Equal("OnWave", wave.functionName);
			Assert.Equal("happy", wave.condition.conditions[0].conditionParam);
			// A null events array copies to an empty one.
			Assert.Empty(new MecanimEventDataEntry(new MecanimEventDataEntry { events = null }).events);
		}
	}
}
