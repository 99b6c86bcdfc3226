using System;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800Validator.Interface.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    public class DNP3Validator : IMicro800Validator, IDNP3Validator
    {
        private const string BroadcastIP = "255.255.255.255";
        private const string ZeroIP = "0.0.0.0";
        private const uint MultiCastIPFirstField = 224;
        /// <summary>
        /// A first field of 127 marks the loopback range.
        /// </summary>
        private const string ClassAipFirstFieldInvalid = "127";
        private const string IPFirstFieldInvalidZero = "0";
        private const string IPLastFieldInvalidZero = "0";
        private const string IPLastFieldInvalidMax = "255";
        /// <summary>
        /// 169.254.x.x is the IPv4 link-local range.
        /// </summary>
        private const string LinkLocalIPFirstFieldInvalid = "169";
        private const string LinkLocalIPSecondFieldInvalid = "254";
        private const int IPFieldNumber = 4;

        public Guid FeatureValidatorId
        {
            get
            {
                return Micro800FeatureConstants.DNP3FeatureGuid;
            }
        }

        public bool ValidateMasterNodeIPAddress(string ipValue)
        {
            if (ZeroIP == ipValue)
            {
                return true;
            }

            if (string.IsNullOrWhiteSpace(ipValue))
            {
                return false;
            }

            // The address is reformatted through Utility's uint conversion before splitting, and
            // the field tests below are plain string compares, so they depend on that reformatted
            // text.
            ipValue = Utility.ConvertUINTToIPString(Utility.ConvertIPStringToUINT(ipValue));
            var ipFieldValues = ipValue.Split('.');
            if (ipFieldValues.Length != IPFieldNumber)
            {
                return false;
            }

            if (ipFieldValues[0] == ClassAipFirstFieldInvalid || 
                Utility.UInt16Parse(ipFieldValues[0]) >= MultiCastIPFirstField || 
                ipFieldValues[3] == IPLastFieldInvalidZero || 
                ipFieldValues[3] == IPLastFieldInvalidMax || 
                ipValue == BroadcastIP || 
                ipFieldValues[0] == LinkLocalIPFirstFieldInvalid && 
                ipFieldValues[1] == LinkLocalIPSecondFieldInvalid || 
                ipFieldValues[0] == IPFirstFieldInvalidZero)
            {
                return false;
            }

            return true;
        }

        public bool ValidateNodeAddress(ushort masterNodeAddress)
        {
            // Only the upper bound at index 1 is compared here, inclusive.
            return masterNodeAddress <= PPICDConstants.Dnp3NodeAddressBounds[1];
        }

        public bool ValidateKeepAliveInterval(ushort keepAliveInterval)
        {
            // Both ends are inclusive, so a value equal to either bound passes.
            if (keepAliveInterval <= PPICDConstants.Dnp3KeepAliveInterval[1] && keepAliveInterval >= PPICDConstants.Dnp3KeepAliveInterval[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateConfirmationTimeout(uint confirmationTimeout)
        {
            // The same inclusive index 0 to index 1 test applies, with a uint value.
            if (confirmationTimeout <= PPICDConstants.Dnp3ConfirmationTimeout[1] && confirmationTimeout >= PPICDConstants.Dnp3ConfirmationTimeout[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateMessageRetries(ushort messageRetries)
        {
            if (messageRetries <= PPICDConstants.Dnp3MessageRetries[1] && messageRetries >= PPICDConstants.Dnp3MessageRetries[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateTimeSynchronizationInterval(ushort timeSyncInterval)
        {
            if (timeSyncInterval <= PPICDConstants.Dnp3TimeSynchronizationInterval[1] && timeSyncInterval >= PPICDConstants.Dnp3TimeSynchronizationInterval[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateMaxResponseSize(ushort maxResponseSize)
        {
            // The maximum response size must lie within its inclusive bounds pair.
            if (maxResponseSize <= PPICDConstants.Dnp3MaxResponseSize[1] && maxResponseSize >= PPICDConstants.Dnp3MaxResponseSize[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateAppLayerConfirmationTimeout(ushort confirmationTimeout)
        {
            if (confirmationTimeout <= PPICDConstants.Dnp3AppLayerConfirmationTimeout[1] && confirmationTimeout >= PPICDConstants.Dnp3AppLayerConfirmationTimeout[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateNumberOfClassEvents(ushort numberOfClassEvents)
        {
            if (numberOfClassEvents <= PPICDConstants.Dnp3NumberOfClassEvent[1] && numberOfClassEvents >= PPICDConstants.Dnp3NumberOfClassEvent[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateSelectTimeout(ushort selectTimeout)
        {
            if (selectTimeout <= PPICDConstants.Dnp3SelectTimeout[1] && selectTimeout >= PPICDConstants.Dnp3SelectTimeout[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateMaximumErrorCount(ushort maxErrorCount)
        {
            // The secure authentication settings from here on use their own inclusive bounds pairs
            // in PPICDConstants.
            if (maxErrorCount <= PPICDConstants.Dnp3SecureAuthenticationMaxErrorCount[1] && maxErrorCount >= PPICDConstants.Dnp3SecureAuthenticationMaxErrorCount[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateReplyTimeout(ushort replyTimeout)
        {
            if (replyTimeout <= PPICDConstants.Dnp3SecureAuthenticationReplyTimeout[1] && replyTimeout >= PPICDConstants.Dnp3SecureAuthenticationReplyTimeout[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateExpectedSessionKeyChangeCount(ushort count)
        {
            // The count must lie within its inclusive pair; 0 passes only if the lower bound is 0.
            if (count <= PPICDConstants.Dnp3SecureAuthenticationExpectedSessionKeyChangeCount[1] && 
                count >= PPICDConstants.Dnp3SecureAuthenticationExpectedSessionKeyChangeCount[0])
            {
                return true;
            }

            return false;
        }

        public bool ValidateExpectedSessionKeyChangeInterval(ushort interval)
        {
            // The interval uses the same inclusive test against its own bounds pair.
            if (interval <= PPICDConstants.Dnp3SecureAuthenticationExpectedSessionKeyChangeInterval[1] &&
                interval >= PPICDConstants.Dnp3SecureAuthenticationExpectedSessionKeyChangeInterval[0])
            {
                return true;
            }

            return false;
        }
    }
}
