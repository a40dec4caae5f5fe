namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Provider of shared instances for the default services. The equipment recharge log names it;
    /// no caller in the tree reads a member yet.
    /// </summary>
    public static class InstanceProvider
    {
    }
}
