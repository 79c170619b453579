using System.Text.Json;
using System.Text.Json.Serialization;
using Elastic.CommonSchema.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Elastic.CommonSchema.NLog
{
	[JsonSerializable(typeof(NLogEcsDocument))]
	[JsonSourceGenerationOptions(DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull)]
	public partial class NLogEcsJsonContext : JsonSerializerContext
	{
	}
}
