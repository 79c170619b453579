/*
 * Per-session record of its id, chosen language and expiration time.
 */
using System;

namespace Configurator.Data.Settings
{
    public class Session
    {
        public Guid SessionGuid { get; set; }
        public string SelectedLanguage { get; set; }
        public DateTimeOffset ExpirationDate { get; set; }
    }
}
