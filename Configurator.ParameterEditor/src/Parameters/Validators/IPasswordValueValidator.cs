/*
 * Asynchronously checks a password against the rules for a given configuration key type. It
 * accepts a cancellation token and reports the outcome as a Result.
 */
using System.Threading;
using System.Threading.Tasks;
using Configurator.Device.Enums;
using Configurator.Shared.Web;

namespace Configurator.ParameterEditor.Parameters.Validators;

public interface IPasswordValueValidator
{
    Task<Result> ValidateAsync(ConfigurationKeyType passwordType, string password, CancellationToken cancellationToken);
}
