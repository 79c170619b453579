/*
 * Checks a password by asking the device, through the communication layer's security commands,
 * whether the keyword is accepted for the given key type, and returns that result unchanged.
 */
using Configurator.Communication.CommandExecutors;
using Configurator.Device.Enums;
using Configurator.ParameterEditor.Parameters.Validators;
using Configurator.Shared.Web;

namespace Configurator.Communication;

public class OnlinePasswordValueValidator : IPasswordValueValidator
{
	private readonly ICommunication _communication;

	public OnlinePasswordValueValidator(ICommunication communication)
	{
		_communication = communication;
	}
    
	public async Task<Result> ValidateAsync(ConfigurationKeyType passwordType, string? password, CancellationToken cancellationToken)
	{
		return await _communication.Security.CheckKeyword(passwordType, password, cancellationToken);
	}
}
