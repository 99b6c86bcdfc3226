/*
 * Exercises DNP3MappingValidator on single object map rows against the project that
 * OpenProject.Fill sets up. Each result is either the empty string or a formatted resource
 * message. The constructor refills that project, and xUnit builds a new instance for each test, so
 * every case starts from the same variables. Row builds a map item for one group and data type
 * with one variable slot filled. The theories vary group id, data type, slot kind and value to
 * reach each refusal the validator reports.
 */
using TELVEVIO.CCW.Micro800Validator.Validator.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using Xunit;
using static TELVEVIO.CCW.Micro800Validator.Tests.OpenProject;

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    public class DNP3MappingTests
    {
        private readonly DNP3MappingValidator validator = new DNP3MappingValidator();

        public DNP3MappingTests()
        {
            Fill();
        }

        /// <summary>
        /// Writes value only into the slot for kind. It sets both ThresholdType and DeadBandType to
        /// valueType, so one flag decides how a threshold or deadband value is read: Point rows
        /// carry numbers such as 7000, Variable rows carry variable names.
        /// </summary>
        private static DNP3ObjectMapItem Row(ushort groupId, string dataType, MappingVariableType kind, string value, MappingType valueType = MappingType.Variable)
        {
            var row = new DNP3ObjectMapItem { GroupId = groupId, DataType = dataType, ThresholdType = valueType, DeadBandType = valueType };
            row.VariableNames[kind] = value;
            return row;
        }

        [Fact]
        public void MappedPointsWithinTypeLengthAreValid()
        {
            // Group 1 with lowercase "byte" and 8 points passes. In the theory below, group 10
            // with "BYTE" refuses 9.
            Assert.Equal(string.Empty, validator.ValidateMappedPoints(new DNP3ObjectMapItem { GroupId = 1, DataType = "byte", NumberOfPointsMapped = 8 }));
        }

        [Fact]
        public void VariableOfProjectIsValid()
        {
            // Level is a read-only INT, and group 30 with data type INT accepts it as a mapped
            // point.
            Assert.Equal(string.Empty, validator.ValidateVariable(Row(30, "INT", MappingVariableType.MappedPoint, "Level"), MappingVariableType.MappedPoint));
        }

        /// <summary>
        /// The allowed count depends on group and data type together. For BYTE, group 3 takes 4 but
        /// not 5, and group 10 refuses 9. Zero points is refused for group 1 BOOL with the
        /// less-than-zero message but accepted for group 30 DINT.
        /// </summary>
        [Theory]
        [InlineData(10, "BYTE", 9, "DNP3MappingOverDataTypeMaxLengthMessage")]
        [InlineData(3, "BYTE", 4, null)]
        [InlineData(3, "BYTE", 5, "DNP3MappingOverDataTypeMaxLengthMessage")]
        [InlineData(1, "BOOL", 0, "DNP3MappingPointsMappedLessThan0Message")]
        [InlineData(30, "DINT", 0, null)]
        public void MappedPointRules(ushort groupId, string dataType, int points, string message)
        {
            var row = new DNP3ObjectMapItem { GroupId = groupId, DataType = dataType, NumberOfPointsMapped = points };
            Assert.Equal(Message(message), validator.ValidateMappedPoints(row));
        }

        /// <summary>
        /// Each row lists the args that fill the expected message, such as the unknown name or the
        /// variable's type and name; rows with none format the resource with no arguments. In the
        /// filled project, Level is a read-only INT and Start a BOOL. Flags is a ten-element BYTE
        /// array, Grid a 2 by 3 BYTE array, Position a POINT structure and Points an array of
        /// POINT.
        /// </summary>
        [Theory]
        [InlineData(30, "INT", MappingVariableType.MappedPoint, "Nope", MappingType.Variable, "DNP3VariableNotExistMessage", "Nope")]
        [InlineData(1, "BOOL", MappingVariableType.MappedPoint, "Removed", MappingType.Variable, "DNP3VariableNotExistMessage", "Removed")]
        [InlineData(10, "INT", MappingVariableType.MappedPoint, "Level", MappingType.Variable, "DNP3MappingReadVariableNotMapOutputPointMessage")]
        [InlineData(40, "INT", MappingVariableType.MappedPoint, "Level", MappingType.Variable, "DNP3MappingReadVariableNotMapOutputPointMessage")]
        [InlineData(30, "DINT", MappingVariableType.MappedPoint, "Level", MappingType.Variable, "DNP3MappingVariableTypeMisMatchMessage", "Level")]
        [InlineData(20, "INT", MappingVariableType.MappedPoint, "Level", MappingType.Variable, "DNP3MappingDataTypeNotSupportMessage", "INT", "Level")]
        [InlineData(1, "BOOL", MappingVariableType.Flag, "Start", MappingType.Variable, "DNP3MappingFlagDataTypeNotSupportMessage", "BOOL", "Start")]
        [InlineData(1, "BOOL", MappingVariableType.Flag, "Flags[0]", MappingType.Variable, null)]
        [InlineData(20, "DINT", MappingVariableType.Threshold, "-1", MappingType.Point, "DNP3MappingStaticValueOutOfRangeMessage")]
        [InlineData(30, "UINT", MappingVariableType.Deadband, "70000", MappingType.Point, "DNP3MappingStaticValueOutOfRangeMessage")]
        [InlineData(30, "UINT", MappingVariableType.Deadband, "7000", MappingType.Point, null)]
        [InlineData(20, "UDINT", MappingVariableType.Threshold, "Level", MappingType.Variable, "DNP3MappingThresholdDataTypeNotSupportMessage", "INT", "Level")]
        [InlineData(30, "INT", MappingVariableType.Deadband, "Start", MappingType.Variable, "DNP3MappingDeadbandDataTypeNotSupportMessage", "BOOL", "Start")]
        [InlineData(30, "INT", MappingVariableType.TriggerEvent, "Level", MappingType.Variable, "DNP3MappingTriggerEventDataTypeNotSupportMessage", "INT", "Level")]
        [InlineData(30, "INT", MappingVariableType.DisableChangeEvents, "Level", MappingType.Variable, "DNP3MappingDisableChangeEventsDataTypeNotSupportMessage", "INT", "Level")]
        [InlineData(30, "INT", MappingVariableType.DisableChangeEvents, "Start", MappingType.Variable, null)]
        [InlineData(30, "INT", MappingVariableType.MappedPoint, "Position.X", MappingType.Variable, "DNP3MappingNotArraySubElementMessage")]
        [InlineData(30, "INT", MappingVariableType.MappedPoint, "Points[1].X", MappingType.Variable, "DNP3MappingSubElementNotSupportMessage")]
        [InlineData(1, "BYTE", MappingVariableType.MappedPoint, "Flags[1,2]", MappingType.Variable, "DNP3VariableNotExistMessage", "Flags[1,2]")]
        [InlineData(1, "BYTE", MappingVariableType.MappedPoint, "Grid[1,2]", MappingType.Variable, "DNP3MappingArrayDimensionLargeSubElementMessage", "Grid")]
        public void VariableRules(ushort groupId, string dataType, MappingVariableType kind, string value, MappingType valueType, string message, params object[] args)
        {
            // Removed is still in the variable list, but its RemovedFromModel status gets it
            // reported as not existing. Level is refused in groups 10 and 40 and mismatches a DINT
            // row. Flags[1,2] gives two indices to a one-dimensional array and is reported as not
            // existing under its full text. Grid[1,2] gets the dimension message naming only Grid.
            // Position.X and Points[1].X get separate sub-element refusals. -1 and 70000 are out
            // of range, while 7000 passes.
            Assert.Equal(Message(message, args), validator.ValidateVariable(Row(groupId, dataType, kind, value, valueType), kind));
        }
    }
}
