/*
 * Wraps a noon report entity for editing and saving voyage position data. Saving goes through
 * ExecuteSave, which first rewrites the position description on the entity and then hands it to
 * the vessel service. Success messages prefer a custom event label and otherwise depend on whether
 * the activity is end of sea passage. Two validation setters register conditional required-field
 * rules. Cleanup tears down the nested navigation view model before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Noon Report view model 
    /// </summary>
    public partial class NoonReportDetailsViewModel : BaseEntityWrapper<NoonReportDetails>
    {
        private string _eventLabel;
        private NoonReportNavigationViewModel _navigationDetail;
        private List<PosCharterHistory> _charterHistory;
        private List<VoyageDailyOrderDetailsResponse> _dailyHistory;
        private List<VoyageDailyOrderDetailsResponse> _voyageOrderHistory;
        private bool _isEventInIceCondition;
        private string _entryEventId;

        public bool? SPAIsIncompleteEvent
        {
            get { return this.Entity?.SPAIsIncompleteEvent; }
            set
            {
                // With no wrapped entity the value is dropped and no notification is raised.
                // Otherwise dirty is marked only when the value actually changes.
                if (this.Entity == null) return;
                if (!Equals(this.Entity.SPAIsIncompleteEvent, value))
                {
                    this.Entity.SPAIsIncompleteEvent = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SPAIsIncompleteEvent);
            }
        }

        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<NoonReportDetails>>
            ExecuteSave(NoonReportDetails entity, CancellationToken token)
        {
            // The description is rebuilt on the entity being saved just before the call, so the
            // stored SpaDesc matches the coordinates sent with it.
            UpdatedPosDesc(entity);
            return this.VMService.DataService.VesselServiceCoreAPI.SaveNoonReportDetails(entity, true, token);
        }

        /// <summary>
        /// Method sets reason required validation
        /// </summary>
        public void SetReasonValidation()
        {
            // The rule applies only when IsDataCorrected is true. An empty string means valid, and
            // whitespace-only text counts as blank.
            AddPropertyValidation(() => ReasonForDataCorrection, () =>
                IsDataCorrected && string.IsNullOrWhiteSpace(ReasonForDataCorrection)
                    ? $"{"Reason"} cannot be blank."
                    : string.Empty);
        }

        protected override string GetSuccessCreateMessage(NoonReportDetails entity)
        {
            // A non-blank event label overrides the fixed wording, for example producing "Arrival
            // report created successfully" from a label of "Arrival".
            if (!string.IsNullOrWhiteSpace(_eventLabel)) return $"{_eventLabel} report created successfully";

            // A null entity or missing navigation falls through to the noon wording. Only a PlaId
            // equal to the Eosp key switches it to Eosp.
            return entity?.NoonReportNvaigation != null && entity.NoonReportNvaigation.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.Eosp)
                           ? "Eosp report created successfully"
                           : "Noon report created successfully";
        }

        protected override string GetSuccessSaveMessage(NoonReportDetails entity)
        {
            if (!string.IsNullOrWhiteSpace(_eventLabel)) return $"{_eventLabel} report updated successfully";

            // Uses the same precedence as the create message: the label first, then the Eosp
            // check, then the noon wording.
            return entity?.NoonReportNvaigation != null && entity.NoonReportNvaigation.PlaId == EnumsHelper.GetKeyValue(SeaPassageActivityType.Eosp)
                       ? "Eosp report updated successfully"
                       : "Noon report updated successfully";
        }

        /// <summary>
        /// Method for saving SPA Desc
        /// </summary>
        /// <param name="entity">Considered for saving Pos Desc</param>
        public void UpdatedPosDesc(NoonReportDetails entity)
        {
            // The branches are checked in order. Eosp gets a fixed text whatever the coordinates
            // are. Next, all six position parts must be present for a formatted text. Any other
            // case clears SpaDesc to null. A null entity or navigation leaves everything
            // unchanged.
            if (entity != null && entity.NoonReportNvaigation != null &&
                entity.NoonReportNvaigation.PlaId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(SeaPassageActivityType.Eosp))
            {
                entity.NoonReportNvaigation.SpaDesc = "E.O.S.P.";
            }
            else if (entity != null && entity.NoonReportNvaigation != null && entity.NoonReportNvaigation.SpaNewLat1.HasValue &&
                     entity.NoonReportNvaigation.SpaNewLat2.HasValue && !string.IsNullOrWhiteSpace(
                         entity.NoonReportNvaigation.Lat3) && entity.NoonReportNvaigation.SpaNewLong1.HasValue &&
                     entity.NoonReportNvaigation.SpaNewLong2.HasValue && !string.IsNullOrWhiteSpace(
                         entity.NoonReportNvaigation.Long3))
            {  // latitude formation
                // For example, latitude 12, 30.5, "N" and longitude 45, 7, "E" give "12°, 30.50' N
                // 45°, 7.00' E".
                string lat = GetFormattedPosition(entity.NoonReportNvaigation.SpaNewLat1.Value,
                    entity.NoonReportNvaigation.SpaNewLat2.Value, entity.NoonReportNvaigation.Lat3);
                // longitude formation
                string lon = GetFormattedPosition(entity.NoonReportNvaigation.SpaNewLong1.Value,
                    entity.NoonReportNvaigation.SpaNewLong2.Value, entity.NoonReportNvaigation.Long3);
                // concate latitude and longitude with a single space
                entity.NoonReportNvaigation.SpaDesc = lat + " " + lon;
            }
            else if (entity != null && entity.NoonReportNvaigation != null)
            {
                entity.NoonReportNvaigation.SpaDesc = null;
            }
        }

        /// <summary>
        /// Method return the formatted latitude and longitude
        /// </summary>
        /// <param name="degree">Latitude/Longitude degree</param>
        /// <param name="minutes">Latitude/Longitude minute</param>
        /// <param name="direction">Latitude/Longitude direction</param>
        /// <returns>Formatted latitude/longitude</returns>
        private static string GetFormattedPosition(decimal degree, decimal minutes, string direction)
        {
            // N0 rounds the degree to a whole number and N2 keeps two decimal places for minutes.
            // Both use the current culture's separators, so the output varies by locale.
            return degree.ToString("N0") + "°, "
                   + minutes.ToString("N2") + "' " + direction;
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public override void Cleanup()
        {
            // The nested view model is cleaned up and released before the base cleanup, and only
            // when one was set.
            if (NavigationDetail != null)
            {
                NavigationDetail.Cleanup();
                NavigationDetail = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Method sets offhire type required validation
        /// </summary>
        public void SetOtherEventsValidations()
        {
            // The off-hire type is required only when SpaOffHire is true. A blank or whitespace
            // value then fails, and an empty string signals valid.
            AddPropertyValidation(() => this.PlkIdOffHireType, () =>
                string.IsNullOrWhiteSpace(this.PlkIdOffHireType) && this.SpaOffHire
                    ? $"{"Offhire type"} cannot be blank."
                    : string.Empty);
        }
    }
}
