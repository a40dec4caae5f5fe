/*
 * Navigation page for one vessel's health. RefreshAsync reads a
 * SentinelDashboardNavigationParameter and builds a VesselHealthDetailViewModel from it. It
 * chooses the overview or the category view, awaits that view model's Refresh, and only then
 * publishes it through VesselHealthDetail, which Cleanup tears down.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public class VesselSentinelRatingDetailViewModel : BaseNavigationViewModel
    {
        #region ########## FIELDS ##########

        /// <summary>
        /// Set on each RefreshAsync; after the refresh it is the same object as
        /// _vesselHealthDetail.
        /// </summary>
        private VesselHealthDetailViewModel _vesselHealth;
        private string _vesselId;
        private string _selectedModelDimensionId;
        private string _subCategoryId;
        private bool _showCategoryDetailsView;
        private BaseViewModel _vesselHealthDetail;
        #endregion        

        #region ######### PROPERTIES ##########

        public BaseViewModel VesselHealthDetail
        {
            get { return _vesselHealthDetail; }
            set { Set(() => VesselHealthDetail, ref _vesselHealthDetail, value); }
        }

        #endregion        

        #region ######### CONSTRUCTORS #########

        public VesselSentinelRatingDetailViewModel() : base("Vessel Details", "Vessel Details", default(BaseIconViewModel))
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region ############# METHODS ###############

        /// <summary>
        /// If the parameter isn't the expected type, the fields keep their previous values. On a
        /// first call the vessel id then stays null, and the child's Refresh returns without
        /// loading.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);
            _vesselHealth = new VesselHealthDetailViewModel(NavigationContext, _vesselId, _selectedModelDimensionId, _subCategoryId);
            
            // Each branch sets both flags, though the child's setters already keep them opposite,
            // so the first assignment alone decides the view.
            if(_showCategoryDetailsView)
            {
                _vesselHealth.ShowCategoryDetails = true;
                _vesselHealth.ShowVesselOverview = false;
            }
            else
            {
                _vesselHealth.ShowCategoryDetails = false;
                _vesselHealth.ShowVesselOverview = true;
            }

            // VesselHealthDetail is assigned only after Refresh's awaited loads finish; the
            // category graph load that Refresh starts may still be running.
            await _vesselHealth.Refresh();
            VesselHealthDetail = _vesselHealth;
        }

        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is SentinelDashboardNavigationParameter param)
            {
                _vesselId = param.VesselId;
                _selectedModelDimensionId = param.SelectedModelDimensionId;
                _subCategoryId = param.SubCategoryId;
                _showCategoryDetailsView = param.ShowCategoryDetailsView;
            }
        }
        /// <summary>
        /// Both fields are checked and nulled separately before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHealth != null)
            {
                _vesselHealth.Cleanup();
                _vesselHealth = null;
            }
            if (_vesselHealthDetail != null)
            {
                _vesselHealthDetail.Cleanup();
                _vesselHealthDetail = null;
            }
            base.Cleanup();
        }

        #endregion        
    }
}
