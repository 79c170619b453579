/*
 * Decides whether a device-guide step tied to a parameter counts as checked. The parameter must
 * exist in the given contexts, hold a value that HasEmptyValue does not treat as empty, and pass
 * its type's validator with no options. A missing parameter or validator is logged as an error and
 * reported as unchecked instead of throwing.
 */
using System.Collections.Generic;
using Configurator.Base;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.ExtensionMethods;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Parameters.Validators;
using Microsoft.Extensions.Logging;

namespace Configurator.ParameterEditor.Helpers;

public class DeviceGuideParameterHelper
{
    private readonly ILogger _logger;

    public DeviceGuideParameterHelper(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.GetLogger(this);
    }

    public bool IsGuideStepChecked(int parameterId, IReadOnlyDictionary<int, ParameterContext> parameterContexts)
    {
        // Id 0 is rejected without a lookup or log entry. DeviceGuideUpdater also filters such
        // steps out before calling.
        if (parameterId == 0)
        {
            return false;
        }

        if (!parameterContexts.TryGetValue(parameterId, out ParameterContext parameterContext))
        {
            _logger.LogError("Could not find parameter with ID={ParameterId} used in device guide.", parameterId);
            return false;
        }

        if (parameterContext.ParameterProperties.HasEmptyValue())
        {
            return false;
        }

        ParameterValidator validator = ParameterValidatorsFacade.GetValidatorFor(parameterContext.ParameterProperties);

        if (validator == null)
        {
            _logger.LogError("Could not find validator for parameter with ID={ParameterId} used in device guide.", parameterId);
            return false;
        }

        // Validate takes the value by ref. Passing a local copy means any rewrite lands in the
        // local, not in ParameterProperties, and only IsSuccess is used.
        var value = parameterContext.ParameterProperties.ParameterValue;
        return validator.Validate(parameterContext.ParameterProperties, ref value, ValidatorOptions.None).IsSuccess;
    }
}
