using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using System.Collections.Generic;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    /// <summary>
    /// Every check returns an error message, or null when the value is acceptable.
    /// </summary>
    public interface IDNP3UpdateKeyValidator
    {
        /// <summary>
        /// This method validates UpdateKeyId
        /// </summary>
        /// <param name="updateKeyId"></param>
        /// <param name="otherIds"></param>
        /// <returns>Error message if the UpdateKeyId is not a valid number</returns>
        string ValidateUpdateKeyId(Nullable<ushort> updateKeyId, IEnumerable<Nullable<ushort>> otherIds);

        /// <summary>
        /// This method validates UpdateKey
        /// </summary>
        /// <param name="updateKey"></param>
        /// <param name="keyWrapAlgorithm"></param>
        /// <returns>Error message if the UpdateKey does not follow the required format</returns>
        string ValidateUpdateKey(string updateKey, KeyWrapAlgorithmEnum keyWrapAlgorithm);

        /// <summary>
        /// This method validates UserName
        /// </summary>
        /// <param name="userName"></param>
        /// <returns>Error message if the UserName does not follow the required format</returns>
        string ValidateUserName(string userName);
    }
}
