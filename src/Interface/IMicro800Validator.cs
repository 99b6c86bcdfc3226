using System;

namespace TELVEVIO.CCW.Micro800Validator.Interface
{
    /// <summary>
    /// Micro800 validator interface.
    /// </summary>
    public interface IMicro800Validator
    {
        /// <summary>
        /// Gets the feature validator identifier.
        /// </summary>
        /// <value>
        /// The feature validator id.
        /// </value>
        Guid FeatureValidatorId { get; }
    }
}
