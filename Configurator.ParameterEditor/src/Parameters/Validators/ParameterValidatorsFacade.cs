/*
 * Chooses the validator for a parameter from its metadata and runs it. Collection parameters go to
 * one shared collection validator before any type lookup; other parameters are matched by their
 * ParameterType, with IpV6Address and the blob types checked as plain strings. Validate can change
 * the caller's value through ref. When no validator matches, it logs an error and returns a failed
 * Result instead of throwing.
 */
using System.Collections.Generic;
using Configurator.Base;
using Configurator.LayoutModels.Enums;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.Shared.Web;
using Microsoft.Extensions.Logging;

namespace Configurator.ParameterEditor.Parameters.Validators;

public static class ParameterValidatorsFacade
{
    private static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

    /// <summary>
    /// A type missing from this table makes GetValidatorForType return null and Validate fail.
    /// </summary>
    private static readonly IReadOnlyDictionary<ParameterType, ParameterValidator> Validators = 
        new Dictionary<ParameterType, ParameterValidator>
    {
        { ParameterType.String, new StringParameterValidator() },
        { ParameterType.Int32, new Int32ParameterValidator() },
        { ParameterType.UInt32, new UInt32ParameterValidator() },
        { ParameterType.Double, new DoubleParameterValidator() },
        { ParameterType.Float, new FloatParameterValidator() },
        { ParameterType.Byte, new ByteParameterValidator() },
        { ParameterType.Int16, new Int16ParameterValidator()},
        { ParameterType.UInt16, new UInt16ParameterValidator()},
        { ParameterType.Int64, new Int64ParameterValidator() },
        { ParameterType.UInt64, new UInt64ParameterValidator() },
        { ParameterType.IpV6Address, new StringParameterValidator() },
        { ParameterType.CtrlPageServerBlob, new StringParameterValidator() },
        { ParameterType.JuiceBundlePaperSizesBlob, new StringParameterValidator() }
    };

    private static readonly CollectionParameterValidator CollectionValidator = new();

    public static Result Validate(
        ParameterMetadata parameterMetadata,
        ref string value,
        ValidatorOptions validatorOptions)
    {
        // A null metadata argument throws here rather than yielding a failed Result.
        EnsureThat.EnsureArg.IsNotNull(parameterMetadata);

        ParameterValidator? validator = GetValidatorFor(parameterMetadata);
        if (validator is not null)
            return validator.Validate(parameterMetadata, ref value, validatorOptions);

        // The doubled braces leave {ParameterType} and {ParameterId} as template placeholders,
        // filled from the two arguments that follow.
        Logger.LogError($"No parameter validator exists for type {{ParameterType}}. ParameterId = {{ParameterId}}",
            parameterMetadata.ParameterType, parameterMetadata.GetParameterId());

        return Result.Fail($"No parameter validator exists for type {parameterMetadata.ParameterType}. ParameterId = {parameterMetadata.GetParameterId()}");
    }

    public static ParameterValidator? GetValidatorFor(ParameterMetadata parameterMetadata)
    {
        EnsureThat.EnsureArg.IsNotNull(parameterMetadata);

        // This check comes first, so a collection never reaches the per-type table.
        if (ParameterValidator.IsCollection(parameterMetadata))
            return CollectionValidator;

        return GetValidatorForType(parameterMetadata.ParameterType);
    }

    public static ParameterValidator? GetValidatorForType(ParameterType parameterType)
    {
        return Validators.GetValueOrDefault(parameterType);
    }
}
