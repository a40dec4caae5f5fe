/*
 * Screen that shows one non-trading period as a vessel header plus a detail tab and a log tab.
 * RefreshAsync reads VesselId, ParentId and VdiId from a dictionary parameter, which is the shape
 * the listing's view command sends. It then awaits the header load and only afterwards builds the
 * two tabs with those ids and refreshes each one. The tab loads are started without being awaited,
 * so RefreshAsync can finish before their data arrives. Cleanup releases the header view model
 * before the base cleanup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.NonTradingPeriod
{
    public class ViewNonTradingPeriodViewModel : BaseNavigationViewModel
    {
        #region :: Properties ::

        private string _vesselId;
        private string _parentId;
        private string _vdiId;

        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
        }
        #endregion

        #region :: Constructor & Destructor ::
        /// <summary>
        /// Designer constructor: in design mode the tabs are built with their own design-time
        /// constructors and sample data.
        /// </summary>
        public ViewNonTradingPeriodViewModel()
            : base("View", "View", null)
        {
            if (this.IsInDesignMode)
            {
                var nContext = Common.Services.Default.NavigationContext.DesignContext();

                this.Items = new TabCollectionViewModel(nContext,
                    new NonTradingPeriodDetailTabViewModel(),
                    new NonTradingPeriodLogTabViewModel());
            }
        }
        #endregion

        #region :: Overridden Methods ::

        /// <summary>
        /// ExtractParameters must run first so that the header and the new tabs use the ids of this
        /// request.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetVesselHeaderDetails();
            InitialiseItems();
        }

        #endregion

        #region :: Fuctions ::

        /// <summary>
        /// A parameter that is not a dictionary leaves the previous ids unchanged. A missing key or
        /// a non-string value sets that id to null. For example, a dictionary with only VesselId
        /// "V1" gives vessel "V1" with null parent and VDI ids.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                _parentId = param.ContainsKey("ParentId") ? param["ParentId"] as string : null;
                _vesselId = param.ContainsKey("VesselId") ? param["VesselId"] as string : null;
                _vdiId = param.ContainsKey("VdiId") ? param["VdiId"] as string : null;
            }
        }

        /// <summary>
        /// The header view model is created once and reused across refreshes; only its VesselId
        /// changes before each reload.
        /// </summary>
        private async Task GetVesselHeaderDetails()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            this.AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            this.RemoveIsBusy();
        }

        /// <summary>
        /// New tab view models are built on every refresh, so they take the current ids.
        /// Refresh(null) on each starts its own load.
        /// </summary>
        private void InitialiseItems()
        {
            this.Items = new TabCollectionViewModel(this.NavigationContext,
                    new NonTradingPeriodDetailTabViewModel(this.NavigationContext, _vesselId, _vdiId),
                    new NonTradingPeriodLogTabViewModel(this.NavigationContext, _vesselId, _vdiId));

            foreach (var item in this.Items)
            {
                item.Refresh(null);
            }
        }

        #endregion

        #region :: IDisposable ::

        /// <summary>
        /// Releases the header view model and drops the reference before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
