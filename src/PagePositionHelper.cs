/*
 * Builds a row of indicator dots centred on this object and lights them as a scroll position moves
 * between pages. Initialize destroys any earlier dots and, unless the type is None, spawns one per
 * page; SetPointPosition then splits a blend of 1 between the two dots around the current position
 * and sets the rest to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class PagePositionHelper : MonoBehaviour
{

	[SerializeField]
	private PageHelperPoint pointPrefab;
	

	List<PageHelperPoint> pointList;
	[SerializeField]
	float pointDistance = 0.2f;
	private int pageCount;
	private float startPosition;
	private float endPosition;

	public void Initialize (PaginaterType type,int pageCount = 2,float startPosition = 0,float endPosition = 1)
	{
		if(pointList != null){
			//Remove old points
			ResetPoints();
		}
		if(type == PaginaterType.None)
			return;
		this.pageCount = pageCount;
		this.startPosition = startPosition;
		this.endPosition = endPosition;
		pointList = new List<PageHelperPoint> ();
		for (int i = 0; i<pageCount; i++) {
			PageHelperPoint point = Instantiate(pointPrefab) as PageHelperPoint;
			point.Initlalize(type);
			point.transform.parent = this.transform;
			Vector3 pos = transform.position;
			// Offsets are centred on this object: with 3 pages and 0.2 spacing, x shifts by -0.2,
			// 0 and 0.2.
			pos.x += (-(pageCount - 1) / 2f + i) * pointDistance;
			point.transform.position = pos;
			pointList.Add(point);
		}
	}

	public void SetPointPosition(float currentPosition)
	{

		float step = (endPosition - startPosition) / (pageCount - 1);
		// point is a fractional page index: start 0, end 1 and 3 pages give step 0.5, so position
		// 0.75 gives point 1.5, and dots 1 and 2 each get blend 0.5.
		float point = (currentPosition - startPosition) / step;
		int lower = Mathf.FloorToInt(point);
 
		float residual = (point - lower);

		if(lower >= 0 && lower < pageCount)
		{
			pointList[lower].SetBlend(1 - residual);
		}
		if(lower+1  > 0 &&lower + 1 < pageCount)
		{
			pointList[lower +1].SetBlend(residual);
		}
		for(int i = 0; i < pageCount; i++)
		{
			if(i != lower && i != lower +1)
			{
				pointList[i].SetBlend(0); 
			}
		}
	}

	private void ResetPoints()
	{
		foreach(PageHelperPoint point in pointList)
		{
			Destroy(point.gameObject);
		}
		pointList.Clear();
	}
 
}
