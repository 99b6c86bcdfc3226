/*
 * Validates DNP3 object map entries against the ACF variable model. ValidateMappedPoints limits
 * how many points a binary or double-bit binary input list may hold, using the data type length
 * from DNP3MappingDictionary. ValidateVariable takes the name stored for one role. Threshold and
 * deadband entries of Point type are parsed as numeric literals for the item's data type; every
 * other name must resolve to a variable that is still in the model, whose access rights, data type
 * and array parent are then checked in that order. The first failing check returns its message,
 * and an empty string means every check passed.
 */
using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using TELVEVIO.CCW.Micro800Validator.Interface;
using TELVEVIO.CCW.Micro800Validator.Interface.DNP3;
using Micro800Res = TELVEVIO.CCW.Micro800.Globalization.ValidationRes;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Core.Authoring;
using TELVEVIO.CCW.CCWShellUtilities;
using System.Linq;

namespace TELVEVIO.CCW.Micro800Validator.Validator.DNP3
{
    public class DNP3MappingValidator : IMicro800Validator, IDNP3MappingValidator
    {
        /// <summary>
        /// DNP3 object group numbers; they select which point-count rule and read-only rule apply
        /// to an item.
        /// </summary>
        private const ushort BinaryInputGroupId = 1;
        private const ushort DoubleBitBinaryInputGroupId = 3;
        private const ushort BinaryOutputGroupId = 10;
        private const ushort AnalogOutputGroupId = 40;
        /// <summary>
        /// A double-bit point takes two bits of the data type's bit length, so such a list holds
        /// half as many points.
        /// </summary>
        private const ushort BitsPerDoubleBitPoint = 2;

        public Guid FeatureValidatorId
        {
            get { return Micro800FeatureConstants.DNP3MappingFeatureGuid; }
        }

        /// <summary>
        /// The result depends on the item's DataType text and GroupId together with
        /// NumberOfPointsMapped.
        /// </summary>
        public string ValidateMappedPoints(IDNP3ObjectMapItem mappingItem)
        {
            ushort dataTypeMaxLength;
            // A data type missing from DataTypeLength skips every check and passes.
            if (DNP3MappingDictionary.DataTypeLength.TryGetValue(mappingItem.DataType, out dataTypeMaxLength))
            {
                ushort pointMaxLength;

                // Cases of binary input and binary output point list
                if (mappingItem.GroupId == BinaryInputGroupId || mappingItem.GroupId == BinaryOutputGroupId)
                {
                    // In a single-bit list each bit is one point, so a data type length of 16
                    // allows up to 16 points.
                    pointMaxLength = dataTypeMaxLength;
                }
                // Case of double-bit binary input point list
                else if (mappingItem.GroupId == DoubleBitBinaryInputGroupId)
                {
                    // Integer division: a length of 16 allows 8 double-bit points, and an odd
                    // length rounds down.
                    pointMaxLength = (ushort)(dataTypeMaxLength / BitsPerDoubleBitPoint);
                }
                else
                {
                    // Any other group, AnalogOutputGroupId included, has no count limit here.
                    return string.Empty;
                }

                // This test runs only after the group filter, so a zero count passes in every
                // group other than 1, 3 and 10.
                if (mappingItem.NumberOfPointsMapped <= 0)
                {
                    return Micro800Res.DNP3MappingPointsMappedLessThan0Message;
                }
                
                if (mappingItem.NumberOfPointsMapped > pointMaxLength)
                {
                    return Micro800Res.DNP3MappingOverDataTypeMaxLengthMessage;
                }
            }

            return string.Empty;
        }

