namespace EvraTo.Framework.Resource.DataTemplates
{
    /// <summary>
    /// A grid row whose cells may show their value as a link.
    /// </summary>
    public interface ICellLinkTemplate
    {
        bool CanShowLink { get; }
    }
}
