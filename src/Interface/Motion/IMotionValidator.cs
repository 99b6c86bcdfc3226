namespace TELVEVIO.CCW.Micro800Validator.Interface.Motion
{
    /// <summary>
    /// Motion validator interface
    /// </summary>
    public interface IMotionValidator
    {
        /// <summary>
        /// Validates the length of the axis name.
        /// The maximum axis name size is 40 characters.
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <returns><c>true</c> if the specified axis name is valid; otherwise, <c>false</c>.</returns>
        bool ValidateAxisNameLength(string axisName);

        /// <summary>
        /// Validates the axis name.
        /// </summary>
        /// <param name="axisName">Name of the axis.</param>
        /// <returns><c>true</c> if the specified axis name is valid; otherwise, <c>false</c>.</returns>
        bool ValidateAxisNamingRule(string axisName);
    }
}
