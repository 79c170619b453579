namespace Configurator.LayoutModels.IoItems;

// The IoType names of an IO or CAN item's parts (relative parameter names in generic tables). Only
// their names are used.
public sealed class IoHighLevel;
public sealed class IoLowLevel;
public sealed class IoEventOnly;
public sealed class IoAveragingConstant;
public sealed class CanCanType;
public sealed class CanDataMask;
public sealed class CanCanId;
public sealed class CanCanSrc;
public sealed class CanTimeInterval;
