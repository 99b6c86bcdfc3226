namespace TELVEVIO.CCW.Micro800Validator.Interface.Memory
{
    /// <summary>
    /// Memory validator interface
    /// </summary>
    public interface IMemoryValidator
    {
    }
}
