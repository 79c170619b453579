/*
 * Declares private partial methods that each take a layout model and return a value of the same
 * type, apart from the IoItem list method, which returns a List; the cloner uses them to copy the
 * nested parts of a layout. The Mapperly abstractions imported here come from the source-generator
 * library that can supply such mapping bodies.
 */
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
    /// These declarations have access modifiers and return types, so C# requires exactly one
    /// implementing declaration for each, with a matching signature, somewhere in this partial
    /// class.
    /// </summary>
    private static partial IoCanId MapToIoCanId(IoCanId source);

    /// <summary>
    /// Accepts any read-only collection but returns the concrete List type, so callers get a
    /// mutable list even when the input was read-only.
    /// </summary>
    private static partial List<IoItem> MapToListOfIoItem(IReadOnlyCollection<IoItem> source);

    private static partial OutputParameters MapToOutputParameters(OutputParameters source);

    private static partial InputParameters MapToInputParameters(InputParameters source);

    private static partial ScheduleSettings MapToScheduleSettings(ScheduleSettings source);

    private static partial ScheduleStartSettings MapToScheduleStartSettings(ScheduleStartSettings source);

    private static partial ScheduleEndSettings MapToScheduleEndSettings(ScheduleEndSettings source);

    private static partial Thumb MapToThumb(Thumb source);

    private static partial Interval MapToInterval(Interval source);

    private static partial LlsCalibrationModal MapToLlsCalibrationModal(LlsCalibrationModal source);

    private static partial LlsInformation MapToLlsInformation(LlsInformation source);
}
