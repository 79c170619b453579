/*
 * Error payload whose Title is "Error" when it is not given.
 */
namespace Configurator.Messaging.Models;

public record ErrorMessage(string Message, string Title = "Error");
