/*
 * Display flags for hiding texts and parameter ids; Id is never written to or read from JSON.
 */
using System.Text.Json.Serialization;

namespace Configurator.Data.Settings
{
    public class HideOptions
    {
        [JsonIgnore]
        public int Id { get; set; }

        public bool HideTexts { get; set; }
        public bool HideParameterIds { get; set; }
    }
}
