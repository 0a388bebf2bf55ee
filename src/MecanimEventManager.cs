public class MecanimEventManager
{
	public static void SetEventDataSource(MecanimEventData dataSource) { }
	public static void SetEventDataSource(MecanimEventData[] dataSources) { }
}
