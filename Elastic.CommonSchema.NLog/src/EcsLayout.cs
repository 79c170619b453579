using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Elastic.CommonSchema.Serialization;
using NLog;
using NLog.Layouts;

namespace Elastic.CommonSchema.NLog
{
	/// <summary>
	/// NLog layout that renders each log event as one ECS JSON document, through the ECS
	/// serializer settings with the NLog document's generated metadata first.
	/// </summary>
	[Layout("EcsLayout")]
	public class EcsLayout : Layout
	{
		private static readonly JsonSerializerOptions Options = new(EcsJsonConfiguration.SerializerOptions)
		{
			TypeInfoResolver = JsonTypeInfoResolver.Combine(NLogEcsJsonContext.Default, new DefaultJsonTypeInfoResolver())
		};

		protected override string GetFormattedMessage(LogEventInfo logEvent)
		{
			var document = EcsDocument.CreateNewWithDefaults<NLogEcsDocument>(logEvent.TimeStamp, logEvent.Exception, NlogEcsDocumentCreationOptions.Default);
			document.Message = logEvent.FormattedMessage;
			document.Log = new Log { Level = logEvent.Level.Name, Logger = logEvent.LoggerName };
			return JsonSerializer.Serialize(document, Options);
		}
	}
}
