using System.Collections;

/// <summary>
/// A coroutine supervisor based on the code provided by Unity
/// http://www.unity3d.com
/// 
/// Use the Start/Stop methods to control your coroutine
/// </summary>
public class Task
{
	// Fired when the task is finished
	public delegate void FinishedHandler(bool manual);
	/// <summary>
	/// manual is true only when the task ended through Stop.
	/// </summary>
	public event FinishedHandler Finished;
	
	public TaskManager.TaskState task = null;
	
	 /// <summary>
	 /// Initializes a new instance of the <see cref="Task"/> class.
	 /// </summary>
	 /// <param name="c">
	 /// Coroutine method
	 /// </param>
	 /// <param name="autoStart">
	 /// If true, the coroutine is automatically started
	 /// </param>
	public Task(IEnumerator c, bool autoStart = true)
	{
		task = TaskManager.CreateTask(c);
		// Subscribing before Start matters because an empty coroutine finishes inside Start
		// itself.
		task.Finished += TaskFinished;
		
		// With autoStart false, nothing runs until Start is called.
		if (autoStart)
			Start();
	}
	
	/// <summary>
	/// Gets a value indicating whether this task is running
	/// </summary>
	/// <value>
	/// <c>true</c> if running; otherwise, <c>false</c>.
	/// </value>
	public bool Running { get { return task.Running; } }
	
	/// <summary>
	/// Gets a value indicating whether this task is paused.
	/// </summary>
	/// <value>
	/// <c>true</c> if paused; otherwise, <c>false</c>.
	/// </value>
	public bool Paused { get { return task.Paused; } }
	
	/// <summary>
	/// Starts this task.
	/// </summary>
	public void Start() { task.Start(); }
	
	/// <summary>
	/// Stops this task.
	/// </summary>
	public void Stop() { task.Stop(); }
	
	/// <summary>
	/// Pauses this task.
	/// </summary>
	public void Pause() { task.Pause(); }
	
	/// <summary>
	/// Unpauses this task.
	/// </summary>
	public void Unpause() { task.Unpause(); }
	
	void TaskFinished(bool manual)
	{
		if (Finished != null) {
			Finished(manual);
		}
	}
}
