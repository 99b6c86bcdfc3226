/*
 * Declares the checks on one DNP3 object map item: the count of mapped points, and the variable
 * that fills a role chosen by MappingVariableType.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DNP3;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.DNP3;


namespace TELVEVIO.CCW.Micro800Validator.Interface.DNP3
{
    public interface IDNP3MappingValidator
    {
        string ValidateMappedPoints(IDNP3ObjectMapItem mappingItem);

        string ValidateVariable(IDNP3ObjectMapItem mappingItem, MappingVariableType variableType);
    }
}
