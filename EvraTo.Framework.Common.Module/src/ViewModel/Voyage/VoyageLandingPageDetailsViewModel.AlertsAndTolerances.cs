/*
 * Decides when a voyage's from-port and to-port alert markers are shown, maps alert priority ids
 * to a badge and tooltip, and picks colours for speed and consumption figures against charter
 * values. The alert path begins in GetVesselSpecificAttributesAsync. It reads a per-vessel
 * acknowledgement start date and falls back to a global lookup when none is found.
 * SetVisibilityForAlertIndication then compares the port dates with that date. All of these share
 * the _alertAcknowledgementStartDate field, so the lookups must finish before the visibility flags
 * are computed. The colour methods read percentage bands from VesselPerformanceTolerances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {
        /// <summary>
        /// Loads the vessel's alert acknowledgement start date, using the global lookup when
        /// needed, and then recomputes both alert flags. It sets _alertAcknowledgementStartDate
        /// only when the vessel attribute is present. Otherwise the field keeps its earlier value
        /// unless the fallback lookup replaces it.
        /// </summary>
        private async Task GetVesselSpecificAttributesAsync(string vesselId, CancellationToken token)
        {
            // Busy indicator is counted up here and released in finally, so it is cleared even
            // when the call is cancelled.
            base.AddIsBusy();
            var permissionList = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.VesselAlertAcknowledgementStartDate };
            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                // A blank vessel id skips the service call, leaving attributeList null so only the
                // fallback path can supply a date.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    attributeList = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest { VesselId = vesselId, AttributeType = permissionList }, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally { base.RemoveIsBusy(); }
            // Both the Any check and the First lookup use the enum's key value, so First cannot
            // throw here; with duplicates the first match wins.
            if (attributeList != null && attributeList.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.VesselAlertAcknowledgementStartDate)))
            {
                var mapping = attributeList.First(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.VesselAlertAcknowledgementStartDate));
                // Convert.ToDateTime throws FormatException on text it cannot parse, and nothing
                // here catches it.
                _alertAcknowledgementStartDate = mapping == null || mapping.AttributeDetail == null || string.IsNullOrWhiteSpace(mapping.AttributeDetail.AttributeValue) ? default(DateTime?) :
                                                                                                    Convert.ToDateTime(mapping.AttributeDetail.AttributeValue);
            }
            if (!_alertAcknowledgementStartDate.HasValue || !_alertAcknowledgementStartDate.HasValue)
            {
                // Fallback to the global attribute lookup when the vessel has no usable start
                // date.
                await GetVesAttributeLookupDetails(token);
            }
            SetVisibilityForAlertIndication();
        }
        /// <summary>
        /// A port's alert flag is true only when its priority id is set, its date is present, and
        /// that date is strictly later than the acknowledgement start date. A null start date makes
        /// the flag false.
        /// </summary>
        private void SetVisibilityForAlertIndication()
        {
            IsFromPortAlertIndication = (Entity != null && Entity.FromDate != null && !string.IsNullOrWhiteSpace(FromPortPriorityId) && (_alertAcknowledgementStartDate.HasValue) &&
                (_alertAcknowledgementStartDate.HasValue)
                    && Entity.FromDate > _alertAcknowledgementStartDate);
            this.RaisePropertyChanged(() => IsFromPortAlertIndication);
            // A PLA_ID of "SP" bases the second flag on the to-port date and priority; any other
            // value uses the next-port date and priority instead.
            if (Entity != null && !String.IsNullOrWhiteSpace(Entity.PLA_ID) && Entity.PLA_ID == "SP")
            {
                // Show alert notification based on to port status
                IsToPortAlertIndication = (Entity != null && Entity.ToDate != null && !string.IsNullOrWhiteSpace(ToPortPriorityId) && (_alertAcknowledgementStartDate.HasValue) &&
                    (_alertAcknowledgementStartDate.HasValue)
                        && Entity.ToDate > _alertAcknowledgementStartDate);
                this.RaisePropertyChanged(() => IsToPortAlertIndication);
            }
            else
            {
                // Show alert notification based on next port status
                IsToPortAlertIndication = (Entity != null && Entity.NextPortDate != null && !string.IsNullOrWhiteSpace(NextPortPriorityId) && (_alertAcknowledgementStartDate.HasValue) &&
                                (_alertAcknowledgementStartDate.HasValue)
                                    && Entity.NextPortDate > _alertAcknowledgementStartDate);
                this.RaisePropertyChanged(() => IsToPortAlertIndication);
            }
        }
        /// <summary>
        /// Reads the global attribute for the fixed lookup id and parses the first result's VlkName
        /// as the start date. A blank name sets the date to null; an empty or null response leaves
        /// it unchanged.
        /// </summary>
        private async Task GetVesAttributeLookupDetails(CancellationToken token1)
        {
            base.AddIsBusy();

            try
            {
                List<VesAttributeLookupDetailResponse> vesGlobalAttributes = await base.VMService.DataService.VesselServiceCoreAPI
                        .GetVesAttributeLookupDetails(new VesAttributeLookupDetailRequest()
                        {
                            VlkIds = new List<string>()
                            {
                                 "MRAA00000105"
                            }
                        }, token1);
                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {
                    var item = vesGlobalAttributes.FirstOrDefault();
                    _alertAcknowledgementStartDate = item == null || string.IsNullOrWhiteSpace(item.VlkName) ? default(DateTime?) : Convert.ToDateTime(item.VlkName);
                }
            }
            catch (OperationCanceledException)
            { }
            finally { base.RemoveIsBusy(); }
        }

        /// <summary>
        /// Low and Medium both map to SuccessBadge and High and Critical to Red, each with its own
        /// tooltip. An id that matches none of the four leaves the previous KPI and tooltip in
        /// place.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            if (!string.IsNullOrWhiteSpace(FromPortPriorityId))
            {
                if (FromPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Low))
                {
                    FromPortAlertStatusKPI = KPI.SuccessBadge;
                    FromPortAlertStatusTooltip = "Low-Routine";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Medium))
                {
                    FromPortAlertStatusKPI = KPI.SuccessBadge;
                    FromPortAlertStatusTooltip = "Medium-Important";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.High))
                {
                    FromPortAlertStatusKPI = KPI.Red;
                    FromPortAlertStatusTooltip = "High-Urgent";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Critical))
                {
                    FromPortAlertStatusKPI = KPI.Red;
                    FromPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }
            // The to-port badge matches on either ToPortPriorityId or NextPortPriorityId, checked
            // from Low upward. For example, ToPort High with NextPort Low yields the Low badge,
            // because the Low test runs first.
            if (!string.IsNullOrWhiteSpace(ToPortPriorityId) || !string.IsNullOrWhiteSpace(NextPortPriorityId))
            {
                if (ToPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Low) || NextPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Low))
                {
                    ToPortAlertStatusKPI = KPI.SuccessBadge;
                    ToPortAlertStatusTooltip = "Low-Routine";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Medium) || NextPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Medium))
                {
                    ToPortAlertStatusKPI = KPI.SuccessBadge;
                    ToPortAlertStatusTooltip = "Medium-Important";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.High) || NextPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.High))
                {
                    ToPortAlertStatusKPI = KPI.Red;
                    ToPortAlertStatusTooltip = "High-Urgent";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Critical) || NextPortPriorityId == EnumsHelper.GetKeyValue<AlertPriority>(AlertPriority.Critical))
                {
                    ToPortAlertStatusKPI = KPI.Red;
                    ToPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }
        }
        /// <summary>
        /// Returns "#0000FF" when either value is missing or below DecimalTolerance. Otherwise it
        /// checks the inner band first, then the wider band, and returns "#FF0000" when neither
        /// holds.
        /// </summary>
        private string GetSpeedToleranceColour(decimal? speed)
        {
            if (speed == null || speed < DecimalTolerance || CharterSpeed == null || CharterSpeed < DecimalTolerance)
            {
                return "#0000FF";
            }
            int atrSpecOver = 0;
            int atrSpecUnder = 0;
            int atrSpecOverAmber = 0;
            int atrSpecUnderAmber = 0;
            // Each tolerance is a whole-number percentage of the charter speed; a missing key
            // counts as 0.
            if (VesselPerformanceTolerances != null && VesselPerformanceTolerances.Any())
            {
                atrSpecOver = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceOverCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceOverCPGreen").Value : 0;
                atrSpecUnder = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceUnderCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceUnderCPGreen").Value : 0;
                atrSpecOverAmber = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceOverCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceOverCPAmber").Value : 0;
                atrSpecUnderAmber = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceUnderCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceUnderCPAmber").Value : 0;
            }
            decimal getValues = speed.Value;
            decimal? charterSpeed = CharterSpeed;
            decimal? charterSpeedValue = CharterSpeed;
            decimal atrSpecValue = charterSpeedValue.Value * atrSpecOver / 100;
            decimal? maximum = (charterSpeed.HasValue ? charterSpeed.GetValueOrDefault() + atrSpecValue : null);
            // The inner band uses strict bounds. With charter 12, over 5 and under 5, it spans
            // 11.4 to 12.6 exclusive, so 12.3 returns "#006400" and exactly 12.6 does not.
            if (getValues < maximum.GetValueOrDefault() && maximum != null && getValues > charterSpeed.GetValueOrDefault() - (charterSpeedValue.Value * atrSpecUnder / 100) && maximum != null)
            {
                return "#006400";
            }
            else if (getValues < charterSpeed.GetValueOrDefault() + (charterSpeedValue.Value * atrSpecOverAmber / 100) && maximum != null && getValues > charterSpeed.GetValueOrDefault() - (charterSpeedValue.Value * atrSpecUnderAmber / 100) && maximum != null)
            {
                return "#EA5F02";
            }
            return "#FF0000";
        }
        /// <summary>
        /// Averages the daily fuel consumption over the given sea passages. It returns null when
        /// the list is empty or every per-passage value is NaN or infinite.
        /// </summary>
        private decimal? CalculateConsumption(List<PosseapassageEntity> seaPassages)
        {
            List<float> performanceData = new List<float>();
            float totalConsumption;
            foreach (PosseapassageEntity line in seaPassages)
            {
                // Adds every fuel and LNG field for the passage, treating nulls as 0; the decimal
                // LNG fields are cast to float before adding.
                var seapOffHire = (line.SpaFoMe ?? 0f) + (line.SpaFoDiesAlt ?? 0f) + (line.SpaLsfoMe ?? 0f) + (line.SpaLsfoDiesAlt ?? 0f) + (line.SpaDo ?? 0f) + (line.SpaDoDiesAlt ?? 0f)
                            + (line.SpaGoMe ?? 0f) + (line.SpaGoDiesAlt ?? 0f) + (float)(line.SpaLngMainEng ?? 0m) + (float)(line.SpaLngDiesAlt ?? 0m)
                            + (float)(line.LngCargoMain ?? 0m) + (float)(line.LngCargoDies ?? 0m);
                totalConsumption = seapOffHire;

                // Scales the total to a 24-hour figure by SpaSteamD, which defaults to 24 and then
                // leaves the total unchanged. For example, 30 over 12 gives 60. A SpaSteamD of 0
                // produces infinity or NaN, which the average below skips.
                performanceData.Add(totalConsumption * 24f / (line.SpaSteamD ?? 24f));
            }
            return performanceData.Any(x => !float.IsNaN(x) && !float.IsInfinity(x)) ? (decimal?)performanceData.Where(x => !float.IsNaN(x) && !float.IsInfinity(x)).Average(x => x) : null;
        }
        /// <summary>
        /// Follows the same colour bands as GetSpeedToleranceColour, but compares consumption with
        /// CharterConsumption and uses the Consumption tolerance keys. atr is the percentage
        /// divisor.
        /// </summary>
        private string GetConsumptionToleranceColour(decimal? consumption)
        {
            int atr = 100;
            if (consumption == null || consumption < DecimalTolerance || CharterConsumption == null || CharterConsumption < DecimalTolerance)
            {
                return "#0000FF";
            }
            int atrSpecOver = 0;
            int atrSpecUnder = 0;
            int atrSpecOverAmber = 0;
            int atrSpecUnderAmber = 0;
            if (VesselPerformanceTolerances != null && VesselPerformanceTolerances.Any())
            {
                atrSpecOver = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceOverCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceOverCPGreen").Value : 0;
                atrSpecUnder = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceUnderCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceUnderCPGreen").Value : 0;
                atrSpecOverAmber = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceOverCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceOverCPAmber").Value : 0;
                atrSpecUnderAmber = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceUnderCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceUnderCPAmber").Value : 0;
            }
            decimal getValues = consumption.Value;
            decimal? charterSpeed = CharterConsumption;
            // Upper edge of the inner band. For example, charter 20 with over 10 gives 20 +
            // 20*10/100 = 22.
            decimal? maximum = charterSpeed + ((charterSpeed * atrSpecOver) / atr);
            if (getValues < maximum.GetValueOrDefault() && maximum != null && getValues > charterSpeed.GetValueOrDefault() - ((charterSpeed * atrSpecUnder) / atr)
                && maximum != null)
            {
                return "#006400";
            }
            else if (getValues < charterSpeed.GetValueOrDefault() + ((charterSpeed * atrSpecOverAmber) / atr) && maximum != null && getValues > charterSpeed.GetValueOrDefault() - ((charterSpeed * atrSpecUnderAmber) / atr)
                && maximum != null)
            {
                return "#EA5F02";
            }
            return "#FF0000";
        }

        /// <summary>
        /// Key/percentage pairs read by both colour methods; the lookups take the first entry for
        /// each key.
        /// </summary>
        private List<KeyValuePair<string, int>> _vesselPerformanceTolerances;

        public List<KeyValuePair<string, int>> VesselPerformanceTolerances
        {
            get { return _vesselPerformanceTolerances; }
            set { Set(() => VesselPerformanceTolerances, ref _vesselPerformanceTolerances, value); }
        }
    }
}
