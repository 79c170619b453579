/*
 * Builds the dependency graph for parameters keyed by id type T. Existing contexts are loaded into
 * the tree first, then each element parameter with a non-default id is added. Next, every
 * parameter whose visibility rules, list names, collection items or validation table refer to
 * other ids is registered as a dependent of each referenced context. Finally each node with
 * dependents is walked depth-first, and its full transitive set of dependents is stored on it.
 * External parameters are set by the tree itself, and their response is merged into the one
 * returned.
 */
using Configurator.Configuration.Models;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.ParameterEditor.Interfaces;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.ParameterEditor.Parameters;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.DependencyBuilder;

public class DependencyBuilder<T>(IDependencyTree<T> dependencyTree) : IDependencyBuilder<T>
{
    public DtResponse BuildAndSetDependencies(ConfigurationParameters<T> configParams,
        IEnumerable<IDependable> dependableUi)
    {
        // Existing contexts are loaded first so the parameters added below join the same tree; a
        // null list is treated as empty.
        dependencyTree.LoadParameterContexts(configParams.PreexistingParameterContexts ?? [],
            dependableUi);

        // External parameters are set only after the element tree and its links are built. Their
        // response is merged into the element response, and that element response is what gets
        // returned.
        var responseWithParameters = BuildDependencyTree(configParams.ElementParameters);
        var responseWithExternalParameters = dependencyTree.SetDependencyTree(configParams.ExternalParameters);
        responseWithParameters.MergeWith(responseWithExternalParameters);

        return responseWithParameters;
    }

    private DtResponse BuildDependencyTree(IEnumerable<ParameterMetadata> parameters)
    {
        var buildDependencyTreeResponse = new DtResponse();

        foreach (var parameter in parameters)
        {
            var paramId = parameter.GetParameterId<T>();
            // A parameter whose id is null or equals default(T) (0 for an int id) is skipped
            // completely: it is added neither to the tree nor to the response.
            if (paramId?.Equals(default(T)) == false)
            {
                var addParamResult = dependencyTree.AddParameter(parameter);
                if (addParamResult.IsFailure)
                {
                    // A parameter the tree rejects becomes a warning and its value is left out of
                    // the response, but the remaining parameters are still processed.
                    buildDependencyTreeResponse.AddWarning(addParamResult.Error);
                    continue;
                }

                buildDependencyTreeResponse.AddParameter(paramId, parameter.GetConvertedParameterValue());
            }
        }

        // Links are built over the whole dictionary, so they can reach preloaded contexts as well
        // as the ones just added.
        var parameterContextDict = dependencyTree.GetParameterContextDictionary();

        BuildDependencies(parameterContextDict);

        ResolveDependencies(parameterContextDict.Values);

        return buildDependencyTreeResponse;
    }

    /// <summary>
    /// Each check runs on its own, so one parameter can register through several of them. An id
    /// with no context in the dictionary is ignored when links are added.
    /// </summary>
    internal static void BuildDependencies(IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        foreach (var parameterContext in dynamicPropertiesValues.Values)
        {
            if (parameterContext.ParameterProperties.VisibilityDependOn != null ||
                parameterContext.ParameterProperties.VisibilityDependOnMask != null ||
                parameterContext.ParameterProperties.VisibilityDependOnId != null)
                BuildVisibilityDependencies(parameterContext, parameterContext.ParameterProperties,
                    dynamicPropertiesValues);

            if (parameterContext.ParameterProperties.VisibilityDependOnIdDelta != null)
                BuildVisibilityOnIdDeltaDependencies(parameterContext,
                    parameterContext.ParameterProperties.VisibilityDependOnIdDelta, dynamicPropertiesValues);

            if (parameterContext.ParameterProperties.DependsOnList != null)
                BuildListDependencies(parameterContext, dynamicPropertiesValues);

            if (parameterContext.ParameterProperties.CollectionConfig != null)
                BuildCollectionDependencies(parameterContext.ParameterProperties.CollectionConfig.CollectionItems,
                    parameterContext, dynamicPropertiesValues);

            if (parameterContext.ParameterProperties.ValidationTable != null)
                BuildValidationDependencies(parameterContext, dynamicPropertiesValues);
        }
    }

    private static void BuildVisibilityOnIdDeltaDependencies(
        ParameterContext parameterContext,
        string parameterPropertiesVisibilityDependOnIdDelta,
        IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        // A non-numeric delta adds nothing. Otherwise the referenced id is this parameter's id
        // plus the delta, converted to T; for example, id 100 with delta "-2" refers to 98.
        if (int.TryParse(parameterPropertiesVisibilityDependOnIdDelta, out var idDelta))
        {
            var dependentId =
                (T)Convert.ChangeType(parameterContext.ParameterProperties.ParameterId + idDelta, typeof(T));

            AddDependencyObjectsToParameterContext(parameterContext, dynamicPropertiesValues, new List<T>
            {
                dependentId
            }, DependencyType.Visibility);
        }
    }

    private static void BuildCollectionDependencies(IEnumerable<CollectionItem> collectionItems,
        ParameterContext parameterContext,
        IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        // Each item that declares a visibility condition makes the whole parameter depend on the
        // ids that item names.
        foreach (var collectionItem in collectionItems)
            if (collectionItem.VisibilityDependOn != null ||
                collectionItem.VisibilityDependOnMask != null ||
                collectionItem.VisibilityDependOnId != null)
                BuildVisibilityDependencies(parameterContext, collectionItem,
                    dynamicPropertiesValues);
    }

