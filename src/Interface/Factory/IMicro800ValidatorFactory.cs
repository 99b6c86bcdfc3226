using System;

namespace TELVEVIO.CCW.Micro800Validator.Interface.Factory
{
    /// <summary>
    /// Micro800 validator factory
    /// </summary>
    public interface IMicro800ValidatorFactory
    {
        /// <summary>
        /// Gets the validator by identifier.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <returns>The Micro800 validator requested if it exist; otherwise null.</returns>
        IMicro800Validator GetValidatorById(Guid featureId);
    }
}
