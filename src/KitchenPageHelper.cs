/*
 * Sets up the kitchen pager with two pages, then each frame feeds it the check point's fractional
 * position between the start and end points.
 */
using UnityEngine;

public class KitchenPageHelper : MonoBehaviour
{
	[SerializeField]
	private Transform startPoint;

	[SerializeField]
	private Transform endPoint;

	[SerializeField]
	private Transform checkPoint;

	private void Start()
	{
		InGameUI.GetPageHelper().Initialize(PaginaterType.Kitchen, 2, 0f, 1f);
	}

	private void Update()
	{
		InGameUI.GetPageHelper().SetPointPosition(this.GetPosition());
	}

	private float GetPosition()
	{
		// Fraction along x: start 0, end 10 and check 3 give (0-3)/(0-10) = 0.3.
		return (this.startPoint.transform.position.x - this.checkPoint.transform.position.x) / (this.startPoint.transform.position.x - this.endPoint.transform.position.x);
	}
}
