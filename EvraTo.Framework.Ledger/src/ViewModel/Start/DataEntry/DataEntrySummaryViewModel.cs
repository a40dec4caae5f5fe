/*
 * Summary tab, titled "SUMMARY", that exposes the DataEntrySummary given at construction for
 * binding. Nothing in this class changes it afterwards.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// Summary ViewModel
    /// </summary>
    public class DataEntrySummaryViewModel : TabItemViewModel<GeneralLedgerAddEditViewModel>
    {
        private DataEntrySummary _summary;
        public DataEntrySummary Summary
        {
            get { return _summary; }
            set
            {
                Set(() => Summary, ref _summary, value);
            }
        }

        public DataEntrySummaryViewModel(INavigationContext navigationContext, DataEntrySummary summary) : base(navigationContext, "SUMMARY", true, false)
        {
            // The backing field is set directly, so construction raises no property-change
            // notification.
            _summary = summary;
        }
    }
}
