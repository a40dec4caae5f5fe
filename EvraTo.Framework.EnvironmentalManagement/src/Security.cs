namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// The security areas whose names the environmental screens ask user rights for.
    /// </summary>
    internal enum Security
    {
        EnvironmentalManagement,
    }
}
