/*
 * Describes one data type of a typed file transfer, carrying its name, item limit and wildcards
 * along with the validation settings that IValidatable's default methods read.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Configurator.LayoutModels
{
    [DebuggerDisplay("Name={Name} Validate={Validate}")]
    public class FileDataType : IValidatable
    {
        // ReSharper disable once InconsistentNaming
        public string Name { get; set; } = string.Empty;
        // ReSharper disable once InconsistentNaming
        public string Validate { get; set; } = string.Empty;

        /// <summary>
        /// Unlike Name and Validate, which start as empty strings, these members stay null or zero
        /// until assigned.
        /// </summary>
        public int MaxItemCount { get; set; }
        public string Wildcards { get; set; }
        public string ValidationDependsOn { get; set; }
        public IEnumerable<string> ValidationMessageIds { get; set; }
        public object[] ValidationMessageParams { get; set; }
        public string ValidationMessage { get; set; }
        public string RenderType { get; set; }
        public Dictionary<string, ValidationData> ValidationTable { get; set; }
    }
}
