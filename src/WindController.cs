/*
 * Every 3 to 5 whole seconds, this passes a random value between -1 and 1 to
 * Vector3Extensions.CopyChangeZ with the local scale and assigns the result back. It repeats for
 * as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class WindController : MonoBehaviour {

	void Start () 
    {
        StartCoroutine(Run());
	}
	
	IEnumerator Run()
    {
        for (; ; )
        {
            transform.localScale = Vector3Extensions.CopyChangeZ(transform.localScale, Random.Range(-1f,1f));
            yield return new WaitForSeconds(Random.Range(3, 6));
        }
    }
}
