// Stand-in for the host's DNP3 device-details metadata: the enums, bounds and tables that the
// validators read.
using System;
using System.Collections.Generic;
using ISaGRAF.Acf;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    /// <summary>
    /// The [min, max] bounds of the DNP3 settings.
    /// </summary>
    public static class PPICDConstants
    {
        public static readonly ushort[] Dnp3NodeAddressBounds = { 0, 65519 };
        public static readonly ushort[] Dnp3KeepAliveInterval = { 0, 3600 };
        public static readonly uint[] Dnp3ConfirmationTimeout = { 1, 3600000 };
        public static readonly ushort[] Dnp3MessageRetries = { 0, 255 };
        public static readonly ushort[] Dnp3TimeSynchronizationInterval = { 0, 1440 };
        public static readonly ushort[] Dnp3MaxResponseSize = { 249, 2048 };
        public static readonly ushort[] Dnp3AppLayerConfirmationTimeout = { 100, 65535 };
        public static readonly ushort[] Dnp3NumberOfClassEvent = { 0, 1000 };
        public static readonly ushort[] Dnp3SelectTimeout = { 100, 60000 };
        public static readonly ushort[] Dnp3SecureAuthenticationMaxErrorCount = { 0, 10 };
        public static readonly ushort[] Dnp3SecureAuthenticationReplyTimeout = { 1, 120 };
        public static readonly ushort[] Dnp3SecureAuthenticationExpectedSessionKeyChangeCount = { 1, 10000 };
        public static readonly ushort[] Dnp3SecureAuthenticationExpectedSessionKeyChangeInterval = { 1, 7200 };
        public static readonly ushort[] DNP3DataSetAncillaryValue = { 0, 255 };
    }
}

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3
{
    public enum DescriptorCodeEnum { ID, UUID, NSPC, NAME, DAEL, PTYP }

    public enum DataTypeCodeEnum { None, VSTRType, UINT, INT, FLT, OSTR, BSTR, TIME }

    public enum DescriptorVariableType { PointAddress, Event, TEWBVariable, DCE }

    public enum DNP3PointTypeEnum { BinaryInput, DoubleBitBinaryInput, BinaryOutput, Counter, AnalogInput, AnalogOutput }

    public enum MappingVariableType { MappedPoint, Flag, Threshold, Deadband, TriggerEvent, DisableChangeEvents }

    public enum MappingType { Variable, Point }

    public enum UpdateKeyChangeMethodEnum { Aes128, Aes256, Rsa2048 }

    public enum KeyWrapAlgorithmEnum { Aes128, Aes256 }

    /// <summary>
    /// The data-set tables: allowed max data lengths, point index ranges, point type names and the
    /// variable type that each data type code maps to.
    /// </summary>
    public static class DataSetDictionary
    {
        public static readonly Dictionary<DescriptorCodeEnum, List<ushort>> DescriptorCodeMaxDataLengthMap = new Dictionary<DescriptorCodeEnum, List<ushort>>
        {
            { DescriptorCodeEnum.ID, new List<ushort> { 0 } },
            { DescriptorCodeEnum.UUID, new List<ushort> { 0 } },
            { DescriptorCodeEnum.NSPC, new List<ushort> { 0 } },
            { DescriptorCodeEnum.NAME, new List<ushort> { 0 } },
            { DescriptorCodeEnum.PTYP, new List<ushort> { 0, 255 } }
        };

        public static readonly Dictionary<DataTypeCodeEnum, List<ushort>> DataTypeCodeMaxDataLengthMap = new Dictionary<DataTypeCodeEnum, List<ushort>>
        {
            { DataTypeCodeEnum.None, new List<ushort> { 0, 0 } },
            { DataTypeCodeEnum.VSTRType, new List<ushort> { 1, 255 } },
            { DataTypeCodeEnum.OSTR, new List<ushort> { 1, 255 } },
            { DataTypeCodeEnum.BSTR, new List<ushort> { 1, 255 } },
            { DataTypeCodeEnum.UINT, new List<ushort> { 1, 2, 4 } },
            { DataTypeCodeEnum.INT, new List<ushort> { 1, 2, 4 } },
            { DataTypeCodeEnum.FLT, new List<ushort> { 4, 8 } },
            { DataTypeCodeEnum.TIME, new List<ushort> { 6 } }
        };

        public static readonly Dictionary<DNP3PointTypeEnum, List<ushort>> PointIndexMap = new Dictionary<DNP3PointTypeEnum, List<ushort>>
        {
            { DNP3PointTypeEnum.BinaryInput, new List<ushort> { 0, 4095 } },
            { DNP3PointTypeEnum.DoubleBitBinaryInput, new List<ushort> { 0, 4095 } },
            { DNP3PointTypeEnum.BinaryOutput, new List<ushort> { 0, 4095 } },
            { DNP3PointTypeEnum.Counter, new List<ushort> { 0, 4095 } },
            { DNP3PointTypeEnum.AnalogInput, new List<ushort> { 0, 4095 } },
            { DNP3PointTypeEnum.AnalogOutput, new List<ushort> { 0, 4095 } }
        };

        public static readonly Dictionary<DNP3PointTypeEnum, string> PointTypeMap = new Dictionary<DNP3PointTypeEnum, string>
        {
            { DNP3PointTypeEnum.BinaryInput, "Binary Input" },
            { DNP3PointTypeEnum.DoubleBitBinaryInput, "Double-bit Binary Input" },
            { DNP3PointTypeEnum.BinaryOutput, "Binary Output" },
            { DNP3PointTypeEnum.Counter, "Counter" },
            { DNP3PointTypeEnum.AnalogInput, "Analog Input" },
            { DNP3PointTypeEnum.AnalogOutput, "Analog Output" }
        };

        public static readonly Dictionary<DataTypeCodeEnum, AcfStandardDataType> DataTypeMap = new Dictionary<DataTypeCodeEnum, AcfStandardDataType>
        {
            { DataTypeCodeEnum.VSTRType, AcfStandardDataType.String },
            { DataTypeCodeEnum.UINT, AcfStandardDataType.UDInt },
            { DataTypeCodeEnum.INT, AcfStandardDataType.DInt },
            { DataTypeCodeEnum.FLT, AcfStandardDataType.Real },
            { DataTypeCodeEnum.TIME, AcfStandardDataType.Time },
            { DataTypeCodeEnum.OSTR, AcfStandardDataType.Byte },
            { DataTypeCodeEnum.BSTR, AcfStandardDataType.Byte }
        };
    }

    /// <summary>
    /// The object map tables: bit length of each type name, event classes and the types each
    /// group takes.
    /// </summary>
    public static class DNP3MappingDictionary
    {
        public static readonly Dictionary<string, ushort> DataTypeLength = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase)
        {
            { "BOOL", 1 },
            { "BYTE", 8 },
            { "SINT", 8 },
            { "USINT", 8 },
            { "INT", 16 },
            { "UINT", 16 },
            { "DINT", 32 },
            { "UDINT", 32 }
        };

        public static readonly List<string> Classes = new List<string> { "0", "1", "2", "3" };

        private static readonly List<AcfStandardDataType> BinaryDataTypes = new List<AcfStandardDataType>
        {
            AcfStandardDataType.Bool, AcfStandardDataType.Byte, AcfStandardDataType.USInt, AcfStandardDataType.UInt, AcfStandardDataType.UDInt
        };

        public static readonly Dictionary<ushort, List<AcfStandardDataType>> SupportDataTypes = new Dictionary<ushort, List<AcfStandardDataType>>
        {
            { 1, BinaryDataTypes },
            { 3, BinaryDataTypes },
            { 10, BinaryDataTypes },
            { 20, DataTypesDictionary.CounterSupportDataTypes },
            { 30, DataTypesDictionary.AnalogSupportDataTypes },
            { 40, DataTypesDictionary.AnalogSupportDataTypes }
        };

        /// <summary>
        /// The type of the flag octet for each group.
        /// </summary>
        public static readonly Dictionary<ushort, string> SupportFlagDataTypes = new Dictionary<ushort, string>
        {
            { 1, "BYTE" },
            { 3, "BYTE" },
            { 10, "BYTE" },
            { 20, "BYTE" },
            { 30, "BYTE" },
            { 40, "BYTE" }
        };
    }

    /// <summary>
    /// The variable types that counters and analog points take.
    /// </summary>
    public static class DataTypesDictionary
    {
        public static readonly List<AcfStandardDataType> CounterSupportDataTypes = new List<AcfStandardDataType>
        {
            AcfStandardDataType.UInt, AcfStandardDataType.UDInt
        };

        public static readonly List<AcfStandardDataType> AnalogSupportDataTypes = new List<AcfStandardDataType>
        {
            AcfStandardDataType.SInt, AcfStandardDataType.USInt, AcfStandardDataType.Int, AcfStandardDataType.UInt,
            AcfStandardDataType.DInt, AcfStandardDataType.UDInt, AcfStandardDataType.Real
        };
    }
}
