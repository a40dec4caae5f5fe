namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    /// <summary>
    /// TORVALIX overview counts. Nullable values keep the difference between "not supplied" and zero.
    /// </summary>
    public class OverviewTORVALIXViewModel : BaseOverviewViewModel
    {
        public string Title { get; set; }
        public int? Approval { get; set; }
        public int? High { get; set; }
        
        public OverviewTORVALIXViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewTORVALIXViewModel()
        {
        }
    }
}
