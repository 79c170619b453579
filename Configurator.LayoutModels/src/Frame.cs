/*
 * Models one frame of the configuration layout: ordered blocks plus optional link boxes, a switch
 * component and a nested modal frame. It also carries visibility and disabling rules through
 * IDependable and switch settings through ISwitchable. Walkers of the layout tree reach its
 * children through ChildElements. OrderComponents sorts the blocks and, through them, their
 * contents. Translate fills display strings from localization keys before handing over to the
 * switch and base translations. ClearChildComponents empties the frame's content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.Enums;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Search;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Extensions;
using System.Diagnostics;

namespace Configurator.LayoutModels
{
    [DebuggerDisplay("Frame {Name}")]
    public class Frame : Localized, IWithAvlId, ISwitchable, ILayoutElement, IDisablableLayout, IDisablable, IDependable
    {
        public FrameType Type { get; set; }
        public int Index { get; set; }
        public LayoutType LayoutType { get; set; }
        public string AccordionName { get; set; }
        public Accordion AccordionProperties { get; set; }
        public string IoContainerName { get; set; }
        public int? TurnedOnCount { get; set; }
        public int? TotalCount { get; set; }
        public IEnumerable<int> PriorityParameterIds { get; set; }
        public Accordion IoContainerProperties { get; set; }
        public string MenuItemName { get; set; }
        public string MenuItemLocalizationKey { get; set; }
        public List<LinkBox> LinkBoxes { get; set; }
        public bool IsDisabled { get; set; }
        public string VisibilityDependOnId { get; set; }
        public string VisibilityDependOnValues { get; set; }
        public bool HasGenericTable { get; set; }

        /// <summary>
        /// Children in visiting order: blocks, then link boxes, then the switch component, and last
        /// the modal frame.
        /// </summary>
        [JsonIgnore] public IEnumerable<ILayoutElement> ChildElements => Blocks.ConcatSafe<ILayoutElement>(LinkBoxes).ConcatSafe(SwitchComponent).ConcatSafe(Modal);
        public string DependenceName { get; set; }
        public string VisibilityDependOn { get; set; }
        public string VisibilityDependOnMask { get; set; }
        public string InvisibilityDependOnValues { get; set; }
        public string DisableOnValues { get; set; }
        public string VisibilityDependOnIdDelta { get; set; }
        public string DependsOnList { get; set; }
        public List<ListValue> NotEmptyDependentItems { get; set; }
        public string[] DependsOnIdsStr { get; set; }
        public int[] DependsOnIds { get; set; }
        public LogicNode ExpressionTree { get; set; }

        public string GoToTooltip { get; set; }

        /// <summary>
        /// Starts empty so OrderComponents can sort it before any block is added.
        /// </summary>
        public List<Block> Blocks { get; set; } = new List<Block>();
        /// <summary>
        /// Replaces Blocks with a copy sorted by Index, then asks each block to sort its own
        /// contents. OrderBy is stable, so blocks with equal Index keep their earlier relative
        /// order.
        /// </summary>
        public void OrderComponents()
        {
            Blocks = Blocks.OrderBy(b => b.Index).ToList();
            foreach (var c in Blocks) c.OrderComponents();
        }

        /// <summary>
        /// Runs in this order: menu name, accordion and IO container headers, modal link text,
        /// switch parts, then the base Localized translation.
        /// </summary>
        public override void Translate(IConfigurationTranslator translator)
        {
            // The key doubles as the fallback argument, and MenuItemName is left untouched when no
            // key is set.
            if (MenuItemLocalizationKey != null)
                MenuItemName = translator.GetString(MenuItemLocalizationKey, MenuItemLocalizationKey);

            AccordionProperties?.Translate(translator);
            IoContainerProperties?.Translate(translator);
            
            if (!string.IsNullOrWhiteSpace(LinkToModal))
            {
                // The button-specific key is tried first. For LinkToModal "Settings" the lookup is
                // "Settings (Button)" with "Settings" as fallback, and only a blank result leads
                // to a second lookup of "Settings" itself.
                var buttonText = translator.GetString($"{LinkToModal} (Button)", LinkToModal);

                if (string.IsNullOrWhiteSpace(buttonText))
                {
                    buttonText = translator.GetString(LinkToModal, LinkToModal);
                }

                LinkToModalName = buttonText;
            }

            ((ISwitchable)this).TranslateSwitchable(translator);

            base.Translate(translator);
        }

        /// <summary>
        /// Drops all blocks by giving the frame a new empty list, so a reference held to the old
        /// list still sees the old blocks.
        /// </summary>
        public void ClearChildComponents()
        {
            Blocks = new List<Block>();
            // The modal is discarded only for frames named as an accordion or IO container; other
            // frames keep theirs.
            if (AccordionName != null || IoContainerName != null) Modal = null;
        }

        public Frame Modal { get; set; }
        public string LinkToModal { get; set; }
        public string LinkToModalName { get; set; }

        public int AvlId { get; set; }
        public int SwitchId { get; set; }
        public string SwitchValue { get; set; }
        public string SwitchDefaultValue { get; set; }
        public string SwitchOffValue { get; set; }
        public string SwitchOnValue { get; set; }
        public string DynamicSwitchId { get; set; }
        public Component SwitchComponent { get; set; }
        public DisabledTooltip DisabledTooltip { get; set; }
        public int ParameterId { get; }

        /// <summary>
        /// Alias of IsDisabled: reading or setting either one uses the same value.
        /// </summary>
        public bool IsHidden
        {
            get => IsDisabled;
            set => IsDisabled = value;
        }

        /// <summary>
        /// Starts as "Horizontal" unless overwritten.
        /// </summary>
        public string Orientation { get; set; } = "Horizontal";

        // Frame settings that the metadata carries.
        public bool IsLoginWindow { get; set; }
        public bool IsOffline { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsActive { get; set; }
        public bool IsManualGeofenceFrame { get; set; }
        public bool IsLocked { get; set; }
        public bool HiddenByDefault { get; set; }
        public bool DisableValidation { get; set; }
        public bool DisableScheduleMode { get; set; }
        public bool DisableGeofenceMode { get; set; }
        public bool DisableResetImportFactory { get; set; }
        public bool DisableChanges { get; set; }
        public bool OnApplyChangesCleanUpParameterCache { get; set; }
        public bool ExcludeFromConverterAllTables { get; set; }
        public string? Default { get; set; }
    }
}
