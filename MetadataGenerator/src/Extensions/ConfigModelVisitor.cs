/*
 * Walks configuration models depth-first and yields one ConfigModelReference per visited element,
 * tagged with the software, hardware and modification type in force at that point. The public
 * entry points start from a base configuration, base extensions, a single software or an existing
 * reference, and all of them lead into private Visit…Impl methods that recurse through software,
 * hardware, item lists, items, components, containers, table columns and spec references. The
 * tagging state lives in a stack of Context values: a level copies the stack and pushes its own
 * context, and CreateReference reads only the top entry. Much of the walk is deferred through
 * iterators and LINQ Concat/Select, so elements are visited only as the caller enumerates the
 * result.
 */
using EnsureThat;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.BaseExtension;
using MetadataGenerator.SpecExp;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace MetadataGenerator.Extensions;

public class ConfigModelVisitor
{
    /// <summary>
    /// Every base configuration component is tagged with BaseSoftware, AnyHardware and the default
    /// Add type, because the root context is the only one on the stack and component visits push
    /// nothing.
    /// </summary>
    [return: NotNull]
    public IEnumerable<ConfigModelReference> VisitBaseConfiguration([NotNull] Configuration baseConfiguration)
    {
        EnsureArg6.IsNotNull(baseConfiguration);

        Stack<Context> context = StartContext(
            // Base Configuration is the root Software element.
            new Context(ConfigModelReference.BaseSoftware, ConfigModelReference.AnyHardware));

        // A configuration without components yields an empty sequence rather than failing.
        if (baseConfiguration.Components is not null)
        {
            foreach (Component component in baseConfiguration.Components)
            {
                IEnumerable<ConfigModelReference> results = VisitComponentImpl(context, component);
                foreach (ConfigModelReference result in results)
                {
                    yield return result;
                }
            }
        }
    }

    /// <summary>
    /// Each top-level software is first tagged with itself and AnyHardware; its hardware entries
    /// later narrow the hardware part.
    /// </summary>
    [return: NotNull]
    public IEnumerable<ConfigModelReference> VisitBaseExtensions([NotNull] BaseExtensions baseExtensions)
    {
        EnsureArg6.IsNotNull(baseExtensions);

        Stack<Context> context = StartContext();

        if (baseExtensions.Softwares is not null)
        {
            foreach (Software software in baseExtensions.Softwares)
            {
                // The push happens inside the iterator, so the stack holds this software while
                // VisitSoftwareImpl copies it. Popping afterwards leaves an empty stack for the
                // next software.
                context.Push(new(software, ConfigModelReference.AnyHardware));

                IEnumerable<ConfigModelReference> results = VisitSoftwareImpl(context, software);
                foreach (ConfigModelReference result in results)
                {
                    yield return result;
                }

                context.Pop();
            }
        }
    }

    /// <summary>
    /// Starts from an empty stack; VisitSoftwareImpl pushes the software context before anything
    /// reads the top.
    /// </summary>
    [return: NotNull]
    public IEnumerable<ConfigModelReference> VisitSoftware([NotNull] Software software)
    {
        EnsureArg6.IsNotNull(software);

        Stack<Context> context = StartContext();
        return VisitSoftwareImpl(context, software);
    }

    /// <summary>
    /// Resumes a walk below an existing reference, using its stored software, hardware and
    /// modification type. The result begins with a new reference to the element itself and then
    /// lists its descendants. A plain component yields only itself, and an element that is neither
    /// a container nor a Component throws UnreachableException.
    /// </summary>
    [return: NotNull]
    public IEnumerable<ConfigModelReference> VisitReferenceChildren(ConfigModelReference @ref)
    {
        EnsureArg6.IsNotNull(@ref.Element);

        Stack<Context> context = StartContext(new Context(@ref));

        return @ref.Element switch
        {
            IComponentContainer nestedComponent => VisitNestedComponentImpl(context, nestedComponent),
            Component component => VisitComponentImpl(context, component),
            _ => throw new UnreachableException($"Type {@ref.Element.GetType().Name} was not handled.")
        };
    }

    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitSoftwareImpl(
        [NotNull] Stack<Context> currentContext, [NotNull] Software software)
    {
        Stack<Context> context = BranchContext(currentContext, new Context(software, ConfigModelReference.AnyHardware));

        return
            VisitBaseItemsImpl(context, software)
            .Concat(VisitHardwaresImpl(context, software.Hardwares));
    }

