namespace MetadataGenerator.Models.Layout;

/// <summary>
/// Modal type.
/// </summary>
public enum ModalType
{
    /// <summary>
    /// Unknown
    /// </summary>
    Unknown,

    /// <summary>
    /// General modal sets only title.
    /// </summary>
    Default,

    /// <summary>
    /// Switchable modal.
    /// </summary>
    Switchable,

    /// <summary>
    /// Records schedule modal.
    /// </summary>
    RecordsSchedule,

    /// <summary>
    /// SMS events modal.
    /// </summary>
    SmsEvents,

    /// <summary>
    /// Weekly schedule modal.
    /// </summary>
    WeeklySchedule
}
