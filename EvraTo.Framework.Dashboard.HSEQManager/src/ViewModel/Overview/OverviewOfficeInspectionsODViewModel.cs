/*
 * Holds a title and three nullable overdue-findings counts for an overview tile; null separates a
 * count that was not set from zero, and the keys are stored by the base class.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    public class OverviewOfficeInspectionsODViewModel : BaseOverviewViewModel
    {
        public OverviewOfficeInspectionsODViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewOfficeInspectionsODViewModel()
        {
        }

        public string Title { get; set; }
        public int? MotoOverdueFindingsCount { get; set; }
        public int? MocoOverdueFindingsCount { get; set; }
        public int? CyvoFenOverdueFindingsCount { get; set; }
    }
}
