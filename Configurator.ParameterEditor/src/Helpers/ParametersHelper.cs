/*
 * Filters parameter lists down to those the connected device reports, for two item shapes:
 * ParameterContext and ParameterObjectWithType. Each public overload wraps items in a private
 * adapter that exposes a numeric id and a log label. A shared iterator keeps items whose id is
 * among the device's ParameterResponses keys and logs a warning for each dropped one. Enumeration
 * is lazy: argument checks, the connection check and key parsing run only when enumeration starts,
 * and each new enumeration reads the responses again.
 */
using System.Collections.Generic;
using System.Linq;
using Configurator.Base;
using Configurator.Device;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web.Configuration;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;

namespace Configurator.ParameterEditor.Helpers;

public static class ParametersHelper
{
    /// <summary>
    /// Gives both item shapes one view so the filter needs a single code path. Id is matched
    /// against device keys, and DisplayString appears only in log text.
    /// </summary>
    private interface IParameterWrapper
    {
        ulong Id { get; }
        string DisplayString { get; }
    }

    private sealed class ParameterObjectWrapper : IParameterWrapper
    {
        private readonly RawDeviceParameter _parameter;

        public ParameterObjectWrapper([NotNull] RawDeviceParameter parameter)
        {
            _parameter = EnsureThat.EnsureArg6.IsNotNull(parameter, null, nameof(parameter));
        }

        public ulong Id => (ulong)_parameter.Id;

        public string DisplayString => $"Id={Id}";
    }

    private sealed class ParameterContextWrapper : IParameterWrapper
    {
        private readonly ParameterContext _parameter;

        public ParameterContextWrapper([NotNull] ParameterContext parameter)
        {
            _parameter = EnsureThat.EnsureArg6.IsNotNull(parameter, null, nameof(parameter));
            // Checked up front because Id and DisplayString both dereference ParameterProperties.
            EnsureThat.EnsureArg6.IsNotNull(parameter.ParameterProperties, null, $"{nameof(parameter)}.{nameof(parameter.ParameterProperties)}");
        }

        public ulong Id => (ulong)_parameter.ParameterProperties.ParameterId;

        public string DisplayString => $"`{_parameter.ParameterProperties.Label}` (Id={Id})";
    }

    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    public static IEnumerable<ParameterContext> RemoveParametersNotReportedByDevice(CurrentDevice currentDevice, IEnumerable<ParameterContext> parameterContexts)
    {
        return RemoveParametersNotReportedByDevice(currentDevice, parameterContexts, parameterContext => new ParameterContextWrapper(parameterContext));
    }

    public static IEnumerable<ParameterObjectWithType> RemoveParametersNotReportedByDevice(CurrentDevice currentDevice, IEnumerable<ParameterObjectWithType> parameters)
    {
        return RemoveParametersNotReportedByDevice(currentDevice, parameters, parameter => new ParameterObjectWrapper(parameter));
    }

    private static IEnumerable<TParam> RemoveParametersNotReportedByDevice<TParam>(CurrentDevice currentDevice, IEnumerable<TParam> parameters, System.Func<TParam, IParameterWrapper> wrapFunc)
    {
        EnsureThat.EnsureArg6.IsNotNull(currentDevice, null, nameof(currentDevice));
        EnsureThat.EnsureArg6.IsNotNull(parameters, null, nameof(parameters));
        EnsureThat.EnsureArg6.IsNotNull(wrapFunc, null, nameof(wrapFunc));

        // Because this method is an iterator, the exception surfaces at the first MoveNext, not
        // when an overload is called.
        if (!currentDevice.Connected)
        {
            throw new System.InvalidOperationException("Device is not connected");
        }

        // Keys are parsed as unsigned integers, so "007" matches id 7, and a negative or
        // non-numeric key throws and ends the enumeration. For example, keys "5" and "12" give {5,
        // 12}, so an item with id 12 passes and id 7 is dropped. The set also collapses duplicate
        // keys.
        var supportedParameterKeys = new HashSet<ulong>(currentDevice.ParameterResponses.Select(param => ulong.Parse(param.Key)));

        foreach (TParam parameter in parameters)
        {
            // One wrapper per item, used only for the membership check and the warning text.
            IParameterWrapper wrapper = wrapFunc(parameter);
            if (supportedParameterKeys.Contains(wrapper.Id))
            {
                yield return parameter;
            }
            else
            {
                // The placeholder receives the wrapper's display string, such as "Id=7" for raw
                // objects or "`Mode` (Id=7)" for contexts. The item is not yielded.
                Logger.LogWarning("Parameter {ParameterId} is not supported by the device", wrapper.DisplayString);
            }
        }
    }
}
