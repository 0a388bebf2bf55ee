/*
 * Sets this renderer's material render queue at Start when queue is nonzero. It sets it again once
 * each time updateQueue is switched on.
 */
using UnityEngine;

public class SetRenderOrder : MonoBehaviour
{
	public int queue;
	public bool updateQueue;

	private Renderer _renderer;

	private void Start()
	{
		_renderer = GetComponent<Renderer>();
		if(queue != 0) SetRenderQueue();
	}

	private void Update()
	{
		if (updateQueue)
		{
			updateQueue = false;
			SetRenderQueue();
		}
	}

	private void SetRenderQueue()
	{
		_renderer.material.renderQueue = queue;
	}	
}
