/*
 * Binds the 64-bit feature mask wrapper to the firmware/hardware bit positions.
 */
namespace Configurator.Device.Conventions;

public sealed class FwHwFeatures : ULongFeatureBitsWrapper<FwHwFeatureBits>;
