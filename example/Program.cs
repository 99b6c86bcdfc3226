/*
 * Fills the static project lists Micro800Utility.Variables and DNP3PrototypeUtility.Prototypes
 * first, then runs the motion and DNP3 validators on pairs of accepted and rejected inputs and
 * prints each result through Print. The order matters: the data-set and object-map checks name
 * Flags, Start, Level, Position.X and the prototype UUID, and these must already be in those lists
 * when the checks run.
 */
using System;
using System.Collections.Generic;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control;
using TELVEVIO.CCW.CCWShellUtilities;
using TELVEVIO.CCW.Micro800Validator.Factory;
using TELVEVIO.CCW.Micro800Validator.Interface.Motion;
using TELVEVIO.CCW.Micro800Validator.Validator.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;

namespace TELVEVIO.CCW.Micro800Validator.Example
{
    /// <summary>
    /// Does the host's part: fills the open project, creates the validators and prints what they
    /// return for good and bad input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // One BYTE type object is shared as the element type of the Flags array below.
            var byteType = new AcfDataType { StandardDataType = AcfStandardDataType.Byte, Name = "BYTE" };
            var point = new AcfDataType { StandardDataType = AcfStandardDataType.Structure, Name = "POINT" };
            // POINT gets one INT member, X, which the object-map check later reaches as
            // Position.X.
            point.Members.Add("X", new AcfDataType { StandardDataType = AcfStandardDataType.Int, Name = "INT" });
            // Level is read-only. Flags is a one-dimensional array of ten BYTE elements, the shape
            // the data-set OSTR check below is given.
            Micro800Utility.Variables.AddRange(new IAcfVariable[]
            {
                new AcfVariable { Name = "Start", DataType = new AcfDataType { StandardDataType = AcfStandardDataType.Bool, Name = "BOOL" } },
                new AcfVariable { Name = "Level", DataType = new AcfDataType { StandardDataType = AcfStandardDataType.Int, Name = "INT" }, AccessRights = AcfReadWriteAccess.Read },
                new AcfVariable { Name = "Flags", DataType = new Isa5ArrayType { Name = "ARRAY[0..9] OF BYTE", ElementDataType = byteType, ArrayDimensions = { 10 } } },
                new AcfVariable { Name = "Position", DataType = point }
            });
            // The UUID of this prototype is the same text that the PTYP check below passes, so
            // that check names a prototype that exists in the project.
            DNP3PrototypeUtility.Prototypes.Add(new DataSetDescriptorItem
            {
                Elements = { new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.UUID, AncillaryValue = "6f1c2a7e-4b8d-4e0a-9c3f-2d5e8a1b7c40" } }
            });

            // The factory's result is cast, so this line relies on the factory handing back an
            // IMotionValidator for the motion feature GUID.
            var motion = (IMotionValidator)new Micro800ValidatorFactory().GetValidatorById(Micro800FeatureConstants.MotionFeatureGuid);
            Print("Motion axis name 'Axis_1'", motion.ValidateAxisNamingRule("Axis_1"));
            // This is the same name as above but starting with a digit, to show the rejecting
            // path.
            Print("Motion axis name '1Axis'", motion.ValidateAxisNamingRule("1Axis"));

            var dnp3 = new DNP3Validator();
            // Both addresses are dotted text, and the first one carries leading zeros in its
            // fields.
            Print("DNP3 master IP 192.168.001.010", dnp3.ValidateMasterNodeIPAddress("192.168.001.010"));
            Print("DNP3 master IP 127.0.0.1", dnp3.ValidateMasterNodeIPAddress("127.0.0.1"));
            // 100 is below the lower bound of 249 in PPICDConstants.Dnp3MaxResponseSize.
            Print("DNP3 max response size 100", dnp3.ValidateMaxResponseSize(100));

            Print("CA symmetric key 'abc' (AES-128)", new DNP3CAKeyValidator().ValidateSymmetricKeyString("abc", UpdateKeyChangeMethodEnum.Aes128));
            // Id 5 is checked against a list that already holds 5.
            Print("Update key id 5 beside 5", new DNP3UpdateKeyValidator().ValidateUpdateKeyId(5, new List<ushort?> { 5 }));

            var dataSet = new DNP3DataSetValidator();
            Print("Data set PTYP naming the prototype", dataSet.ValidateAncillaryValue("6f1c2a7e-4b8d-4e0a-9c3f-2d5e8a1b7c40", DescriptorCodeEnum.PTYP));
            // OSTR maps to Byte in DataSetDictionary.DataTypeMap, and Flags is an array of BYTE.
            Print("Data set OSTR point 'Flags'", dataSet.ValidateVariable("Flags", DescriptorVariableType.PointAddress, DataTypeCodeEnum.OSTR));
            Print("Data set event 'Start'", dataSet.ValidateVariable("Start", DescriptorVariableType.Event));

            var mapping = new DNP3MappingValidator();
            // DNP3MappingDictionary.SupportDataTypes gives group 40 the list
            // DataTypesDictionary.AnalogSupportDataTypes, which includes Int, the type of both
            // Level and Position.X.
            var row = new DNP3ObjectMapItem { GroupId = 40, DataType = "INT", NumberOfPointsMapped = 1 };
            row.VariableNames[MappingVariableType.MappedPoint] = "Level";
            Print("Object map analog output 'Level'", mapping.ValidateVariable(row, MappingVariableType.MappedPoint));
            // The same row is reused, and only the mapped-point name changes, now to a structure
            // member.
            row.VariableNames[MappingVariableType.MappedPoint] = "Position.X";
            Print("Object map analog output 'Position.X'", mapping.ValidateVariable(row, MappingVariableType.MappedPoint));
        }

        private static void Print(string check, object result)
        {
            // A bool prints as valid or invalid. Any other result is cast to string, where null or
            // empty means valid and any other text is printed as the message. A result of any
            // other type would throw on that cast.
            string text = result is bool valid ? (valid ? "valid" : "invalid") : (string.IsNullOrEmpty((string)result) ? "valid" : (string)result);
            Console.WriteLine($"{check}: {text}");
        }
    }
}
