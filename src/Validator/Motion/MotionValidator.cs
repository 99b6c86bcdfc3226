using System;
using System.Text.RegularExpressions;

namespace TELVEVIO.CCW.Micro800Validator.Validator.Motion
{
    /// <summary>
    /// Micro800 Motion validator
    /// </summary>
    /// <seealso cref="Micro800Validator.Interface.IMicro800Validator" />
    /// <seealso cref="Micro800Validator.Interface.Motion.IMotionValidator" />
    public class MotionValidator : Interface.IMicro800Validator, Interface.Motion.IMotionValidator
    {
        /// <summary>
        /// The length check counts UTF-16 chars, so a name of exactly 40 passes and 41 fails.
        /// </summary>
        private const int MaximumAxisNameLength = 40;
        /// <summary>
        /// Matches any name whose last character is an underscore, a lone "_" included.
        /// </summary>
        private const string RegExpAxisNamingRule1 = @"^.*[_]$";
        /// <summary>
        /// With IgnoreCase, [a-z] also admits upper-case letters; CultureInvariant keeps that
        /// mapping independent of the current culture. The star allows a one-character name such as
        /// "a". \z, unlike $, does not match before a trailing newline.
        /// </summary>
        private const string RegExpAxisNamingRule2 = @"^[a-z_]([a-z_]|[0-9])*\z";

        /// <summary>
        /// Gets the feature validator identifier.
        /// </summary>
        /// <value>
        /// The feature validator id.
        /// </value>
        public Guid FeatureValidatorId => Micro800FeatureConstants.MotionFeatureGuid;

        /// <summary>
        /// Validates the length of the axis name.
        /// The maximum axis name size is 40 characters.
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <returns><c>true</c> if the specified axis name has less than or equal 40 characters; otherwise, <c>false</c>.</returns>
        public bool ValidateAxisNameLength(string axisName)
        {
            // Null, empty and all-whitespace names are rejected before the length is read, so null
            // never throws here.
            if (string.IsNullOrWhiteSpace(axisName))
            {
                return false;
            }

            return axisName.Length <= MaximumAxisNameLength;
        }

        /// <summary>
        /// Validate the rules to define the axis name:
        /// - Must begin with a letter or underscore
        /// - Can only be letters, digits or underscores (no other special characters)
        /// - Is case insensitive
        /// - Cannot end with an underscore
        /// - Cannot contain a double underscore
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <returns><c>true</c> if axis name respect the Micro830 rules; otherwise, <c>false</c>.</returns>
        public bool ValidateAxisNamingRule(string axisName)
        {
            if (string.IsNullOrWhiteSpace(axisName))
            {
                return false;
            }

            // Plain ordinal substring test; "a__b" fails even though the character-class pattern
            // alone would accept it.
            bool doubleUnderScoreFound = axisName.Contains("__");
            bool lastUnderScoreFound = Regex.IsMatch(
                axisName,
                RegExpAxisNamingRule1,
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            bool validAxisName = Regex.IsMatch(
                axisName,
                RegExpAxisNamingRule2,
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            // All three rules must hold: "Axis_1" passes, "Axis_" and "A__x" fail. Length is
            // checked separately by ValidateAxisNameLength.
            return !doubleUnderScoreFound && !lastUnderScoreFound && validAxisName;
        }
    }
}
