using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    /// <summary>
    /// The document carried by the download helper's DownloadRequested and DownloadComplete events.
    /// </summary>
    public class DocumentDownloadViewModel : BaseViewModel
    {
    }
}
