/*
 * Checks the DNP3 key validators against fixed inputs. Each result is compared with the text
 * Message builds, and an empty string means the check passed. DNP3CAKeyValidator is tested on
 * symmetric key strings per key-change method and on the CA public key byte length.
 * DNP3UpdateKeyValidator is tested on update key ids, on update keys per wrap algorithm and on
 * user names. Keys are built from Hex32, so cases differ only in length or in one character.
 */
using System.Collections.Generic;
using TELVEVIO.CCW.Micro800Validator.Validator.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using Xunit;
using static TELVEVIO.CCW.Micro800Validator.Tests.OpenProject;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class DNP3KeyTests
    {
        /// <summary>
        /// Thirty-two hex characters: sixteen lowercase 'a' then the sixteen digits in upper case,
        /// so both letter cases are exercised. Hex32 + Hex32 gives the 64-character form.
        /// </summary>
        private static readonly string Hex32 = new string('a', 16) + "0123456789ABCDEF";

        [Fact]
        public void CAKeysOfRightFormAreValid()
        {
            var validator = new DNP3CAKeyValidator();
            Assert.Equal(string.Empty, validator.ValidateSymmetricKeyString(Hex32, UpdateKeyChangeMethodEnum.Aes128));
            // Expected valid: a 294-byte public key. The PublicKeyLength theory below also accepts
            // 422 bytes.
            Assert.Equal(string.Empty, validator.ValidatePublicKey(new byte[294]));
        }

        [Fact]
        public void UpdateKeySettingsOfRightFormAreValid()
        {
            var validator = new DNP3UpdateKeyValidator();
            // The existing ids may hold null entries. Id 2 is neither zero nor among them, so it
            // passes.
            Assert.Equal(string.Empty, validator.ValidateUpdateKeyId(2, new List<ushort?> { 1, null }));
            // An Aes256 wrap takes the 64-character key.
            Assert.Equal(string.Empty, validator.ValidateUpdateKey(Hex32 + Hex32, KeyWrapAlgorithmEnum.Aes256));
            Assert.Equal(string.Empty, validator.ValidateUserName("operator"));
        }

        [Theory]
        [InlineData(UpdateKeyChangeMethodEnum.Aes128, 2, "DNP3KeyNot32LengthHexadecimalMessage")]
        [InlineData(UpdateKeyChangeMethodEnum.Aes256, 1, "DNP3KeyNot64LengthHexadecimalMessage")]
        [InlineData(UpdateKeyChangeMethodEnum.Aes256, 2, null)]
        [InlineData(UpdateKeyChangeMethodEnum.Rsa2048, 2, null)]
        public void SymmetricKeyLengthPerMethod(UpdateKeyChangeMethodEnum method, int halves, string message)
        {
            // halves picks the key length: 1 gives 32 characters, 2 gives 64. Aes128 refuses 64
            // characters. Aes256 and Rsa2048 both accept 64, and a null message row expects the
            // empty string.
            string key = halves == 1 ? Hex32 : Hex32 + Hex32;
            Assert.Equal(Message(message), new DNP3CAKeyValidator().ValidateSymmetricKeyString(key, method));
        }

        [Fact]
        public void NonHexDigitFails()
        {
            // Only the first character changes, to 'g', so the length stays 32 and the refusal
            // comes from the non-hex digit. Both validators report it with the same message.
            string key = "g" + Hex32.Substring(1);
            Assert.Equal(Message("DNP3KeyNot32LengthHexadecimalMessage"), new DNP3CAKeyValidator().ValidateSymmetricKeyString(key, UpdateKeyChangeMethodEnum.Aes128));
            Assert.Equal(Message("DNP3KeyNot32LengthHexadecimalMessage"), new DNP3UpdateKeyValidator().ValidateUpdateKey(key, KeyWrapAlgorithmEnum.Aes128));
        }

        [Theory]
        [InlineData(422, true)]
        [InlineData(293, false)]
        [InlineData(-1, false)]
        public void PublicKeyLength(int length, bool valid)
        {
            // A negative length passes null instead of an array. A null key gets the same
            // wrong-format message as a 293-byte one, while 422 bytes are accepted.
            byte[] key = length < 0 ? null : new byte[length];
            Assert.Equal(valid ? string.Empty : Message("CAPublicKeyIsWrongFormat"), new DNP3CAKeyValidator().ValidatePublicKey(key));
        }

        [Theory]
        [InlineData((ushort)0, "DNP3UpdateKeyIdNotValidMessage")]
        [InlineData(null, "DNP3UpdateKeyIdNotValidMessage")]
        [InlineData((ushort)3, "DNP3UpdateKeyIdDuplicateMessage")]
        public void UpdateKeyIdRules(ushort? id, string message)
        {
            // Every row checks against existing ids { 3 }. Zero and null are refused as invalid,
            // and 3 is refused as a duplicate.
            Assert.Equal(Message(message), new DNP3UpdateKeyValidator().ValidateUpdateKeyId(id, new List<ushort?> { 3 }));
        }

        [Fact]
        public void UpdateKeyLengthPerWrapAlgorithm()
        {
            var validator = new DNP3UpdateKeyValidator();
            // The same 32-character key fails under an Aes256 wrap and passes under Aes128, so the
            // required length follows the wrap algorithm.
            Assert.Equal(Message("DNP3KeyNot64LengthHexadecimalMessage"), validator.ValidateUpdateKey(Hex32, KeyWrapAlgorithmEnum.Aes256));
            Assert.Equal(string.Empty, validator.ValidateUpdateKey(Hex32, KeyWrapAlgorithmEnum.Aes128));
        }

        [Theory]
        [InlineData(0, "DNP3UpdateKeyUserNameEmptyMessage")]
        [InlineData(33, "DNP3UpdateKeyUserNameNotValidMessage")]
        [InlineData(32, null)]
        public void UserNameLength(int length, string message)
        {
            // 32 is passed to every message as its format argument. string.Format ignores unused
            // arguments, and the null row yields the empty string. The results: 0 characters is
            // reported as empty, 33 as not valid, and 32 is accepted.
            Assert.Equal(Message(message, 32), new DNP3UpdateKeyValidator().ValidateUserName(new string('u', length)));
        }
    }
}
