/*
 * Shows one loading or ballasting discharge record: the constructor reads display options from the
 * navigation parameter, then starts three service loads that share one cancellation token and fill
 * the template details, the additional-detail list and the tank grid. The constructor does not
 * await these loads, so each property is set when its own call completes and raises change
 * notification through Set. Every load brackets its service call with AddIsBusy and RemoveIsBusy
 * and treats cancellation as an empty result. Tank totals are recomputed after every tank load,
 * and Cleanup tears down the three loaded collections before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// Summary view model that passes the edit target view name to the shared summary base and adds
    /// the tank grid, its column totals and the vessel navigation command.
    /// </summary>
    public class LoadingAndBallastingDetailSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region Field
        /// <summary>
        /// Wrapped template details; replaced only when a template load returns a response, and
        /// otherwise left as it was.
        /// </summary>
        private LoadingAndBallastingDetailResponseViewModel _loadingAndBallastingDetail;

        /// <summary>
        /// Tank grid rows; a fresh instance is created at the start of every tank load.
        /// </summary>
        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _tankDetailList;

        /// <summary>
        /// Header text for the tank quantity column, set to "LOADING" or "UNLOADING" and optionally
        /// overridden from Param1.
        /// </summary>
        private string _loadingUnloadingLabel;
        private string _dropDownLabel;
        private bool _hideItemCode;
        private bool _hideBergeBerth;
        /// <summary>
        /// The three totals are derived by SetTotal from the tank rows and are never typed in by
        /// the user.
        /// </summary>
        private decimal _totalInitialQty;
        private decimal _totalLoadingQty;
        private decimal _totalFinalQty;
        private bool _hideInitialQtyColumn;
        private bool _hideFinalQtyColumn;
        private RelayCommand _navigateVesselDetailsCommand;
        #endregion Field

        #region Properties

        public LoadingAndBallastingDetailResponseViewModel LoadingAndBallastingDetail
        {
            get { return _loadingAndBallastingDetail; }
            set { Set(() => LoadingAndBallastingDetail, ref _loadingAndBallastingDetail, value); }
        }

        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> TankDetailsList
        {
            get { return _tankDetailList; }
            set { Set(() => TankDetailsList, ref _tankDetailList, value); }
        }

        public string LoadingUnloadingLabel
        {
            get { return _loadingUnloadingLabel; }
            set { Set(() => LoadingUnloadingLabel, ref _loadingUnloadingLabel, value); }
        }

        public string DropDownLabel
        {
            get { return _dropDownLabel; }
            set { Set(() => DropDownLabel, ref _dropDownLabel, value); }
        }

        public bool HideItemCode
        {
            get { return _hideItemCode; }
            set { Set(() => HideItemCode, ref _hideItemCode, value); }
        }

        public bool HideBergeBerth
        {
            get { return _hideBergeBerth; }
            set { Set(() => HideBergeBerth, ref _hideBergeBerth, value); }
        }

        public decimal TotalInitialQty
        {
            get { return _totalInitialQty; }
            set { Set(() => TotalInitialQty, ref _totalInitialQty, value); }
        }

        public decimal TotalLoadingQty
        {
            get { return _totalLoadingQty; }
            set { Set(() => TotalLoadingQty, ref _totalLoadingQty, value); }
        }

        public decimal TotalFinalQty
        {
            get { return _totalFinalQty; }
            set { Set(() => TotalFinalQty, ref _totalFinalQty, value); }
        }

        public bool HideInitialQtyColumn
        {
            get { return _hideInitialQtyColumn; }
            set { Set(() => HideInitialQtyColumn, ref _hideInitialQtyColumn, value); }
        }

        public bool HideFinalQtyColumn
        {
            get { return _hideFinalQtyColumn; }
            set { Set(() => HideFinalQtyColumn, ref _hideFinalQtyColumn, value); }
        }

        public RelayCommand NavigateVesselDetailsCommand
        {
            // Created on first access and cached; it has no CanExecute, so it is always enabled,
            // and the guard lives in NavigateVesselDetails.
            get { return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails)); }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// No parameter is passed to the base constructor, so Parameter and the header text are set
        /// here instead.
        /// </summary>
        public LoadingAndBallastingDetailSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context, "LoadingAndBallastingDetailView")
        {
            Parameter = parameter;
            if (parameter != null)
            {
                if (parameter.DischargeType != null)
                {
                    string dischargeTypeDesc = EnumsHelper.GetDescription(parameter.DischargeType.Value);
                    EventHeaderText = string.Format("{0} Details", dischargeTypeDesc);
                }
                // A negative QuantityCalculation gives "UNLOADING"; zero, positive, null or a
                // missing TankTypeList gives "LOADING", since a null nullable compares false with
                // 0.
                LoadingUnloadingLabel = parameter.TankTypeList != null && parameter.TankTypeList.QuantityCalculation < 0 ? "UNLOADING" : "LOADING";

                if (!string.IsNullOrWhiteSpace(parameter.Param1))
                {
                    // Param1 holds a JSON object of optional UI settings; any key that is absent
                    // leaves the matching property at its current value.
                    Dictionary<string, object> param1 = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter.Param1));
                    if (param1 != null)
                    {
                        if (param1.ContainsKey("DropDownLabel"))
                        {
                            DropDownLabel = param1["DropDownLabel"].ToString();
                        }

                        if (param1.ContainsKey("TankListQuantityHeader"))
                        {
                            // Runs after the QuantityCalculation rule, so an explicit header in
                            // Param1 wins over "LOADING"/"UNLOADING".
                            LoadingUnloadingLabel = param1["TankListQuantityHeader"].ToString();
                        }

                        if (param1.ContainsKey("HideItemCode"))
                        {
                            // A flag is on only when its value prints as "1": JSON 1 or "1" hides
                            // the column, while true, "true" or 0 leave it shown.
                            HideItemCode = param1["HideItemCode"].ToString() == "1";
                        }

                        if (param1.ContainsKey("HideBergeBerth"))
                        {
                            HideBergeBerth = param1["HideBergeBerth"].ToString() == "1";
                        }

                        if (param1.ContainsKey("HideInitialQtyColumn"))
                        {
                            HideInitialQtyColumn = param1["HideInitialQtyColumn"].ToString() == "1";
                        }

                        if (param1.ContainsKey("HideFinalQtyColumn"))
                        {
                            HideFinalQtyColumn = param1["HideFinalQtyColumn"].ToString() == "1";
                        }
                    }
                }

                // Loads start only when both the vessel identifier and the discharge id are
                // non-blank; otherwise every list and detail stays unset.
                if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    // Releases any earlier token before creating the one shared by all three
                    // loads, so one cancellation stops them together.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // The three loads run concurrently and the constructor returns before they
                    // finish.
                    var allTask = Task.WhenAll(GetLoadingAndBallastingTemplateDetailsAsync(parameter.DischargeId, token),
                                               GetAditionalDetailsAsync(parameter.DischargeId, token),
                                               GetTankDetailsAsync(parameter.DischargeId, token));
                }
            }
        }
        #endregion Constructor

        #region Method
        /// <summary>
        /// Does nothing when there is no parameter, vessel or vessel identifier.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (Parameter != null && Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(Parameter.SelectedVessel.Identifier);
            }
        }

        /// <summary>
        /// Loads the waste tank rows for this discharge and then recomputes the column totals.
        /// </summary>
        private async Task GetTankDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            TankDetailsList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext); // A bit dodgy, throw away the current collection and create a new one
            WasteTankDetailsRequest request = new WasteTankDetailsRequest()
            {
                TankTypes = (Parameter == null || Parameter.TankTypeList == null || Parameter.TankTypeList.TankTypeList == null || !Parameter.TankTypeList.TankTypeList.Any()) ?
                            new List<TankTypeDetailRequest>() { new TankTypeDetailRequest() { TankTypeId = EnumsHelper.GetKeyValue(TankType.Ballast) } } :
                            new List<TankTypeDetailRequest>(Parameter.TankTypeList.TankTypeList.Select(x => new TankTypeDetailRequest() { TankTypeId = x })),
                VesselId = Parameter.SelectedVessel.Identifier,
                SourceId = dischargeId,
                SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.Loading)
            };

            List<WasteTankDetailsResponse> response = null;

            // Busy is raised before the call and always lowered in finally, including on
            // cancellation or other exceptions.
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation response stays null, so the new collection remains empty and the
            // totals drop to 0.
            if (response != null && response.Any() && TankDetailsList != null)
            {
                TankDetailsList.AddRange(response
                                        .Where(x => !string.IsNullOrWhiteSpace(x.EidId))
                                        .Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)));
            }

            SetTotal();
        }

        /// <summary>
        /// Each total is the sum of the non-null values in its column; null or empty lists give 0.
        /// Example: InitialQty values 5, null and 3 give TotalInitialQty 8.
        /// </summary>
        private void SetTotal()
        {
            TotalInitialQty = TankDetailsList == null || !TankDetailsList.Any() || !TankDetailsList.Sum(x => x.InitialQty).HasValue ? 0 : TankDetailsList.Sum(x => x.InitialQty).Value;
            // The loading total comes from each row's DischargeQty.
            TotalLoadingQty = TankDetailsList == null || !TankDetailsList.Any() || !TankDetailsList.Sum(x => x.DischargeQty).HasValue ? 0 : TankDetailsList.Sum(x => x.DischargeQty).Value;
            TotalFinalQty = TankDetailsList == null || !TankDetailsList.Any() || !TankDetailsList.Sum(x => x.FinalQty).HasValue ? 0 : TankDetailsList.Sum(x => x.FinalQty).Value;
        }

        /// <summary>
        /// Loads the template details; a cancelled call or a null response leaves
        /// LoadingAndBallastingDetail unchanged.
        /// </summary>
        private async Task GetLoadingAndBallastingTemplateDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            LoadingAndBallastingDetailResponse response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselEnvManService.GetLoadingAndBallastingTemplateDetails(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                LoadingAndBallastingDetail = new LoadingAndBallastingDetailResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Loads the additional-detail entries for this discharge and sets whether that section is
        /// visible.
        /// </summary>
        private async Task GetAditionalDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            // Cleans up an existing list and keeps the same instance; a new list is created only
            // when none exists yet.
            AdditionalDetalControlList?.Cleanup();

            if (AdditionalDetalControlList == null)
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);

            var request = new EnvironmentAdditionalDetailEventMappingRequest()
            {
                VesselId = Parameter.SelectedVessel.Identifier,
                SourceId = dischargeId,
                SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.LoadingAndBallasting),
            };

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any() && AdditionalDetalControlList != null)
            {
                // Entries are shown in ascending EamSortNo order.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, NavigationContext)));
                IsAdditionalDetailVisible = true;
            }
            else
            {
                // Also reached on cancellation or an empty reply, so the section is hidden
                // whenever nothing was loaded.
                IsAdditionalDetailVisible = false;
            }
        }
        /// <summary>
        /// Cleans up and nulls each loaded child before base.Cleanup; because the additional-detail
        /// list is already null by then, the base skips it.
        /// </summary>
        public override void Cleanup()
        {
            if (LoadingAndBallastingDetail != null)
            {
                LoadingAndBallastingDetail.Cleanup();
                LoadingAndBallastingDetail = null;
            }

            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            if (TankDetailsList != null)
            {
                TankDetailsList.Cleanup();
                TankDetailsList = null;
            }

            base.Cleanup();
        }
        #endregion Method
    }
}
