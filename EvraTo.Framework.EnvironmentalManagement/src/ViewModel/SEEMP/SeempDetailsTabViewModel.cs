/*
 * Drives the SEEMP details tab, loading data through VesselSEEMPService and choosing a
 * category-specific sub-view for the selected performance parameter. Refresh cancels any earlier
 * load and starts FetchDetailAsync without awaiting it. For an active SEEMP that method loads the
 * voyage summary, then the main engine NCR, then the master comments. Selecting the first comment
 * runs SelectedParameterChanged, which reads the summary and NCR already stored in fields, so that
 * load order matters. An inactive SEEMP instead gets a voyage detail collection. Every load wraps
 * its service call in the AddIsBusy/RemoveIsBusy counter.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

    public class SeempDetailsTabViewModel : TabItemViewModel<SeempHeaderResponseViewModel>
    {
        /// <summary>
        /// Main engine NCR from the vessel parameters; only the main engine load sub-view receives
        /// it.
        /// </summary>
        private decimal? _ncrValue;
        /// <summary>
        /// Voyage summary, passed as GraphDetails to whichever sub-view is built.
        /// </summary>
        private List<VoyageSummarySeemp> _graphDetails;
        /// <summary>
        /// Header from the last non-null Refresh; SelectedParameterChanged reads its SeempStatus
        /// and GetSeempMasterComments reads its SphId.
        /// </summary>
        private SeempHeaderResponseViewModel _parameter;
        private List<SeempVesselMasterCommentViewModel> _performanceParameterList;
        private SeempVesselMasterCommentViewModel _selectedParameter;
        private BaseViewModel _selectedTargetView;
        private SeempVoyageDetailCollection _seempVoyageDetails;
        private RelayCommand<SEEMPVoyageDetailViewModel> _navigateVoyageReportingCommand;
        public List<SeempVesselMasterCommentViewModel> PerformanceParameterList
        {
            get => _performanceParameterList;
            set => Set(() => PerformanceParameterList, ref _performanceParameterList, value);
        }
        /// <summary>
        /// Setting a new value rebuilds SelectedTargetView through SelectedParameterChanged.
        /// MvvmLight's Set returns false when the value is unchanged, so assigning the same object
        /// does not rebuild the view.
        /// </summary>
        public SeempVesselMasterCommentViewModel SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                if (Set(() => SelectedParameter, ref _selectedParameter, value))
                {
                    SelectedParameterChanged();
                }
            }
        }

        public BaseViewModel SelectedTargetView
        {
            get => _selectedTargetView;
            set => Set(() => SelectedTargetView, ref _selectedTargetView, value);
        }

        public SeempVoyageDetailCollection SeempVoyageDetails
        {
            get => _seempVoyageDetails;
            set => Set(() => SeempVoyageDetails, ref _seempVoyageDetails, value);
        }

        /// <summary>
        /// Created on first access and then reused, so bindings always get the same command
        /// instance.
        /// </summary>
        public RelayCommand<SEEMPVoyageDetailViewModel> NavigateVoyageReportingCommand => _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<SEEMPVoyageDetailViewModel>(NavigateVoyageReport));

        public SeempDetailsTabViewModel(INavigationContext context) : base(context, "DETAILS", true, false)
        {
        }

        /// <summary>
        /// Design-time constructor; it uses the design navigation context and loads nothing.
        /// </summary>
        public SeempDetailsTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS", true, false)
        {
        }

        /// <summary>
        /// A null parameter is ignored, which keeps the current data and the running load.
        /// </summary>
        public override void Refresh(SeempHeaderResponseViewModel parameter)
        {
            if (parameter != null)
            {
                _parameter = parameter;
                // Cancels the token of any earlier load so its pending service calls give up and
                // its results are dropped.
                this.ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                // Not awaited. base.Refresh runs at once while the data loads in the background.
                var taskRefresh = FetchDetailAsync(_parameter, cancelToken);
                base.Refresh(parameter);
            }
        }
        private async Task GetVesselParameterDetails(string vesselId, CancellationToken token)
        {
            SeempVesselParameters vesParameterDetails = new SeempVesselParameters();
            this.AddIsBusy();
            try
            {
                vesParameterDetails = await this.VMService.DataService.VesselSEEMPService.GetSeempVesselParameters(vesselId, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // If the call was cancelled, this reads the freshly constructed empty instance. If the
            // service returned null, the null-conditional yields a null NCR.
            this._ncrValue = vesParameterDetails?.MainEngineNCR;
        }

        private async Task FetchDetailAsync(SeempHeaderResponseViewModel parameter, CancellationToken token)
        {
            // An inactive SEEMP shows only its voyage detail collection. Any other status gets the
            // full parameter view.
            if (parameter.SeempStatus != SeempStatus.Inactive)
            {
                // The summary and the NCR are awaited before the comments because selecting the
                // first comment builds a sub-view from _graphDetails and _ncrValue.
                await SetSeempVoyageSummaryAsync(parameter.SphId, token);
                await GetVesselParameterDetails(parameter.VesId, token);
                await GetSeempMasterComments(token);
            }
            else
            {
                // Replaced on every inactive refresh. The collection fetches its own items for the
                // SphId through RefreshItems.
                this.SeempVoyageDetails = new SeempVoyageDetailCollection(parameter.SphId, true, NavigationContext);
                base.AddIsBusy();
                await this.SeempVoyageDetails.RefreshItems(token);
                base.RemoveIsBusy();
            }
        }

        private async Task GetSeempMasterComments(CancellationToken cancelToken)
        {
            var response = new List<SeempVesselMasterComment>();
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselSEEMPService.GetSeempVesselMasterComments(_parameter.SphId, cancelToken);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // On cancellation, a null result or an empty list, the old list and selection are left
            // unchanged.
            if (response != null && response.Any())
            {
                this.PerformanceParameterList = response.Select(x => new SeempVesselMasterCommentViewModel(x, this.NavigationContext)).ToList();
                // Selecting the first entry fires SelectedParameterChanged, so the first
                // category's sub-view appears right away.
                this.SelectedParameter = this.PerformanceParameterList != null && this.PerformanceParameterList.Any() ? this.PerformanceParameterList.FirstOrDefault() : null;
            }
        }

        private async Task SetSeempVoyageSummaryAsync(string sphId, CancellationToken token)
        {
            // Cleared before the call so a cancelled or failed load cannot leave an earlier
            // summary behind for the sub-views.
            this._graphDetails = null;

            this.AddIsBusy();
            try
            {
                this._graphDetails = await this.VMService.DataService.VesselSEEMPService.GetSeempVoyageSummary(sphId, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps the selected comment's ScaId to one of sixteen category sub-views, each built with
        /// the same SeempNavParameter. If the selection is null, or its ScaId matches no listed
        /// category, SelectedTargetView stays null.
        /// </summary>
        private void SelectedParameterChanged()
        {
            // Cleared first so an unmatched or null selection shows no stale sub-view.
            this.SelectedTargetView = null;

            if (this.SelectedParameter != null)
            {
                // Built the same way for every category. CanEditView is always false here, and the
                // selected comment goes along as SharedObj.
                var commonParam = new SeempNavParameter()
                {
                    Status = _parameter.SeempStatus,
                    CanEditView = false,
                    SharedObj = this.SelectedParameter,
                    GraphDetails = _graphDetails
                };

                if (this.SelectedParameter.ScaId == SeempCategory.EEOIandTarget.GetKeyValue())
                {
                    this.SelectedTargetView = new EEOITargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.CO2EmissionRate.GetKeyValue())
                {
                    this.SelectedTargetView = new COTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.FuelConsumption.GetKeyValue())
                {
                    this.SelectedTargetView = new FuelConsumptionTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.CargoInformation.GetKeyValue())
                {
                    this.SelectedTargetView = new CargoTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.HullHullandOptimumTrim.GetKeyValue())
                {
                    this.SelectedTargetView = new HullOptimumTrimTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.MainEngineLoad.GetKeyValue())
                {
                    // The only sub-view that also takes the main engine NCR loaded in
                    // GetVesselParameterDetails.
                    this.SelectedTargetView = new MainEngineLoadTargetViewModel(this.NavigationContext, commonParam, this._ncrValue);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.HumanResources.GetKeyValue())
                {
                    this.SelectedTargetView = new HumanResourcesTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.MainEngine.GetKeyValue())
                {
                    this.SelectedTargetView = new MainEngineTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.ShaftAlternatorPower.GetKeyValue())
                {
                    this.SelectedTargetView = new ShaftAlternatorTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.ShipSpecific.GetKeyValue())
                {
                    this.SelectedTargetView = new ShipSpecificTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.SteamPlant.GetKeyValue())
                {
                    this.SelectedTargetView = new SteamPlantTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.TurboAlternator.GetKeyValue())
                {
                    this.SelectedTargetView = new TurboAlternatorViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.VoyageManagement.GetKeyValue())
                {
                    this.SelectedTargetView = new VoyageManagementTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.WeatherRouting.GetKeyValue())
                {
                    this.SelectedTargetView = new WeatherRoutingTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.AuxiliaryEngines.GetKeyValue())
                {
                    this.SelectedTargetView = new GeneratorEnginesRunningTargetViewModel(this.NavigationContext, commonParam);
                }
                else if (this.SelectedParameter.ScaId == SeempCategory.ElectricalLoadConsumption.GetKeyValue())
                {
                    this.SelectedTargetView = new GeneratorElectricalLoadsTargetViewModel(this.NavigationContext, commonParam);
                }
            }
        }

        /// <summary>
        /// Opens voyage reporting for the clicked voyage, filtered to its vessel and position. A
        /// null argument does nothing.
        /// </summary>
        private void NavigateVoyageReport(SEEMPVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail!=null)
            {
                IVoyageReportingNavigation voyageReporting = this.VMService.ModuleNavigationService.VoyageReporting;
                // The date filter spans one month either side of the voyage. It starts one month
                // before the first position date. It ends one month after the second position
                // date, or one month after the first when there is no second. Time of day is
                // dropped. If both dates are null, both filter ends are null.
                voyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = voyageDetail.SvdPosDate1?.Date.AddMonths(-1),
                    FilterEndDate = voyageDetail.SvdPosDate2?.Date.AddMonths(1) ?? voyageDetail.SvdPosDate1?.Date.AddMonths(1),
                    VesselDetail = new VesselPreview()
                    {
                        Id = voyageDetail.VesId
                    },
                    VesselId=voyageDetail.VesId,
                     PosId=voyageDetail.PosId
                });
            }
        }

        /// <summary>
        /// Releases the child view models in turn and drops the references. Setting
        /// SelectedParameter to null runs SelectedParameterChanged again, but with a null selection
        /// that only sets SelectedTargetView to null, which is already null by then.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SeempVoyageDetails != null)
            {
                this.SeempVoyageDetails.Cleanup();
                this.SeempVoyageDetails = null;
            }
            if (this.SelectedTargetView != null)
            {
                this.SelectedTargetView.Cleanup();
                this.SelectedTargetView = null;
            }

            if (this.SelectedParameter != null)
            {
                this.SelectedParameter.Cleanup();
                this.SelectedParameter = null;
            }
            if (this.PerformanceParameterList != null)
            {
                this.PerformanceParameterList.ForEach(x => x.Cleanup());
                this.PerformanceParameterList.Clear();
                this.PerformanceParameterList = null;
            }
        }
    }
}
