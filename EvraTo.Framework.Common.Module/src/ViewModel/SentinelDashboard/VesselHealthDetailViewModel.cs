/*
 * Loads and shows one vessel's health detail. Refresh runs three service requests in parallel: the
 * vessel's module breakdown, a six-month history graph and the category overrides. The health load
 * then selects one module and fetches that module's own six-month graph. Every module selection
 * goes through ShowModuleDetails, which starts the category load without awaiting it; this covers
 * the command, navigation by category name and the initial dimension id. A messenger subscription
 * made in the constructor loads a third graph for a child dimension, and Cleanup tears down the
 * child view models, the category token and that subscription.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class VesselHealthDetailViewModel : BaseViewModel
    {
        #region ######## FIELDS ########

        /// <summary>
        /// Null until it is set by the constructor or by VesselId; Refresh does nothing while it is
        /// null.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Rebuilt on every health load; only GetVesselHealthAsync reads it.
        /// </summary>
        private SentinelDashboardDetailRequest _request;
        private SentinelDashboardVesselDetailViewModel _vesselHealth;
        /// <summary>
        /// The same object that SelectedModuleType publishes; it is kept so Refresh can be started
        /// on it before it is exposed.
        /// </summary>
        private SentinelVesselModuleDetailViewModel _inspectionRating;
        /// <summary>
        /// Dimension id given at navigation; when it is not blank, the health load selects the
        /// module with this id instead of the first one.
        /// </summary>
        private string _selectedModelDimensionId;
        /// <summary>
        /// Passed to the first module detail view model that is created, then cleared to an empty
        /// string so later selections don't reuse it.
        /// </summary>
        private string _subCategoryId;
        private SpecialisedObservableCollection<VesselSentinelValueViewModel> _vesselHistoryGraphDetail;

        private BaseViewModel _selectedModuleType;
        private SpecialisedObservableCollection<VesselSentinelValueViewModel> _selectedCategoryGraphDetail;
        private string _selectedModuleName;
        private SpecialisedObservableCollection<VesselSentinelValueViewModel> _selectedModelChildGraphDetails;
        private string _selectedChildModuleName;
        private bool _showCategoryDetails;
        /// <summary>
        /// The overview is shown by default; the setters of the two flags keep them opposite.
        /// </summary>
        private bool _showVesselOverview = true;
        private SpecialisedObservableCollection<SentinelOfficeVesselCategoryOverrideDetailResponseViewModel> _activeOverrides;
        /// <summary>
        /// Kept apart from the base class token that Refresh uses, so selecting a module cancels
        /// only the previous category load.
        /// </summary>
        private CancellationTokenSource _categoryTokenSource;

        #endregion


        #region ####### PROPERTIES ########

        public SentinelDashboardVesselDetailViewModel VesselHealth
        {
            get { return _vesselHealth; }
            set { Set(() => VesselHealth, ref _vesselHealth, value); }
        }
        public SpecialisedObservableCollection<VesselSentinelValueViewModel> VesselHistoryGraphDetail
        {
            get => _vesselHistoryGraphDetail;
            set => Set(() => VesselHistoryGraphDetail, ref _vesselHistoryGraphDetail, value);
        }

        public BaseViewModel SelectedModuleType
        {
            get => _selectedModuleType;
            set => Set(() => SelectedModuleType, ref _selectedModuleType, value);
        }
        public SpecialisedObservableCollection<VesselSentinelValueViewModel> SelectedCategoryGraphDetail
        {
            get => _selectedCategoryGraphDetail;
            set => Set(() => SelectedCategoryGraphDetail, ref _selectedCategoryGraphDetail, value);
        }
        public string SelectedModuleName
        {
            get => _selectedModuleName;
            set => Set(() => SelectedModuleName, ref _selectedModuleName, value);
        }
        public SpecialisedObservableCollection<VesselSentinelValueViewModel> SelectedModelChildGraphDetails
        {
            get => _selectedModelChildGraphDetails;
            set => Set(() => SelectedModelChildGraphDetails, ref _selectedModelChildGraphDetails, value);
        }
        public string SelectedChildModuleName
        {
            get => _selectedChildModuleName;
            set => Set(() => SelectedChildModuleName, ref _selectedChildModuleName, value);
        }

        public bool ShowVesselOverview
        {
            get => _showVesselOverview;
            set
            {
                // Set returns true only when the value changes. The paired flag is then written
                // through its field rather than its setter, so the two setters don't call each
                // other back and forth. Example: setting this to false stores false here and true
                // in _showCategoryDetails, then raises change for both.
                if (Set(() => ShowVesselOverview, ref _showVesselOverview, value))
                {
                    _showCategoryDetails = !value;
                    RaisePropertyChanged(() => ShowCategoryDetails);
                }
            }
        }
        public bool ShowCategoryDetails
        {
            get => _showCategoryDetails;
            set
            {
                // Mirror of ShowVesselOverview: a change here flips the overview flag through its
                // field.
                if (Set(() => ShowCategoryDetails, ref _showCategoryDetails, value))
                {
                    _showVesselOverview = !value;
                    RaisePropertyChanged(() => ShowVesselOverview);
                }
            }
        }

        public SpecialisedObservableCollection<SentinelOfficeVesselCategoryOverrideDetailResponseViewModel> ActiveOverrides
        {
            get => _activeOverrides;
            set => Set(() => ActiveOverrides, ref _activeOverrides, value);
        }



        #endregion


        #region ######## COMMANDS #########

        private RelayCommand<SentinelDashboardVesselModelValueDetailViewModel> _showModuleDetailsCommand;
        /// <summary>
        /// The command is disabled while its parameter is null; it is created on first read and
        /// dropped in Cleanup.
        /// </summary>
        public RelayCommand<SentinelDashboardVesselModelValueDetailViewModel> ShowModuleDetailsCommand
        {
            get
            {
                return _showModuleDetailsCommand
                    ?? (_showModuleDetailsCommand = new RelayCommand<SentinelDashboardVesselModelValueDetailViewModel>(
                    ShowModuleDetails,
                    CanShowModuleDetails));
            }
        }

        private RelayCommand<string> _navigateToCategoryDetailCommand;
        /// <summary>
        /// Takes a category name, not an id, and has no can-execute check.
        /// </summary>
        public RelayCommand<string> NavigateToCategoryDetailCommand
        {
            get
            {
                return _navigateToCategoryDetailCommand
                    ?? (_navigateToCategoryDetailCommand = new RelayCommand<string>(
                    NavigateToCategoryDetail));
            }
        }
        #endregion

        #region ###### CONSTRUCTORS ######

        /// <summary>
        /// Only stores the ids; nothing is loaded until Refresh is awaited.
        /// </summary>
        public VesselHealthDetailViewModel(INavigationContext context, string vesId, string selectedModelDimensionId, string subCategoryId) : base(context)
        {
            _vesselId = vesId;
            _selectedModelDimensionId = selectedModelDimensionId;
            _subCategoryId = subCategoryId;
            

            // The token string limits delivery to messages sent with the same token; Cleanup
            // unregisters with the same type, token and handler.
            Messenger.Default.Register<SentinelVesselModelChildValueDetailResponseViewModel>(this, "OnSelectedDimensionValueChange", OnSelectedDimensionValueChange);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses a design navigation context and
        /// loads nothing.
        /// </summary>
        public VesselHealthDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region ##### METHODS ######
       

        /// <summary>
        /// Each of the three loads swallows OperationCanceledException, so a cancelled request ends
        /// that load early without failing the other two.
        /// </summary>
        public async Task Refresh()
        {
            if (_vesselId == null) return;

            // Busy is raised before the token swap and lowered in finally, so an exception from
            // any of the loads, rethrown by WhenAll, still clears it.
            AddIsBusy();
            try
            {
                // The base token is replaced before the requests start, so all three requests
                // share the fresh token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // GetVesselHealthAsync itself starts a category graph load, which uses its own
                // token, so the other two requests keep running on this one.
                await Task.WhenAll(GetVesselHealthAsync(token), GetSentinelVesselHistoryGraphDetail(token), GetSentinelVesselCategoryActiveOverrides(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Fills VesselHealth and its module list, then picks the module to select first. The
        /// category graph load it starts is not awaited, so Refresh can finish before that graph
        /// arrives.
        /// </summary>
        private async Task GetVesselHealthAsync(CancellationToken token)
        {
            SentinelDashboardDetailResponse response = null;
            _request = new SentinelDashboardDetailRequest() { VesselId = _vesselId };

            try
            {
                if (_request != null)
                {
                    // A cancelled request is swallowed below and leaves response null, so the
                    // existing VesselHealth is kept.
                    response = await VMService.DataService.SSSentinelAPI.GetSentinelDashboardDetail(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
            }

            if (response != null)
            {
                if (response.VesselDetail != null)
                {
                    // Only the first vessel detail row is used, and VesselHealth is replaced only
                    // when the list itself is non-null.
                    VesselHealth = new SentinelDashboardVesselDetailViewModel(response.VesselDetail.FirstOrDefault(), NavigationContext);
                }

                if (VesselHealth != null)
                {
                   
                    // Modules and voyage are assigned only when their lists have at least one
                    // item; otherwise these properties are left untouched.
                    if (response.ModelValueDetail != null && response.ModelValueDetail.Any())
                    {
                        VesselHealth.ModuleHealthDetails = new SpecialisedObservableCollection<SentinelDashboardVesselModelValueDetailViewModel>(NavigationContext, response.ModelValueDetail.Select(x => new SentinelDashboardVesselModelValueDetailViewModel(x, NavigationContext)));
                    }
                    if (response.VesselCurrentVoyageDetail != null && response.VesselCurrentVoyageDetail.Any())
                    {
                        VesselHealth.CurrentVoyageDetail = new SentinelDashboardVesselCurrentVoyageDetailViewModel(response.VesselCurrentVoyageDetail.FirstOrDefault(), NavigationContext);
                    }
                }
            }

            // This also runs when the response was null, so a VesselHealth kept from an earlier
            // load gets its module selected again.
            if (VesselHealth != null && VesselHealth.ModuleHealthDetails != null && VesselHealth.ModuleHealthDetails.Any())
            {

                if (!string.IsNullOrWhiteSpace(_selectedModelDimensionId))
                {
                    // If no module has that id, FirstOrDefault gives null; ShowModuleDetails then
                    // clears SelectedModuleName and loads no graph. Example: id X with modules A
                    // and B selects nothing.
                    ShowModuleDetails(VesselHealth.ModuleHealthDetails.FirstOrDefault(x => x.ModelDimensionId == _selectedModelDimensionId));
                }
                else
                {
                    ShowModuleDetails(VesselHealth.ModuleHealthDetails.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Requests six months of vessel-wide history, without a category id.
        /// </summary>
        private async Task GetSentinelVesselHistoryGraphDetail(CancellationToken token)
        {
            List<VesselSentinelValue> response = null;

            var request = new SentinelVesselHistoryGraphDetailRequest()
            {
                VesselId = _vesselId,
                ForMonths = 6
            };

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSSentinelAPI.GetSentinelVesselHistoryGraphDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            { }

            if (response != null)
            {
                // Points are sorted by StatDate ascending. A null or cancelled response gives an
                // empty collection, so the binding doesn't see null after a load.
                VesselHistoryGraphDetail = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext, response.OrderBy(y => y.StatDate).Select(x => new VesselSentinelValueViewModel(x, NavigationContext)));
            }
            else
            {
                VesselHistoryGraphDetail = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loads the vessel's category override details; a null or cancelled response gives an
        /// empty collection.
        /// </summary>
        private async Task GetSentinelVesselCategoryActiveOverrides(CancellationToken token)
        {
            List<SentinelOfficeVesselCategoryOverrideDetailResponse> response = null;
            var request = new SentinelOfficeVesselCategoryOverrideDetailRequest()
            {
                VesselId = _vesselId
            };
            try
            {
                response = await VMService.DataService.SSSentinelAPI.GetSentinelOfficeVesselCategoryOverride(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { }

            if (response != null)
            {
                ActiveOverrides = new SpecialisedObservableCollection<SentinelOfficeVesselCategoryOverrideDetailResponseViewModel>(NavigationContext, response.Select(x => new SentinelOfficeVesselCategoryOverrideDetailResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ActiveOverrides = new SpecialisedObservableCollection<SentinelOfficeVesselCategoryOverrideDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// A category's details show once a category is chosen.
        /// </summary>
        private bool CanShowModuleDetails(SentinelDashboardVesselModelValueDetailViewModel selectedVesselModule)
        {
            return selectedVesselModule != null;
        }

        /// <summary>
        /// A null module clears the name, and the load below returns at once. The returned task is
        /// discarded, so the caller doesn't wait, and any exception other than cancellation doesn't
        /// reach it.
        /// </summary>
        private void ShowModuleDetails(SentinelDashboardVesselModelValueDetailViewModel selectedVesselModule)
        {
            SelectedModuleName = selectedVesselModule?.ModelDimensionName;
            _ = GetSelectedCategoryHistoryGraphDetail(selectedVesselModule);
        }

        /// <summary>
        /// Loads the chosen module's category graph, then marks the module selected and builds its
        /// detail view model.
        /// </summary>
        private async Task GetSelectedCategoryHistoryGraphDetail(SentinelDashboardVesselModelValueDetailViewModel selectedVesselModule)
        {
            if (selectedVesselModule != null)
            {
                // Busy is lowered in the finally below, including when the request is cancelled.
                AddIsBusy();
                // Cancelling the category token cancels any earlier category load still running.
                _categoryTokenSource?.Cancel();
                _categoryTokenSource = new CancellationTokenSource();
                var token = _categoryTokenSource.Token;
                List<VesselSentinelValue> response = null;
                // The module's ModelDimensionId is sent as CategoryId, over the same six-month
                // range as the vessel graph.
                SentinelVesselHistoryGraphDetailRequest request = new SentinelVesselHistoryGraphDetailRequest()
                {
                    VesselId = _vesselId,
                    ForMonths = 6,
                    CategoryId = selectedVesselModule.ModelDimensionId
                };

                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.SSSentinelAPI.GetSentinelCategoryHistoryGraphDetail(request, token);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    SelectedCategoryGraphDetail = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext, response.OrderBy(y => y.StatDate).Select(x => new VesselSentinelValueViewModel(x, NavigationContext)));
                }
                else
                {
                    SelectedCategoryGraphDetail = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext);
                }
                // Selection is tracked by id: every module with a different ModelDimensionId is
                // unselected, and the chosen one is selected.
                selectedVesselModule.IsSelected = true;
                // This reads VesselHealth, so the health detail must be loaded before a module is
                // selected.
                if (VesselHealth.ModuleHealthDetails != null && VesselHealth.ModuleHealthDetails.Any(x => x.ModelDimensionId != selectedVesselModule.ModelDimensionId))
                {
                    VesselHealth.ModuleHealthDetails.Where(x => x.ModelDimensionId != selectedVesselModule.ModelDimensionId).ToList().ForEach(module => module.IsSelected = false);
                }
                // The first call gets the sub-category from navigation, and clearing it afterwards
                // means later selections pass an empty string. Example: opened with sub-category
                // S, the initial module gets S and a module picked later gets an empty string.
                _inspectionRating = new SentinelVesselModuleDetailViewModel(NavigationContext, selectedVesselModule, _subCategoryId);
                // Refresh is started before the view model is published in SelectedModuleType.
                _inspectionRating.Refresh();
                SelectedModuleType = _inspectionRating;
                _subCategoryId = "";
            }
        }

        /// <summary>
        /// Handles messages sent under the OnSelectedDimensionValueChange token; null messages are
        /// ignored.
        /// </summary>
        private void OnSelectedDimensionValueChange(SentinelVesselModelChildValueDetailResponseViewModel model)
        {
            if (model != null)
            {
                SelectedChildModuleName = model.ModelDimensionName;
                _ = GetSentinelModelChildHistoryGraphDetail(model);
            }
        }

        /// <summary>
        /// Uses the base token slot, the same one Refresh uses, rather than _categoryTokenSource.
        /// It takes the vessel id from the message, not from _vesselId.
        /// </summary>
        private async Task GetSentinelModelChildHistoryGraphDetail(SentinelVesselModelChildValueDetailResponseViewModel model)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<VesselSentinelValue> response = null;
            SentinelVesselHistoryGraphDetailRequest request = new SentinelVesselHistoryGraphDetailRequest()
            {
                VesselId = model.VesselId,
                ForMonths = 6,
                CategoryId = model.ModelDimensionId
            };

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSSentinelAPI.GetSentinelCategoryHistoryGraphDetail(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Same sorting and empty-on-null rule as the other two graphs.
            if (response != null)
            {
                SelectedModelChildGraphDetails = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext, response.OrderBy(y => y.StatDate).Select(x => new VesselSentinelValueViewModel(x, NavigationContext)));
            }
            else
            {
                SelectedModelChildGraphDetails = new SpecialisedObservableCollection<VesselSentinelValueViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Matches the module by ModelDimensionName, not by id, and needs VesselHealth and its
        /// module list to be loaded. Setting ShowVesselOverview to false already sets
        /// ShowCategoryDetails to true, so the next line changes nothing. If no name matches, the
        /// selection name is cleared and no graph loads.
        /// </summary>
        private void NavigateToCategoryDetail(string selectedCategory)
        {
            ShowVesselOverview = false;
            ShowCategoryDetails = true;
            var category = VesselHealth.ModuleHealthDetails.FirstOrDefault(x => x.ModelDimensionName == selectedCategory);
            ShowModuleDetails(category);
        }
        /// <summary>
        /// Each child is cleaned up and nulled; _inspectionRating is covered through
        /// _selectedModuleType, since both hold the same object after a selection.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHealth != null)
            {
                _vesselHealth.Cleanup();
                _vesselHealth = null;
            }

            if (_vesselHistoryGraphDetail != null)
            {
                _vesselHistoryGraphDetail.Cleanup();
                _vesselHistoryGraphDetail = null;
            }
            
            if (_selectedModuleType != null)
            {
                _selectedModuleType.Cleanup();
                _selectedModuleType = null;
            }
            
            if (_selectedCategoryGraphDetail != null)
            {
                _selectedCategoryGraphDetail.Cleanup();
                _selectedCategoryGraphDetail = null;
            }
            
            if (_selectedModelChildGraphDetails != null)
            {
                _selectedModelChildGraphDetails .Cleanup();
                _selectedModelChildGraphDetails = null;
            }
            
            if (_activeOverrides != null)
            {
                _activeOverrides.Cleanup();
                _activeOverrides = null;
            }
            
            // With the commands nulled, their getters build fresh ones if they are read again.
            _showModuleDetailsCommand = null;
            _navigateToCategoryDetailCommand = null;

            // Cancels any category load that is still running.
            if (_categoryTokenSource != null)
            {
                _categoryTokenSource.Cancel();
                _categoryTokenSource = null;
            }
            
            // Once unregistered, this instance no longer receives child-dimension messages.
            Messenger.Default.Unregister<SentinelVesselModelChildValueDetailResponseViewModel>(this, "OnSelectedDimensionValueChange", OnSelectedDimensionValueChange);
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises change even when the value is the same, and it doesn't reload; Refresh
        /// must be called to load the new vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
