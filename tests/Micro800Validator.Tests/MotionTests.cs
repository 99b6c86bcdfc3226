/*
 * Checks the motion validator the factory hands out and how the factory answers feature ids.
 * GetMotionValidator asks Micro800ValidatorFactory for the motion feature id and casts the result,
 * and the axis-name tests run its length and naming-rule checks. The factory returns null for the
 * memory feature id, while MemoryValidator reports that id as its own.
 */
using TELVEVIO.CCW.Micro800Validator.Factory;
using TELVEVIO.CCW.Micro800Validator.Interface.Motion;
using TELVEVIO.CCW.Micro800Validator.Validator.Memory;
using Xunit;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class MotionTests
    {
        private static IMotionValidator GetMotionValidator()
        {
            // The explicit cast makes a test throw if the factory returns some other type for the
            // motion id.
            return (IMotionValidator)new Micro800ValidatorFactory().GetValidatorById(Micro800FeatureConstants.MotionFeatureGuid);
        }

        [Fact]
        public void AxisNameFromFactoryValidator()
        {
            var validator = GetMotionValidator();
            Assert.True(validator.ValidateAxisNameLength("Axis_1"));
            Assert.True(validator.ValidateAxisNamingRule("Axis_1"));
            // The space alone makes "Axis 1" fail where "Axis_1" passes.
            Assert.False(validator.ValidateAxisNamingRule("Axis 1"));
        }

        [Fact]
        public void FactoryGivesNullForOtherIds()
        {
            Assert.Null(new Micro800ValidatorFactory().GetValidatorById(Micro800FeatureConstants.MemoryFeatureGuid));
        }

        [Fact]
        public void MemoryValidatorHasMemoryFeatureId()
        {
            Assert.Equal(Micro800FeatureConstants.MemoryFeatureGuid, new MemoryValidator().FeatureValidatorId);
        }

        [Theory]
        [InlineData(40, true)]
        [InlineData(41, false)]
        [InlineData(0, false)]
        public void AxisNameLengthIsAtMost40(int length, bool valid)
        {
            // Accepted lengths include 1 and 40: 0 and 41 characters are refused.
            Assert.Equal(valid, GetMotionValidator().ValidateAxisNameLength(new string('a', length)));
        }

        [Theory]
        [InlineData("Axis_", false)]
        [InlineData("A__x", false)]
        [InlineData("1Axis", false)]
        [InlineData("", false)]
        [InlineData("_a", true)]
        public void AxisNamingRule(string axisName, bool valid)
        {
            // A leading underscore is allowed (_a), but a trailing one or two in a row are not. A
            // leading digit and the empty string are refused.
            Assert.Equal(valid, GetMotionValidator().ValidateAxisNamingRule(axisName));
        }
    }
}
