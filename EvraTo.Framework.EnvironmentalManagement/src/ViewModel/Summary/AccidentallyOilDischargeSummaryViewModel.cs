/*
 * Summary view model for an accidental oil discharge record. The constructor sets a header from
 * the discharge type. When a vessel and a discharge id are present, it also starts two loads in
 * parallel: one for the template detail and one for the additional-detail rows. Both loads share
 * one cancellation token from the base class, raise the base busy state while their service call
 * runs, and publish their results through bindable properties. The constructor does not await
 * them, so the view first shows empty data. Cleanup tears down both child results before the base.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class AccidentallyOilDischargeSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region Fields
        /// <summary>
        /// Backing field for TemplateDetail; it is null until GetTemplateDetail finishes and again
        /// after Cleanup.
        /// </summary>
        AccidentallyOilDischargeDetailsResponseViewModel _templateDetail;
        #endregion

        #region Properties

        public AccidentallyOilDischargeDetailsResponseViewModel TemplateDetail { get => _templateDetail; set => Set(() => TemplateDetail, ref _templateDetail, value); }
        #endregion

        #region Constructor
        public AccidentallyOilDischargeSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
            : base(context, "AccidentallyOilDischargeView")
        {
            this.Parameter = parameter;
            if (parameter != null)
            {
                if (parameter.DischargeType != null)
                {
                    // The nullable discharge type is cast to the enum so its description can be
                    // shown; for example, a description "D" gives the header "D Details".
                    string discharge = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription((DischargeType)parameter.DischargeType);
                    this.EventHeaderText = string.Format("{0} Details", discharge);
                }
                if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    // The base releases its current token and creates a new one; passing this same
                    // token to both loads lets one cancellation stop both.
                    this.ReleaseCurrentCancelationToken();
                    var cancellationToken = this.CreateCurrentCancelationToken();
                    // The combined task is only held in a local and not awaited, so the
                    // constructor returns at once and the properties fill in as each call
                    // completes.
                    Task taskResult = Task.WhenAll(this.GetAditionalDetailsAsync(parameter.DischargeId, cancellationToken), this.GetTemplateDetail(parameter.DischargeId, cancellationToken));
                }
            }
        }

        #endregion

        #region Methods

        private async Task GetTemplateDetail(string dischargeId, CancellationToken token)
        {
            AccidentallyOilDischargeDetailsResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetAccidentallyOilDischargeTemplateDetails(dischargeId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Being in finally, RemoveIsBusy runs even when the service call throws or is
                // cancelled, so each AddIsBusy stays paired.
                this.RemoveIsBusy();
            }
            // A cancelled call leaves response null, so the view still gets an empty detail object
            // rather than null.
            if (response != null)
            {
                this.TemplateDetail = new AccidentallyOilDischargeDetailsResponseViewModel(response, this.NavigationContext);
            }
            else
            {
                this.TemplateDetail = new AccidentallyOilDischargeDetailsResponseViewModel(this.NavigationContext);
            }

        }

        private async Task GetAditionalDetailsAsync(string dischargeId, CancellationToken token)
        {
            // An existing list is cleaned and refilled in place rather than replaced, keeping the
            // same collection instance for anything bound to it.
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
            }
            else
            {
                this.AdditionalDetalControlList = new Common.ViewModel.SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }

            var request = new EnvironmentAdditionalDetailEventMappingRequest();
            request.VesselId = this.Parameter.SelectedVessel.Identifier;
            request.SourceId = dischargeId;
            // Rows are looked up by the vessel identifier, this discharge id and the key of the
            // WasteDischarge source type.
            request.SourceType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AdditionalDetailSourceType.WasteDischarge);
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Rows are sorted ascending by EamSortNo, so sort numbers 3, 1, 2 are added as 1,
                // 2, 3; each response is wrapped with the flag true.
                this.AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, this.NavigationContext)));
                this.IsAdditionalDetailVisible = true;
            }
            else
            {
                // An empty, null or cancelled result hides the additional-detail section.
                this.IsAdditionalDetailVisible = false;
            }
        }

        public override void Cleanup()
        {
            // Each child is cleaned before its property is cleared, and the base cleanup runs
            // last.
            if (this.TemplateDetail != null)
            {
                this.TemplateDetail.Cleanup();
                this.TemplateDetail = null;
            }
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
                this.AdditionalDetalControlList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