        public string ValidateVariable(IDNP3ObjectMapItem mappingItem, MappingVariableType variableType)
        {
            string variableName = mappingItem.GetVariableNameByType(variableType);
            // An unset variable for this role is not an error.
            if (string.IsNullOrEmpty(variableName))
            {
                return string.Empty;
            }

            // For a Point-type threshold or deadband the stored text is treated as a literal value
            // rather than a variable name, so it is range-checked instead of looked up.
            if ((variableType == MappingVariableType.Threshold && mappingItem.ThresholdType == MappingType.Point) || (variableType == MappingVariableType.Deadband && mappingItem.DeadBandType == MappingType.Point))
            {
                return ValidateStaticValue(mappingItem.DataType, variableName);
            }
            else
            {
                IAcfVariable acfVariable = Micro800Utility.GetMemberLevelAcfVariable(variableName);
                // A variable marked RemovedFromModel is reported the same way as one that cannot
                // be found.
                if (null == acfVariable || acfVariable.Status == AcfElementStatus.RemovedFromModel)
                {
                    return string.Format(Micro800Res.DNP3VariableNotExistMessage, variableName);
                }

                // A read-only variable is rejected only when it is the mapped point of a binary
                // output or analog output group; other roles and groups accept it.
                if (variableType == MappingVariableType.MappedPoint && acfVariable.AccessRights == AcfReadWriteAccess.Read)
                {
                    if (mappingItem.GroupId == BinaryOutputGroupId ||
                        mappingItem.GroupId == AnalogOutputGroupId)
                    {
                        return Micro800Res.DNP3MappingReadVariableNotMapOutputPointMessage;
                    }
                }

                // Parent checks run only if the data type passes, so the caller gets at most one
                // message.
                var typeValidateResult = ValidateVariableDataType(mappingItem, variableType, acfVariable.DataType);
                if (string.IsNullOrEmpty(typeValidateResult))
                {
                    typeValidateResult = ValidateVariableParent(variableName, acfVariable);
                }

                return typeValidateResult;
            }          
        }

        /// <summary>
        /// Checks that a literal fits the item's data type. TryParse is called without a format
        /// provider, so the current culture applies. Signed types must also be non-negative: "-5"
        /// fails Int on the sign test and "40000" fails because it overflows short. Unsigned types
        /// rely on TryParse to reject negatives.
        /// </summary>
        private string ValidateStaticValue(string dataType, string staticValue)
        {
            AcfStandardDataType acfDataType;
            // A data type name that is not an AcfStandardDataType accepts any value, and so does
            // any type not listed in the switch.
            if (!Enum.TryParse(dataType, true, out acfDataType))
            {
                return string.Empty;
            }

            int intValue;
            short shortValue;
            sbyte sbyteValue;
            float floatValue;
            switch (acfDataType)
            {
                case AcfStandardDataType.DInt:
                    // "-1" parses but fails the >= 0 test, while "3000000000" overflows int and
                    // fails to parse.
                    if (int.TryParse(staticValue, out intValue) && intValue >= 0)
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.UDInt:
                // TimeOfDay and Time values are accepted here as any unsigned 32-bit number.
                case AcfStandardDataType.TimeOfDay:
                case AcfStandardDataType.Time:
                    uint uintValue;
                    if (uint.TryParse(staticValue, out uintValue))
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.UInt:
                    ushort ushortValue;
                    if (ushort.TryParse(staticValue, out ushortValue))
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.Int:
                    if (short.TryParse(staticValue, out shortValue) && shortValue >= 0)
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.SInt:
                    if (sbyte.TryParse(staticValue, out sbyteValue) && sbyteValue >= 0)
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.USInt:
                    byte byteValue;
                    if (byte.TryParse(staticValue, out byteValue))
                    {
                        return string.Empty;
                    }
                    break;
                case AcfStandardDataType.Real:
                    // Real accepts any float that parses and is not negative.
                    if (float.TryParse(staticValue, out floatValue) && floatValue >= 0)
                    {
                        return string.Empty;
                    }
                    break;
                default:
                    return string.Empty;
            }

            // Reached only when a listed type fails its parse or sign test.
            return Micro800Res.DNP3MappingStaticValueOutOfRangeMessage;
        }

