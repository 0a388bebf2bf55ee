using UnityEngine;
using System.Collections;

public class TaskManager : MonoBehaviour
{
    /// <summary>
    /// Create a coroutine.  Coroutines are useful to orchestrate sequential
    /// animations and events by allowing the programmer to avoid onerous
    /// object oriented state passing.
    /// </summary>
    /// <returns>Task state with which you may stop or pause the coroutine.</returns>
    /// <param name="coroutine">Coroutine you wish to start.</param>
	
	// the correct Unity style way of creating a singleton object.
	
	private static TaskManager singleton;
	
	/// <summary>
	/// Unity's == treats a destroyed singleton as null, so a new host object is created on the next
	/// call.
	/// </summary>
	public static TaskState CreateTask(IEnumerator coroutine)
    {
        // If this is the first usage of task manager create the GameObject singleton.
        if (singleton == null) { 
            var go = new GameObject("TaskManager");
            singleton = go.AddComponent<TaskManager>();
        }
        return new TaskState(coroutine);
    }


    /// <summary>
    /// Task that is supervised by task manager (declared above).
    /// </summary>
    public class TaskState
    {
        // Handler function called when co-routine terminates.
        public delegate void FinishedHandler (bool manual);

        // IEnumerator that during actual execution gets next (iterator) value.
        IEnumerator coroutine;
        public event FinishedHandler Finished;
        bool running;
        bool paused;
        bool stopped;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TaskState(IEnumerator c)
        {
            coroutine = c;
        }
		
        public bool Running { get { return running; } }

        public bool Paused { get { return paused; } }

        public void Pause() { paused = true; }

        public void Unpause() { paused = false; }

		// Starts correctly the manaual TaskStateMethode
        public void Start()
        {
            running = true;
            singleton.StartCoroutine(CallWrapper());
        }
        
		public void Stop()
        {
            stopped = true;
            running = false;
        }
		
		/// <summary>
		/// Waits for end of.
		/// </summary>
		/// <returns>
		/// The wait for end of execution.
		/// </returns>
		public IEnumerator StartAndWait()
        {
            // The caller resumes only when the wrapper ends, and that includes any time spent
            // paused.
            running = true;
            yield return singleton.StartCoroutine(CallWrapper());
        }

        /// <summary>
        /// Wrapper for co-routine.
        /// </summary>
        IEnumerator CallWrapper()
        {
            IEnumerator e = coroutine;
            // Stop and Pause take effect only here, after the current yield instruction of the
            // wrapped coroutine has completed.
            while (running) {
                // While paused, the wrapper yields every frame without advancing the inner
                // coroutine.
                if (paused)
                    yield return null;
                else {
                    // A null coroutine ends at once and still raises Finished.
                    if (e != null && e.MoveNext()) 
						yield return e.Current;
                    else 
						running = false;
                }
            }

            // The event is copied first so a handler that unsubscribes cannot cause a null call.
            FinishedHandler handler = Finished;
            if (handler != null) 
				handler (stopped);
        }
    }
}
