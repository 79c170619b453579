/*
 * Models one layout block read from XML, which holds segments and an optional SMS event list. Enum
 * settings are stored as XML strings and fall back to a default when the text cannot be parsed.
 * Fill links the switch parameter, builds the accordion, and fills every child segment with a
 * context named after this block. RemoveEmptyComponents prunes the children, and CanRemove then
 * reports whether anything is left.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Extensions;
using MetadataGenerator.Models.Layout.ModelBases;
using MetadataGenerator.Models.Lists;

namespace MetadataGenerator.Models.Layout
{
    public class Block : SwitchableLayoutBase, ILayoutElement, IDependable
    {
        [XmlAttribute]
        public string AccordionName { get; set; }

        public Accordion AccordionProperties { get; set; }

        [XmlAttribute]
        public bool Border { get; set; }

        [XmlAttribute]
        public bool Separator { get; set; }

        [XmlAttribute("JustifyContent")]
        public string JustifyContentString
        {
            get => JustifyContent.ToString();
            // A null value or text that Enum.TryParse rejects, such as a misspelled name, gives
            // Center instead of throwing during deserialization.
            set => JustifyContent = System.Enum.TryParse<ContentAlignment>(value, out var contentAlignment)
                ? contentAlignment
                : ContentAlignment.Center;
        }
        
        /// <summary>
        /// Not written to XML itself; the string property above carries the value, and its getter
        /// writes the enum name back.
        /// </summary>
        [XmlIgnore]
        public ContentAlignment JustifyContent { get; set; }
        
        [XmlAttribute("Orientation")]
        public string OrientationString
        {
            get => Orientation.ToString();
            // Same fallback scheme as JustifyContent, with Vertical as the default.
            set => Orientation = System.Enum.TryParse<Orientation>(value, out var orientation) ? orientation : Orientation.Vertical;
        }
        
        [XmlIgnore]
        public Orientation Orientation { get; set; }
        
        /// <summary>
        /// No wrapper element: each Segment element sits directly under the Block element.
        /// </summary>
        [XmlElement("Segment")]
        public List<Segment> Segments { get; set; } = [];

        [XmlElement("SmsEventList")]
        public SmsEventList SmsEventList { get; set; }
        
        [XmlAttribute]
        public string VisibilityDependOn { get; set; }
        [XmlAttribute]
        public string VisibilityDependOnId { get; set; }
        [XmlAttribute]
        public string VisibilityDependOnValues { get; set; }
        [XmlAttribute]
        public string VisibilityDependOnMask { get; set; }
        [XmlAttribute]
        public string InvisibilityDependOnValues { get; set; }

        [XmlAttribute]
        public string DisableOnValues { get; set; }

        [XmlAttribute]
        public string VisibilityDependOnIdDelta { get; set; }

        [XmlAttribute]
        public string DependsOnList { get; set; }

        [XmlAttribute]
        public bool DisableValidation { get; set; }

        public ListConfiguration ListConfig { get; set; }

        public void RemoveEmptyComponents(ConfigurationContext context)
        {
            // The callback lets the SMS event list clear this property when it reports itself
            // empty.
            SmsEventList?.RemoveEmptyComponents(() => SmsEventList = null, context);
            Segments?.RemoveEmptyComponents(context);
            SwitchComponent?.RemoveEmptyComponents(() => SwitchComponent = null, context);
        }

        /// <summary>
        /// The block is removable only when it has no switch, no segments and no SMS event list;
        /// context is not consulted.
        /// </summary>
        public bool CanRemove(ConfigurationContext context)
        {
            if (SwitchComponent != null) return false;
            // A null Segments list counts as empty.
            if ((Segments?.Count ?? 0) != 0) return false;
            return SmsEventList == null;
        }
        
        public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
        {
            // A SwitchId of 0 means no switch. An id the parser does not know leaves the switch
            // unset.
            if (SwitchId != 0)
            {
                var parameter = layoutContext.UiItemsParser.GetParameterById(SwitchId);
                if (parameter != null) this.SetupSwitch(parameter);
            }
            SetAccordion();
            // One context is shared by all segments: it carries this block's Name and keeps the
            // parent's geozone and keep mark.
            var segmentContainerContext = new ContainerContext
            {
                ContainerName = Name,
                GeozoneId = containerContext.GeozoneId,
                MarkToKeep = containerContext.MarkToKeep
            };
            foreach (var component in Segments ?? [])
            {
                component.Fill(layoutContext, segmentContainerContext);
            }
            // Segments inside the SMS event list get the same context as direct segments.
            foreach (var segment in SmsEventList?.Segments ?? [])
            {
                segment.Fill(layoutContext, segmentContainerContext);
            }
        }

        private void SetAccordion()
        {
            // An empty AccordionName leaves any existing AccordionProperties unchanged.
            if (!string.IsNullOrEmpty(AccordionName))
            {
                AccordionProperties = new Accordion { Name = AccordionName };
            }
        }
    }
}
