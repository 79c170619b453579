/*
 * Gives layout elements a shared model of their visibility and disabling rules. A rule is held
 * either as a full expression or as separate id, values and mask fields. GetDependencyExpression
 * collapses these into one expression string, and GetDependentExpressions splits that string into
 * parameter:value terms. The IsDependent and GetDependent methods derive parameter names or
 * numeric ids from those terms. The name list and the numeric ids are cached in DependsOnIdsStr
 * and DependsOnIds on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.List;

namespace Configurator.LayoutModels
{
    public interface IDependable
    {
        const string AndOperator = "AND";
        const string OrOperator = "OR";
        const string NotOperator = "!";

        int ParameterId { get; }

        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string DependenceName { get; set; }
        public string VisibilityDependOn { get; set; }
        public string VisibilityDependOnId { get; set; }
        public string VisibilityDependOnValues { get; set; }
        public string VisibilityDependOnMask { get; set; }
        public string InvisibilityDependOnValues { get; set; }
        public string DisableOnValues { get; set; }
        public string VisibilityDependOnIdDelta { get; set; }
        public bool IsDisabled { get; set; }
        public string DependsOnList { get; set; }
        public List<ListValue> NotEmptyDependentItems { get; set; }
        public string[] DependsOnIdsStr { get; set; }
        public int[] DependsOnIds { get; set; }
        public LogicNode ExpressionTree { get; set; }

        public bool IsMaskedDependency() => !string.IsNullOrEmpty(VisibilityDependOnMask);
        /// <summary>
        /// Picks the first source that is set: VisibilityDependOn verbatim; otherwise
        /// VisibilityDependOnId joined with DisableOnValues or InvisibilityDependOnValues and
        /// negated, or else joined with VisibilityDependOnValues; otherwise the mask; otherwise
        /// empty. For id "120" and InvisibilityDependOnValues "0,2" the result is "!120:0,2".
        /// </summary>
        public string GetDependencyExpression()
        {
            if (!string.IsNullOrWhiteSpace(VisibilityDependOn)) return VisibilityDependOn;
            if (!string.IsNullOrWhiteSpace(VisibilityDependOnId))
            {
                // These value fields are tested for null rather than blank, so an empty
                // DisableOnValues still wins and gives "!120:".
                if (DisableOnValues != null) return NotOperator + VisibilityDependOnId + ":" + DisableOnValues;
                if (InvisibilityDependOnValues != null) return NotOperator + VisibilityDependOnId + ":" + InvisibilityDependOnValues;

                return VisibilityDependOnId + ":" + VisibilityDependOnValues;
            }

            if (!string.IsNullOrWhiteSpace(VisibilityDependOnMask))
                return VisibilityDependOnMask;

            return string.Empty;
        }

        public bool IsDependent()
        {
            // Filled once; later changes to the dependency fields do not refresh this cache.
            DependsOnIdsStr ??= GetDependentNamesImpl().ToArray();

            // A list dependency alone also counts as being dependent.
            return DependsOnIdsStr.Length > 0 || DependsOnList != null;
        }

        public bool IsDependent(string parameterId)
        {
            // Recomputes the names on every call instead of reading DependsOnIdsStr.
            return GetDependentNamesImpl().ToArray().Contains(parameterId);
        }

        public bool IsDependent(int parameterId)
        {
            // Caches only names that parse as integers, so a non-numeric name can never match
            // here.
            DependsOnIds ??= GetDependentIdsImpl().ToArray();

            return DependsOnIds.Contains(parameterId);
        }

        /// <summary>
        /// Dispatches on T: int and string go to the matching overload, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public bool IsDependent<T>(T parameterId)
        {
            if (typeof(T) == typeof(int))
                return IsDependent((int)(object)parameterId);

            if (typeof(T) == typeof(string))
                return IsDependent((string)(object)parameterId);

            throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
        }

        public IEnumerable<string> GetDependentNames() => GetDependentNamesImpl();

        public IEnumerable<int> GetDependentIds()
        {
            DependsOnIds ??= GetDependentIdsImpl().ToArray();

            return DependsOnIds;
        }

        public IEnumerable<T> GetDependentIds<T>()
        {
            if (typeof(T) == typeof(int))
                return GetDependentIds().Cast<T>();

            if (typeof(T) == typeof(string))
                return GetDependentNames().Cast<T>();

            throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
        }

        /// <summary>
        /// Returns the comma-separated values of the first non-empty field, checked in the order
        /// visible, invisible, disable, without trimming; the result is empty when none is set.
        /// </summary>
        public IEnumerable<string> GetVisibilityDependentValues()
        {
            if (!string.IsNullOrEmpty(VisibilityDependOnValues))
                return VisibilityDependOnValues.Split(",");

            if (!string.IsNullOrEmpty(InvisibilityDependOnValues))
                return InvisibilityDependOnValues.Split(",");

            if (!string.IsNullOrEmpty(DisableOnValues))
                return DisableOnValues.Split(",");

            return new List<string>();
        }

        private IEnumerable<string> GetDependentNamesImpl()
        {
            foreach (var (parameter, _) in GetDependentExpressions()) yield return parameter;
        }

        private IEnumerable<int> GetDependentIdsImpl()
        {
            foreach (var (parameter, _) in GetDependentExpressions())
                if (int.TryParse(parameter, out var id))
                    yield return id;
        }

        /// <summary>
        /// Splits the expression on AND, OR, !, and parentheses, trimming and dropping empty
        /// pieces, then splits each term on ':'. "(120:1 AND !130:0) OR 140" yields (120, 1), (130,
        /// 0) and (140, empty).
        /// </summary>
        private IEnumerable<(string parameter, string value)> GetDependentExpressions()
        {
            var dependencyStrings = GetDependencyExpression().Split(new[] { AndOperator, OrOperator, NotOperator, "(", ")" },
                StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (var term in dependencyStrings)
            {
                var parts = term.Split(':');
                // Text after a second colon is dropped, and a term without a colon gets an empty
                // value.
                yield return (parts[0], parts.Length > 1 ? parts[1] : String.Empty);
            }
        }
    }
}
