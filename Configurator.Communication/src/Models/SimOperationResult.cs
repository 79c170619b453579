/*
 * Wraps a SimOperationInfo's outcome with a retry count and gives localized text for its result
 * code.
 */
using Resources = Configurator.StaticResources.Resources;

namespace Configurator.Communication.Models
{
    public class SimOperationResult
    {
        public SimOperationResult(SimOperationInfo simOperationInfo, int retriesLeft)
        {
            Result = simOperationInfo.Result;
            // The code is kept private and is read only by GetLocalizedResult.
            _resultCode = simOperationInfo.ResultCode;
            Success = simOperationInfo.Success;
            RetriesLeft = retriesLeft;
        }

        public string Result { get; set; }
        public bool Success { get; set; }
        public int RetriesLeft { get; set; }

        private readonly string _resultCode;

        public string GetLocalizedResult()
        {
            // These are the same code strings as SimOperationInfo's constants. An empty code from
            // an unrecognised Nack reaches default and gives the unknown-error text, even though
            // Result holds the Nack's own message.
            switch (_resultCode)
            {

                case "0":
                    return Resources.Success;
                case "1":
                    return Resources.BadArguments;
                case "2":
                    return Resources.ModemNotReady;
                case "3":
                    return Resources.OperationError;
                case "4":
                    return Resources.OperationTimeout;
                case "5":
                    return Resources.FileSystemError;
                default:
                    return Resources.UnknownError;
            }
        }
    }
}
