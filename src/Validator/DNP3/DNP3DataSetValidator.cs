/*
 * Validates DNP3 data set settings one property at a time: data type codes, max data lengths,
 * ancillary values, prototype references, point indexes, event classes and bound variables. Each
 * public method returns a localized message from ValidationRes for the first rule that fails, or
 * an empty string when the value passes. Limits come from the DataSetDictionary and PPICDConstants
 * tables, and prototypes are fetched fresh from DNP3PrototypeUtility on each call that needs them.
 * Variable checks resolve the name through Micro800Utility, then check the data type for the
 * variable's role, and check its parent array only when the type passes. The class keeps no state,
 * but ValidateEventClass writes to the item it receives.
 */
using System;
using System.Linq;
using TELVEVIO.CCW.Micro800.Globalization;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800Validator.Interface.DNP3;
using TELVEVIO.CCW.CCWShellUtilities;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    /// <summary>
    /// Stateless; every check reads shared lookup tables or utilities, so calls can come in any
    /// order.
    /// </summary>
    public class DNP3DataSetValidator : IMicro800Validator, IDNP3DataSetValidator
    {
        /// <summary>
        /// Identifies the feature this validator is registered for.
        /// </summary>
        public Guid FeatureValidatorId
        {
            get { return Micro800FeatureConstants.DNP3DataSetFeatureGuid; }
        }

        /// <summary>
        /// Prototype rule: a DAEL element must carry a data type, and every other descriptor code
        /// must carry None. For example, DAEL with None fails, and PTYP with INT fails.
        /// </summary>
        public string ValidatePrototypeDataTypeCode(DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode)
        {
            if (descriptorCode == DescriptorCodeEnum.DAEL)
            {
                if (dataTypeCode == DataTypeCodeEnum.None)
                {
                    return ValidationRes.DNP3DataSetDataTypeCodeNotNoneMessage;
                }
            }
            else
            {
                if (dataTypeCode != DataTypeCodeEnum.None)
                {
                    return ValidationRes.DNP3DataSetDataTypeCodeNoneMessage;
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Same rule as ValidatePrototypeDataTypeCode, with one more case first: NAME must be
        /// VSTRType. For example, NAME with INT returns the VSTR message before the DAEL or None
        /// rules are tried.
        /// </summary>
        public string ValidateDescriptorDataTypeCode(DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode)
        {
            if (descriptorCode == DescriptorCodeEnum.NAME)
            {
                if (dataTypeCode != DataTypeCodeEnum.VSTRType)
                {
                    return ValidationRes.DNP3DataSetDataTypeCodeVSTRMessage;
                }
            }
            else if (descriptorCode == DescriptorCodeEnum.DAEL)
            {
                if (dataTypeCode == DataTypeCodeEnum.None)
                {
                    return ValidationRes.DNP3DataSetDataTypeCodeNotNoneMessage;
                }
            }
            else
            {
                if (dataTypeCode != DataTypeCodeEnum.None)
                {
                    return ValidationRes.DNP3DataSetDataTypeCodeNoneMessage;
                }
            }

            return string.Empty;
        }

        public string ValidateDescriptorDAELOrPTYPElementExist(IDataSetDescriptorItem descriptor)
        {
            // Passes if at least one element is DAEL or PTYP, so a descriptor with no elements
            // fails; the message includes the descriptor's Index.
            if (!descriptor.Elements.Any(e => e.DescriptorCode == DescriptorCodeEnum.DAEL || e.DescriptorCode == DescriptorCodeEnum.PTYP))
            {
                return string.Format(ValidationRes.DNP3DataSetDescriptorDAELOrPTYPElementRequiredMessage, descriptor.Index);
            }

            return string.Empty;
        }

        /// <summary>
        /// Three regimes. ID, UUID, NAME and NSPC must equal the single value at entry 0 of their
        /// map list. PTYP must lie in the inclusive range given by entries 0 and 1. DAEL's limits
        /// depend on the data type code. Any other descriptor code passes.
        /// </summary>
        public string ValidateMaxDataLength(ushort maxDataLength, DescriptorCodeEnum descriptorCode, DataTypeCodeEnum dataTypeCode)
        {
            if (descriptorCode == DescriptorCodeEnum.ID ||
                descriptorCode == DescriptorCodeEnum.UUID ||
                descriptorCode == DescriptorCodeEnum.NAME ||
                descriptorCode == DescriptorCodeEnum.NSPC)
            {
                var validValue = DataSetDictionary.DescriptorCodeMaxDataLengthMap[descriptorCode][0];
                if (validValue != maxDataLength)
                {
                    return string.Format(ValidationRes.DNP3DataSetMaxDataLengthValidValueMessage, validValue, descriptorCode);
                }
            }
            else if (descriptorCode == DescriptorCodeEnum.PTYP)
            {
                var validMinValue = DataSetDictionary.DescriptorCodeMaxDataLengthMap[descriptorCode][0];
                var validMaxValue = DataSetDictionary.DescriptorCodeMaxDataLengthMap[descriptorCode][1];
                if (maxDataLength < validMinValue || maxDataLength > validMaxValue)
                {
                    return string.Format(ValidationRes.DNP3DataSetMaxDataLengthOutOfRangeMessage, validMinValue, validMaxValue, descriptorCode);
                }
            }
            else if (descriptorCode == DescriptorCodeEnum.DAEL)
            {
                // For None and the string types, the map list holds a [min, max] range. For the
                // numeric and TIME types it holds the discrete lengths allowed. Data type codes
                // not listed here fall through and pass.
                switch (dataTypeCode)
                {
                    case DataTypeCodeEnum.None:
                    case DataTypeCodeEnum.VSTRType:
                    case DataTypeCodeEnum.OSTR:
                    case DataTypeCodeEnum.BSTR:
                        var validMinValue = DataSetDictionary.DataTypeCodeMaxDataLengthMap[dataTypeCode][0];
                        var validMaxValue = DataSetDictionary.DataTypeCodeMaxDataLengthMap[dataTypeCode][1];
                        if (maxDataLength < validMinValue || maxDataLength > validMaxValue)
                        {
                            return string.Format(ValidationRes.DNP3DataSetMaxDataLengthOutOfRangeMessage, validMinValue, validMaxValue, dataTypeCode);
                        }
                        break;
                    case DataTypeCodeEnum.UINT:
                    case DataTypeCodeEnum.INT:
                    case DataTypeCodeEnum.FLT:
                    case DataTypeCodeEnum.TIME:
                        if (!DataSetDictionary.DataTypeCodeMaxDataLengthMap[dataTypeCode].Contains(maxDataLength))
                        {
                            var validValues = string.Join(",", DataSetDictionary.DataTypeCodeMaxDataLengthMap[dataTypeCode]);
                            // The allowed values are joined with commas, for example {2,4} becomes
                            // "2,4", and the plural message is used only when the list has more
                            // than one entry.
                            return string.Format(DataSetDictionary.DataTypeCodeMaxDataLengthMap[dataTypeCode].Count > 1 ? ValidationRes.DNP3DataSetMaxDataLengthValidValuesMessage : ValidationRes.DNP3DataSetMaxDataLengthValidValueMessage, validValues, dataTypeCode);
                        }
                        break;
                }
            }

            return string.Empty;
        }

        public string ValidateAncillaryValue(string ancillaryValue,DescriptorCodeEnum descriptorCode)
        {
            // ID, UUID and PTYP need a value; for other codes null or empty is allowed.
            if (descriptorCode == DescriptorCodeEnum.ID || descriptorCode == DescriptorCodeEnum.UUID || descriptorCode == DescriptorCodeEnum.PTYP)
            {
                if (string.IsNullOrEmpty(ancillaryValue))
                {
                    return string.Format(ValidationRes.DNP3DataSetAncillaryValueEmptyMessage, descriptorCode.ToString());
                }
            }

            // Prototypes are loaded for every code, even those that never use them.
            var prototypes = DNP3PrototypeUtility.GetPrototypeItems();
            if (descriptorCode == DescriptorCodeEnum.UUID)
            {
                Guid ancillaryValueGuid;
                if (!Guid.TryParse(ancillaryValue, out ancillaryValueGuid))
                {
                    return ValidationRes.DNP3DataSetUUIDAncillaryValueWrongMessage;
                }

                // Counts the prototypes that have a UUID element whose parsed GUID equals this
                // one. Comparing parsed Guid values means differences in text formatting do not
                // hide a match. More than one matching prototype is reported as a repeat.
                if (prototypes.Count(p => p.Elements.Any(e => e.DescriptorCode == descriptorCode && Guid.TryParse(e.AncillaryValue, out var guid) && guid == ancillaryValueGuid)) > 1)
                {
                    return ValidationRes.DNP3DataSetPrototypeUUIDRepeatMessage;
                }
            }
            else if (descriptorCode == DescriptorCodeEnum.PTYP)
            {
                // A PTYP value must match, by exact string equality, the UUID element text of some
                // prototype. Unlike the UUID check, no GUID parsing is done here.
                var prototype = prototypes?.FirstOrDefault(p => p.Elements.Exists(e => e.DescriptorCode == DescriptorCodeEnum.UUID && e.AncillaryValue == ancillaryValue));
                if (prototype == null)
                {
                    return ValidationRes.DNP3DataSetDescriptorPTYPNotExitMessage;
                }
            }
            else
            {
                // Other codes face only a length limit, the upper bound at index 1 of the
                // constant; a null value passes.
                if (ancillaryValue != null && ancillaryValue.Length > PPICDConstants.DNP3DataSetAncillaryValue[1])
                {
                    return ValidationRes.DNP3DataSetAncillaryValueOutOfRangeMessage;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Requires a referenced prototype's element list to match the descriptor's element list
        /// exactly. An empty reference or a prototype that cannot be found passes here, so
        /// ValidateAncillaryValue has to report missing prototypes.
        /// </summary>
        public string ValidateDescriptorPTYPSubElementsChanged(IDataSetDescriptorElementItem descriptorItem)
        {
            if (!string.IsNullOrEmpty(descriptorItem.AncillaryValue))
            {
                var prototypes = DNP3PrototypeUtility.GetPrototypeItems();
                var prototype = prototypes?.FirstOrDefault(p => p.Elements.Exists(e => e.DescriptorCode == DescriptorCodeEnum.UUID && e.AncillaryValue == descriptorItem.AncillaryValue));
                if (prototype != null)
                {
                    // Checked before the loop so that indexing descriptorItem.Elements[i] stays in
                    // range.
                    if (prototype.Elements.Count != descriptorItem.Elements.Count)
                    {
                        return ValidationRes.DNP3DataSetDescriptorPTYPSubElementsNotMatchMessage;
                    }

                    // Elements are compared by position, so the same elements in a different order
                    // fail, as does a difference in any of the five fields.
                    for (int i = 0; i < prototype.Elements.Count; i++)
                    {
                        if (prototype.Elements[i].DescriptorCode != descriptorItem.Elements[i].DescriptorCode ||
                            prototype.Elements[i].DataTypeCode != descriptorItem.Elements[i].DataTypeCode ||
                            prototype.Elements[i].MaxDataLength != descriptorItem.Elements[i].MaxDataLength ||
                            prototype.Elements[i].AncillaryValueLength != descriptorItem.Elements[i].AncillaryValueLength ||
                            prototype.Elements[i].AncillaryValue != descriptorItem.Elements[i].AncillaryValue)
                        {
                            return ValidationRes.DNP3DataSetDescriptorPTYPSubElementsNotMatchMessage;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Both bounds are inclusive and depend on the point type. The message shows the point
        /// type's display text from PointTypeMap.
        /// </summary>
        public string ValidateMappingPointIndex(DNP3PointTypeEnum pointType, ushort pointIndex)
        {
            var validMinValue = DataSetDictionary.PointIndexMap[pointType][0];
            var validMaxValue = DataSetDictionary.PointIndexMap[pointType][1];

            if (pointIndex < validMinValue || pointIndex > validMaxValue)
            {
                return string.Format(ValidationRes.DNP3DataSetDNP3PointIndexOfRangeMessage, validMinValue, validMaxValue, DataSetDictionary.PointTypeMap[pointType]);
            }

            return string.Empty;
        }

        public string ValidateEventClass(IDataSetDescriptorItem item)
        {
            // With events enabled, the class must be one of the Classes entries other than the
            // first.
            if (item.EnableEvent)
            {
                if (!DNP3MappingDictionary.Classes.Skip(1).Contains(item.EventClass))
                {
                    return ValidationRes.DNP3DataSetDescriptorEventClassInvalidMessage;
                }
            }
            else
            {
                // Side effect: when events are disabled, EventClass is reset to "0" and the item
                // always passes.
                item.EventClass = "0";
            }

            return string.Empty;
        }

        public string ValidateVariable(string variableName, DescriptorVariableType variableType, DataTypeCodeEnum dataTypeCode = DataTypeCodeEnum.None)
        {
            // An empty name is an error only for PointAddress (unless dataTypeCode is None, which
            // yields an empty message) and for Event; other roles may be left unbound.
            if (string.IsNullOrEmpty(variableName))
            {
                if (variableType == DescriptorVariableType.PointAddress)
                {
                    return GetDataTypeRequiredMessage(dataTypeCode);
                }
                if (variableType == DescriptorVariableType.Event)
                {
                    return ValidationRes.DNP3DataSetDescriptorEventVariableDataTypeMessage;
                }

                return string.Empty;
            }

            // The name may refer to a member such as an array element, resolved at member level; a
            // variable that cannot be found and one whose status is Missing give the same message.
            var acfVariable = Micro800Utility.GetMemberLevelAcfVariable(variableName);
            if (acfVariable == null || acfVariable.Status == AcfElementStatus.Missing)
            {
                return string.Format(ValidationRes.DNP3VariableNotExistMessage, variableName);
            }
            var msg = ValidateVariableDataType(acfVariable, variableType, dataTypeCode);
            // The parent check runs only when the data type passes, so at most one message comes
            // back.
            if (string.IsNullOrEmpty(msg))
            {
                msg = ValidateVariableParent(variableName, acfVariable);
            }

            return msg;
        }

        /// <summary>
        /// Applies only when the variable is a member of another variable: the nesting may be one
        /// level deep, the parent must be an array, the subscripts must match the array's
        /// dimensions, and Micro800Utility must accept the dimensions. Top-level variables pass.
        /// </summary>
        private string ValidateVariableParent(string variableName, IAcfVariable acfVariable)
        {
            if (acfVariable.Parent is IAcfVariable parent)
            {
                if (parent.Parent is IAcfVariable)
                {
                    return ValidationRes.DNP3DataSetSubElementNotSupportMessage;
                }
                if (parent.DataType.StandardDataType != AcfStandardDataType.Array)
                {
                    return string.Format(ValidationRes.DNP3DataSetNotArraySubElementMessage);
                }
                if (IsArrayDimensionChanged(variableName, parent))
                {
                    // A wrong subscript count is reported with the same message as a missing
                    // variable.
                    return string.Format(ValidationRes.DNP3VariableNotExistMessage, variableName);
                }
                if (!Micro800Utility.IsArrayDimensionSupported(parent))
                {
                    return string.Format(ValidationRes.DNP3DataSetArrayDimensionLargeSubElementMessage, parent.Name);
                }
            }

            return string.Empty;
        }

        private string ValidateVariableDataType(IAcfVariable acfVariable, DescriptorVariableType variableType, DataTypeCodeEnum dataTypeCode)
        {
            // Event, TEWBVariable and DCE all require Bool and differ only in their message; roles
            // not listed pass.
            switch (variableType)
            {
                case DescriptorVariableType.PointAddress:
                    return ValidatePointAddressVariableDataType(acfVariable, dataTypeCode);
                case DescriptorVariableType.Event:
                    if (acfVariable.DataType.StandardDataType != AcfStandardDataType.Bool)
                    {
                        return ValidationRes.DNP3DataSetDescriptorEventVariableDataTypeMessage;
                    }
                    break;
                case DescriptorVariableType.TEWBVariable:
                    if (acfVariable.DataType.StandardDataType != AcfStandardDataType.Bool)
                    {
                        return ValidationRes.DNP3DataSetDescriptorTEDataTypeMessage;
                    }
                    break;
                case DescriptorVariableType.DCE:
                    if (acfVariable.DataType.StandardDataType != AcfStandardDataType.Bool)
                    {
                        return ValidationRes.DNP3DataSetDescriptorDCEDataTypeMessage;
                    }
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Scalar codes must map exactly to the variable's standard type through DataTypeMap. OSTR
        /// requires a byte array. BSTR accepts either its mapped type or a byte array. None and
        /// unlisted codes leave isMatch true.
        /// </summary>
        private string ValidatePointAddressVariableDataType(IAcfVariable acfVariable, DataTypeCodeEnum dataTypeCode)
        {
            bool isMatch = true;
            switch (dataTypeCode)
            {
                case DataTypeCodeEnum.VSTRType:
                case DataTypeCodeEnum.UINT:
                case DataTypeCodeEnum.INT:
                case DataTypeCodeEnum.FLT:
                case DataTypeCodeEnum.TIME:
                    if (!acfVariable.DataType.StandardDataType.Equals(DataSetDictionary.DataTypeMap[dataTypeCode]))
                    {
                        isMatch = false;
                    }
                    break;

                case DataTypeCodeEnum.OSTR:
                    if (!IsByteArray(acfVariable))
                    {
                        isMatch = false;
                    }
                    break;

                case DataTypeCodeEnum.BSTR:
                    if (!acfVariable.DataType.StandardDataType.Equals(DataSetDictionary.DataTypeMap[dataTypeCode]) && !IsByteArray(acfVariable))
                    {
                        isMatch = false;
                    }
                    break;
            }

            if (!isMatch)
            {
                return GetDataTypeRequiredMessage(dataTypeCode);
            }

            return string.Empty;
        }

        /// <summary>
        /// True only for an Array whose DataType also implements IIsa5ArrayType with Byte elements;
        /// any other array shape returns false.
        /// </summary>
        private static bool IsByteArray(IAcfVariable acfVariable)
        {
            if (acfVariable.DataType.StandardDataType == AcfStandardDataType.Array)
            {
                if (acfVariable.DataType is IIsa5ArrayType arrayType)
                {
                    return (arrayType.ElementDataType.StandardDataType == AcfStandardDataType.Byte);
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the type-mismatch or variable-required message. None yields an empty string,
        /// which lets a PointAddress with no data type go unbound.
        /// </summary>
        private string GetDataTypeRequiredMessage(DataTypeCodeEnum dataTypeCode)
        {
            if (dataTypeCode == DataTypeCodeEnum.None)
            {
                return string.Empty;
            }
            // Upper-cased name of the mapped standard type, used as the expected type in the
            // message.
            var varType = DataSetDictionary.DataTypeMap[dataTypeCode].ToString().ToUpperInvariant();
            if (dataTypeCode == DataTypeCodeEnum.OSTR)
            {
                return string.Format(ValidationRes.DNP3DataSetVariableArrayDataTypeNotMatchMessage, dataTypeCode, varType);
            }
            else if (dataTypeCode == DataTypeCodeEnum.BSTR)
            {
                // varType is passed twice to fill both type placeholders in the BSTR message.
                return string.Format(ValidationRes.DNP3DataSetVariableBSTRDataTypeNotMatchMessage, dataTypeCode, varType, varType);
            }

            return string.Format(ValidationRes.DNP3DataSetVariableDataTypeNotMatchMessage, dataTypeCode, varType);
        }

        /// <summary>
        /// Compares the parent array's dimension count with the number of comma-separated
        /// subscripts in the name, counted as commas plus one. For example, "arr[1,2]" gives 2, so
        /// a parent declared with 3 dimensions returns true. Every comma anywhere in the name is
        /// counted.
        /// </summary>
        private bool IsArrayDimensionChanged(string subVariableName, IAcfVariable iAcfVariable)
        {
            // A data type that exposes no dimension collection, or a null collection, is treated
            // as unchanged.
            if (!(iAcfVariable.DataType is IAcfArrayDimensionCollectonProvider typeProvider))
            {
                return false;
            }
            if (typeProvider.ArrayDimensions != null)
            {
                if (typeProvider.ArrayDimensions.Count != subVariableName.Count(s => s.Equals(',')) + 1)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
