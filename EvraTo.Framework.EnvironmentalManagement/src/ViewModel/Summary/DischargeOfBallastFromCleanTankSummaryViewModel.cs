/*
 * Backs a read-only summary of a ballast discharge from a clean tank. It titles the page from the
 * discharge type, then loads three things for one discharge: tank rows, additional-detail mappings
 * and the template detail. The constructor starts all three loads together under one newly created
 * cancellation token and returns without awaiting them, so each bound property fills in whenever
 * its own call completes. Every load wraps its service call in AddIsBusy and RemoveIsBusy, treats
 * cancellation as an empty result, and assigns data only when a response arrived. Cleanup tears
 * down the child view models and collections before handing off to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class DischargeOfBallastFromCleanTankSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region "Variables"

        /// <summary>
        /// Wraps the template detail response; stays null until GetTemplateDetailsAsync receives a
        /// non-null result, and is cleaned up and cleared in Cleanup.
        /// </summary>
        private DischargeBallastDedicatedCleanTankDetailViewModel _templateDetail;

        /// <summary>
        /// Tank rows for this discharge; replaced with a new empty collection at the start of every
        /// GetTankDetailsAsync call.
        /// </summary>
        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _tankDetailList;

        #endregion

        #region "Binding"

        public DischargeBallastDedicatedCleanTankDetailViewModel TemplateDetail
        {
            get { return _templateDetail; }
            set { Set(() => TemplateDetail, ref _templateDetail, value); }
        }

        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> TankDetailsList
        {
            get { return _tankDetailList; }
            set { Set(() => TankDetailsList, ref _tankDetailList, value); }
        }

        #endregion
        #region "Commands"

        private RelayCommand _navigateVesselDetailsCommand;
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                // Created on first access and cached, so the view binds to the same command
                // instance until Cleanup clears the field.
                return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DischargeOfBallastFromCleanTankSummaryViewModel" /> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="context">The context.</param>
        public DischargeOfBallastFromCleanTankSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context, "DischargeOfBallastFromCleanTankView", null)
        {
            // Stored before any load starts because the load methods read Parameter for the vessel
            // identifier and the tank types.
            Parameter = parameter;

            if (parameter != null)
            {
                #region "Header Text"

                // Without a discharge type the header text is left unchanged.
                if (parameter.DischargeType.HasValue)
                {
                    string dischargeTitle = EnumsHelper.GetDescription(parameter.DischargeType.Value);
                    EventHeaderText = $"{dischargeTitle} Details";
                }
                #endregion

                // Loads start only when both the vessel identifier and the discharge id are
                // non-blank; otherwise the summary stays empty.
                if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    // The previous token is released before a new one is created, and all three
                    // loads below receive the same new token.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // The combined task is not awaited, so the constructor returns at once and
                    // each load updates its own property on completion, in any order.
                    var task = Task.WhenAll
                    (
                         GetTankDetailsAsync(parameter.DischargeId, token),
                         GetAditionalDetailsAsync(parameter.DischargeId, token),
                         GetTemplateDetailsAsync(parameter.DischargeId,token)
                    );
                }
            }
        }

        #endregion
        #region "Tasks"
        /// <summary>
        /// Tanks the details asynchronous.
        /// </summary>
        /// <param name="dischargeId">The discharge identifier.</param>
        /// <param name="token">The token.</param>
        private async Task GetTankDetailsAsync(string dischargeId, CancellationToken token)
        {
            // A fresh empty list is bound before the request, so a cancelled or empty response
            // leaves the view showing no tanks rather than earlier rows.
            TankDetailsList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);

            // When the parameter carries tank type ids, one request entry is built per id, e.g.
            // ids 3 and 5 give two entries; if the list is null or empty, a single CleanTank entry
            // is sent instead.
            WasteTankDetailsRequest request = new WasteTankDetailsRequest()
            {
                TankTypes = this.Parameter != null && this.Parameter.TankTypeList != null && this.Parameter.TankTypeList.TankTypeList != null && this.Parameter.TankTypeList.TankTypeList.Any() ? new List<TankTypeDetailRequest>(this.Parameter.TankTypeList.TankTypeList.Select(x => new TankTypeDetailRequest() { TankTypeId = x })) : new List<TankTypeDetailRequest>() { new TankTypeDetailRequest() { TankTypeId = EnumsHelper.GetKeyValue(TankType.CleanTank) } },
                VesselId = Parameter.SelectedVessel.Identifier,
                SourceId = dischargeId,
                SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.DischargeOfBallastFromCleanTank)
            };

            List<WasteTankDetailsResponse> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException)
            {
                // Discard operation and return control to the caller ( ignore if the operation is cancelled)
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
               
                // Rows with a blank EidId are dropped before wrapping, so the list can be shorter
                // than the response.
                TankDetailsList.AddRange(response.Where(x => !string.IsNullOrWhiteSpace(x.EidId)).Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Gets the discharge ballast dedicated clean tank tempate detail task
        /// </summary>
        /// <param name="dischargeId"></param>
        /// <param name="token">The token</param>
        private async Task GetTemplateDetailsAsync(string dischargeId, CancellationToken token)
        {
            DischargeBallastDedicatedCleanTankDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetDischargeBallastDedicatedCleanTankTemplateDetails(dischargeId, token);

            }
            catch (OperationCanceledException)
            {
                // Discard operation and return control to the caller ( ignore if the operation is cancelled)
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, including after cancellation, leaves any earlier TemplateDetail in
            // place.
            if (response != null)
            {
                TemplateDetail = new DischargeBallastDedicatedCleanTankDetailViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the additional details mapping asynchronous.
        /// </summary>
        /// <param name="dischargeId">The discharge identifier.</param>
        /// <param name="token">The token.</param>
        private async Task GetAditionalDetailsAsync(string dischargeId, CancellationToken token)
        {
            // An existing list is cleaned up and reused; a new collection is created only when
            // none exists yet.
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
            }
            else
            {
                this.AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }

            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            request.VesselId = this.Parameter.SelectedVessel.Identifier;
            request.SourceId = dischargeId;
            request.SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.InternalDischarge);

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
                // Discard operation and return control to the caller ( ignore if the operation is cancelled)
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Mappings are shown in ascending EamSortNo order; the section becomes visible
                // only when at least one mapping came back, and is hidden on cancellation or an
                // empty result.
                this.AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, this.NavigationContext, false)));
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        #endregion
        #region "Action"
        private void NavigateVesselDetails()
        {
            // Nothing happens when the parameter or its vessel is null.
            if (Parameter != null && Parameter.SelectedVessel != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(Parameter.SelectedVessel.Identifier, true, false);
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is cleared, and the base cleanup runs
            // last, after all owned objects are released.
            if (TemplateDetail != null)
            {
                TemplateDetail.Cleanup();
                TemplateDetail = null;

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
            _navigateVesselDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
