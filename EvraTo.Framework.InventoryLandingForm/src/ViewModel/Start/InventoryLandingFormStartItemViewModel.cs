/*
 * Shows one landing form's details as a set of tabs and loads the vessel header that appears with
 * them. InitialiseItems builds the three tabs, and the first two receive the parent navigation id
 * given to the constructor. Each Refresh lets the base class handle the parameter first. Then,
 * when NavParameter is set, it starts loading the header for that parameter's vessel id. The
 * header view model is created on the first load, reused on later loads and released in Cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    public class InventoryLandingFormStartItemViewModel : DetailViewModel<LandingFormDetailResponseViewModel>
    {
        #region variables
        
        /// <summary>
        /// Parent navigation id passed on to the details and attachments tabs; it is only read when
        /// the tabs are built.
        /// </summary>
        private string _parentNavigationId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        #endregion
        #region Public Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Constructor
        public InventoryLandingFormStartItemViewModel(INavigationContext context, string parentNavigationId) : base(context)
        {
            _parentNavigationId = parentNavigationId;
        }

        /// <summary>
        /// Craete new dummy instance for designtime use
        /// </summary>
        public InventoryLandingFormStartItemViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region Public Methods        
        /// <summary>
        /// initialise item
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            // The tabs reach the collection in this order; the audit log tab is the only one built
            // without the parent id.
            TabCollectionViewModel collection = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {
                new LandingFormItemDetailsTabViewModel(NavigationContext, _parentNavigationId),
                new LandingFormAttachmentsTabViewModel(NavigationContext, _parentNavigationId),
                new LandingFormAuditLogTabViewModel(NavigationContext),
                
            });
            return collection;
        }
        #endregion

        #region Methods
        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
            if (NavParameter != null)
            {
                // The returned task is kept in a local and not awaited, so Refresh returns while
                // the header is still loading.
                Task vesselHeader = GetVesselHeaderDetail(NavParameter.VesselId);
            }
        }

        /// <summary>
        /// Gets vessel header information
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Created only on the first load; later refreshes reuse it and only change its
                // vessel id before reloading.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // The busy count is raised before the header reload and lowered once the reload has
            // completed.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                // The header is cleaned up and dropped before the base cleanup runs; the null
                // check lets Cleanup be called more than once.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
