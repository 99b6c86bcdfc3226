/*
 * Checks DNP3 key material for the CA key feature. A symmetric key string must be hexadecimal,
 * with a length set by the update key change method. A public key byte array is accepted only at
 * one of two exact lengths. Each check returns an empty string when the value passes and a
 * ValidationRes message when it fails; an unexpected change method throws instead.
 */
using System;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800.Globalization;
using TELVEVIO.CCW.Micro800Validator.Interface.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    public class DNP3CAKeyValidator : IMicro800Validator, IDNP3CAKeyValidator
    {
        /// <summary>
        /// These are the only accepted public key lengths in bytes; ValidatePublicKey compares
        /// lengths and never looks at the contents.
        /// </summary>
        private const int PublicKeyOfRsa2048Length = 294;
        private const int PublicKeyOfDsa2048Length = 422;

        public Guid FeatureValidatorId
        {
            get { return Micro800FeatureConstants.DNP3CAKeyFeatureGuid; }
        }

        public string ValidateSymmetricKeyString(string symmetricKey, UpdateKeyChangeMethodEnum updateKeyChangeMethod)
        {
            if (updateKeyChangeMethod == UpdateKeyChangeMethodEnum.Aes128)
            {
                // 32 hex digits encode a 16-byte key. A null key gives a null length through ?.,
                // which is not 32, so IsHexadecimalString never sees null.
                if(symmetricKey?.Length != 32 || !IsHexadecimalString(symmetricKey))
                {
                    return ValidationRes.DNP3KeyNot32LengthHexadecimalMessage;
                }
            }
            else if(updateKeyChangeMethod == UpdateKeyChangeMethodEnum.Aes256 || updateKeyChangeMethod == UpdateKeyChangeMethodEnum.Rsa2048)
            {
                // Rsa2048 shares the 64-digit (32-byte) rule with Aes256 here.
                if (symmetricKey?.Length != 64 || !IsHexadecimalString(symmetricKey))
                {
                    return ValidationRes.DNP3KeyNot64LengthHexadecimalMessage;
                }
            }
            else
            {
                // Any other enum value throws instead of returning a message, so callers must only
                // pass Aes128, Aes256 or Rsa2048.
                throw new InvalidDataException("Unexpected key Wrap algorithm");
            }

            return string.Empty;
        }

        public string ValidatePublicKey(byte[] publicKey)
        {
            if(publicKey == null)
            {
                return ValidationRes.CAPublicKeyIsWrongFormat;
            }

            if(publicKey.Length == PublicKeyOfRsa2048Length ||
                publicKey.Length == PublicKeyOfDsa2048Length)
            {
                return string.Empty;
            }

            return ValidationRes.CAPublicKeyIsWrongFormat;
        }

        /// <summary>
        /// Accepts 0-9 and a-f in either case. An empty string returns true, so the callers check
        /// the length first.
        /// </summary>
        private bool IsHexadecimalString(string str)
        {
            foreach (var c in str)
            {
                if (c < '0' || c > '9')
                {
                    // 0-9,a-f,A-F are all success.
                    if (c < 'a' || c > 'f')
                    {
                        if (c < 'A' || c > 'F')
                        {
                            return false;
                        }
                    }
                }            
            }

            return true;
        }
    }
}
