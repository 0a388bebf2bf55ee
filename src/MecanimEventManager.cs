/// <summary>
/// Holds the event data that the scene's MecanimEventSetupHelper hands over.
/// </summary>
public class MecanimEventManager
{
	private static MecanimEventData[] eventDataSources = new MecanimEventData[0];

	/// <summary>
	/// Replaces the held data with this one source.
	/// </summary>
	public static void SetEventDataSource(MecanimEventData dataSource)
	{
		eventDataSources = new MecanimEventData[] { dataSource };
	}

	/// <summary>
	/// Replaces the held data with these sources.
	/// </summary>
	public static void SetEventDataSource(MecanimEventData[] dataSources)
	{
		eventDataSources = dataSources;
	}
}
