namespace MetadataGenerator.Models
{
    /// <summary>
    /// Layout element that can be filled from parameters and then pruned when empty.
    /// </summary>
    public interface ILayoutElement
    {
        /// <summary>
        /// Removes empty components in layout frame
        /// </summary>
        public void RemoveEmptyComponents( ConfigurationContext context );

        /// <summary>
        /// Checks if the layout frame can be removed
        /// </summary>
        public bool CanRemove( ConfigurationContext context );

        /// <summary>
        /// Fills the layout element with components from params collection
        /// </summary>
        public void Fill( LayoutContext layoutContext, ContainerContext containerContext );
    }
}
