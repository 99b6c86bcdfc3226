using System;
using System.Collections.Generic;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800Validator.Validator.Motion;

namespace TELVEVIO.CCW.Micro800Validator.Factory
{
    /// <summary>
    /// Micro800 validator factory
    /// </summary>
    /// <seealso cref="Micro800Validator.Interface.Factory.IMicro800ValidatorFactory" />
    public class Micro800ValidatorFactory : Interface.Factory.IMicro800ValidatorFactory
    {
        /// <summary>
        /// Gets the micro800 validator dictionary.
        /// </summary>
        /// <returns>
        /// The micro800 validator dictionary
        /// </returns>
        private Dictionary<Guid, IMicro800Validator> GetMicro800ValidatorDictionary()
        {
            // Only Motion is registered, so Memory and every other id make GetValidatorById return
            // null.
            return new Dictionary<Guid, IMicro800Validator>
            {
                { Micro800FeatureConstants.MotionFeatureGuid, GetMotionValidator() }
            };
        }

        /// <summary>
        /// Gets the motion validator.
        /// </summary>
        /// <returns>The Motion validator.</returns>
        private Interface.IMicro800Validator GetMotionValidator()
        {
            return new MotionValidator();
        }

        /// <summary>
        /// Gets the validator by identifier.
        /// </summary>
        /// <param name="featureId">The feature identifier.</param>
        /// <returns>
        /// The Micro800 validator requested if it exist; otherwise null.
        /// </returns>
        public Interface.IMicro800Validator GetValidatorById(Guid featureId)
        {
            // The dictionary is rebuilt on each call, so every lookup gets a new MotionValidator
            // instance and no state is shared between callers.
            Dictionary<Guid, IMicro800Validator> micro800ValidatorDictionary = GetMicro800ValidatorDictionary();
            // An unknown id returns null rather than throwing, so callers must check the result
            // before using it.
            if (!micro800ValidatorDictionary.ContainsKey(featureId))
            {
                return null;
            }

            return micro800ValidatorDictionary[featureId];
        }
    }
}
