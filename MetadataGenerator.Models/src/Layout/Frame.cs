/*
 * Models a switchable layout frame that holds blocks and can be linked by name to a modal frame.
 * Fill runs in a fixed order: accordions, then switch, then modal, then blocks.
 * RemoveEmptyComponents prunes blocks, logs which ones were dropped by comparing against a
 * snapshot, and then prunes the modal. CanRemove can remove a frame for its device family or
 * evaluation flag even when it has content.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Configurator.Base;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.Models.Layout.Geofence;
using MetadataGenerator.Models.Layout.ModelBases;
using Microsoft.Extensions.Logging;

namespace MetadataGenerator.Models.Layout
{
    /// <summary>
    /// Frames serialized to JSON through the Frame type carry a "base" or "manualGeofence"
    /// discriminator, so ManualGeofenceFrame instances keep their type.
    /// </summary>
    [JsonDerivedType(typeof(Frame), typeDiscriminator: "base")]
    [JsonDerivedType(typeof(ManualGeofenceFrame), typeDiscriminator: "manualGeofence")]
    public class Frame : SwitchableLayoutBase, IDependable, ILayoutElement
    {
        private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

        /// <summary>
        /// Virtual, so derived frames can report another type; a plain Frame reports Base.
        /// </summary>
        [XmlIgnore]
        public virtual FrameType Type => FrameType.Base;

        /// <summary>
        /// Kept as a plain string, unlike Block's parsed enum, and defaults to "Horizontal" when
        /// the attribute is absent.
        /// </summary>
        [XmlAttribute]
        public string Orientation { get; set; } = "Horizontal";

        [XmlAttribute]
        public string AccordionName { get; set; }

        [XmlAttribute]
        public string VisibilityDependOn { get; set; }

        [XmlIgnore]
        public string LocalizationKey => Name;

        public Accordion AccordionProperties { get; set; }

        [XmlAttribute]
        public string IoContainerName { get; set; }

        public Accordion IoContainerProperties { get; set; }

        [XmlAttribute]
        public string VisibilityDependOnId { get; set; }

        [XmlAttribute]
        public string DisableOnValues { get; set; }

        [XmlElement("Block")]
        public List<Block> Blocks { get; set; } = [];

        [XmlElement("LinkBox")]
        public List<LinkBox> LinkBoxes { get; set; }
        
        [XmlAttribute]
        public string InvisibilityDependOnValues { get; set; }

        [XmlAttribute]
        public string GoToTooltip { get; set; }
    

        [XmlAttribute]
        public string LinkToModal { get; set; }

        [XmlAttribute]
        public string DependsOnList { get; set; }

        [XmlAttribute]
        public string VisibilityDependOnIdDelta { get; set; }

        /// <summary>
        /// Not read from XML; AddModal sets it during Fill from LinkToModal.
        /// </summary>
        [XmlIgnore]
        public Frame Modal { get; set; }

        [XmlAttribute]
        public string VisibilityDependOnValues { get; set; }

        [XmlAttribute]
        public string VisibilityDependOnMask { get; set; }

        [XmlAttribute]
        public bool KeepEmptyWithModal { get; set; }
        
        [XmlAttribute]
        public string Family { get; set; }

        [XmlAttribute]
        public bool Loginwindow { get; set; }

        [XmlAttribute]
        public bool DisableValidation { get; set; }

        [XmlAttribute]
        public bool DisableScheduleMode { get; set; }

        [XmlAttribute]
        public bool DisableGeofenceMode { get; set; }

        [XmlAttribute]
        public bool DisableResetImportFactory { get; set; }

        [XmlAttribute]
        public bool DisableChanges { get; set; }

        [XmlAttribute]
        public bool OnApplyChangesCleanUpParameterCache { get; set; }

        [XmlAttribute]
        public bool ExcludeFromConverterAllTables { get; set; }

        [XmlAttribute]
        public string ManualGeofenceReferences { get; set; }

        [XmlAttribute]
        public string DefaultManualGeofence { get; set; }

        public void RemoveEmptyComponents(ConfigurationContext context)
        {
            if (Blocks == null) return;
            // The list is copied before pruning, so LogRemovedComponents can compare the before
            // and after sets of blocks.
            var notModifiedBlocks = Blocks.ToArray();
            Blocks?.RemoveEmptyComponents(context);
            context.LogRemovedComponents(this, notModifiedBlocks, Blocks);
            // The modal is pruned after the blocks, and its callback clears Modal when the modal
            // reports itself empty.
            Modal?.RemoveEmptyComponents(() => Modal = null, context);
        }

        /// <summary>
        /// Checks run in order. A family mismatch or hidden evaluation frame is removed outright,
        /// before KeepEmptyWithModal or emptiness are looked at.
        /// </summary>
        public bool CanRemove(ConfigurationContext context)
        {
            if (!string.IsNullOrEmpty(Family))
            {
                // Example: Family "AT" on a non-AT device is removed, and any other non-empty
                // Family on an AT device is removed. An empty Family skips both checks.
                if (Family == "AT" && !context.IsAtDevice) return true;
                if (Family != "AT" && context.IsAtDevice) return true;
            }

            if (context.HideEvaluationMenus && Evaluation) return true;
            
            // The keep flag only applies once Fill has actually attached a modal; otherwise the
            // emptiness check decides.
            if (KeepEmptyWithModal && Modal != null) return false;
            
            // Only blocks and the switch count as content; LinkBoxes are not considered.
            return (Blocks?.Count ?? 0) == 0 && SwitchComponent == null;
        }

        public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
        {
            // Blocks get the parent's context unchanged, unlike Block, which gives its segments a
            // new context named after itself.
            SetAccordion();
            SetSwitch(layoutContext);
            AddModal(layoutContext, containerContext);
            foreach (var block in Blocks ?? [])
            {
                block.Fill(layoutContext, containerContext);
            }
        }

        private void SetAccordion()
        {
            if (!string.IsNullOrEmpty(AccordionName))
            {
                AccordionProperties = new Accordion { Name = AccordionName };
            }

            if (!string.IsNullOrEmpty(IoContainerName))
            {
                IoContainerProperties = new Accordion { Name = IoContainerName };
            }
        }
        
        private void SetSwitch(LayoutContext layoutContext)
        {
            // A SwitchId of 0 means no switch; a parameter the parser does not find leaves it
            // unset.
            if (SwitchId == 0) return;
            var parameter = layoutContext.UiItemsParser.GetParameterById(SwitchId);
            if (parameter != null) this.SetupSwitch(parameter);
        }

        private void AddModal(LayoutContext layoutContext, ContainerContext containerContext)
        {
            if (string.IsNullOrWhiteSpace(LinkToModal)) return;
            
            // Takes the first modal whose Name matches exactly. The shared instance from
            // LayoutModals is filled and attached, so frames that link the same name refer to one
            // object.
            var modal = layoutContext.LayoutModals.Modals.Find(modal => modal.Name == LinkToModal);

            if (modal == null)
            {
                // A missing modal only logs a warning, and Modal stays null.
                Logger.LogWarning("Could not find modal `{ModalName}` for frame `{FrameName}`", LinkToModal, Name);
                return;
            }

            // MarkToKeep is true only when the runtime type is exactly ManualGeofenceFrame, and it
            // replaces the parent's flag instead of combining with it.
            var modalContainerContext = new ContainerContext
            {
                ContainerName = containerContext.ContainerName,
                GeozoneId = containerContext.GeozoneId,
                MarkToKeep = modal.GetType() == typeof(ManualGeofenceFrame)
            };
            modal.Fill(layoutContext, modalContainerContext);
            Modal = modal;
        }
    }
}
