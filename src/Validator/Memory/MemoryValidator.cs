using System;

namespace TELVEVIO.CCW.Micro800Validator.Validator.Memory
{
    /// <summary>
    /// Micro800 Memory validator
    /// </summary>
    /// <seealso cref="Micro800Validator.Interface.IMicro800Validator" />
    /// <seealso cref="Micro800Validator.Interface.Memory.IMemoryValidator" />
    public class MemoryValidator: Interface.IMicro800Validator, Interface.Memory.IMemoryValidator
    {
       /// <summary>
       /// Gets the feature validator identifier.
       /// </summary>
       /// <value>
       /// The feature validator id.
       /// </value>
        public Guid FeatureValidatorId => Micro800FeatureConstants.MemoryFeatureGuid;
    }
}
