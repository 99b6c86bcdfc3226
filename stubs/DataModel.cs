// Stand-in for the host's DNP3 device-details data model: the items the validators read, and
// plain classes that the host fills.
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3
{
    /// <summary>
    /// A data-set descriptor, or a prototype.
    /// </summary>
    public interface IDataSetDescriptorItem
    {
        int Index { get; }

        bool EnableEvent { get; }

        string EventClass { get; set; }

        List<IDataSetDescriptorElementItem> Elements { get; }
    }

    /// <summary>
    /// One element of a descriptor; a PTYP element holds its sub-elements.
    /// </summary>
    public interface IDataSetDescriptorElementItem
    {
        DescriptorCodeEnum DescriptorCode { get; }

        DataTypeCodeEnum DataTypeCode { get; }

        ushort MaxDataLength { get; }

        ushort AncillaryValueLength { get; }

        string AncillaryValue { get; }

        List<IDataSetDescriptorElementItem> Elements { get; }
    }

    /// <summary>
    /// One row of the DNP3 object map.
    /// </summary>
    public interface IDNP3ObjectMapItem
    {
        ushort GroupId { get; }

        string DataType { get; }

        int NumberOfPointsMapped { get; }

        MappingType ThresholdType { get; }

        MappingType DeadBandType { get; }

        string GetVariableNameByType(MappingVariableType variableType);
    }

    public class DataSetDescriptorItem : IDataSetDescriptorItem
    {
        public int Index { get; set; }

        public bool EnableEvent { get; set; }

        public string EventClass { get; set; }

        public List<IDataSetDescriptorElementItem> Elements { get; set; } = new List<IDataSetDescriptorElementItem>();
    }

    public class DataSetDescriptorElementItem : IDataSetDescriptorElementItem
    {
        public DescriptorCodeEnum DescriptorCode { get; set; }

        public DataTypeCodeEnum DataTypeCode { get; set; }

        public ushort MaxDataLength { get; set; }

        public ushort AncillaryValueLength { get; set; }

        public string AncillaryValue { get; set; }

        public List<IDataSetDescriptorElementItem> Elements { get; set; } = new List<IDataSetDescriptorElementItem>();
    }

    public class DNP3ObjectMapItem : IDNP3ObjectMapItem
    {
        public ushort GroupId { get; set; }

        public string DataType { get; set; }

        public int NumberOfPointsMapped { get; set; }

        public MappingType ThresholdType { get; set; }

        public MappingType DeadBandType { get; set; }

        /// <summary>
        /// One variable name (or literal value) per kind.
        /// </summary>
        public Dictionary<MappingVariableType, string> VariableNames { get; } = new Dictionary<MappingVariableType, string>();

        /// <summary>
        /// Returns the name set for this kind, or null where none is set.
        /// </summary>
        public string GetVariableNameByType(MappingVariableType variableType)
        {
            return VariableNames.TryGetValue(variableType, out var name) ? name : null;
        }
    }
}
