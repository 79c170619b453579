namespace MetadataGenerator.Models.Enum
{
    /// <summary>
    /// Specialized types for file transfer control
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Unknown type (also used for standard transfer controls).
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Ibeacon file list.
        /// </summary>
        IbeaconList = 5,

        /// <summary>
        /// Ibutton file list.
        /// </summary>
        IbuttonList = 6
    }
}
