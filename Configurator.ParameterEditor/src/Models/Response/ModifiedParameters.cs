/*
 * Response listing the modified parameters together with the configuration and recovery password
 * states.
 */
using System.Collections.Generic;
using Configurator.Shared.Web.Configuration;

namespace Configurator.ParameterEditor.Models.Response;

public record ModifiedParameters(
    List<ModifiedParameter> Parameters,
    ConfigurationPasswordState ConfigurationPasswordState,
    ConfigurationPasswordState RecoveryConfigurationPasswordState);
