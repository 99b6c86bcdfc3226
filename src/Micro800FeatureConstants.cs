using System;

namespace TELVEVIO.CCW.Micro800Validator
{
    /// <summary>
    /// Each feature is keyed by a fixed Guid, and the factory looks validators up by these values,
    /// so changing one breaks lookup for callers holding the old id. The General id does not follow
    /// the pattern of the others and has no validator registered in the factory.
    /// </summary>
    public class Micro800FeatureConstants
    {
        /// <summary>
        /// The Memory feature identifier
        /// </summary>
        public static readonly Guid MemoryFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00001");

        /// <summary>
        /// The Motion feature identifier
        /// </summary>
        public static readonly Guid MotionFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00002");

        /// <summary>
        /// The Ethernet feature identifier
        /// </summary>
        public static readonly Guid EthernetFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00003");

        /// <summary>
        /// The Hard Fault feature identifier
        /// </summary>
        public static readonly Guid HardFaultFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00004");

        /// <summary>
        /// The Real time clock feature identifier
        /// </summary>
        public static readonly Guid RealTimeClockFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00005");

        /// <summary>
        /// The DNP3 feature identifier
        /// </summary>
        public static readonly Guid DNP3FeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00006");

        /// <summary>
        /// The DNP3 data set feature identifier
        /// </summary>
        public static readonly Guid DNP3DataSetFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00007");

        /// <summary>
        /// The DNP3 object map feature identifier
        /// </summary>
        public static readonly Guid DNP3MappingFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00008");

        /// <summary>
        /// The DNP3 CA key feature identifier
        /// </summary>
        public static readonly Guid DNP3CAKeyFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c00009");

        /// <summary>
        /// The DNP3 update key feature identifier
        /// </summary>
        public static readonly Guid DNP3UpdateKeyFeatureGuid = new Guid("b1b11111-370d-11df-bda3-005056c0000a");

        /// <summary>
        /// The General feature identifier
        /// This guid is used to handle Micro800 type validations not feature based, such as target type
        /// </summary>
        public static readonly Guid GeneralFeatureGuid = new Guid("631FF5CB-76DB-45CF-9985-0C4A9FCAE152");

    }
}
