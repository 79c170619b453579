namespace Elastic.CommonSchema.NLog
{
	/// <summary>
	/// The ECS document that the NLog layout writes.
	/// </summary>
	public class NLogEcsDocument : EcsDocument
	{
	}
}
