namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// Act Type.
    /// </summary>
    public enum ActType
    {
        /// <summary>
        /// Direct.
        /// </summary>
        Direct,

        /// <summary>
        /// Root.
        /// </summary>
        Root
    } 
}
