/*
 * Fills the voyage landing-page details from values already set on this view model and tears them
 * down again. GetDataAsync derives the vessel age and icon, the fresh-water and sludge ROB lists,
 * bad-weather entries, the port-event date headers and five summary tiles, then loads craft header
 * details and alert priorities. For a mother vessel, craft details come from the daughter-craft
 * API through GetVesselHeaderCraftDetailsAsync. For a daughter vessel, a mother-only response is
 * built locally. In both cases NavigateSelectedCraft is wired in, so picking a craft opens voyage
 * reporting for that vessel. All five tiles share one _parameters dictionary and ActionMethod, and
 * Cleanup releases tiles, lists, commands and event handlers before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using PosType = EvraTo.Contracts.Custom.EnvironmentalManagement.PosType;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {
        #region Internal Methods
        /// <summary>
        /// Derives all display state in a fixed order: vessel facts, ROB lists, weather, date
        /// headers, tiles, craft header and finally alert priority. It reads properties that must
        /// already be set on this instance.
        /// </summary>
        private async Task GetDataAsync()
        {
            //Get vessel profile type icon, age
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // An empty or whitespace profile type falls back to the Tanker icon description.
            // Otherwise the stored key value is mapped to its enum item name, parsed and turned
            // into that item's description.
            VesselProfileTypeIcon = string.IsNullOrWhiteSpace(VesselProfileType) ? global::EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType.Tanker.GetDescription() : ((VesselProfileType)Enum.Parse(typeof(VesselProfileType), EnumsHelper.GetEnumItemFromKeyValue(typeof(VesselProfileType), VesselProfileType))).GetDescription();

            //Get Fresh Water and Waste Detail
            FreshWaterDetailList = new List<RobDetailViewModel>() { new RobDetailViewModel("Dom.", DomesticFWRob, FWDomesticCapacity), new RobDetailViewModel("Tech.", TechnicalFWRob, FWTechnicalCapacity) };
            // Each list holds one row per tank group: two for fresh water (domestic and technical)
            // and one for sludge. Each row pairs a remaining-on-board value with its capacity.
            WasteDetailList = new List<RobDetailViewModel>() { new RobDetailViewModel("Sludge", SludgeRob, SludgeCapacity) };

            //Get EOSP - SPD and BadWeather Details
            bool isSeapassageActivity = !string.IsNullOrWhiteSpace(POS_ID) && PLA_ID == "SP";
            // A sea-passage activity needs both a position id and the place id "SP". A position
            // with any other place id takes the port branch below, and no position id leaves
            // BadWeatherDetails untouched.
            if (isSeapassageActivity)
            {
                // Keeps only weather records flagged as a break in passage or a bad-weather alert.
                // A missing or empty WeatherDetail collection gives an empty list rather than
                // null.
                BadWeatherDetails = (Entity != null && Entity.WeatherDetail != null && Entity.WeatherDetail.Any()) ? Entity.WeatherDetail.Where(obj => obj.IsBreakInPassage || obj.BadWeatherAlert).Select(obj => new VoyageActivityBadWeatherDetailViewModel(obj, NavigationContext)).ToList() : new List<VoyageActivityBadWeatherDetailViewModel>();
                if (Entity != null)
                {
                    // Once EOSP is attained, the travelled distance replaces the entity's total.
                    // Otherwise the existing total is kept. A null either way becomes 0 through
                    // GetValueOrDefault.
                    Entity.TotalDistance = (EospStatus == PositionListDateStatus.Attained.GetKeyValue() ? DistanceTravelled : Entity.TotalDistance).GetValueOrDefault();
                }
            }
            else if (!string.IsNullOrWhiteSpace(POS_ID))
            {
                // For port activities, the weather rows are synthesised from the IsDelay and
                // IsPortBadWeather flags instead of weather records. With both flags true the list
                // holds two rows, the delay row first.
                var badWeatherDetails = new List<VoyageActivityBadWeatherDetailViewModel>();
                if (IsDelay == true)
                {
                    // Inside this branch IsDelay is true, so the row is always marked as a break
                    // in passage, with zero distances.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(new VoyageActivityBadWeatherDetail() { DistanceOnPassage = 0, DistanceLog = 0, IsBreakInPassage = IsDelay ?? false }, NavigationContext, false) { VesId = VES_ID, PosId = POS_ID, PlaId = PLA_ID });
                }
                if (IsPortBadWeather == true)
                {
                    // The bad-weather row's DistanceLog depends on whether a delay row was also
                    // added: 5 when IsDelay is true, 0 otherwise.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(new VoyageActivityBadWeatherDetail() { DistanceOnPassage = 0, DistanceLog = (IsDelay == true) ? 5 : 0, BadWeatherAlert = IsPortBadWeather ?? false }, NavigationContext, false) { VesId = VES_ID, PosId = POS_ID, PlaId = PLA_ID });
                }
                BadWeatherDetails = badWeatherDetails;
            }

            // The EOSP status is kept in a local because it is used both for its date header and
            // for choosing the sea-passage header below.
            var eospStauts = GetPositionListDateStatus(EospStatus);
            EospDateHeader = GetDateHeader(eospStauts, PortEventType.EOSP);
            FaopDateHeader = GetDateHeader(GetPositionListDateStatus(FaopStatus), PortEventType.FAOP);
            BerthDateHeader = GetDateHeader(GetPositionListDateStatus(BerthStatus), PortEventType.Berth);
            UnBerthDateHeader = GetDateHeader(GetPositionListDateStatus(UnBerthStatus), PortEventType.UnBerth);
            // For sea passages the header reads "EOSP" once attained, and "ETA" when the status is
            // missing or only estimated. Any other status leaves the previous header in place.
            if (isSeapassageActivity && eospStauts.HasValue && eospStauts.Value == PositionListDateStatus.Attained)
            {
                EospSeapassageHeader = PortEventType.EOSP.ToString();
            }
            else if (isSeapassageActivity && (!eospStauts.HasValue || eospStauts.Value == PositionListDateStatus.Estimated))
            {
                EospSeapassageHeader = "ETA";
            }

            // The dictionary is created lazily and then shared by reference with every tile built
            // below, so all tiles see the same parameter set.
            if (_parameters == null)
            {
                _parameters = new Dictionary<string, object>();
            }

            // Navigation parameters are added only when the entity carries a vessel id. Without
            // one, the tiles receive an empty dictionary.
            if (!string.IsNullOrWhiteSpace(Entity.VES_ID))
            {
                _parameters.Add("VesselId", Entity.VES_ID);
                _parameters.Add("CharterId", CharterId);
                _parameters.Add("PosType", PosType);
                _parameters.Add("FromDate", FromDate);
                _parameters.Add("LastestEventDate", LastestEventDate);
                _parameters.Add("VesselImoNumber", VesselImoNumber);
            }

            // Office and vessel confirmation tiles show their counts, with null counts shown as 0.
            // Each tile is told apart only by its Type flag, since command and parameters are
            // shared.
            AwtOfficeConfirmation = new LandingPageDetails()
            {
                ValueData = AwtOfficeConfirmationCount ?? 0,
                CommandData = ActionMethod,
                ParametersData = _parameters,
                Type = VoyageRepotingOverviewFlag.Office
            };

            AwtVesselConfirmation = new LandingPageDetails()
            {
                ValueData = AwtVesselConfirmationCount ?? 0,
                CommandData = ActionMethod,
                ParametersData = _parameters,
                Type = VoyageRepotingOverviewFlag.Vessel
            };

            AvgSpeedCount = new LandingPageDetails()
            {
                DecimalValue = Convert.ToDouble(AvgSpeed),
                CommandData = ActionMethod,
                ParametersData = _parameters,
                Type = VoyageRepotingOverviewFlag.Speed
            };

            // The event tile prefers the vessel count and falls back to the office count. For
            // example, vessel null and office 3 gives 3, vessel 2 and office 3 gives 2, and both
            // null gives 0.
            AwtEventConfirmation = new LandingPageDetails()
            {
                ValueData = AwtVesselConfirmationCount ?? AwtOfficeConfirmationCount ?? 0,
                CommandData = ActionMethod,
                ParametersData = _parameters,
                Type = VoyageRepotingOverviewFlag.Event
            };

            AwtSignOffActivity = new LandingPageDetails()
            {
                ValueData = AwtSignOffCount ?? 0,
                CommandData = ActionMethod,
                ParametersData = _parameters,
                Type = VoyageRepotingOverviewFlag.SignOff
            };

            #region Load HeaderCarft
            // Craft headers are loaded only when daughter craft apply and the vessel is a mother
            // or a daughter. Mother takes precedence if both flags are set.
            if (IsDaughterCraftApplicable && (IsMother || IsDaugher))
            {
                if (IsMother)
                {
                    await GetVesselHeaderCraftDetailsAsync();
                }
                else if (IsDaugher)
                {
                    // A daughter vessel needs no service call: its header shows just the mother it
                    // is assigned to, built from AssignedToId and AssignedToName.
                    var vesselCraftResponse = new VesselHeaderCraftDetailsResponse
                    {
                        MotherVessel = new CraftHeaderDetailsResponse
                        {
                            VesselId = AssignedToId,
                            VesselName = AssignedToName
                        }
                    };

                    CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, NavigateSelectedCraft, false);
                }
            }
            #endregion Load HeaderCarft

            // Alert priority status is set only when at least one of the from, to or next port
            // priority ids is present.
            if (!string.IsNullOrWhiteSpace(FromPortPriorityId) || !string.IsNullOrWhiteSpace(ToPortPriorityId) || !string.IsNullOrWhiteSpace(NextPortPriorityId))
            {
                SetAlertPriorityStatus();
            }
        }

        /// <summary>
        /// Releases the previous token before creating a new one and passes the new token to the
        /// request. If the request is cancelled, the exception is swallowed, the response stays
        /// null and CraftDetails is cleared.
        /// </summary>
        private async Task GetVesselHeaderCraftDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;
            try
            {
                // Without a vessel id no request is made, so the response stays null and
                // CraftDetails ends up null.
                if (!string.IsNullOrWhiteSpace(VES_ID))
                    vesselCraftResponse = await VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(VES_ID, cancellationToken);
            }
            catch (OperationCanceledException) { }

            // A response is shown only if it names a mother vessel or at least one daughter
            // vessel. An empty response clears any earlier CraftDetails.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null || (vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any())))
            {
                CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, NavigateSelectedCraft, false);
            }
            else
            {
                CraftDetails = null;
            }
        }

        /// <summary>
        /// Called back from the craft header. A null selection does nothing.
        /// </summary>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            if (selectedCraft != null)
            {
                // Opens voyage reporting filtered to one month either side of today's date for the
                // chosen craft. For example, on 15 March the filter runs from 15 February to 15
                // April.
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
                {
                    FilterStartDate = DateTime.Now.Date.AddMonths(-1),
                    FilterEndDate = DateTime.Now.Date.AddMonths(1),
                    VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview
                    {
                        Id = selectedCraft.VesselId,
                        Name = selectedCraft.VesselName
                    },
                    VesselId = selectedCraft.VesselId
                });
            }
        }
        #endregion Internal Methods

        #region Cleanup
        /// <summary>
        /// Each list's items are cleaned up before the list is cleared and nulled. Fields and
        /// properties are released before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _polstarDetailsEnumerator = null;
            _openFromPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _viewDailySpeedOrdersCommand = null;
            _viewVoyageSpeedOrdersCommand = null;
            _CIIWithCorrectionsCommand = null;

            ActionCommandMethod = null;

            if (AwtOfficeConfirmation != null)
            {
                AwtOfficeConfirmation.Cleanup();
                AwtOfficeConfirmation = null;
            }

            if (AwtVesselConfirmation != null)
            {
                AwtVesselConfirmation.Cleanup();
                AwtVesselConfirmation = null;
            }

            if (AvgSpeedCount != null)
            {
                AvgSpeedCount.Cleanup();
                AvgSpeedCount = null;
            }

            if (BadWeatherDetails != null)
            {
                BadWeatherDetails.ForEach(obj => obj.Cleanup());
                BadWeatherDetails.Clear();
                BadWeatherDetails = null;
            }

            if (FreshWaterDetailList != null)
            {
                FreshWaterDetailList.ForEach(obj => obj.Cleanup());
                FreshWaterDetailList.Clear();
                FreshWaterDetailList = null;
            }

            if (WasteDetailList != null)
            {
                WasteDetailList.ForEach(obj => obj.Cleanup());
                WasteDetailList.Clear();
                WasteDetailList = null;
            }

            if (Agents != null)
            {
                Agents.Clear();
                Agents = null;
            }
            if (PolstarDetails != null)
            {
                PolstarDetails.Cleanup();
                PolstarDetails = null;
            }
            if (FuelConsumptionList != null)
            {
                FuelConsumptionList.Clear();
                FuelConsumptionList = null;
            }
            if (FuelROBList != null)
            {
                FuelROBList.Clear();
                FuelROBList = null;
            }
            if (FuelConsumptionDetails != null)
            {
                FuelConsumptionDetails.Clear();
                FuelConsumptionDetails = null;
            }

            if (SelectedChanged != null)
            {
                // The invocation list is a snapshot, so removing each delegate inside the loop
                // does not disturb the iteration. The event is then nulled outright.
                foreach (Action<VoyageLandingPageDetailsViewModel, bool> Delegate in SelectedChanged.GetInvocationList())
                {
                    // Unhooks the delegate if it points to a
                    // method on a control                       
                    SelectedChanged -= Delegate;
                }
                SelectedChanged = null;
            }

            if (AwtEventConfirmation != null)
            {
                AwtEventConfirmation.Cleanup();
                AwtEventConfirmation = null;
            }

            // Cleared through the backing field, so setting it to null raises no property-change
            // notification.
            if (_craftDetails != null)
            {
                _craftDetails.Cleanup();
                _craftDetails = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Backing fields for the summary tiles that GetDataAsync rebuilds on each call.
        /// </summary>
        private LandingPageDetails _awtOfficeConfirmation;
        private LandingPageDetails _awtVesselConfirmation;
        private LandingPageDetails _avgSpeedCount;
        private LandingPageDetails _awtEventConfirmation;
        private LandingPageDetails _awtSignOffActivity;

        /// <summary>
        /// Each tile property assigns through MvvmLight's Set, so views bound to it are told when
        /// GetDataAsync or Cleanup replaces the tile.
        /// </summary>
        public LandingPageDetails AwtOfficeConfirmation
        {
            get { return _awtOfficeConfirmation; }
            set { Set(() => AwtOfficeConfirmation, ref _awtOfficeConfirmation, value); }
        }

        public LandingPageDetails AwtVesselConfirmation
        {
            get { return _awtVesselConfirmation; }
            set { Set(() => AwtVesselConfirmation, ref _awtVesselConfirmation, value); }
        }

        public LandingPageDetails AvgSpeedCount
        {
            get { return _avgSpeedCount; }
            set { Set(() => AvgSpeedCount, ref _avgSpeedCount, value); }
        }

        public LandingPageDetails AwtEventConfirmation
        {
            get { return _awtEventConfirmation; }
            set { Set(() => AwtEventConfirmation, ref _awtEventConfirmation, value); }
        }

        public LandingPageDetails AwtSignOffActivity
        {
            get { return _awtSignOffActivity; }
            set { Set(() => AwtSignOffActivity, ref _awtSignOffActivity, value); }
        }
    }
}
