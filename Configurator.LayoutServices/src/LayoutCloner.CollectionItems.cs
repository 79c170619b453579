/*
 * Declares four private partial mapping methods on the static LayoutCloner class; each takes a
 * layout model, or a read-only collection of collection items, and returns a value of the same
 * model type.
 */
namespace Configurator.LayoutServices;

#region

using System.Collections.Generic;
using Configurator.Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;

#endregion

public static partial class LayoutCloner {
    #region Methods

    private static partial CollectionItem MapToCollectionItem(CollectionItem source);

    /// <summary>
    /// Takes a read-only collection but returns a List, a type whose contents callers can change.
    /// </summary>
    private static partial List<CollectionItem> MapToListOfCollectionItem(IReadOnlyCollection<CollectionItem> source);

    private static partial ListModal MapToListModal(ListModal source);

    private static partial IoPriority MapToIoPriority(IoPriority source);
#endregion
}
