/*
 * Evaluates boolean condition strings against a device by registering a wrapper around it as the
 * variable Device in a DynamicExpresso interpreter. The constructor sets that variable once, so
 * every later EvaluateBool call reads the same device. The wrapper's members turn a null device or
 * null feature data into false instead of an error.
 */
using Configurator.Device;
using Configurator.Device.Conventions;
using System;

namespace MetadataGenerator
{
    internal class ExpressionEvaluator
    {
        private readonly DynamicExpresso.Interpreter _interpreter;

        public ExpressionEvaluator(CurrentDevice currentDevice)
        {
            _interpreter = new DynamicExpresso.Interpreter();

            // The device may be null here; the wrapper, not the interpreter, handles that case.
            var deviceContext = new DeviceContext(currentDevice);

            _interpreter.SetVariable("Device", deviceContext);
        }

        // supported functions; check getters of class DeviceContext
        // bool Device.HasFwHwFeatureBits(int bitNumber1, int bitNumber2...)
        // bool Device.HasTetraFeatureBits(int bitNumber1, int bitNumber2...)
        // bool Device.Online
        // bool Device.SupportsLvcanFileUpload
        // example: "Device.HasFwHwFeatureBits(38, 39) && Device.Online"
        public bool EvaluateBool(string expression) => _interpreter.Eval<bool>(expression);

        private sealed class DeviceContext
        {
            private readonly CurrentDevice _currentDevice;

            public DeviceContext(CurrentDevice currentDevice)
            {
                _currentDevice = currentDevice;
            }

            public bool Online => _currentDevice?.Connected ?? false;

            public bool SupportsLvcanFileUpload => _currentDevice?.SupportsLvcanFileUpload ?? false;

            public bool HasFwHwFeatureBits(params int[] bitNumbers) => HasFeatureBits(_currentDevice?.FwHwFeatures, bitNumbers);
            public bool HasTetraFeatureBits(params int[] bitNumbers) => HasFeatureBits(_currentDevice?.TetraFeatures, bitNumbers);

            /// <summary>
            /// Null features, such as when no device is set, give false; otherwise the bit check is
            /// left to HasFeatures.
            /// </summary>
            private static bool HasFeatureBits<TFeatureBits>(ULongFeatureBitsWrapper<TFeatureBits> features, params int[] bitNumbers) where TFeatureBits : Enum => features?.HasFeatures(bitNumbers) ?? false;
        }
    }
}
