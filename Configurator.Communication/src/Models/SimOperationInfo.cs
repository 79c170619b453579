/*
 * Reads a device's reply to a SIM operation as a result code, a message and a success flag. An Ack
 * becomes code "0" with Success set. A Nack with error code -22 becomes code "2". Any other Nack
 * leaves ResultCode empty and Success false, and takes its message from the localized Nack.
 */
using Configurator.Communication.Extensions;
using Jalterex.Brirenex.ProtoMessages;

namespace Configurator.Communication.Models
{
    public class SimOperationInfo
    {
        public string Result { get; private set; } = string.Empty;

        /// <summary>
        /// 0 - success, 1 - bad arguments, 2 - modem not ready, can't do requested operation, 3 - operation error, 4 - operation timeout, 5 - file system error
        /// </summary>
        public string ResultCode { get; private set; } = string.Empty;

        /// <summary>
        /// These values match the codes described on ResultCode and the cases switched on in
        /// SetResultByResultCode.
        /// </summary>
        private const string SuccessResultCode = "0";
        private const string BadArgumentsResultCode = "1";
        private const string ModemNotReadyResultCode = "2";
        private const string OperationErrorResultCode = "3";
        private const string OperationTimeoutResultCode = "4";
        private const string FileSystemErrorResultCode = "5";

        public SimOperationInfo(RootResponse deviceResponse)
        {
            // Any response other than Ack is read as a Nack, so Nack must be populated in that
            // case.
            if (deviceResponse.ResponseCase == RootResponse.ResponseOneofCase.Ack)
            {
                SetResultByResultCode(SuccessResultCode);
                return;
            }

            // Error code -22 is the only Nack code given a fixed result code here.
            if (deviceResponse.Nack.ErrorCode == -22)
            {
                SetResultByResultCode(ModemNotReadyResultCode);
                return;
            }

            // ResultCode stays empty on this path, so SimOperationResult.GetLocalizedResult falls
            // through to its unknown-error text.
            Result = deviceResponse.Nack.Localize();
        }

        /// <summary>
        /// It is true only after SetResultByResultCode receives the success code, and false in
        /// every other case.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// It stores the code and picks fixed English text for it, and any unrecognised code gets
        /// "Unknown error".
        /// </summary>
        private void SetResultByResultCode(string resultCode)
        {
            ResultCode = resultCode;

            switch (resultCode)
            {
                case SuccessResultCode:
                    Result = "Success";
                    Success = true;
                    break;
                case BadArgumentsResultCode:
                    Result = "Bad arguments";
                    break;
                case ModemNotReadyResultCode:
                    Result = "Modem not ready can’t do requested operation";
                    break;
                case OperationErrorResultCode:
                    Result = "Operation error";
                    break;
                case OperationTimeoutResultCode:
                    Result = "Operation timeout";
                    break;
                case FileSystemErrorResultCode:
                    Result = "File System error";
                    break;
                default:
                    Result = "Unknown error";
                    break;
            }
        }
    }
}
