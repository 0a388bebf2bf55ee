/*
 * On Awake, this passes event data to MecanimEventManager, preferring the single dataSource over
 * the dataSources array. It only logs a message when neither is set.
 */
using UnityEngine;

public class MecanimEventSetupHelper : MonoBehaviour 
{
	public MecanimEventData dataSource;
	public MecanimEventData[] dataSources;
		
	void Awake()
	{
		if (dataSource == null)
		{
			if (dataSources == null || dataSources.Length == 0)
			{
				Debug.Log ("Please setup data source of event system.");
				return;
			}
		}
		
		if (dataSource != null)
		{
			MecanimEventManager.SetEventDataSource(dataSource);
		}
		else
			MecanimEventManager.SetEventDataSource(dataSources);
	}
}
