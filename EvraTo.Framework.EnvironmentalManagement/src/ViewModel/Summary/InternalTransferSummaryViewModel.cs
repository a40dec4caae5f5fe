/*
 * Shows an internal transfer record on top of the summary template base, which is given the view
 * name InternalTransferView. When the parameter carries a vessel identifier and a discharge id,
 * the constructor starts two loads side by side and does not await them. One load fills the
 * additional-detail list; the other fetches the transfer details and, only if they arrive, runs a
 * tank lookup. The transfer detail decides IsTankDetailVisible, which in turn picks the quantity
 * label and decides whether the destination tank name is resolved. Each remote call is wrapped in
 * the busy indicator and swallows cancellation, which leaves the affected properties unset.
 */
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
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

    /// <summary>
    /// Summary ViewModel for internal transfer
    /// </summary>
    public class InternalTransferSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region Member Variable Declaration

        /// <summary>
        /// Holds InternalTransfer
        /// </summary>
        private InternalTransferViewDetailsResponseViewModel _internalTransferDetail;

        /// <summary>
        /// Holds FromTank
        /// </summary>
        private string _fromTank;

        /// <summary>
        /// Holds ToTank
        /// </summary>
        private string _toTank;

        /// <summary>
        /// Holds TransferredQuantityLabel
        /// </summary>
        private string _transferredQuantityLabel;

        /// <summary>
        /// Holds IsTankDetailVisible
        /// </summary>
        private bool _isTankDetailVisible;

        #endregion

        #region Property Declaration

        /// <summary>
        /// Gets or sets InternalTransfer
        /// </summary>
        public InternalTransferViewDetailsResponseViewModel InternalTransferDetail
        {
            get
            {
                return this._internalTransferDetail;
            }

            set
            {
                this.Set(() => this.InternalTransferDetail, ref this._internalTransferDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets FromTank
        /// </summary>
        public string FromTank
        {
            get
            {
                return this._fromTank;
            }

            set
            {
                this.Set(() => this.FromTank, ref this._fromTank, value);
            }
        }

        /// <summary>
        /// Gets or sets TransferredQuantityLabel
        /// </summary>
        public string TransferredQuantityLabel
        {
            get
            {
                return this._transferredQuantityLabel;
            }

            set
            {
                this.Set(() => this.TransferredQuantityLabel, ref this._transferredQuantityLabel, value);
            }
        }

        /// <summary>
        /// Gets or sets ToTank
        /// </summary>
        public string ToTank
        {
            get
            {
                return this._toTank;
            }

            set
            {
                this.Set(() => this.ToTank, ref this._toTank, value);
            }
        }

        /// <summary>
        /// Gets or sets IsTankDetailVisible
        /// </summary>
        public bool IsTankDetailVisible
        {
            get
            {
                return this._isTankDetailVisible;
            }

            set
            {
                this.Set(() => this.IsTankDetailVisible, ref this._isTankDetailVisible, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalTransferSummaryViewModel"/> class
        /// </summary>
        /// <param name="parameter">the parameter for EnvironmentalManagement</param>
        /// <param name="context">The navigation context</param>
        public InternalTransferSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
         : base(context, "InternalTransferView", null)
        {
            // Assigned before the null check, so a null parameter leaves Parameter null and skips
            // both the header and the loads.
            this.Parameter = parameter;

            if (parameter != null)
            {
                // Without a DischargeType, the header keeps whatever text the base class set.
                if (parameter.DischargeType.HasValue)
                {
                    var internalTransferTypeDescription = EnumsHelper.GetDescription(parameter.DischargeType.Value);

                    this.EventHeaderText = string.Format("{0} Details", internalTransferTypeDescription);
                }

                // Both ids must be non-blank; otherwise nothing loads, and the tank names, the
                // label and the additional-detail list keep their defaults.
                if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // The combined task is not awaited. Both loads share one token and run side by
                    // side, and each sets its own properties whenever it finishes, so the order in
                    // which they complete is not fixed.
                    var k = Task.WhenAll(new List<Task>
                    {
                       this.GetAditionalDetailsAsync(parameter.DischargeId, token),
                       this.GetInternalTransferTemplateDetailsAsync(parameter.DischargeId, token)
                    });
                }
            }
        }
        #endregion

        /// <summary>
        /// Picks the quantity caption from IsTankDetailVisible, so it must run after that flag is
        /// set from the loaded record. For example, a sludge-stacked record yields "Transferred "
        /// and any other yields "Discharged "; the trailing space is part of the text.
        /// </summary>
        private void UpdateTransferredQuantityLabel()
        {
            if (this.IsTankDetailVisible)
            {
                this.TransferredQuantityLabel = "Transferred ";
            }
            else
            {
                this.TransferredQuantityLabel = "Discharged ";
            }
        }

        /// <summary>
        /// Get Internal Transfer details
        /// </summary>
        /// <param name="dischargeId">the discharge id</param>
        /// <param name="token">The cancellation Token</param>
        /// <returns>Task for async process</returns>
        private async Task GetInternalTransferTemplateDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            // Starts as null, so a cancelled call falls through to the null check below and skips
            // all the remaining work.
            InternalTransferViewDetailsResponse internalTransferTemplateDetails = null;
            this.AddIsBusy();
            try
            {
                // Only OperationCanceledException is caught; any other failure propagates once
                // finally has released the busy indicator.
                internalTransferTemplateDetails = await this.VMService.DataService.VesselEnvManService.GetInternalTransferTemplateDetails(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Null means the call was cancelled or returned nothing; in that case no detail, label
            // or tank name is set, and the tank lookup never runs.
            if (internalTransferTemplateDetails != null)
            {
                this.InternalTransferDetail = new InternalTransferViewDetailsResponseViewModel(internalTransferTemplateDetails, this.NavigationContext, false);

                // Without an oil record the flag keeps its previous value, which is false on a
                // first load.
                if (this.InternalTransferDetail.OilRecord != null)
                {
                    // Tank details are shown only when the record's sub-item option type equals
                    // the key value of SludgeStacked.
                    this.IsTankDetailVisible = this.InternalTransferDetail.OilRecord.WasteTypeSubItemOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.SludgeStacked);
                }
                
                // Called after the flag update so that the label matches the flag.
                this.UpdateTransferredQuantityLabel();

                try
                {
                    // Adds a busy entry around the whole lookup, on top of the entry that
                    // GetTankDetailsAsync adds for itself.
                    this.AddIsBusy();
                    // Runs only after InternalTransferDetail is set, because GetTankDetailsAsync
                    // matches tank ids taken from it.
                    await this.GetTankDetailsAsync(dischargeId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Get Tank Detail
        /// </summary>
        /// <param name="dischargeId">thr discharge id </param>
        /// <param name="token">The cancellation Token</param>
        /// <returns>task for async process</returns>
        private async Task GetTankDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            // If the parameter has no tank type list, or the list is empty, only the
            // FreshGasOilTank type is requested; otherwise each listed id becomes one request
            // entry, so a list of three ids yields three entries.
            var request = new WasteTankDetailsRequest
            {
                TankTypes = (this.Parameter == null || this.Parameter.TankTypeList == null || this.Parameter.TankTypeList.TankTypeList == null || !this.Parameter.TankTypeList.TankTypeList.Any()) ?
                                new List<TankTypeDetailRequest> { new TankTypeDetailRequest { TankTypeId = EnumsHelper.GetKeyValue(TankType.FreshGasOilTank) } } :
                                new List<TankTypeDetailRequest>(this.Parameter.TankTypeList.TankTypeList.Select(x => new TankTypeDetailRequest { TankTypeId = x })),
                VesselId = this.Parameter.SelectedVessel.Identifier,
                SourceId = dischargeId,
                SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.InternalTransferSourceType)
            };

            // Stays null on cancellation, which skips the tank name lookup.
            List<WasteTankDetailsResponse> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null or empty response leaves FromTank and ToTank as they were.
            if (response != null && response.Any())
            {
                // The tank ids come from the loaded transfer; without it there is nothing to match
                // against.
                if (this.InternalTransferDetail?.InternalWasteDischarge != null)
                {
                    // FirstOrDefault returns null when no tank matches the id, and the tank
                    // name is then null.
                    this.FromTank = response.Where(x => x.TankId == this.InternalTransferDetail.InternalWasteDischarge.FromTankId).FirstOrDefault()?.TankName;

                    // The destination tank is resolved only when tank details are visible;
                    // otherwise ToTank is left unchanged.
                    if (this.IsTankDetailVisible)
                    {
                        this.ToTank = response.Where(x => x.TankId == this.InternalTransferDetail.InternalWasteDischarge.ToTankId).FirstOrDefault()?.TankName;
                    }
                }
            }
        }

        /// <summary>
        /// Get additional details
        /// </summary>
        /// <param name="dischargeId">the discharge id</param>
        /// <param name="token">the cancellation token</param>
        /// <returns>Task for async process</returns>
        private async Task GetAditionalDetailsAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            // An existing list is cleaned and reused, and a new one is created on first load, so
            // the list is never null once this step has run.
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
            }
            else
            {
                this.AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(this.NavigationContext);
            }

            // Asks for the mappings of this discharge on the selected vessel, with the Discharge
            // source type.
            var additionalDetailsRequest = new EnvironmentAdditionalDetailEventMappingRequest
            {
                VesselId = this.Parameter.SelectedVessel.Identifier,
                SourceId = dischargeId,
                SourceType = EnumsHelper.GetKeyValue(AdditionalDetailSourceType.Discharge)
            };
            // Stays null on cancellation, which leads to the additional-detail section being
            // hidden.
            List<EnvironmentAdditionalDetailEventMappingResponse> additionalDetailsResponse = null;
            this.AddIsBusy();
            try
            {
                additionalDetailsResponse = await this.VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(additionalDetailsRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Entries are added in ascending EamSortNo order, so sort numbers 3, 1, 2 are added as
            // 1, 2, 3.
            if (additionalDetailsResponse != null && additionalDetailsResponse.Any())
            {
                this.AdditionalDetalControlList.AddRange(additionalDetailsResponse.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, this.NavigationContext, false)));
                this.IsAdditionalDetailVisible = true;
            }
            else
            {
                // A null, empty or cancelled result hides the section instead of showing an empty
                // list.
                this.IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Clean up method for cleaning up objects created
        /// This is for memory optimization
        /// </summary>
        public override void Cleanup()
        {
            // The transfer detail is cleaned up and its reference cleared before the base
            // template's cleanup runs.
            if (this.InternalTransferDetail != null)
            {
                this.InternalTransferDetail.Cleanup();
                this.InternalTransferDetail = null;
            }

            base.Cleanup();
        }

    }
}
