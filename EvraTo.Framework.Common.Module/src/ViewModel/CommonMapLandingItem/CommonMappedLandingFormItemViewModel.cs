/*
 * Shows one landing form's detail and its item list, both taken from the navigation parameter
 * instead of being loaded from a service, next to a vessel header refreshed by vessel id. Refresh
 * stores the parameter, builds the form and item view models synchronously through SetData, and
 * then starts the header refresh. The header refresh raises and lowers the busy count around its
 * own await. The three view models live in fields behind notifying properties, and Cleanup
 * releases them and drops the stored parameter.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.LandingForm;
using System.Collections.Generic;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;
using LandingFormItemDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormItemDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem
{
    public partial class CommonMappedLandingFormItemViewModel : BaseNavigationViewModel
    {
        

        #region Attributes

        /// <summary>
        /// Set again on each Refresh. It is null when the parameter is not a
        /// CommonViewNavigationParameter; SetData then changes nothing, but the header still
        /// refreshes.
        /// </summary>
        private CommonViewNavigationParameter _refreshParam;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private SpecialisedObservableCollection<LandingFormItemDetailViewModel> _landingItemsList;
        private LandingFormDetailViewModel _landingDetails;

       
        #endregion Attributes

        public CommonMappedLandingFormItemViewModel()
            : base("Landing Items", "Landing Items", null)
        {
            if (IsInDesignMode)
            {
            }
            
        }
        #region Methods

        /// <summary>
        /// The header load is started and not awaited, so Refresh returns before the vessel details
        /// arrive.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The as cast turns a parameter of any other type into null instead of throwing.
            _refreshParam = parameter as CommonViewNavigationParameter;
            
            SetData();
            var refreshHeader = GetVesselHeaderDetail();
        }
       

       

        #endregion Methods

        #region Helpers

        /// <summary>
        /// A missing selected form gives an empty detail view model, and a null or empty item list
        /// gives an empty collection, so bindings never see null after a refresh.
        /// </summary>
        private void SetData()
        {
            if (_refreshParam != null)
            {
                // Both values are read by type, so a selected item or shared object of any other
                // type counts as missing and falls through to the empty view models below.
                LandingFormDetail selectedItem = _refreshParam.SelectedItem as LandingFormDetail;
                List<LandingFormItemDetail> lfiList = _refreshParam.SharedObject as List<LandingFormItemDetail>;

                if (selectedItem!= null)
                {
                    LandingDetails = new LandingFormDetailViewModel(selectedItem, NavigationContext);
                }
                else
                {
                    LandingDetails = new LandingFormDetailViewModel(NavigationContext);
                }


                // Items are wrapped with false as the third argument, the same flag the item
                // selection step uses.
                if (lfiList != null && lfiList.Any())
                {
                    LandingItemsList = new SpecialisedObservableCollection<LandingFormItemDetailViewModel>(NavigationContext, lfiList.Select(l => new LandingFormItemDetailViewModel(l, NavigationContext, false)));
                }
                else
                {
                    LandingItemsList = new SpecialisedObservableCollection<LandingFormItemDetailViewModel>(NavigationContext);
                }               
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused, so a later Refresh updates the
            // same instance instead of replacing it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Without a vessel id the header still refreshes, using whatever VesselId it already
            // holds.
            if (_refreshParam != null && !string.IsNullOrWhiteSpace(_refreshParam.VesselId))
            {
                VesselHeaderDetail.VesselId = _refreshParam.VesselId;
            }

            // The busy count covers only the header refresh. SetData has already finished by now
            // and is never shown as busy.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        #endregion Helpers

        /// <summary>
        /// Fields are used directly rather than through the properties, so no change notifications
        /// are raised during teardown. Each field is nulled after its Cleanup, so a second call
        /// skips it.
        /// </summary>
        public override void Cleanup()
        {
            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if(_landingDetails != null)
            {
                _landingDetails.Cleanup();
                _landingDetails = null;
            }
            
            if(_landingItemsList != null)
            {
                _landingItemsList.Cleanup();
                _landingItemsList = null;
            }

            _refreshParam = null;

            base.Cleanup();
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                _vesselHeaderDetail = value;
                RaisePropertyChanged(() => VesselHeaderDetail);
            }
        }

        public SpecialisedObservableCollection<LandingFormItemDetailViewModel> LandingItemsList
        {
            get { return _landingItemsList; }
            // Each refresh assigns a new collection instead of changing the old one in place, so
            // this notification is what makes the view rebind to the new items.
            set
            {
                _landingItemsList = value;
                RaisePropertyChanged(() => LandingItemsList);
            }
        }

        public LandingFormDetailViewModel LandingDetails
        {
            get { return _landingDetails; }
            set
            {
                _landingDetails = value;
                RaisePropertyChanged(() => LandingDetails);
            }
        }
    }
}
