/*
 * Names bit positions 0 through 16 in a 64-bit firmware/hardware feature mask. Each value is a bit
 * index, not a mask, and FwHwFeatures reads them that way.
 */
namespace Configurator.Device.Conventions;

public enum FwHwFeatureBits
{
    BleFunctionality = 0,
    OneWireTemperatureSensorsIds = 1,
    PassengerListSupported = 2,
    LoginListSupported = 3,
    TlsSupported = 4,
    BatterySupportedDevice = 5,
    CallFunctionalitySupported = 6,
    Accelerometer8GSupported = 7,
    Accelerometer16GSupported = 8,
    AutoApnSupport = 9,
    SerialFwUpdateDisabled = 10,
    GnssJammingSupport = 11,
    ESimDualProfileSupport = 12,
    ModemSupportsJamming = 13,
    BlueNrgSupported = 14,
    ObdOemActivation = 15,
    Adas = 16,
}
