/*
 * Tests Task, which steps an enumerator once per frame and raises Finished with false when the
 * enumerator runs out and with true when Stop is called. Count adds one to steps on each step.
 */
using System.Collections;
using Play;
using Xunit;

namespace Tests
{
	public class TaskTests
	{
		int steps;

		IEnumerator Count(int count)
		{
			for (int i = 0; i < count; i++)
			{
				steps++;
				yield return null;
			}
		}

		[Fact]
		public void ATaskFinishesByItselfOrWhenStopped()
		{
			bool? manual = null;
			Task task = new Task(Count(3));
			task.Finished += m => manual = m;
			Player.Frames(5);
			Assert.Equal(3, steps);
			Assert.False(manual);
			Assert.False(task.Running);

			Task stopped = new Task(Count(100));
			stopped.Finished += m => manual = m;
			stopped.Stop();
			Player.Frames(2);
			Assert.True(manual);
		}

		[Fact]
		public void APausedTaskDoesNotAdvance()
		{
			Task task = new Task(Count(100));
			Player.Frames(2);
			task.Pause();
			// One more frame lets the pause take effect before steps is recorded.
			Player.Frames(1);
			int pausedAt = steps;
			Player.Frames(5);
			Assert.Equal(pausedAt, steps);
			Assert.True(task.Running);
			task.Unpause();
			Player.Frames(3);
			Assert.True(steps > pausedAt);
			task.Stop();
		}
	}
}
