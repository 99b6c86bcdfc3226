/*
 * Declares a contract of bool-returning checks for DNP3 settings, each taking the single value of
 * one setting.
 */
namespace TELVEVIO.CCW.Micro800Validator.Interface.DNP3
{
    public interface IDNP3Validator
    {
        #region Validators
        /// <summary>
        /// The address arrives as a string, so any parsing of its format is left to the
        /// implementing class.
        /// </summary>
        bool ValidateMasterNodeIPAddress(string ipAddress);
        bool ValidateNodeAddress(ushort masterNodeAddress);
        bool ValidateKeepAliveInterval(ushort keepAliveInterval);
        /// <summary>
        /// Takes a uint, unlike the ushort of the other numeric checks, so implementations may
        /// receive values above 65535.
        /// </summary>
        bool ValidateConfirmationTimeout(uint confirmationTimeout);
        bool ValidateMessageRetries(ushort messageRetries);
        bool ValidateTimeSynchronizationInterval(ushort timeSyncInterval);
        bool ValidateMaxResponseSize(ushort maxResponseSize);
        /// <summary>
        /// Kept separate from ValidateConfirmationTimeout, and typed narrower as ushort.
        /// </summary>
        bool ValidateAppLayerConfirmationTimeout(ushort confirmationTimeout);
        bool ValidateNumberOfClassEvents(ushort numberOfClassEvents);
        bool ValidateSelectTimeout(ushort selectTimeout);
        bool ValidateMaximumErrorCount(ushort maxErrorCount);
        bool ValidateReplyTimeout(ushort replyTimeout);
        bool ValidateExpectedSessionKeyChangeCount(ushort count);
        bool ValidateExpectedSessionKeyChangeInterval(ushort interval);
        #endregion
    }
}
