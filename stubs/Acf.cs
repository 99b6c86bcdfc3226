// Stand-in for the host's ISaGRAF project model: only the members that the validators read,
// plus plain classes that let the host (the example, a test) describe the open project's variables.
using System;
using System.Collections.Generic;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.Core.Authoring;

namespace ISaGRAF.Acf
{
    /// <summary>
    /// The standard data types of a variable.
    /// </summary>
    public enum AcfStandardDataType
    {
        Bool,
        SInt,
        USInt,
        Byte,
        Int,
        UInt,
        DInt,
        UDInt,
        Real,
        Time,
        TimeOfDay,
        String,
        Array,
        Structure
    }

    /// <summary>
    /// The state of a variable in the project model.
    /// </summary>
    public enum AcfElementStatus
    {
        Valid,
        Missing,
        RemovedFromModel
    }

    /// <summary>
    /// A data type as the project shows it.
    /// </summary>
    public interface IAcfDataType
    {
        AcfStandardDataType StandardDataType { get; }

        /// <summary>
        /// The type name as the project shows it, e.g. "BYTE".
        /// </summary>
        string Name { get; }
    }

    /// <summary>
    /// A variable of the project, or an element or member below one.
    /// </summary>
    public interface IAcfVariable
    {
        string Name { get; }

        IAcfDataType DataType { get; }

        AcfElementStatus Status { get; }

        AcfReadWriteAccess AccessRights { get; }

        /// <summary>
        /// Null for a top-level variable; the array or structure variable for an element or member.
        /// </summary>
        object Parent { get; }
    }

    /// <summary>
    /// A plain data type; a structure type lists its members' names and types.
    /// </summary>
    public class AcfDataType : IAcfDataType
    {
        public AcfStandardDataType StandardDataType { get; set; }

        public string Name { get; set; }

        public Dictionary<string, IAcfDataType> Members { get; } = new Dictionary<string, IAcfDataType>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A plain variable.
    /// </summary>
    public class AcfVariable : IAcfVariable
    {
        public string Name { get; set; }

        public IAcfDataType DataType { get; set; }

        public AcfElementStatus Status { get; set; }

        public AcfReadWriteAccess AccessRights { get; set; }

        public object Parent { get; set; }
    }
}

namespace ISaGRAF.Acf.Control
{
    /// <summary>
    /// A data type that has array dimensions.
    /// </summary>
    public interface IAcfArrayDimensionCollectonProvider
    {
        /// <summary>
        /// The length of each dimension.
        /// </summary>
        List<int> ArrayDimensions { get; }
    }
}

namespace ISaGRAF.Acf.Core.Authoring
{
    /// <summary>
    /// The access a variable gives.
    /// </summary>
    public enum AcfReadWriteAccess
    {
        ReadWrite,
        Read
    }
}

namespace ISaGRAF.ISaGRAF5.Control
{
    /// <summary>
    /// An array data type that exposes its element type.
    /// </summary>
    public interface IIsa5ArrayType : IAcfDataType
    {
        IAcfDataType ElementDataType { get; }
    }

    /// <summary>
    /// A plain array type: its element type and dimensions.
    /// </summary>
    public class Isa5ArrayType : AcfDataType, IIsa5ArrayType, IAcfArrayDimensionCollectonProvider
    {
        public Isa5ArrayType()
        {
            StandardDataType = AcfStandardDataType.Array;
        }

        public IAcfDataType ElementDataType { get; set; }

        public List<int> ArrayDimensions { get; set; } = new List<int>();
    }
}
