/*
 * Loads a defect report work order and shows it as a tab of sub-tabs. The constructor only stores
 * the vessel id, work order id, attachment flag and change callback; nothing is fetched until
 * Refresh runs. Refresh awaits the work order summary, then the vessel header (for its currency),
 * and only then builds the sub-tabs. Building the sub-tabs reads the summary and currency fields
 * that the two loads set. Cleanup tears down the sub-tabs and the summary before the base class.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect;
using EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectReportWorkOrderTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Not invoked here; handed unchanged to the details sub-tab each time the sub-tabs are
        /// rebuilt.
        /// </summary>
        private Action _onMarkOrderChange;
        private string _vesselId, _defectWorkOrderId;
        private bool _canAddAttachmentInViewMode;
        /// <summary>
        /// Set only when the vessel header load returns a VesselDetail; otherwise it keeps its
        /// previous value (null at first), which is what the details sub-tab receives.
        /// </summary>
        private string _currencyId;

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        private DefectReportWorkOrderSummaryViewModel _defectReportWorkOrderSummary;
        public DefectReportWorkOrderSummaryViewModel DefectReportWorkOrderSummary
        {
            get { return _defectReportWorkOrderSummary; }
            set { Set(() => DefectReportWorkOrderSummary, ref _defectReportWorkOrderSummary, value); }
        }

        public DefectReportWorkOrderTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, bool isSelected,
            string vesselId, string defectWorkOrderId, bool canAddAttachmentInViewMode, Action onMarkOrderChange)
            : base(navigtionContext, "RWD DETAILS", canChangeTabOnDirty, isSelected)
        {
            _vesselId = vesselId;
            _defectWorkOrderId = defectWorkOrderId;
            _canAddAttachmentInViewMode = canAddAttachmentInViewMode;
            _onMarkOrderChange = onMarkOrderChange;
        }

        /// <summary>
        /// Designer constructor: it uses a design navigation context and builds two placeholder
        /// sub-tabs with null data, only when IsInDesignMode is true.
        /// </summary>
        public DefectReportWorkOrderTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "RWD DETAILS", false)
        {
            if (IsInDesignMode)
            {
                var navContext = Common.Services.Default.NavigationContext.DesignContext();
                Items = new TabCollectionViewModel(navContext, new TabItemViewModel[]
                {
                    new DefectReportDetailsSubTabViewModel(navContext, false, null,null, null, null) ,
                    new DefectReportDetailAttachmentSubTabViewModel(navContext,false, null, null, false),
                });
            }
        }

        /// <summary>
        /// The awaits run in sequence because InitialiseSubTabs reads DefectReportWorkOrderSummary
        /// and _currencyId, which are set by the two loads.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetDefectReportWorkOrderDetail();
            await GetVesselHeaderDetail(_vesselId);
            InitialiseSubTabs();
        }

        private void InitialiseSubTabs()
        {
            // The old collection is cleaned up before being replaced, so repeated refreshes
            // release earlier sub-tabs instead of leaving them alive.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                {
                    new DefectReportDetailsSubTabViewModel(NavigationContext, true, DefectReportWorkOrderSummary, _vesselId, _onMarkOrderChange, _currencyId)
                });
            

            // Resulting tab order is details, then job history only for a loaded
            // non-guarantee-claim summary, then attachments last.
            if (DefectReportWorkOrderSummary != null && DefectReportWorkOrderSummary.GuaranteeClaim == false)
            {
                Items.Add(new AdditionalJobHistoryTabViewModel(NavigationContext, DefectReportWorkOrderSummary));
            }

            Items.Add(new DefectReportDetailAttachmentSubTabViewModel(NavigationContext, false, _vesselId, _defectWorkOrderId, _canAddAttachmentInViewMode));
        }

        private async Task GetDefectReportWorkOrderDetail()
        {
            //release pending token
            ReleaseCurrentCancelationToken();

            //can use the current cancel token now
            var token = CreateCurrentCancelationToken();
            // Stays null when the work order id is blank or the request is cancelled.
            DefectReportWorkOrderSummary defectReportWorkOrderSummary = null;

            // The busy indicator is removed in the finally block, so a cancelled or failed call
            // never leaves it stuck on.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    defectReportWorkOrderSummary = await VMService.DataService.VesselServiceCoreAPI.GetDefectReportWOSummary(_defectWorkOrderId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A skipped or cancelled load falls through to an empty summary view model, so
            // DefectReportWorkOrderSummary is non-null after this method returns.
            if (defectReportWorkOrderSummary != null)
            {
                DefectReportWorkOrderSummary = new DefectReportWorkOrderSummaryViewModel(defectReportWorkOrderSummary, NavigationContext);
            }
            else
            {
                DefectReportWorkOrderSummary = new DefectReportWorkOrderSummaryViewModel(NavigationContext);
            }
        }



        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // A fresh header view model is created on every call, keyed by this tab's ID, and used
            // only to read the vessel currency.
            var vesselHeaderDetails = new VesselHeaderDetailViewModel(NavigationContext, ID)
            {
                VesselId = vesselId
            };

            AddIsBusy();
            try
            {
                await vesselHeaderDetails.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();

            }
              

            if (vesselHeaderDetails != null && vesselHeaderDetails.VesselDetail != null)
            {
                _currencyId = vesselHeaderDetails.VesselDetail.VesselCurrency;
            }

        }

        /// <summary>
        /// Sub-tabs are cleaned up before the summary they were built from, and both fields are
        /// nulled before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (DefectReportWorkOrderSummary != null)
            {
                DefectReportWorkOrderSummary.Cleanup();
                DefectReportWorkOrderSummary = null;
            }
            base.Cleanup();
        }
    }
}
