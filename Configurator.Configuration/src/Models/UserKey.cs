/*
 * Models a stored user key with one string value per key type, plus an event-args wrapper that
 * carries such a key. The type label is derived from the entry keys, and the reported status from
 * the expiry date, which overrides any assigned status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configurator.StaticResources;

namespace Configurator.Configuration.Models
{
    public class UserKeyEventArgs(UserKey keyInfo) : EventArgs
    {
        public UserKey KeyInfo { get; } = keyInfo;
    }

    public class UserKey
    {
        private UserKeyStatus _status;

        public int Id { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Joins one localized label per entry key with commas, in dictionary order; an empty
        /// dictionary yields an empty string.
        /// </summary>
        public string TypeLabel => string.Join(',', KeyEntries.Keys.Select(GetTypeLabel));

        public string Description { get; set; }

        public DateOnly? ExpiresAt { get; set; }

        public string Signature { get; set; }

        public Dictionary<UserKeyType, string> KeyEntries { get; set; } = new();

		public UserKeyStatus Status 
        { 
            // Expiry wins, so a status set on an expired key stays hidden until ExpiresAt changes.
            get => IsExpired ? UserKeyStatus.Expired : _status; 
            set => _status = value; 
        }

		public bool IsExpired
        {
            get
            {
                if (ExpiresAt != null)
                {
                    // A key expiring today still counts as valid until the next UTC day.
                    return ExpiresAt.Value < DateOnly.FromDateTime(DateTime.UtcNow);
                }
                return false;
            }
        }

        public string StatusMessage { get; set; }

        public DateTime Created { get; set; }
        

        private static string GetTypeLabel(UserKeyType type)
        {
            // Types without a resource fall back to the enum member name.
            return type switch
            {
                UserKeyType.FotaApiKey => Resources.UserKey_FotaApiKey,
                UserKeyType.SpecFWKey => Resources.UserKey_SpecFWKey,
                UserKeyType.ExpFWKey => Resources.UserKey_ExpFWKey,
                UserKeyType.DtbUpdateKey => Resources.UserKey_DtbUpdateKey,
                UserKeyType.ModemFWUpdateKey => Resources.UserKey_ModemFWUpdateKey,
                UserKeyType.CanFWUpdateKey => Resources.UserKey_CanFWUpdateKey,
                UserKeyType.BluetoothFWUpdateKey => Resources.UserKey_BluetoothFWUpdateKey,
                _ => type.ToString()
            };
        }
    }

}
