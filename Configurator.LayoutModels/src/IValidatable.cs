/*
 * Lets layout elements carry validation rules, either as a single Validate rule with message ids
 * or as a ValidationTable keyed by dependency strings such as "15:1,2". In that table the key "0:"
 * holds the default rule. Default methods read the table keys to find the parameters a rule
 * depends on. They also parse strings like "[A=15:1,2],[B=16:3]" into ValidationDependency
 * objects, and turn message ids into translated text on the element and on each table entry.
 * ValidationData holds one table entry and receives its translated message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels
{
    public interface IValidatable
    {
        /// <summary>
        /// Key of the table entry that depends on nothing; it is skipped wherever dependencies are
        /// listed.
        /// </summary>
        public const string DefaultValidationKey = "0:";

        string Validate { get; set; }
        string ValidationDependsOn { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        IEnumerable<string> ValidationMessageIds { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        object[] ValidationMessageParams { get; set; }
        string ValidationMessage { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        string RenderType { get; set; }
        Dictionary<string, ValidationData> ValidationTable { get; set; }

        /// <summary>
        /// True only when the table exists and has a key other than "0:"; a table holding just the
        /// default entry is not dependent.
        /// </summary>
        public bool IsValidationDependent()
        {
            if (ValidationTable != null)
                return ValidationTable.Keys.Any(key => key != DefaultValidationKey);

            return false;
        } 

        public IEnumerable<T> GetValidationDependentIds<T>()
        {
            if (typeof(T) == typeof(int))
                return GetValidationDependentIds().Cast<T>();

            if (typeof(T) == typeof(string))
                return GetValidationDependentStringIds().Cast<T>();

            throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
        }

        /// <summary>
        /// Parses each name with int.Parse, so a non-numeric name throws FormatException when
        /// enumerated.
        /// </summary>
        public IEnumerable<int> GetValidationDependentIds()
        {
            foreach (var id in GetValidationDependentStringIds())
                yield return int.Parse(id);
        }

        /// <summary>
        /// Yields the parameter name once per listed value, so key "15:1,2" gives "15" twice. Every
        /// non-default key must contain a colon, because the part after it is indexed directly.
        /// </summary>
        public IEnumerable<string> GetValidationDependentStringIds()
        {
            if (ValidationTable == null)
                yield break;

            foreach (var (key, _) in ValidationTable)
            {
                if (key == DefaultValidationKey)
                    continue;

                foreach (var dependency in SplitDependencyString(key))
                    yield return dependency.ParameterName;
            }
        }

        /// <summary>
        /// Sets ValidationMessage only when ids exist, then writes each table entry's
        /// TranslatedValidationMessage. Changing a property of an entry does not alter the
        /// dictionary, so the loop can keep enumerating.
        /// </summary>
        public void TranslateValidationMessage(IConfigurationTranslator translator)
        {
            if(ValidationMessageIds is not null)
            {
                ValidationMessage = TranslateValidationMessage(translator, ValidationMessageIds.ToArray(), ValidationMessageParams);
            }

            if(ValidationTable is { })
            {
                foreach (var kvp in ValidationTable)
                {
                    ValidationTable[kvp.Key].TranslatedValidationMessage = TranslateValidationMessage(translator, kvp.Value.ValidationMessageIds, kvp.Value.ValidationMessageParams);
                }
            }
        }
        
        /// <summary>
        /// Returns null when there are no ids. Otherwise it looks up each id, formats every message
        /// found with the same parameters and joins them with spaces. Ids ["A", "B"] where only A
        /// gives "Min {0}", with params [5], produce "Min 5"; if nothing is found the result is an
        /// empty string.
        /// </summary>
        private static string? TranslateValidationMessage(IConfigurationTranslator translator, string[] validationMessageIds, object[] validationMessageParams)
        {
            if (validationMessageIds.Length == 0)
                return null;

            var stringValidationMessage = new List<string>();
            
            foreach (var id in validationMessageIds)
            {
                var message = translator.GetString(id, null);

                if (!string.IsNullOrEmpty(message))
                {
                    stringValidationMessage.Add(string.Format(message, validationMessageParams ?? Array.Empty<object>()));
                }
            }
            
            return string.Join(" ", stringValidationMessage);
        }
        
        /// <summary>
        /// Parses "[A=15:1,2],[B=16:3]" by cutting at "],", stripping brackets and splitting on
        /// '='; entries without exactly one '=' are skipped. The example yields A with (15, 1) and
        /// (15, 2), and B with (16, 3).
        /// </summary>
        public static IEnumerable<ValidationDependency> SplitValidationDependents(string validationDependsOn)
        {
            if (string.IsNullOrWhiteSpace(validationDependsOn))
                yield break;

            var parameters = validationDependsOn.Split("],", StringSplitOptions.TrimEntries);

            foreach (var entry in parameters)
            {
                var parts = entry.Trim('[', ']').Split('=', StringSplitOptions.TrimEntries);
                if (parts.Length == 2)
                {
                    var forParameter = parts[0];
                    var dependencyStrings = SplitDependencyString(parts[1]).ToList();
                    if (dependencyStrings.Count == 0)
                        continue;

                    yield return new ValidationDependency(forParameter, dependencyStrings);
                }
            }
        }

        /// <summary>
        /// Pairs the name before the colon with each comma-separated value after it; anything after
        /// a second colon is ignored.
        /// </summary>
        private static IEnumerable<DependencyExpression> SplitDependencyString(string dependencyString)
        {
            var pieces = dependencyString.Split(":", StringSplitOptions.TrimEntries);
            var parameter = pieces[0];
            var values = pieces[1].Split(",", StringSplitOptions.TrimEntries);
            foreach (var dependencyValue in values)
            {
                yield return new DependencyExpression(parameter, dependencyValue);
            }
        }
    }

    /// <summary>
    /// One ValidationTable entry. Its message ids stay untranslated until
    /// TranslateValidationMessage stores the joined text in TranslatedValidationMessage.
    /// </summary>
    public class ValidationData
    {

        public ValidationData(string renderType, string validate, string[] validationMessageIds, object[] validationMessageParams = null)
        {
            this.RenderType = renderType;
            this.Validate = validate;
            this.ValidationMessageIds = validationMessageIds;
            this.ValidationMessageParams = validationMessageParams;
        }

        public string RenderType { get; init; }
        public string Validate { get; init; }
        public string[] ValidationMessageIds { get; init; }
        public object[] ValidationMessageParams { get; init; }
        public string TranslatedValidationMessage { get; set; }
    }
}
