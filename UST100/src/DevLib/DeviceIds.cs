namespace DevLib
{
    /// <summary>
    /// Model codes the devices answer to the identity query (function 0x42).
    /// </summary>
    public enum DeviceIds
    {
        CoNi01v1_0 = 10
    }
}
