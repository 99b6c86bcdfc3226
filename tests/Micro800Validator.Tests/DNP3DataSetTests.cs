/*
 * Checks the data-set rules of DNP3DataSetValidator with xUnit: each check returns string.Empty on
 * a pass, and on a fail the text that the Message helper builds from a message key and its
 * arguments. The constructor runs Fill, and xUnit builds a new instance for every test, so each
 * test starts after that call. The variable, prototype and UUID names used here, such as
 * PrototypeUuid, SharedUuid, Flags, Level and Grid, come from that setup. Fact tests walk single
 * passing and failing cases, while each Theory row pairs an input with the key and arguments it
 * expects back.
 */
using System.Linq;
using TELVEVIO.CCW.Micro800Validator.Validator.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using Xunit;
using static TELVEVIO.CCW.Micro800Validator.Tests.OpenProject;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class DNP3DataSetTests
    {
        private readonly DNP3DataSetValidator validator = new DNP3DataSetValidator();

        public DNP3DataSetTests()
        {
            Fill();
        }

        [Fact]
        public void DescriptorElementsOfRightFormAreValid()
        {
            // This descriptor is built to pass every check below: events are on with class 1, and
            // it has one PTYP element whose ancillary value is the prototype UUID and whose
            // sub-elements are that prototype's own elements.
            var descriptor = new DataSetDescriptorItem { EnableEvent = true, EventClass = "1", Elements = { new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.PTYP, AncillaryValue = PrototypeUuid, Elements = PrototypeElements(PrototypeUuid) } } };
            // A descriptor NAME element with VSTRType passes. The DataTypeCodeRules row with None
            // shows that a descriptor NAME needs VSTRType.
            Assert.Equal(string.Empty, validator.ValidateDescriptorDataTypeCode(DescriptorCodeEnum.NAME, DataTypeCodeEnum.VSTRType));
            Assert.Equal(string.Empty, validator.ValidateDescriptorDAELOrPTYPElementExist(descriptor));
            // 2 is one of the lengths 1, 2 and 4 that DataTypeCodeMaxDataLengthMap lists for INT.
            Assert.Equal(string.Empty, validator.ValidateMaxDataLength(2, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.INT));
            // The same UUID passes both as a PTYP reference and as a UUID value. SharedUuid in
            // AncillaryValueRules, by contrast, fails as a repeat.
            Assert.Equal(string.Empty, validator.ValidateAncillaryValue(PrototypeUuid, DescriptorCodeEnum.PTYP));
            Assert.Equal(string.Empty, validator.ValidateAncillaryValue(PrototypeUuid, DescriptorCodeEnum.UUID));
            Assert.Equal(string.Empty, validator.ValidateDescriptorPTYPSubElementsChanged(descriptor.Elements[0]));
            Assert.Equal(string.Empty, validator.ValidateEventClass(descriptor));
        }

        [Fact]
        public void PointIndexOutOfRangeFails()
        {
            // 4095 is the top of the 0 to 4095 range in PointIndexMap, so it passes. 4096 fails,
            // and its message takes the two bounds and the point type's name from PointTypeMap as
            // arguments.
            Assert.Equal(string.Empty, validator.ValidateMappingPointIndex(DNP3PointTypeEnum.Counter, 4095));
            Assert.Equal(Message("DNP3DataSetDNP3PointIndexOfRangeMessage", 0, 4095, "Binary Input"), validator.ValidateMappingPointIndex(DNP3PointTypeEnum.BinaryInput, 4096));
        }

        [Fact]
        public void VariableOfProjectIsValid()
        {
            // This passes only if Fill provides a variable that "count" resolves to, with a type
            // that matches UINT. The Start row in VariableRules shows that UINT expects UDINT.
            Assert.Equal(string.Empty, validator.ValidateVariable("count", DescriptorVariableType.PointAddress, DataTypeCodeEnum.UINT));
        }

        /// <summary>
        /// The first argument picks descriptor or prototype rules. The NAME/None pair passes for a
        /// prototype but fails for a descriptor, which needs VSTRType. DAEL needs a type other than
        /// None under both rules, while ID with FLT and a prototype NAME with UINT are told to use
        /// None.
        /// </summary>
        [Theory]
        [InlineData(false, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.None, "DNP3DataSetDataTypeCodeNotNoneMessage")]
        [InlineData(false, DescriptorCodeEnum.NAME, DataTypeCodeEnum.UINT, "DNP3DataSetDataTypeCodeNoneMessage")]
        [InlineData(false, DescriptorCodeEnum.NAME, DataTypeCodeEnum.None, null)]
        [InlineData(true, DescriptorCodeEnum.NAME, DataTypeCodeEnum.None, "DNP3DataSetDataTypeCodeVSTRMessage")]
        [InlineData(true, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.None, "DNP3DataSetDataTypeCodeNotNoneMessage")]
        [InlineData(true, DescriptorCodeEnum.ID, DataTypeCodeEnum.FLT, "DNP3DataSetDataTypeCodeNoneMessage")]
        public void DataTypeCodeRules(bool descriptor, DescriptorCodeEnum code, DataTypeCodeEnum type, string message)
        {
            string result = descriptor ? validator.ValidateDescriptorDataTypeCode(code, type) : validator.ValidatePrototypeDataTypeCode(code, type);
            Assert.Equal(Message(message), result);
        }

        [Fact]
        public void DescriptorWithoutDAELOrPTYPFails()
        {
            var descriptor = new DataSetDescriptorItem { Index = 7, Elements = { new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.NAME } } };
            // The descriptor holds only a NAME element, and its Index 7 is the argument of the
            // message.
            Assert.Equal(Message("DNP3DataSetDescriptorDAELOrPTYPElementRequiredMessage", 7), validator.ValidateDescriptorDAELOrPTYPElementExist(descriptor));
        }

        /// <summary>
        /// Rows show how the length tables are reported. ID allows only 0 and TIME only 6, each
        /// named as a single valid value. PTYP 256 falls outside 0 to 255 and VSTRType 0 outside 1
        /// to 255. UINT 3 is missing from the list shown as 1,2,4. The last argument of each row is
        /// the code or type name.
        /// </summary>
        [Theory]
        [InlineData(1, DescriptorCodeEnum.ID, DataTypeCodeEnum.None, "DNP3DataSetMaxDataLengthValidValueMessage", 0, "ID")]
        [InlineData(256, DescriptorCodeEnum.PTYP, DataTypeCodeEnum.None, "DNP3DataSetMaxDataLengthOutOfRangeMessage", 0, 255, "PTYP")]
        [InlineData(0, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.VSTRType, "DNP3DataSetMaxDataLengthOutOfRangeMessage", 1, 255, "VSTRType")]
        [InlineData(3, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.UINT, "DNP3DataSetMaxDataLengthValidValuesMessage", "1,2,4", "UINT")]
        [InlineData(4, DescriptorCodeEnum.DAEL, DataTypeCodeEnum.TIME, "DNP3DataSetMaxDataLengthValidValueMessage", "6", "TIME")]
        public void MaxDataLengthRules(ushort length, DescriptorCodeEnum code, DataTypeCodeEnum type, string message, params object[] args)
        {
            Assert.Equal(Message(message, args), validator.ValidateMaxDataLength(length, code, type));
        }

        /// <summary>
        /// Empty text fails for ID and PTYP. A UUID value must parse as a UUID and must not repeat
        /// SharedUuid, and a PTYP value must name an existing prototype. The null row stands for an
        /// over-long NAME value.
        /// </summary>
        [Theory]
        [InlineData("", DescriptorCodeEnum.ID, "DNP3DataSetAncillaryValueEmptyMessage")]
        [InlineData("", DescriptorCodeEnum.PTYP, "DNP3DataSetAncillaryValueEmptyMessage")]
        [InlineData("not-a-guid", DescriptorCodeEnum.UUID, "DNP3DataSetUUIDAncillaryValueWrongMessage")]
        [InlineData(SharedUuid, DescriptorCodeEnum.UUID, "DNP3DataSetPrototypeUUIDRepeatMessage")]
        [InlineData("0b7d3e55-0000-4f60-8e9d-3a4b5c6d7e8f", DescriptorCodeEnum.PTYP, "DNP3DataSetDescriptorPTYPNotExitMessage")]
        [InlineData(null, DescriptorCodeEnum.NAME, "DNP3DataSetAncillaryValueOutOfRangeMessage")]
        public void AncillaryValueRules(string value, DescriptorCodeEnum code, string message)
        {
            // InlineData takes only constants, so the 256-character value is built here from null.
            // That is one character over the top of 255 in
            // PPICDConstants.DNP3DataSetAncillaryValue.
            value ??= new string('n', 256);
            // Every message in this theory takes the descriptor code as its one argument.
            Assert.Equal(Message(message, code), validator.ValidateAncillaryValue(value, code));
        }

        [Fact]
        public void PTYPSubElementsMustMatchPrototype()
        {
            // Take(1) leaves one sub-element, so the count no longer matches the prototype's.
            var element = new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.PTYP, AncillaryValue = PrototypeUuid, Elements = PrototypeElements(PrototypeUuid).Take(1).ToList() };
            Assert.Equal(Message("DNP3DataSetDescriptorPTYPSubElementsNotMatchMessage"), validator.ValidateDescriptorPTYPSubElementsChanged(element));
            // With the full list back, changing only the second element's MaxDataLength to 4 is
            // still reported as a mismatch.
            element.Elements = PrototypeElements(PrototypeUuid);
            ((DataSetDescriptorElementItem)element.Elements[1]).MaxDataLength = 4;
            Assert.Equal(Message("DNP3DataSetDescriptorPTYPSubElementsNotMatchMessage"), validator.ValidateDescriptorPTYPSubElementsChanged(element));
        }

        [Fact]
        public void EventClassRules()
        {
            // With events off, class "2" passes, and the validator sets EventClass to "0" on the
            // item it is given.
            var item = new DataSetDescriptorItem { EnableEvent = false, EventClass = "2" };
            Assert.Equal(string.Empty, validator.ValidateEventClass(item));
            Assert.Equal("0", item.EventClass);
            // Turning events on while the class is that "0" makes the same item fail.
            item.EnableEvent = true;
            Assert.Equal(Message("DNP3DataSetDescriptorEventClassInvalidMessage"), validator.ValidateEventClass(item));
        }

        /// <summary>
        /// Rows cover an empty name, where INT expects DINT as in DataTypeMap, and None passes as a
        /// point address or DCE but not as an event. Other rows cover names that do not resolve,
        /// and type mismatches whose arguments are the code and the expected types. Whole BYTE
        /// arrays and single elements are accepted by OSTR and BSTR, as the Flags rows show.
        /// Structure members and multi-index names are each refused with their own message.
        /// </summary>
        [Theory]
        [InlineData("", DescriptorVariableType.PointAddress, DataTypeCodeEnum.INT, "DNP3DataSetVariableDataTypeNotMatchMessage", "INT", "DINT")]
        [InlineData("", DescriptorVariableType.PointAddress, DataTypeCodeEnum.None, null)]
        [InlineData("", DescriptorVariableType.Event, DataTypeCodeEnum.None, "DNP3DataSetDescriptorEventVariableDataTypeMessage")]
        [InlineData("", DescriptorVariableType.DCE, DataTypeCodeEnum.None, null)]
        [InlineData("Nope", DescriptorVariableType.Event, DataTypeCodeEnum.None, "DNP3VariableNotExistMessage", "Nope")]
        [InlineData("Gone", DescriptorVariableType.Event, DataTypeCodeEnum.None, "DNP3VariableNotExistMessage", "Gone")]
        [InlineData("Start", DescriptorVariableType.PointAddress, DataTypeCodeEnum.UINT, "DNP3DataSetVariableDataTypeNotMatchMessage", "UINT", "UDINT")]
        [InlineData("Start", DescriptorVariableType.PointAddress, DataTypeCodeEnum.OSTR, "DNP3DataSetVariableArrayDataTypeNotMatchMessage", "OSTR", "BYTE")]
        [InlineData("Flags", DescriptorVariableType.PointAddress, DataTypeCodeEnum.OSTR, null)]
        [InlineData("Start", DescriptorVariableType.PointAddress, DataTypeCodeEnum.BSTR, "DNP3DataSetVariableBSTRDataTypeNotMatchMessage", "BSTR", "BYTE", "BYTE")]
        [InlineData("Flags[1]", DescriptorVariableType.PointAddress, DataTypeCodeEnum.BSTR, null)]
        [InlineData("Level", DescriptorVariableType.Event, DataTypeCodeEnum.None, "DNP3DataSetDescriptorEventVariableDataTypeMessage")]
        [InlineData("Level", DescriptorVariableType.TEWBVariable, DataTypeCodeEnum.None, "DNP3DataSetDescriptorTEDataTypeMessage")]
        [InlineData("Level", DescriptorVariableType.DCE, DataTypeCodeEnum.None, "DNP3DataSetDescriptorDCEDataTypeMessage")]
        [InlineData("Position.X", DescriptorVariableType.PointAddress, DataTypeCodeEnum.None, "DNP3DataSetNotArraySubElementMessage")]
        [InlineData("Points[1].X", DescriptorVariableType.PointAddress, DataTypeCodeEnum.None, "DNP3DataSetSubElementNotSupportMessage")]
        [InlineData("Flags[1,2]", DescriptorVariableType.PointAddress, DataTypeCodeEnum.None, "DNP3VariableNotExistMessage", "Flags[1,2]")]
        [InlineData("Grid[1,2]", DescriptorVariableType.PointAddress, DataTypeCodeEnum.None, "DNP3DataSetArrayDimensionLargeSubElementMessage", "Grid")]
        public void VariableRules(string name, DescriptorVariableType kind, DataTypeCodeEnum type, string message, params object[] args)
        {
            // Rows without extra arguments leave args empty, so Message gets only the key.
            Assert.Equal(Message(message, args), validator.ValidateVariable(name, kind, type));
        }
    }
}