    private static void BuildListDependencies(ParameterContext parameterContext,
        IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        // Spaces are removed and the text is split on AND and OR, so "ListA AND ListB OR ListC"
        // gives ListA, ListB and ListC.
        var dependsOnLists = GetDependentListNamesByVisibility(parameterContext.ParameterProperties.DependsOnList);
        // Every context whose ListName is one of those names becomes a visibility source for this
        // parameter.
        var dependableLists = dynamicPropertiesValues.Values
            .Where(propValue =>
                propValue.ParameterProperties.ListName != null &&
                dependsOnLists.Contains(propValue.ParameterProperties.ListName))
            .Select(x => x.GetParameterId<T>()).ToList();

        AddDependencyObjectsToParameterContext(parameterContext,
            dynamicPropertiesValues,
            dependableLists,
            DependencyType.Visibility);
    }

    private static List<string> GetDependentListNamesByVisibility(string? dependsOnLists)
    {
        return dependsOnLists == null
            ? []
            : dependsOnLists.Replace(" ", "").Split(new[] { "AND", "OR" }, StringSplitOptions.None).ToList();
    }


    private static void BuildVisibilityDependencies(
        ParameterContext parameterContext,
        IDependable dependable,
        IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        var ids = dependable.GetDependentIds<T>().ToArray();
        AddDependencyObjectsToParameterContext(parameterContext, dynamicPropertiesValues, ids,
            DependencyType.Visibility);
    }

    private static void BuildValidationDependencies(ParameterContext parameterContext,
        IDictionary<T, ParameterContext> dynamicPropertiesValues)
    {
        var ids = GetDependableValidationParamIds(parameterContext);
        AddDependencyObjectsToParameterContext(parameterContext, dynamicPropertiesValues, ids,
            DependencyType.Validation);
    }

    private static IEnumerable<T> GetDependableValidationParamIds(ParameterContext parameterContext)
    {
        // The part of each key before the first ':' is converted to T, so "12:5" gives 12. The
        // "0:" key is left out.
        return parameterContext.ParameterProperties.ValidationTable == null
            ? []
            : parameterContext.ParameterProperties.ValidationTable.Where(kv => kv.Key != "0:")
                .Select(kv => (T)Convert.ChangeType(kv.Key.Split(":")[0], typeof(T)));
    }

    private static void AddDependencyObjectsToParameterContext(ParameterContext parameterContext,
        IDictionary<T, ParameterContext> dynamicPropertiesValues,
        IEnumerable<T> ids,
        DependencyType dependencyType)
    {
        // Edges are stored on the referenced context, pointing at this parameter. So in the graph,
        // the edges run from the parameter that is referenced to the parameters that depend on it.
        foreach (var id in ids)
            if (dynamicPropertiesValues.TryGetValue(id, out var paramContext))
                paramContext.DependencyProperties.AddDependency(parameterContext.DependencyProperties, dependencyType);
    }

    /// <summary>
    ///     Visits the nodes of the dependency graph.
    /// </summary>
    internal static void ResolveDependencies(IEnumerable<ParameterContext> dynamicPropertiesValues)
    {
        // Only nodes with at least one edge are resolved, and each one gets fresh lists for its
        // walk.
        var graphs = dynamicPropertiesValues
            .Select(dependencyProps => dependencyProps.DependencyProperties)
            .Where(dependency => dependency.GetDependencies().Count != 0);

        foreach (var graph in graphs)
        {
            var resolvedParams = new List<DependencyWithType>();
            var unresolvedParams = new List<DependencyWithType>();

            DependencyResolver(graph, resolvedParams, unresolvedParams);
            // After the walk, resolvedParams holds every node reachable from this one in
            // post-order, and that list becomes its dependent ids.
            graph.SetDependentIds(resolvedParams);
        }
    }

    /// <summary>
    /// Entry point for the root, which is a Dependency rather than a DependencyWithType, so the
    /// root itself never appears in its own resolved list.
    /// </summary>
    private static void DependencyResolver(Dependency rootNode, List<DependencyWithType> resolvedNodes,
        List<DependencyWithType> unresolvedNodes)
    {
        foreach (var edge in rootNode.GetDependencies())
            if (!resolvedNodes.Contains(edge) && !unresolvedNodes.Contains(edge))
                DependencyResolver(edge, resolvedNodes, unresolvedNodes);
    }

    private static void DependencyResolver(DependencyWithType node, List<DependencyWithType> resolvedNodes,
        List<DependencyWithType> unresolvedNodes)
    {
        // Marking the node as being on the current path before recursing stops cycles. With A→B→A,
        // the walk from B sees A as unresolved and does not enter it again.
        unresolvedNodes.Add(node);

        foreach (var edge in node.Dependency.GetDependencies())
            if (!resolvedNodes.Contains(edge) && !unresolvedNodes.Contains(edge))
                DependencyResolver(edge, resolvedNodes, unresolvedNodes);

        // A node is added only after its children, so root→A→B resolves as [B, A].
        resolvedNodes.Add(node);
        unresolvedNodes.Remove(node);
    }
}
