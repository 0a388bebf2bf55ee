/*
 * Once a second, gives the Animator a new random "random" float between 0 and 1, rescheduling
 * itself with Invoke for as long as the object lives.
 */
using UnityEngine;

public class IntroAnimal : MonoBehaviour 
{
    private Animator animator;

	// Use this for initialization
	void Start () 
	{
        animator = GetComponent<Animator>();
        Invoke("ChangeAnimationRandomly", 1f);
	}

    private void ChangeAnimationRandomly()
    {
        animator.SetFloat("random", Random.Range(0f, 1f));
        Invoke("ChangeAnimationRandomly", 1f);
    }
}
