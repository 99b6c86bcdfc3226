using TELVEVIO.CCW.Micro800Validator.Factory;
using TELVEVIO.CCW.Micro800Validator.Interface.Motion;
using Xunit;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class MotionTests
    {
        private static IMotionValidator GetMotionValidator()
        {
            return (IMotionValidator)new Micro800ValidatorFactory().GetValidatorById(Micro800FeatureConstants.MotionFeatureGuid);
        }

        [Fact]
        public void AxisNameFromFactoryValidator()
        {
            var validator = GetMotionValidator();
            Assert.True(validator.ValidateAxisNameLength("Axis_1"));
            Assert.True(validator.ValidateAxisNamingRule("Axis_1"));
            Assert.False(validator.ValidateAxisNamingRule("Axis 1"));
        }
    }
}