    /// <summary>
    /// Software and hardware both pass through here. Replace entries are reported as Modify, and a
    /// null BaseItems or a null list inside it contributes nothing.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitBaseItemsImpl(
        [NotNull] Stack<Context> context, BaseItems? baseItems)
    {
        if (baseItems is null)
        {
            return [];
        }

        return
            VisitItemsImpl(context, baseItems.Add?.Items, RefModificationType.Add)
            .Concat(VisitItemsImpl(context, baseItems.Replace?.Items, RefModificationType.Modify))
            .Concat(VisitItemsImpl(context, baseItems.Remove?.Items, RefModificationType.Remove));
    }

    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitHardwaresImpl(
        [NotNull] Stack<Context> context, IEnumerable<Hardware>? hardwares)
    {
        if (hardwares is not null)
        {
            foreach (Hardware hardware in hardwares)
            {
                IEnumerable<ConfigModelReference> results = VisitHardwareImpl(context, hardware);
                foreach (ConfigModelReference result in results)
                {
                    yield return result;
                }
            }
        }
    }

    /// <summary>
    /// Pushes a context that keeps the parent's software and hardware but sets this list's
    /// modification type, so every item and every component beneath it carries that type.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitItemsImpl(
        [NotNull] Stack<Context> currentContext, IEnumerable<Item>? items, RefModificationType modificationType)
    {
        if (items is not null)
        {
            // Runs on first enumeration. The stack it reads is a branch copy that no other method
            // pushes onto.
            Context parentContext = currentContext.Peek();
            Stack<Context> context = BranchContext(
                currentContext, new Context(parentContext.Software, parentContext.Hardware, modificationType: modificationType));

            foreach (Item item in items)
            {
                IEnumerable<ConfigModelReference> results = VisitItemImpl(context, item);
                foreach (ConfigModelReference result in results)
                {
                    yield return result;
                }
            }
        }
    }

    /// <summary>
    /// A null hardware yields nothing. Otherwise the hardware replaces the hardware part of the
    /// context, while software and modification type are inherited. Its own items come first, then
    /// Specs, then Exp references.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitHardwareImpl(
        [NotNull] Stack<Context> currentContext, Hardware? hardware)
    {
        if (hardware is null)
        {
            return [];
        }

        Context parentContext = currentContext.Peek();
        Stack<Context> context = BranchContext(currentContext,
            new Context(parentContext.Software, hardware, parentContext.ModificationType));
        return
            VisitBaseItemsImpl(context, hardware)
            .Concat(VisitSpecsImpl(context, hardware.Specs))
            .Concat(VisitSpecsImpl(context, hardware.Exp));
    }

    /// <summary>
    /// Spec references become leaf references tagged with the current hardware and are not
    /// descended into. The Select is deferred, and a null list gives an empty sequence.
    /// </summary>
    [return: NotNull]
    private static IEnumerable<ConfigModelReference> VisitSpecsImpl(
        [NotNull] Stack<Context> context, List<ConfiguratorSpecRef>? specRefs)
    {
        return specRefs?
            .Select(sr => CreateReference(context, sr)) ?? [];
    }

    /// <summary>
    /// Dispatches by runtime type: containers and tables report themselves and then their children,
    /// and any other component is a leaf. The container check comes first, so a table that also
    /// implements IComponentContainer is walked as a container.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitComponentImpl(
        [NotNull] Stack<Context> context, [NotNull] Component component)
    {
        if (component is IComponentContainer nestedComponent)
        {
            // A nested component is a component that holds other components inside.
            foreach (ConfigModelReference result in VisitNestedComponentImpl(context, nestedComponent))
            {
                yield return result;
            }
        }
        else if (component is TableControl tableControl)
        {
            foreach (ConfigModelReference result in VisitTableControlImpl(context, tableControl))
            {
                yield return result;
            }
        }
        else
        {
            yield return CreateReference(context, component);
        }
    }

    /// <summary>
    /// Pre-order: the container is reported before its children. All descendants share the same
    /// context, because no new context is pushed here.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitNestedComponentImpl(
        [NotNull] Stack<Context> context, [NotNull] IComponentContainer nestedComponent)
    {
        yield return CreateReference(context, nestedComponent);

        if (nestedComponent.GetAllComponents() is not { } components)
        {
            // No children, early exit.
            yield break;
        }

        foreach (Component component in components)
        {
            IEnumerable<ConfigModelReference> results = VisitComponentImpl(context, component);
            foreach (ConfigModelReference result in results)
            {
                yield return result;
            }
        }
    }

    /// <summary>
    /// Reports the table, then each column through VisitComponentImpl, so a column that is itself a
    /// container or table is expanded further.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitTableControlImpl(
        [NotNull] Stack<Context> context, [NotNull] TableControl tableControl)
    {
        yield return CreateReference(context, tableControl);

        if (tableControl.Columns is not { } columns)
        {
            // No children, early exit.
            yield break;
        }

        foreach (Column column in columns)
        {
            IEnumerable<ConfigModelReference> results = VisitComponentImpl(context, column);
            foreach (ConfigModelReference result in results)
            {
                yield return result;
            }
        }
    }

    /// <summary>
    /// The item is reported first, then its components in the same context, so they inherit the
    /// item list's modification type.
    /// </summary>
    [return: NotNull]
    private IEnumerable<ConfigModelReference> VisitItemImpl(
        [NotNull] Stack<Context> context, [NotNull] Item item)
    {
        yield return CreateReference(context, item);

        if (item.Components is null)
        {
            yield break;
        }

        foreach (Component component in item.Components)
        {
            IEnumerable<ConfigModelReference> results = VisitComponentImpl(context, component);
            foreach (ConfigModelReference result in results)
            {
                yield return result;
            }
        }
    }

    /// <summary>
    /// Reads only the top of the stack, so the caller must have pushed at least one context; Peek
    /// on an empty Stack throws InvalidOperationException.
    /// </summary>
    private static ConfigModelReference CreateReference([NotNull] Stack<Context> context, [NotNull] object element)
    {
        EnsureArg6.IsNotOfType(element, typeof(ConfigModelReference));

        Context currentContext = context.Peek();
        return new(element, currentContext.Software, currentContext.Hardware, currentContext.ModificationType);
    }

    /// <summary>
    /// The params array becomes the initial stack, so with several contexts the last one would be
    /// on top.
    /// </summary>
    private static Stack<Context> StartContext([NotNull] params Context[] initialContexts)
    {
        return new Stack<Context>(initialContexts);
    }

    private static Stack<Context> BranchContext(
        [NotNull] Stack<Context> currentContext, [NotNull] params Context[] additionalContexts)
    {
        // Copying leaves the parent's stack untouched for sibling branches. Only the top entry,
        // read through Peek, affects results.
        Stack<Context> newContext = new(currentContext);
        if (additionalContexts is not null)
        {
            foreach (Context context in additionalContexts)
            {
                newContext.Push(context);
            }
        }

        return newContext;
    }

    /// <summary>
    /// Immutable tagging state for one level of the walk. Software and hardware must be non-null,
    /// and EnsureThat throws otherwise. The modification type defaults to Add.
    /// </summary>
    private readonly struct Context
    {
        public Context([NotNull] Software software, [NotNull] Hardware hardware,
            RefModificationType modificationType = RefModificationType.Add)
        {
            Software = EnsureArg.IsNotNull(software);
            Hardware = EnsureArg.IsNotNull(hardware);
            ModificationType = modificationType;
        }

        /// <summary>
        /// Copies the three values of a reference so that a walk resumed from it tags descendants
        /// the same way.
        /// </summary>
        public Context(ConfigModelReference @ref) : this(@ref.Software, @ref.Hardware, @ref.ModificationType)
        { }

        public Software Software { get; }

        public Hardware Hardware { get; }

        public RefModificationType ModificationType { get; }
    }
}
