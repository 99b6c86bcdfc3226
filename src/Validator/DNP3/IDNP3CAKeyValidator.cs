namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    /// <summary>
    /// Both checks return null for an acceptable value and an error message otherwise.
    /// </summary>
    public interface IDNP3CAKeyValidator
    {
        /// <summary>
        /// This method validates the symmetric key string
        /// </summary>
        /// <param name="symmetricKeyString"></param>
        /// <param name="updateKeyChangeMethod"></param>
        /// <returns>Returns the Validation message if not valid and returns null if the Key is valid</returns>
        string ValidateSymmetricKeyString(string symmetricKeyString, TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3.UpdateKeyChangeMethodEnum updateKeyChangeMethod);
        /// <summary>
        /// Takes the key as raw bytes, whereas symmetric keys are checked as strings.
        /// </summary>
        string ValidatePublicKey(byte[] publicKey);
    }
}
