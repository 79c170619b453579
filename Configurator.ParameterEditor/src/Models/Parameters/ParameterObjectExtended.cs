/*
 * Device parameter with extra values; Contains matches either that list or the single Value.
 */
using System.Linq;
using Configurator.Shared.Web.Configuration;

namespace Configurator.ParameterEditor.Models.Parameters;

public record ParameterObjectExtended : RawDeviceParameter
{
    public string[] Values { get; init; } = [];

    public bool Contains(string value) => Values.Contains(value) || Value == value;
}
