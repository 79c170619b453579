namespace Localization.Client;

/// <summary>
/// The help texts of HelpService.
/// </summary>
public static class Localized
{
    /// <summary>
    /// Takes one format argument, {0}. These are const, so the text is compiled into each caller,
    /// and callers in other assemblies must be rebuilt to see a change.
    /// </summary>
    public const string ParameterNotFoundFmt0 = "Parameter {0} not found.";
    public const string GetLayoutFail = "Get layout fail.";
    public const string No_information_is_available_for_this_block_name = "No information is available for this block name";
    public const string No_information_is_available_for_this_parameter = "No information is available for this parameter";
    public const string DetailedDescription = "Detailed description:";
    public const string Minimum = "Minimum";
    public const string Maximum = "Maximum";
    public const string MinTextLen = "Minimum text length";
    public const string MaxTextLen = "Maximum text length";
    public const string Default = "Default";
    public const string SmsParameterValue = "SMS parameter value";
    public const string SelectMultiple = "Select one or more options:";
    public const string SelectSingle = "Select one option:";
    public const string For_multiple_sources_set_up = "For multiple sources set up:";
}
