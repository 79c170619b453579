using MetadataGenerator.Models.Base;

namespace MetadataGenerator.Models.Collections;

/// <summary>
/// Sort rule for <see cref="ComponentCollection{T}"/>
/// </summary>
   public enum SortRule
    {
        /// <summary>
        /// Sort by <see cref="IValue"/>.
        /// </summary>
        Value,

        /// <summary>
        /// Sort by <see cref="IBaseComponent"/>.
        /// </summary>
        Visibility
    }
