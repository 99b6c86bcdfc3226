/*
 * Sets up the static project state that the tests read: the variable list in
 * Micro800Utility.Variables and the prototype list in DNP3PrototypeUtility.Prototypes. Fill clears
 * both lists before adding, so calling it from each test constructor resets them rather than
 * stacking copies. Message turns a resource name and arguments into the expected text, and a null
 * name into the empty string a passing check returns.
 */
using System.Collections.Generic;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.ISaGRAF5.Control;
using TELVEVIO.CCW.CCWShellUtilities;
using TELVEVIO.CCW.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;
using Xunit;

// The open project's variables and prototypes are shared lists, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELVEVIO.CCW.Micro800Validator.Tests
{
    /// <summary>
    /// Fills the open project as the host would.
    /// </summary>
    internal static class OpenProject
    {
        public const string PrototypeUuid = "6f1c2a7e-4b8d-4e0a-9c3f-2d5e8a1b7c40";
        public const string SharedUuid = "0b7d3e55-1c2a-4f60-8e9d-3a4b5c6d7e8f";

        public static void Fill()
        {
            // byteType and point are shared: Flags and Grid use the same BYTE element type, and
            // Position and Points the same POINT structure, which gets member X added as an INT.
            var byteType = Type(AcfStandardDataType.Byte, "BYTE");
            var point = Type(AcfStandardDataType.Structure, "POINT");
            point.Members.Add("X", Type(AcfStandardDataType.Int, "INT"));
            Micro800Utility.Variables.Clear();
            // Level is the only read-only variable. Flags is one-dimensional with 10 elements and
            // Grid two-dimensional with dimensions 2 and 3. Gone and Removed carry Missing and
            // RemovedFromModel statuses instead of Valid.
            Micro800Utility.Variables.AddRange(new IAcfVariable[]
            {
                Variable("Start", Type(AcfStandardDataType.Bool, "BOOL")),
                Variable("Level", Type(AcfStandardDataType.Int, "INT"), access: AcfReadWriteAccess.Read),
                Variable("Count", Type(AcfStandardDataType.UDInt, "UDINT")),
                Variable("Flags", new Isa5ArrayType { Name = "ARRAY[0..9] OF BYTE", ElementDataType = byteType, ArrayDimensions = { 10 } }),
                Variable("Grid", new Isa5ArrayType { Name = "ARRAY[0..1,0..2] OF BYTE", ElementDataType = byteType, ArrayDimensions = { 2, 3 } }),
                Variable("Position", point),
                Variable("Points", new Isa5ArrayType { Name = "ARRAY[0..4] OF POINT", ElementDataType = point, ArrayDimensions = { 5 } }),
                Variable("Gone", Type(AcfStandardDataType.Bool, "BOOL"), AcfElementStatus.Missing),
                Variable("Removed", Type(AcfStandardDataType.Bool, "BOOL"), AcfElementStatus.RemovedFromModel)
            });

            DNP3PrototypeUtility.Prototypes.Clear();
            // SharedUuid is added twice, so two prototypes carry the same UUID.
            DNP3PrototypeUtility.Prototypes.AddRange(new[] { Prototype(PrototypeUuid), Prototype(SharedUuid), Prototype(SharedUuid) });
        }

        /// <summary>
        /// The elements of a prototype: its UUID, then one DAEL.
        /// </summary>
        public static List<IDataSetDescriptorElementItem> PrototypeElements(string uuid)
        {
            // Each call builds a new list, so no two prototypes share element objects. The DAEL
            // element is typed UINT with a maximum data length of 2.
            return new List<IDataSetDescriptorElementItem>
            {
                new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.UUID, AncillaryValue = uuid },
                new DataSetDescriptorElementItem { DescriptorCode = DescriptorCodeEnum.DAEL, DataTypeCode = DataTypeCodeEnum.UINT, MaxDataLength = 2 }
            };
        }

        private static DataSetDescriptorItem Prototype(string uuid)
        {
            return new DataSetDescriptorItem { Elements = PrototypeElements(uuid) };
        }

        private static AcfDataType Type(AcfStandardDataType standardDataType, string name)
        {
            return new AcfDataType { StandardDataType = standardDataType, Name = name };
        }

        /// <summary>
        /// Status defaults to Valid and access to ReadWrite, so only Level, Gone and Removed
        /// override them.
        /// </summary>
        private static AcfVariable Variable(string name, IAcfDataType dataType, AcfElementStatus status = AcfElementStatus.Valid, AcfReadWriteAccess access = AcfReadWriteAccess.ReadWrite)
        {
            return new AcfVariable { Name = name, DataType = dataType, Status = status, AccessRights = access };
        }

        /// <summary>
        /// The message a check returns: empty for none, else the named resource formatted with args.
        /// </summary>
        public static string Message(string name, params object[] args)
        {
            // string.Format ignores extra args, so a caller may pass one constant, such as 32, for
            // every row. A name absent from the resources makes GetString return null and
            // string.Format throw ArgumentNullException, which fails the test.
            return name == null ? string.Empty : string.Format(ValidationRes.ResourceManager.GetString(name), args);
        }
    }
}
