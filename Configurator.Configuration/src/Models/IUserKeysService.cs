using System.Text.Json.Serialization;
using Configurator.Shared.Web;

namespace Configurator.Configuration.Models;


/// <summary>
/// Serialized by name rather than number, so renaming a member changes the stored JSON.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UserKeyType
{
    /// <summary>
    /// Zero is the default, so a value missing from input reads as Unknown.
    /// </summary>
    Unknown = 0,
    FotaApiKey = 1,
    SpecFWKey = 2,
    ExpFWKey = 3,
    DtbUpdateKey = 4,
    ModemFWUpdateKey = 5,
    CanFWUpdateKey = 6,
    BluetoothFWUpdateKey = 7,
    FwBundleUpdateKey = 8,
}

/// <summary>
/// Also serialized by name; Unknown is the default for a missing value.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UserKeyStatus
{
    Unknown = 0,
    Active = 1,
    Expired = 2,
    NotVerified = 3,
}

/// <summary>
/// For keeping the user key from transfers portal or other places, precluding its expiration
/// </summary>
public interface IUserKeysService
{
    event EventHandler KeyAdded;
    event EventHandler KeyRemoved;
    Result<UserKey> AddKey(UserKey key);
    Result<UserKey[]> GetAllKeys();
    Result<UserKey[]> GetAllActiveKeys();

    /// <summary>
    /// Yields raw key strings instead of UserKey objects, filtered to active keys of one type.
    /// </summary>
    public Result<string[]> GetActiveKeyValuesOfType(UserKeyType keyType);

    /// <summary>
    /// Retrieve a key from available keys list with the given id
    /// </summary>
    Result<UserKey> GetKey(int id);

    Result DeleteKey(int id);
    Result DeleteKeys(int[] ids);

    /// <summary>
    /// Create a parsed <see cref="UserKey" /> object from provided <paramref name="keyString" />
    /// </summary>
    Result<UserKey> ParseKey(string keyString);
}
