/*
 * Tests DNP3Validator's master IP address check and its numeric range checks, each of which
 * returns true for an accepted value. Checks turns each named setting into a call taking a uint,
 * so one theory covers all thirteen. That theory looks a check up by name, accepts both ends of
 * its range and refuses the values just beyond them.
 */
using System;
using System.Collections.Generic;
using TELVEVIO.CCW.Micro800Validator.Validator.DNP3;
using Xunit;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class DNP3ValidatorTests
    {
        /// <summary>
        /// Every entry but ConfirmationTimeout narrows the value to ushort. ConfirmationTimeout
        /// takes the uint directly, since its top of 3600000 does not fit in 16 bits. The narrowing
        /// cast runs unchecked by default, so values above 65535 wrap.
        /// </summary>
        private static readonly Dictionary<string, Func<DNP3Validator, uint, bool>> Checks = new Dictionary<string, Func<DNP3Validator, uint, bool>>
        {
            { "NodeAddress", (v, x) => v.ValidateNodeAddress((ushort)x) },
            { "KeepAliveInterval", (v, x) => v.ValidateKeepAliveInterval((ushort)x) },
            { "ConfirmationTimeout", (v, x) => v.ValidateConfirmationTimeout(x) },
            { "MessageRetries", (v, x) => v.ValidateMessageRetries((ushort)x) },
            { "TimeSynchronizationInterval", (v, x) => v.ValidateTimeSynchronizationInterval((ushort)x) },
            { "MaxResponseSize", (v, x) => v.ValidateMaxResponseSize((ushort)x) },
            { "AppLayerConfirmationTimeout", (v, x) => v.ValidateAppLayerConfirmationTimeout((ushort)x) },
            { "NumberOfClassEvents", (v, x) => v.ValidateNumberOfClassEvents((ushort)x) },
            { "SelectTimeout", (v, x) => v.ValidateSelectTimeout((ushort)x) },
            { "MaximumErrorCount", (v, x) => v.ValidateMaximumErrorCount((ushort)x) },
            { "ReplyTimeout", (v, x) => v.ValidateReplyTimeout((ushort)x) },
            { "ExpectedSessionKeyChangeCount", (v, x) => v.ValidateExpectedSessionKeyChangeCount((ushort)x) },
            { "ExpectedSessionKeyChangeInterval", (v, x) => v.ValidateExpectedSessionKeyChangeInterval((ushort)x) }
        };

        [Fact]
        public void MasterIPAddressWithLeadingZerosIsValid()
        {
            // Leading zeros in octets, as in 001 and 010, are accepted.
            Assert.True(new DNP3Validator().ValidateMasterNodeIPAddress("192.168.001.010"));
        }

        [Theory]
        [InlineData("127.0.0.1", false)]
        [InlineData("224.0.0.1", false)]
        [InlineData("192.168.1.000", false)]
        [InlineData("192.168.1.255", false)]
        [InlineData("169.254.1.1", false)]
        [InlineData("0.1.2.3", false)]
        [InlineData("192.168.1", false)]
        [InlineData("", false)]
        [InlineData("0.0.0.0", true)]
        public void MasterIPAddressRules(string ipAddress, bool valid)
        {
            Assert.Equal(valid, new DNP3Validator().ValidateMasterNodeIPAddress(ipAddress));
        }

        [Theory]
        [InlineData("NodeAddress", 0u, 65519u)]
        [InlineData("KeepAliveInterval", 0u, 3600u)]
        [InlineData("ConfirmationTimeout", 1u, 3600000u)]
        [InlineData("MessageRetries", 0u, 255u)]
        [InlineData("TimeSynchronizationInterval", 0u, 1440u)]
        [InlineData("MaxResponseSize", 249u, 2048u)]
        [InlineData("AppLayerConfirmationTimeout", 100u, 65535u)]
        [InlineData("NumberOfClassEvents", 0u, 1000u)]
        [InlineData("SelectTimeout", 100u, 60000u)]
        [InlineData("MaximumErrorCount", 0u, 10u)]
        [InlineData("ReplyTimeout", 1u, 120u)]
        [InlineData("ExpectedSessionKeyChangeCount", 1u, 10000u)]
        [InlineData("ExpectedSessionKeyChangeInterval", 1u, 7200u)]
        public void RangeTakesBothEndsAndRefusesOutside(string check, uint min, uint max)
        {
            var validator = new DNP3Validator();
            var validate = Checks[check];
            Assert.True(validate(validator, min));
            Assert.True(validate(validator, max));
            // min - 1 is only tried when min is above zero. Otherwise 0u - 1 wraps to
            // uint.MaxValue, which narrows to 65535.
            if (min > 0)
            {
                Assert.False(validate(validator, min - 1));
            }
            // max + 1 is skipped when max is 65535, because AppLayerConfirmationTimeout's 65536
            // would narrow to 0. NodeAddress, by contrast, still tries 65520.
            if (max != ushort.MaxValue)
            {
                Assert.False(validate(validator, max + 1));
            }
        }
    }
}