        /// <summary>
        /// Applies only to array elements; a variable whose parent is not an IAcfVariable passes.
        /// The parent must itself be top-level and must be an array. The index count in the name
        /// must match the array's dimensions, and Micro800Utility must support those dimensions.
        /// </summary>
        private string ValidateVariableParent(string variableName, IAcfVariable acfVariable)
        {
            var parentVariable = acfVariable.Parent as IAcfVariable;
            if (null != parentVariable)
            {
                // A parent that has its own variable parent means the item is two levels below a
                // top-level variable, and such items are refused.
                if (parentVariable.Parent is IAcfVariable)
                {
                    return Micro800Res.DNP3MappingSubElementNotSupportMessage;
                }

                if (parentVariable.DataType.StandardDataType != AcfStandardDataType.Array)
                {
                    return string.Format(Micro800Res.DNP3MappingNotArraySubElementMessage);
                }

                // A name whose index count no longer matches the array is reported as a missing
                // variable, not as a dimension error.
                if (IsArrayDimensionChanged(variableName, parentVariable))
                {
                    return string.Format(Micro800Res.DNP3VariableNotExistMessage, variableName);
                }    
                
                if (!Micro800Utility.IsArrayDimensionSupported(parentVariable))
                {
                    return string.Format(Micro800Res.DNP3MappingArrayDimensionLargeSubElementMessage, parentVariable.Name);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks the resolved variable's data type against the rule for its role; a role not in
        /// the switch passes.
        /// </summary>
        private string ValidateVariableDataType(IDNP3ObjectMapItem mappingItem, MappingVariableType variableType, IAcfDataType acfDataType)
        {
            string variableName = mappingItem.GetVariableNameByType(variableType);

            switch (variableType)
            {
                case MappingVariableType.MappedPoint:
                    // The variable's standard type name must equal the item's DataType text,
                    // ignoring case, so "dint" matches DInt.
                    if (!acfDataType.StandardDataType.ToString().Equals(mappingItem.DataType, StringComparison.OrdinalIgnoreCase))
                    {
                        return string.Format(Micro800Res.DNP3MappingVariableTypeMisMatchMessage, variableName);
                    }

                    // The group must also list that standard type in SupportDataTypes; a group
                    // with no entry fails.
                    if (!DNP3MappingDictionary.SupportDataTypes.ContainsKey(mappingItem.GroupId) || 
                        !DNP3MappingDictionary.SupportDataTypes[mappingItem.GroupId].Contains(acfDataType.StandardDataType))
                    {
                        return string.Format(Micro800Res.DNP3MappingDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;

                case MappingVariableType.Flag:
                    // Flag compares the type's Name, not its standard type, with the value stored
                    // for the group through Equals; a group with no entry fails.
                    if (!(DNP3MappingDictionary.SupportFlagDataTypes.ContainsKey(mappingItem.GroupId) && DNP3MappingDictionary.SupportFlagDataTypes[mappingItem.GroupId].Equals(acfDataType.Name)))
                    {
                        return string.Format(Micro800Res.DNP3MappingFlagDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;

                case MappingVariableType.Threshold:
                    // Thresholds are checked against the counter type list and deadbands against
                    // the analog list in DataTypesDictionary.
                    if (!DataTypesDictionary.CounterSupportDataTypes.Contains(acfDataType.StandardDataType))
                    {
                        return string.Format(Micro800Res.DNP3MappingThresholdDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;

                case MappingVariableType.Deadband:
                    if (!DataTypesDictionary.AnalogSupportDataTypes.Contains(acfDataType.StandardDataType))
                    {
                        return string.Format(Micro800Res.DNP3MappingDeadbandDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;

                case MappingVariableType.TriggerEvent:
                    // TriggerEvent and DisableChangeEvents both require a Bool variable.
                    if (acfDataType.StandardDataType != AcfStandardDataType.Bool)
                    {
                        return string.Format(Micro800Res.DNP3MappingTriggerEventDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;

                case MappingVariableType.DisableChangeEvents:
                    if (acfDataType.StandardDataType != AcfStandardDataType.Bool)
                    {
                        return string.Format(Micro800Res.DNP3MappingDisableChangeEventsDataTypeNotSupportMessage, GetDataTypeName(acfDataType), variableName);
                    }

                    break;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Compares the array's dimension count with the index count in the element name, taken as
        /// commas plus one: "Arr[1,2]" has one comma, so two indexes. A type without
        /// ArrayDimensions, or a null collection, counts as unchanged.
        /// </summary>
        private bool IsArrayDimensionChanged(string subVariableName, IAcfVariable iAcfVariable)
        {
            var arrayDataType = iAcfVariable.DataType as IAcfArrayDimensionCollectonProvider;
            if (null == arrayDataType)
            {
                return false;
            }

            var arrayDimensions = arrayDataType.ArrayDimensions;
            if (null != arrayDimensions)
            {
                if (arrayDimensions.Count != subVariableName.Count(s => s.Equals(',')) + 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Formats a type for messages: arrays show as "Array", other types as their upper-cased
        /// name, and null gives an empty string.
        /// </summary>
        private string GetDataTypeName(IAcfDataType acfDataType)
        {
            string dataTypeName = string.Empty;  
            if (null != acfDataType)
            {
                dataTypeName = acfDataType.StandardDataType == AcfStandardDataType.Array ? acfDataType.StandardDataType.ToString() : acfDataType.Name.ToUpperInvariant();
            }

            return dataTypeName;
        }
    }
}
