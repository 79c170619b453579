using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Layout;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MetadataGenerator.Models
{
    /// <summary>
    /// Provides extension methods for removing empty layout elements.
    /// </summary>
    internal static class ILayoutElementExtensions
    {
        /// <summary>
        /// Removes empty components from the layout element.
        /// </summary>
        /// <param name="layoutElement">The layout element.</param>
        /// <param name="remove">The action to remove the layout element.</param>
        /// <param name="context">The configuration context.</param>
        internal static void RemoveEmptyComponents(this ILayoutElement layoutElement, Action remove, ConfigurationContext context)
        {
            // A null element or list is treated as having nothing to prune.
            if (layoutElement == null)
            {
                return;
            }

            // Children are pruned first so that CanRemove sees the element after its own cleanup.
            layoutElement.RemoveEmptyComponents(context);
            if (layoutElement.CanRemove(context))
            {
                // The element cannot remove itself, so the caller supplies how to detach it from
                // its owner, for example by setting a property to null.
                remove();
            }
        }

        /// <summary>
        /// Removes empty components from the layout elements.
        /// </summary>
        /// <typeparam name="T">The type of layout element.</typeparam>
        /// <param name="layoutElements">The layout elements.</param>
        /// <param name="context">The configuration context.</param>
        internal static void RemoveEmptyComponents<T>(this List<T> layoutElements, ConfigurationContext context) where T : ILayoutElement
        {
            if (layoutElements == null)
            {
                return;
            }

            // Removal waits until every element has been pruned, because RemoveAll must not run
            // while the list is being enumerated.
            foreach (var layoutElement in layoutElements)
            {
                layoutElement.RemoveEmptyComponents(context);
            }

            // Children are pruned before the CanRemove check, so an element whose children were
            // all removed can itself be removed in the same pass.
            layoutElements.RemoveAll(layoutElement => layoutElement.CanRemove(context));
        }

        /// <summary>
        /// Removes empty components from the list of components.
        /// </summary>
        /// <param name="components">The list of components.</param>
        /// <param name="context">The configuration context.</param>
        /// <param name="changeToNone">Whether removable components are replaced by the none component instead of being removed.</param>
        internal static void RemoveEmptyComponents(this List<Component> components, ConfigurationContext context, bool changeToNone = false)
        {
            if (components == null)
            {
                return;
            }

            foreach (var component in components)
            {
                component.RemoveEmptyComponents(context);
            }

            if (changeToNone)
            {
                for (int i = 0; i < components.Count; i++)
                {
                    if (components[i].CanRemove(context))
                    {
                        // Replacing keeps the list length and the positions of the other
                        // components, which matters when the index of each entry carries meaning.
                        components[i] = Layout.GenericTable.None.Component;
                    }
                }
            }
            else
            {
                components.RemoveAll(component => component.CanRemove(context));
            }
        }

        /// <summary>
        /// Removes empty components from the layout elements array.
        /// </summary>
        /// <typeparam name="T">The type of layout element.</typeparam>
        /// <param name="layoutElements">The layout elements.</param>
        /// <param name="setArray">The action to set the layout elements array.</param>
        /// <param name="context">The configuration context.</param>
        internal static void RemoveEmptyComponents<T>(this T[] layoutElements, Action<T[]> setArray, ConfigurationContext context) where T : ILayoutElement
        {
            if (layoutElements == null)
            {
                return;
            }

            foreach (var layoutElement in layoutElements)
            {
                layoutElement.RemoveEmptyComponents(context);
            }

            // The array is rebuilt rather than changed in place, so the owner must store the
            // filtered copy through setArray; the original array keeps its removed elements.
            setArray(layoutElements.Where(layoutElement => !layoutElement.CanRemove(context)).ToArray());
        }
    }
}
