namespace EvraTo.Framework.PortPlanning.Modules
{
    /// <summary>
    /// The tab elements of the port planning screens that attachments are filed against.
    /// </summary>
    public enum TabsElement
    {
        tsepPPAHeaderAttachments
    }
}
