/*
 * Describes elements controlled by a switch parameter, with defaults that report the switch id and
 * translate the switch component and tooltip.
 */
using System;
using System.Text.Json.Serialization;
using Configurator.LayoutModels.Disablable;
using Configurator.Shared.Web;

namespace Configurator.LayoutModels
{
    public interface ISwitchable
    {
        int SwitchId { get; set; }
        string SwitchValue { get; set; }
        string SwitchDefaultValue { get; set; }
        string SwitchOffValue { get; set; }
        string SwitchOnValue { get; set; }
        string DynamicSwitchId { get; set; }
        Component SwitchComponent { get; set; }
        DisabledTooltip DisabledTooltip { get; set; }
        /// <summary>
        /// Reports SwitchId as the parameter id unless the implementing type declares its own
        /// ParameterId.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public int ParameterId => SwitchId;

        /// <summary>
        /// Returns SwitchId for int and DynamicSwitchId (or an empty string) for string, and throws
        /// InvalidCastException for any other type.
        /// </summary>
        public T GetSwitchId<T>()
        {
            if (typeof(T) == typeof(int))
                return (T)(object)SwitchId;

            if (typeof(T) == typeof(string))
                return (T)(object)(DynamicSwitchId ?? string.Empty);

            throw new InvalidCastException($"Cannot cast parameter ID to type {typeof(T).FullName}");
        }

        /// <summary>
        /// Skips whichever of the two parts is null.
        /// </summary>
        public void TranslateSwitchable(IConfigurationTranslator translator)
        {
            SwitchComponent?.Translate(translator);
            DisabledTooltip?.Translate(translator);
        }
    }
}
