
/*
 * Works out from keyword info whether a password or an unlock is needed and how many password
 * attempts remain.
 */
namespace Configurator.Communication.Models
{
    public class SecurityInfo
    {
        public SecurityInfo(KeywordInfo keywordInfo)
        {
            // A password is required only when the info exists, is secured, is not yet authorized
            // and has retries left, so RetryLeft 0 gives false.
            bool requiresPassword = keywordInfo != null && !keywordInfo.IsAuthorized && keywordInfo.IsSecured && keywordInfo.RetryLeft > 0;
            // Null info gives no lock and zero attempts.
            bool requiresUnlock = keywordInfo?.IsLocked ?? false;
            int passwordAttemptsLeft = keywordInfo?.RetryLeft ?? 0;

            RequiresPassword = requiresPassword;
            RequiresUnlock = requiresUnlock;
            PasswordAttemptsLeft = passwordAttemptsLeft;
            KeywordInfo = keywordInfo;
        }

        public bool RequiresPassword { get; set; }
        public bool RequiresUnlock { get; set; }
        public int PasswordAttemptsLeft { get; set; }
        public string UnlockCode { get; set; }

        public KeywordInfo KeywordInfo { get; set; }
    }
}
