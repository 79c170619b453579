/*
 * Produces deep copies of parameter contexts, whether single, as sequences or as int- or
 * string-keyed dictionaries, so a copy can be edited without changing the source. Mapperly
 * generates every method body at build time. The private methods are the mappings it reuses for
 * nested members, so nested logic nodes, dependencies, metadata, collections, list values,
 * validation entries, tooltips and search paths also come back as new objects.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Riok.Mapperly.Abstractions;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Search;
using Configurator.LayoutModels.Localization;

namespace Configurator.LayoutServices
{
    [Mapper(UseDeepCloning = true)]
    public static partial class ParameterCloner
    {
        public static partial ParameterContext Clone(ParameterContext source);
        public static partial IEnumerable<ParameterContext> Clone(IEnumerable<ParameterContext> source);
        /// <summary>
        /// Keys are copied as they are, and each ParameterContext value is cloned through the
        /// single-item Clone.
        /// </summary>
        public static partial Dictionary<int, ParameterContext> Clone(Dictionary<int, ParameterContext> source);
        public static partial Dictionary<string, ParameterContext> Clone(Dictionary<string, ParameterContext> source);
        /// <summary>
        /// LogicNode values are cloned by their runtime type. Each MapDerivedType pair routes an
        /// instance to the MapTo method for that type, so an AndNode comes back as a new AndNode
        /// rather than a base LogicNode.
        /// </summary>
        [MapDerivedType<ExpressionNode, ExpressionNode>]
        [MapDerivedType<MaskedExpressionNode, MaskedExpressionNode>]
        [MapDerivedType<AndNode, AndNode>]
        [MapDerivedType<OrNode, OrNode>]
        [MapDerivedType<NotNode, NotNode>]
        private static partial LogicNode Clone(LogicNode source);
        private static partial ExpressionNode MapToExpressionNode(ExpressionNode source);
        private static partial MaskedExpressionNode MapToMaskedExpressionNode(MaskedExpressionNode source);
        private static partial AndNode MapToAndNode(AndNode source);
        private static partial OrNode MapToOrNode(OrNode source);
        private static partial NotNode MapToNotNode(NotNode source);
        private static partial Dependency MapToDependency(Dependency source);
        private static partial ParameterMetadata MapToParameterMetadata(ParameterMetadata source);
        private static partial CollectionConfiguration MapToCollectionConfiguration(CollectionConfiguration source);
        private static partial ListValue MapToListValue(ListValue source);
        /// <summary>
        /// Read-only collections on the source come back as mutable List copies of cloned items, so
        /// a list with three ListValue entries yields a new list of three new ListValue objects.
        /// </summary>
        private static partial List<ListValue> MapToListOfListValue(IReadOnlyCollection<ListValue> source);
        private static partial ValidationData MapToValidationData(ValidationData source);
        private static partial Dictionary<string, ValidationData> MapToDictionaryOfStringAndValidationData(IReadOnlyDictionary<string, ValidationData> source);
        private static partial CollectionItem MapToCollectionItem(CollectionItem source);
        private static partial List<CollectionItem> MapToListOfCollectionItem(IReadOnlyCollection<CollectionItem> source);
        private static partial DisabledTooltip MapToDisabledTooltip(DisabledTooltip source);
        private static partial SearchPath MapToSearchPath(SearchPath source);
        private static partial PathItem MapToPathItem(PathItem source);
    }
}
