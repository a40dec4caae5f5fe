/*
 * Summary for an additional operational procedures and general remarks record, built like the oil
 * discharge summary. The constructor sets a header from the discharge type. Given a vessel
 * identifier and a discharge id, it also starts unawaited parallel loads of the procedure template
 * detail and of the additional-detail rows. Both loads share one cancellation token and the base
 * busy state. Their results reach the view through TemplateDetail and through the base's
 * additional-detail list and visibility flag. Cleanup releases the template detail and then runs
 * the base cleanup.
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
    public class AdditionalOperationalProceduresAndGeneralRemarksSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region Fields
        /// <summary>
        /// Null until the template load ends; after that it holds either a populated or an empty
        /// view model.
        /// </summary>
        AdditionalOperationalProcedureTemplateDetailsResponseViewModel _templateDetail;
        #endregion

        #region Properties

        public AdditionalOperationalProcedureTemplateDetailsResponseViewModel TemplateDetail { get => _templateDetail; set => Set(() => TemplateDetail, ref _templateDetail, value); }
        #endregion

        #region Constructor
        public AdditionalOperationalProceduresAndGeneralRemarksSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
            : base(context, "AdditionalOperationalProceduresAndGeneralRemarksView")
        {
            this.Parameter = parameter;
            if (parameter != null)
            {
                if (parameter.DischargeType != null)
                {
                    // For example, a type description "D" gives the header "D Details".
                    string discharge = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription((DischargeType)parameter.DischargeType);
                    this.EventHeaderText = string.Format("{0} Details", discharge);
                }
                if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
                {
                    // A new token is taken from the base and passed to both calls, so one
                    // cancellation stops both loads.
                    this.ReleaseCurrentCancelationToken();
                    var cancellationToken = this.CreateCurrentCancelationToken();
                    // The combined task is not awaited, so the constructor returns before either
                    // result arrives.
                    Task taskResult = Task.WhenAll(this.GetAditionalDetailsAsync(parameter.DischargeId, cancellationToken), this.GetTemplateDetail(parameter.DischargeId, cancellationToken));
                }
            }
        }

        #endregion

        #region Methods

        private async Task GetTemplateDetail(string dischargeId, CancellationToken token)
        {
            AdditionalOperationalProcedureTemplateDetailsResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetAdditionalOperationalProcedureTemplateDetails(dischargeId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                // RemoveIsBusy sits in finally so it balances AddIsBusy even when the call throws
                // or is cancelled.
                this.RemoveIsBusy();
            }
            // On cancellation or a null response, an empty detail is built from the context alone,
            // so bindings always see an object.
            if (response != null)
            {
                this.TemplateDetail = new AdditionalOperationalProcedureTemplateDetailsResponseViewModel(response, this.NavigationContext);
            }
            else
            {
                this.TemplateDetail = new AdditionalOperationalProcedureTemplateDetailsResponseViewModel(this.NavigationContext);
            }

        }

        private async Task GetAditionalDetailsAsync(string dischargeId, CancellationToken token)
        {
            // A list that already exists is cleaned and reused in place instead of being replaced.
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
            // The mapping is requested with the WasteDischarge source type key together with the
            // vessel and discharge id.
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
                // Ascending EamSortNo order, so sort numbers 2, 1 are added as 1, 2; each row is
                // wrapped with the flag true.
                this.AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(true, x, this.NavigationContext)));
                this.IsAdditionalDetailVisible = true;
            }
            else
            {
                // With no rows, or after a cancelled call, the additional-detail section is
                // hidden.
                this.IsAdditionalDetailVisible = false;
            }
        }

        public override void Cleanup()
        {
            // The template detail is cleaned before it is cleared, and base cleanup runs last.
            if (this.TemplateDetail != null)
            {
                this.TemplateDetail.Cleanup();
                this.TemplateDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
