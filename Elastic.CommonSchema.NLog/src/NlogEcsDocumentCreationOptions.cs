/*
 * Supplies ECS document creation options that include host data and leave out process, user and
 * activity data.
 */
using Elastic.CommonSchema;
using NLog;

namespace Elastic.CommonSchema.NLog
{
	internal class NlogEcsDocumentCreationOptions : IEcsDocumentCreationOptions
	{
		/// <summary>
		/// A single shared instance with settable properties, so changing one affects every reader
		/// of Default.
		/// </summary>
		public static NlogEcsDocumentCreationOptions Default { get; } = new NlogEcsDocumentCreationOptions();

		public bool IncludeProcess { get; set; } = false;
		public bool IncludeUser { get; set; } = false;
		public bool IncludeHost { get; set; } = true;
		public bool IncludeActivityData { get; set; } = false;
	}
}
