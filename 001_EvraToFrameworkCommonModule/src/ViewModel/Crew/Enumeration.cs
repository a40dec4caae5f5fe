namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class Enumeration
    {
        public Enumeration() { }
    }
}
