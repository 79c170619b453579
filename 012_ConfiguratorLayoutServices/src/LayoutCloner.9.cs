using Configurator.Base.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Collection;
using Configurator.LayoutModels.Disablable;
using Configurator.LayoutModels.EcoCalculatorModels;
using Configurator.LayoutModels.IoItems;
using Configurator.LayoutModels.List;
using Configurator.LayoutModels.Localization;
using Configurator.LayoutModels.Lls;
using Configurator.LayoutModels.ScheduleModels;
using Configurator.LayoutModels.Slider;
using Riok.Mapperly.Abstractions;

namespace Configurator.LayoutServices;

public static partial class LayoutCloner
{
    /// <summary>
    /// Mapperly generates the body of each partial method here. Each ignored source member is left
    /// off the copy and keeps the value the constructor or initializer gives it, so a new member
    /// must be listed either here or as mapped.
    /// </summary>
    [MapperIgnoreSource(nameof(IoCanId.OptionalIfSpecifiedParams))]
    private static partial IoCanId MapToIoCanId(IoCanId source);

    /// <summary>
    /// Returns a new List, so adding to or removing from the clone's items leaves the source
    /// collection unchanged.
    /// </summary>
    private static partial List<IoItem> MapToListOfIoItem(IReadOnlyCollection<IoItem> source);

    [MapperIgnoreSource(nameof(OutputParameters.AxisNumber))]
    private static partial OutputParameters MapToOutputParameters(OutputParameters source);

    [MapperIgnoreSource(nameof(InputParameters.SpeedParameter))]
    private static partial InputParameters MapToInputParameters(InputParameters source);

    /// <summary>
    /// These settings are not copied from the source, so the clone does not keep the source's
    /// reference dates, start and end parameters or expression tree.
    /// </summary>
    [MapperIgnoreSource(nameof(ScheduleSettings.ExpressionTree))]
    [MapperIgnoreSource(nameof(ScheduleSettings.DefaultSelectedReferenceMonth))]
    [MapperIgnoreSource(nameof(ScheduleSettings.DefaultSelectedReferenceDayOfWeek))]
    [MapperIgnoreSource(nameof(ScheduleSettings.DefaultSelectedReferenceDayOfMonth))]
    [MapperIgnoreSource(nameof(ScheduleSettings.DefaultSelectedReferenceTime))]
    [MapperIgnoreSource(nameof(ScheduleSettings.ReferenceMonthIsCurrentMonth))]
    [MapperIgnoreSource(nameof(ScheduleSettings.ReferenceDayOfWeekIsCurrentDay))]
    [MapperIgnoreSource(nameof(ScheduleSettings.ReferenceDayOfMonthIsCurrentDay))]
    [MapperIgnoreSource(nameof(ScheduleSettings.ReferenceTimeIsCurrentTime))]
    [MapperIgnoreSource(nameof(ScheduleSettings.IsStartEndConditional))]
    [MapperIgnoreSource(nameof(ScheduleSettings.StartParameters))]
    [MapperIgnoreSource(nameof(ScheduleSettings.EndParameters))]
    private static partial ScheduleSettings MapToScheduleSettings(ScheduleSettings source);

    /// <summary>
    /// Start and end settings have their own mappers, so a settings object that holds them gets new
    /// instances rather than shared references.
    /// </summary>
    private static partial ScheduleStartSettings MapToScheduleStartSettings(ScheduleStartSettings source);

    private static partial ScheduleEndSettings MapToScheduleEndSettings(ScheduleEndSettings source);

    [MapperIgnoreSource(nameof(Thumb.DependsOnComponents))]
    private static partial Thumb MapToThumb(Thumb source);

    /// <summary>
    /// ThumbsValues, ValueUnits and SelectPath are not copied, so the clone starts without the
    /// source's values for them.
    /// </summary>
    [MapperIgnoreSource(nameof(Interval.ThumbsValues))]
    [MapperIgnoreSource(nameof(Interval.ValueUnits))]
    [MapperIgnoreSource(nameof(Interval.SelectPath))]
    private static partial Interval MapToInterval(Interval source);

    [MapperIgnoreSource(nameof(LlsCalibrationModal.LabelId))]
    [MapperIgnoreSource(nameof(LlsCalibrationModal.LlsMeasurementSchema))]
    [MapperIgnoreSource(nameof(LlsCalibrationModal.LlsPolynomialSchema))]
    private static partial LlsCalibrationModal MapToLlsCalibrationModal(LlsCalibrationModal source);

    /// <summary>
    /// Tank capacity, bar offsets and schemas are not copied, so they must be set again on the
    /// clone before use.
    /// </summary>
    [MapperIgnoreSource(nameof(LlsInformation.UsePolynomial))]
    [MapperIgnoreSource(nameof(LlsInformation.TankCapacity))]
    [MapperIgnoreSource(nameof(LlsInformation.BarFrequencyOffsets))]
    [MapperIgnoreSource(nameof(LlsInformation.LlsMeasurementSchema))]
    [MapperIgnoreSource(nameof(LlsInformation.LlsPolynomialSchema))]
    [MapperIgnoreSource(nameof(LlsInformation.AvailableBarIds))]
    private static partial LlsInformation MapToLlsInformation(LlsInformation source);
}
