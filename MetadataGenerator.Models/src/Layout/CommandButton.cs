/*
 * Command button tied to a request id. Fill copies the acknowledgement id, timeout and label from
 * the matching custom button, and a button with a blank request id is removable.
 */
using MetadataGenerator.Models.Layout.ModelBases;
using System.Xml.Serialization;

namespace MetadataGenerator.Models.Layout
{
    public class CommandButton : LayoutBase, ILayoutElement
    {
        [XmlAttribute]
        public string RequestId { get; set; }
        public string ResponseAckId { get; set; }
        public long Timeout { get; set; }
        
        [XmlAttribute]
        public string ConfirmationMessageId { get; set; }

        public void RemoveEmptyComponents(ConfigurationContext context)
        {
        }

        public bool CanRemove(ConfigurationContext context) => string.IsNullOrWhiteSpace(RequestId);

        public void Fill(LayoutContext layoutContext, ContainerContext containerContext)
        {
            var command = layoutContext.UiItemsParser.GetCustomButtonByRequestId(RequestId);
            // An unknown request id leaves ResponseAckId, Timeout and Name at their deserialized
            // values.
            if (command == null) return;
            ResponseAckId = command.ResponseAckId;
            Timeout = command.Timeout;
            // The command's label replaces whatever Name was read from XML.
            Name = command.Label;
        }
    }
}
