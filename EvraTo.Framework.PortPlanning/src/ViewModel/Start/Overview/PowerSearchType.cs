namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    /// <summary>
    /// The overview's two power-search choices (the view's radio buttons).
    /// </summary>
    public enum PowerSearchType
    {
        First,
        Second
    }
}
