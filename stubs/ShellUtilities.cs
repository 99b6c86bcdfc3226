// Stand-in for the host shell's view of the open controller project: its variables and data-set
// prototypes, which the host (the example, a test) fills, and the look-ups the validators call.
using System;
using System.Collections.Generic;
using System.Linq;
using ISaGRAF.Acf;
using ISaGRAF.Acf.Control;
using ISaGRAF.ISaGRAF5.Control;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;

namespace TELVEVIO.CCW.CCWShellUtilities
{
    public static class Micro800Utility
    {
        private static readonly char[] Separators = { '[', '.' };

        /// <summary>
        /// The top-level variables of the open project.
        /// </summary>
        public static List<IAcfVariable> Variables { get; } = new List<IAcfVariable>();

        /// <summary>
        /// Finds a top-level variable by name (ignoring case), then walks each "[subscripts]" to an
        /// element and each ".member" to a member, so "a[2].x" has two variable ancestors.
        /// Returns null when any step is not found.
        /// </summary>
        public static IAcfVariable GetMemberLevelAcfVariable(string variableName)
        {
            if (string.IsNullOrEmpty(variableName))
            {
                return null;
            }

            int position = variableName.IndexOfAny(Separators);
            if (position < 0)
            {
                position = variableName.Length;
            }
            string topName = variableName.Substring(0, position);
            IAcfVariable variable = Variables.FirstOrDefault(v => string.Equals(v.Name, topName, StringComparison.OrdinalIgnoreCase));

            while (variable != null && position < variableName.Length)
            {
                IAcfDataType childType;
                if (variableName[position] == '[')
                {
                    int close = variableName.IndexOf(']', position);
                    if (close < 0 || !(variable.DataType is IIsa5ArrayType arrayType))
                    {
                        return null;
                    }
                    childType = arrayType.ElementDataType;
                    position = close + 1;
                }
                else if (variableName[position] == '.')
                {
                    int next = variableName.IndexOfAny(Separators, position + 1);
                    if (next < 0)
                    {
                        next = variableName.Length;
                    }
                    string member = variableName.Substring(position + 1, next - position - 1);
                    if (!(variable.DataType is AcfDataType structure) || !structure.Members.TryGetValue(member, out childType))
                    {
                        return null;
                    }
                    position = next;
                }
                else
                {
                    return null;
                }

                // Elements and members keep the status and access of the variable they belong to.
                variable = new AcfVariable
                {
                    Name = variableName.Substring(0, position),
                    DataType = childType,
                    Status = variable.Status,
                    AccessRights = variable.AccessRights,
                    Parent = variable
                };
            }

            return variable;
        }

        /// <summary>
        /// True when the array has one dimension.
        /// </summary>
        public static bool IsArrayDimensionSupported(IAcfVariable array)
        {
            return (array.DataType as IAcfArrayDimensionCollectonProvider)?.ArrayDimensions?.Count == 1;
        }
    }

    public static class DNP3PrototypeUtility
    {
        /// <summary>
        /// The data-set prototypes of the open project.
        /// </summary>
        public static List<IDataSetDescriptorItem> Prototypes { get; } = new List<IDataSetDescriptorItem>();

        public static List<IDataSetDescriptorItem> GetPrototypeItems()
        {
            return Prototypes;
        }
    }
}
