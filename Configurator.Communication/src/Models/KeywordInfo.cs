/*
 * Describes the device's configuration-security state: whether the request succeeded, whether a
 * key is set, whether the user is authorized or locked out, and how many attempts remain. It is
 * built from explicit flags, from five text fields, or from a device response. For a response, the
 * first message present decides the values. The active key type is turned into localized prompt
 * texts.
 */
using System;
using Configurator.Device.Enums;
using Configurator.StaticResources;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models;

public sealed class KeywordInfo
{
    private const int DefaultAttemptsLeft = 5;

    public KeywordInfo(bool isSuccess, bool isSecured)
    {
        ResultSuccess = isSuccess;
        IsSecured = isSecured;
    }

    /// <summary>
    /// Fields must come in this order: success, secured, authorized, locked, retries. A flag is
    /// true only for exactly "1", and a retry count that does not parse leaves RetryLeft at 0.
    /// </summary>
    public KeywordInfo(string[] strings)
    {
        if (strings.Length != 5)
        {
            throw new ArgumentOutOfRangeException(nameof(strings), strings.Length, "Array size must be 5");
        }

        ResultSuccess = string.Equals(strings[0], "1", StringComparison.Ordinal);
        IsSecured = string.Equals(strings[1], "1", StringComparison.Ordinal);
        IsAuthorized = string.Equals(strings[2], "1", StringComparison.Ordinal);
        IsLocked = string.Equals(strings[3], "1", StringComparison.Ordinal);

        if (int.TryParse(strings[4], out var retryLeft))
        {
            RetryLeft = retryLeft;
        }
    }

    public KeywordInfo(RootResponse? rootResponse)
    {
        // A null response leaves the flags false and RetryLeft at zero.
        if (rootResponse == null)
        {
            return;
        }

        // These defaults stand unless a later branch overrides them. The branches are checked in
        // order and the first message present wins, so an Ack keeps exactly these values.
        ResultSuccess = true;
        IsAuthorized = true;
        IsLocked = false;
        RetryLeft = DefaultAttemptsLeft;
        KeyType = ConfigurationKeyType.NoKey;

        if (rootResponse.Ack != null)
        {
            IsAuthorized = true;
            return;
        }

        if (rootResponse.Nack != null)
        {
            IsAuthorized = false;
            IsSecured = true;
            return;
        }

        if (rootResponse.CfgsecActiveKey != null)
        {
            IsAuthorized = rootResponse.CfgsecActiveKey.KeyNo == CfgSecKey.NoKey;
            IsSecured = rootResponse.CfgsecActiveKey.KeyNo != CfgSecKey.NoKey;
            IsLocked = rootResponse.CfgsecActiveKey.KeyNo == CfgSecKey.Dmk;
            RetryLeft = (int)rootResponse.CfgsecActiveKey.AttemptsLeft;
            // The key number is cast by its numeric value, so CfgSecKey and ConfigurationKeyType
            // must keep matching values.
            KeyType = (ConfigurationKeyType)rootResponse.CfgsecActiveKey.KeyNo;

            return;
        }

        if (rootResponse.CfgsecKeysStatus != null)
        {
            HasPrimaryPassword = rootResponse.CfgsecKeysStatus.PrimaryKeyStatus
                is CfgSecKeyStatus.Configured;
            HasRecoveryPassword = rootResponse.CfgsecKeysStatus.RecoveryKeyStatus
                is CfgSecKeyStatus.Configured;
            // IsSecured is still false at this point, so it ends up equal to HasPrimaryPassword. A
            // configured recovery key alone does not mark the device as secured.
            IsSecured |= HasPrimaryPassword;

            return;
        }

        if (rootResponse.CfgsecDmk != null)
        {
            // A non-empty DMK marks the device as both secured and locked.
            IsSecured = IsLocked = !string.IsNullOrEmpty(rootResponse.CfgsecDmk.Dmk);
        }
    }

    public bool ResultSuccess { get; set; }
    public bool IsSecured { get; set; }
    public bool HasPrimaryPassword { get; set; }
    public bool HasRecoveryPassword { get; set; }
    public bool IsAuthorized { get; set; }
    public bool IsLocked { get; set; }
    public int RetryLeft { get; set; }
    public ConfigurationKeyType KeyType { get; set; }

    public string UnauthorizedMessageTitle
    {
        get
        {
            // For NoKey or any other key type, the generic password prompt is shown only when the
            // device is secured; otherwise the title is empty.
            return KeyType switch
            {
                ConfigurationKeyType.Primary => Resources.ConfigurationPasswordPrimaryRequired,
                ConfigurationKeyType.Recovery => Resources.ConfigurationPasswordRecoveryRequired,
                ConfigurationKeyType.Dmk => Resources.ConfigurationPasswordDmkRequired,
                _ => IsSecured ? Resources.EnterPassword : string.Empty
            };
        }
    }

    public string UnauthorizedMessageDetails
    {
        get
        {
            return KeyType switch
            {
                ConfigurationKeyType.Primary => Resources.ConfigurationPasswordPrimaryRequired__Description_,
                ConfigurationKeyType.Recovery => Resources.ConfigurationPasswordRecoveryRequired__Description_,
                ConfigurationKeyType.Dmk => Resources.ConfigurationPasswordDmkRequired__Description_,
                _ => string.Empty
            };
        }
    }

    public override string ToString()
    {
        return
            $"\r\n            {nameof(ResultSuccess)}: {ResultSuccess}," +
            $"\r\n            {nameof(KeyType)}: {KeyType}," +
            $"\r\n            {nameof(IsSecured)}: {IsSecured}," +
            $"\r\n            {nameof(HasPrimaryPassword)}: {HasPrimaryPassword}," +
            $"\r\n            {nameof(HasRecoveryPassword)}: {HasRecoveryPassword}," +
            $"\r\n            {nameof(IsAuthorized)}: {IsAuthorized}," +
            $"\r\n            {nameof(IsLocked)}: {IsLocked}," +
            $"\r\n            {nameof(RetryLeft)}: {RetryLeft}";
    }
}
