/*
 * Declares the checks offered for DNP3 data set descriptors: prototype and descriptor data type
 * codes, whether DAEL or PTYP elements exist, maximum data length, ancillary values, PTYP
 * sub-element changes, mapping point indexes, variables and event classes. Every member returns a
 * string rather than a boolean, so callers receive a result message.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Interface.DNP3
{
    public interface IDNP3DataSetValidator
    {
        string ValidatePrototypeDataTypeCode(DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode);

        string ValidateDescriptorDataTypeCode(DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode);

        string ValidateDescriptorDAELOrPTYPElementExist(IDataSetDescriptorItem descriptor);

        /// <summary>
        /// Both codes are passed in, so the allowed length can differ for each descriptor and data
        /// type pair.
        /// </summary>
        string ValidateMaxDataLength(ushort maxDataLength, DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode);

        string ValidateAncillaryValue(string ancillaryValue, DescriptorCodeEnum descriptorCode);

        string ValidateDescriptorPTYPSubElementsChanged(IDataSetDescriptorElementItem descriptorItem);

        string ValidateMappingPointIndex(DNP3PointTypeEnum pointType, ushort pointIndex);

        /// <summary>
        /// dataTypeCode defaults to None, so callers may leave it out when the variable kind
        /// does not need a data type.
        /// </summary>
        string ValidateVariable(string variableName, DescriptorVariableType variableType, DataTypeCodeEnum dataTypeCode = DataTypeCodeEnum.None);

        string ValidateEventClass(IDataSetDescriptorItem item);
    }
}
