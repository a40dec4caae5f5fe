/*
 * Holds a title, a tooltip and one string value for an overview tile; the value arrives as text,
 * so nothing here parses or formats it, and the base keys stay null with the parameterless
 * constructor.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewCrewViewModel : BaseOverviewViewModel
    {
        public OverviewCrewViewModel(string contentKey, string viewKey, int filterIndex)
            : base(contentKey, viewKey, filterIndex)
        {
        }

        public OverviewCrewViewModel()
        {
        }

        public string Title { get; set; }
        public string Tooltip { get; set; }

        public string Value { get; set; }
    }
}
