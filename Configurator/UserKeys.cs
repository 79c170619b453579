using Configurator.Configuration.Models;
using Configurator.Shared.Web;

namespace Configurator;

/// <summary>
/// The user-key store: it keeps the keys a user adds, but verifies none (the key format and its
/// signature check are not part of this program), so no key is ever active and the updates that
/// need one refuse.
/// </summary>
internal sealed class UserKeys : IUserKeysService
{
    private readonly List<UserKey> _keys = [];

    public event EventHandler? KeyAdded;
    public event EventHandler? KeyRemoved;

    public Result<UserKey> AddKey(UserKey key)
    {
        key.Id = _keys.Count == 0 ? 1 : _keys.Max(k => k.Id) + 1;
        key.Status = UserKeyStatus.NotVerified;
        key.Created = DateTime.UtcNow;
        _keys.Add(key);
        KeyAdded?.Invoke(this, EventArgs.Empty);
        return Result.Ok(key);
    }

    public Result<UserKey[]> GetAllKeys() => Result.Ok(_keys.ToArray());

    public Result<UserKey[]> GetAllActiveKeys() => Result.Ok(_keys.Where(k => k.Status == UserKeyStatus.Active).ToArray());

    public Result<string[]> GetActiveKeyValuesOfType(UserKeyType keyType) =>
        Result.Ok(_keys.Where(k => k.Status == UserKeyStatus.Active && k.KeyEntries.ContainsKey(keyType))
                       .Select(k => k.KeyEntries[keyType]).ToArray());

    public Result<UserKey> GetKey(int id) =>
        _keys.Find(k => k.Id == id) is { } key ? Result.Ok(key) : Result.Fail<UserKey>($"No key {id}", errorType: ErrorType.NotFound);

    public Result DeleteKey(int id)
    {
        if (_keys.RemoveAll(k => k.Id == id) == 0) return Result.Fail($"No key {id}", errorType: ErrorType.NotFound);
        KeyRemoved?.Invoke(this, EventArgs.Empty);
        return Result.Ok();
    }

    public Result DeleteKeys(int[] ids) => ids.Select(DeleteKey).FirstOrDefault(r => r.IsFailure) ?? Result.Ok();

    /// <summary>
    /// Keeps the text as the key's name; what it grants cannot be read without verifying it.
    /// </summary>
    public Result<UserKey> ParseKey(string keyString) =>
        string.IsNullOrWhiteSpace(keyString)
            ? Result.Fail<UserKey>("Empty key")
            : Result.Ok(new UserKey { Name = keyString.Trim(), Description = string.Empty, Signature = string.Empty, Status = UserKeyStatus.NotVerified });
}
