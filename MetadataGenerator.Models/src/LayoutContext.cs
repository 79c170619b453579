using MetadataGenerator.Models.Layout;

namespace MetadataGenerator.Models
{
    /// <summary>
    /// Represents the context for layouts.
    /// </summary>
    public class LayoutContext
    {
        /// <summary>
        /// Gets or sets the UI items parser.
        /// </summary>
        public IUiItemsParser UiItemsParser { get; init; }

        /// <summary>
        /// Gets or sets a value indicating whether the device is connected.
        /// </summary>
        public bool IsDeviceConnected { get; init; }

        /// <summary>
        /// Gets or sets the layout modal.
        /// </summary>
        public LayoutModals LayoutModals { get; init; }
    }

    /// <summary>
    /// Represents the context for containers.
    /// </summary>
    public class ContainerContext
    {
        /// <summary>
        /// Gets or sets the name of the container.
        /// </summary>
        public string ContainerName { get; init; }

        /// <summary>
        /// Gets or sets the geozone ID of the container.
        /// </summary>
        public int? GeozoneId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to mark the container to keep.
        /// </summary>
        public bool MarkToKeep { get; init; }
    }
}
