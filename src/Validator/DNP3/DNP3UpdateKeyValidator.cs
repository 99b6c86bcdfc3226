/*
 * Validates the fields of a DNP3 update key entry. The key id must be non-zero and not already
 * used by another entry. The key must be hexadecimal, with a length set by the key wrap algorithm,
 * and the user name must be non-empty and fit a 32-byte ASCII count. Each check returns an empty
 * string on success or a ValidationRes message on failure; an unexpected algorithm throws.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using TELVEVIO.CCW.Micro800.Globalization;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800Validator.Interface.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    public class DNP3UpdateKeyValidator : IMicro800Validator, IDNP3UpdateKeyValidator
    {
        private const int LengthOfUserName = 32;

        public Guid FeatureValidatorId
        {
            get { return Micro800FeatureConstants.DNP3UpdateKeyFeatureGuid; }
        }

        public string ValidateUpdateKeyId(ushort? updateKeyId, System.Collections.Generic.IEnumerable<ushort?> otherIds)
        {
            // Null and 0 are both invalid ids.
            if(!updateKeyId.HasValue || updateKeyId == 0)
            {
                return ValidationRes.DNP3UpdateKeyIdNotValidMessage;
            }

            // otherIds must leave out this entry's own id, or a valid id is always reported as a
            // duplicate. Null entries in otherIds never match, because updateKeyId has a value by
            // this point.
            if(otherIds.Contains(updateKeyId))
            {
                return ValidationRes.DNP3UpdateKeyIdDuplicateMessage;
            }

            return string.Empty;
        }

        public string ValidateUpdateKey(string updateKey, KeyWrapAlgorithmEnum keyWrapAlgorithm)
        {
            if (keyWrapAlgorithm == KeyWrapAlgorithmEnum.Aes128)
            {
                // A null key fails the length test, so IsHexadecimalString never sees null; 32 hex
                // digits encode a 16-byte key.
                if (updateKey?.Length != 32 || !IsHexadecimalString(updateKey))
                {
                    return ValidationRes.DNP3KeyNot32LengthHexadecimalMessage;
                }
            }
            else if(keyWrapAlgorithm == KeyWrapAlgorithmEnum.Aes256)
            {
                // 64 hex digits encode a 32-byte key.
                if (updateKey?.Length != 64 || !IsHexadecimalString(updateKey))
                {
                    return ValidationRes.DNP3KeyNot64LengthHexadecimalMessage;
                }
            }
            else
            {
                // Only Aes128 and Aes256 are accepted; any other value throws instead of returning
                // a message.
                throw new InvalidDataException("Unexpected key warp algorithm");
            }  

            return string.Empty;
        }

        public string ValidateUserName(string userName)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return string.Format(ValidationRes.DNP3UpdateKeyUserNameEmptyMessage);
            }
            // Encoding.ASCII counts each non-ASCII character as a replacement byte instead of
            // rejecting it, so for most input this works as a 32-character limit.
            if (Encoding.ASCII.GetByteCount(userName) > LengthOfUserName)
            {
                return string.Format(ValidationRes.DNP3UpdateKeyUserNameNotValidMessage, LengthOfUserName);
            }

            return string.Empty;
        }

        /// <summary>
        /// Accepts 0-9 and a-f in either case; an empty string returns true.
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
