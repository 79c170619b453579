/*
 * Binds the 64-bit feature mask wrapper to the Tetra bit positions.
 */
namespace Configurator.Device.Conventions;

public class TetraFeatures : ULongFeatureBitsWrapper<TetraFeatureBits>;
