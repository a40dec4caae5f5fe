/*
 * Derives the red, amber and AIS alert flags for a voyage landing-page entry, and adds route
 * forecast alerts to the bad-weather rows. It also builds the fuel rows and their top-consumption
 * subsets, and opens the port-services, speed-order, CII, operational-index and voyage-report
 * views with parameters taken from the entry. Vessel master and agent details load on demand and
 * without being awaited. Both loaders use the same pair of release and create calls on the current
 * cancellation token, and they mark themselves loaded only after a fetch that was not cancelled.
 * Sort numbering in InitialiseFuelDetailList is set before the ROB and consumption lists are
 * chosen from the sorted rows.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselConsumption;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Port;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;


#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {

        /// <summary>
        /// The speed and consumption flags are only ever set to true here and never cleared, so a
        /// true value from an earlier call stays after a later call.
        /// </summary>
        private void SetVesselAlerts()
        {
            // Values at or below this tolerance count as missing, so a zero reading or an unset
            // charter figure never raises an alert.
            decimal tolerance = DecimalTolerance;

            // "CPADJ" picks the CP-adjusted speed and "24HR" picks the last-24-hour speed; any
            // other value, null included, falls back to AverageSpeed.
            var avgSpeed = SpeedUnderperformance == ("CPADJ") ? CPAdjustedAverageSpeed : (SpeedUnderperformance == ("24HR") ? Last24HourAverageSpeed : AverageSpeed);

            // Speed is red when the chosen average is below the charter speed. For example, a
            // charter speed of 12.5 and an average of 11.8 set the flag, while an average of 0
            // does not because it fails the tolerance check.
            if (avgSpeed > tolerance && CharterSpeed > tolerance
                && (avgSpeed < CharterSpeed))
            {
                IsSpeedPerformanceRed = true;
            }

            // The same setting scheme applies to consumption, but the comparison is reversed:
            // burning more than the charter consumption is the underperformance.
            var avgCons = ConsumptionUnderperformance == ("CPADJ") ? CPAdjustedConsumption : (ConsumptionUnderperformance == ("24HR") ? Last24HourConsumption : AverageConsumption);
            if (avgCons > tolerance && CharterConsumption > tolerance
                && (avgCons > CharterConsumption))
            {
                IsConsumptionPerformanceRed = true;
            }
            if(ReplicationInfo != null)
            {
                // At 0 or 1 overdue day neither replication flag is touched. At exactly 2 days
                // only amber is set, and at 3 or more only red is set, so both flags are never
                // true together.
                if (ReplicationInfo.OverdueReplicationDays > 1)
                {
                    IsReplicationAmber = ReplicationInfo.OverdueReplicationDays == 2;
                    IsReplicationRed = ReplicationInfo.OverdueReplicationDays > 2;
                }
            }
           
            // This is true only when the route properties, their error report and the
            // AIS-difference error code are all present.
            IsAisDifference = RouteVesselProperties != null && RouteVesselProperties.ErrorReport != null && RouteVesselProperties.ErrorReport.ErrorCode == (int)RouteForecastErrorCode.AisDifference;

        }

        /// <summary>
        /// Each route forecast alert becomes a bad-weather row placed ahead of the vessel's current
        /// position. Rows are appended to any existing list, so a second call adds the same alerts
        /// again.
        /// </summary>
        private void AddRouteForecastAlertsToBadWeather()
        {
            if (RouteForecastAlerts != null)
            {
                if (this.BadWeatherDetails == null)
                {
                    this.BadWeatherDetails = new List<VoyageActivityBadWeatherDetailViewModel>();
                }

                foreach (var item in RouteForecastAlerts)
                {
                    // Example: with DistanceTravelled at 1200 and an alert Distance of 85,
                    // DistanceOnPassage is 1285 and DistanceLog stays at 1200.
                    VoyageActivityBadWeatherDetail detail = new VoyageActivityBadWeatherDetail()
                    {
                        DistanceOnPassage = DistanceTravelled + item.Distance,
                        DistanceLog = DistanceTravelled,
                        BadWeatherAlert = true
                    };
                    // Distance and DistanceOnPassage both take the offset value, and DistanceLog
                    // keeps the distance already travelled.
                    this.BadWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(detail, item, NavigationContext, false)
                    {
                        VesId = this.VES_ID,
                        PosId = this.POS_ID,
                        PlaId = "SP",

                        Distance = detail.DistanceOnPassage,
                        DistanceLog = detail.DistanceLog,
                        DistanceOnPassage = detail.DistanceOnPassage
                    });
                }
            }
        }

        private void OnInitialised()
        {
            InitialiseFuelDetailList();
        }

        /// <summary>
        /// Wraps the entity's fuel rows in source order, numbered from 1. If there are fewer than
        /// four, it adds zero-valued rows for fuel types not yet present until it reaches four. A
        /// list that already has four or more rows is kept whole and not cut down.
        /// </summary>
        public void InitialiseFuelDetailList()
        {
            int defaultCount = 4;
            int sortIndex = 0;
            if (Entity != null && Entity.FuelConsumptionDetails != null)
            {
                // The List constructor enumerates the Select at once, so sortIndex is incremented
                // here. After this step it equals the number of entity rows, and any padding rows
                // continue from that number.
                this.FuelConsumptionDetails = new List<VoyageFuelConsumptionDetailsViewModel>(this.Entity.FuelConsumptionDetails.Select(x =>
                    new VoyageFuelConsumptionDetailsViewModel(x, NavigationContext, false)
                    {
                        HasVoyageOrders = HasVoyageOrder,
                        SortOrder = ++sortIndex
                    }));

            }
            else
            {
                this.FuelConsumptionDetails = new List<VoyageFuelConsumptionDetailsViewModel>();
            }

            if (this.FuelConsumptionDetails.Count < defaultCount)
            {
                var currentCount = this.FuelConsumptionDetails.Count;
                // Candidates come in enum declaration-value order. Example: one entity row of a
                // given type takes sort order 1, and the first three other enum types are added as
                // 2, 3 and 4.
                foreach (var fuelTypeItem in GetEnumKeyDescription<FuelType>())
                {
                    // Types already in the list are skipped, so the padding never creates a second
                    // row for the same fuel type. If the enum has too few unused types, the list
                    // stays below four.
                    if (!this.FuelConsumptionDetails.Select(x => x.FuelTypeId).Contains(fuelTypeItem.Identifier))
                    {
                        this.FuelConsumptionDetails.Add(new VoyageFuelConsumptionDetailsViewModel(NavigationContext, false)
                        {
                            FuelTypeId = fuelTypeItem.Identifier,
                            FuelTypeName = fuelTypeItem.Description,
                            PlaId = PLA_ID,
                            Consumption = 0,
                            ExpectedConsumption = 0,
                            FuelCapacity = 0,
                            HasVoyageOrders=HasVoyageOrder,
                            SortOrder = ++sortIndex
                        });
                        currentCount++;
                    }
                    // The check runs after every enum item, so padding stops as soon as the fourth
                    // row exists.
                    if ( currentCount >= defaultCount)
                    {
                        break;
                    }
                }
            }

            // For an empty list, FuelROBList and FuelConsumptionList keep whatever values they
            // held before.
            if(this.FuelConsumptionDetails != null && this.FuelConsumptionDetails.Any())
            {
                this.FuelConsumptionDetails.ForEach(x => x.SetSortOrderKPI());

                // The ROB list holds up to three rows with the highest consumption and leaves out
                // sludge pumped in. The consumption list holds the top two of all rows.
                // OrderByDescending is stable, so on equal consumption the row with the lower sort
                // order wins.
                this.FuelROBList = this.FuelConsumptionDetails.Where(x => x.FuelTypeId != FuelType.SludgePumpedIn.GetKeyValue()).OrderByDescending(x => x.Consumption).Take(3).ToList();
                this.FuelConsumptionList = this.FuelConsumptionDetails.OrderByDescending(x => x.Consumption).Take(2).ToList();
            }
        }

        /// <summary>
        /// Produces one Lookup for each member of T, in the order Enum.GetValues returns them. The
        /// key and description come from the GetKeyValue and GetDescription extensions.
        /// </summary>
        private List<Lookup> GetEnumKeyDescription<T>() where T : struct, IConvertible
        {
            var lookups = new List<Lookup>();
            foreach (T item in Enum.GetValues(typeof(T)))
            {
                lookups.Add(new Lookup
                {
                    Identifier = item.GetKeyValue(),
                    Description = item.GetDescription()
                });
            }
            return lookups;
        }

        private void OpenToPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(
                NavigationContext, GetToPortServicesDialog());
        }

        private void OpenFromPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(
                NavigationContext, GetFromPortServicesDialog());
        }

        /// <summary>
        /// HasAlertTab is true only when the nullable flag holds true. IsInViewMode needs PLA_ID to
        /// equal "SP" exactly, with case counted.
        /// </summary>
        private Dictionary<string, object> GetFromPortServicesDialog()
        {
            Dictionary<string, object> dialogParameters = new Dictionary<string, object>()
            {
                {"ParentId", this.ID},
                {"PortId", FromPortId},
                {"VesselId", this.VES_ID},
                { "HasAlertTab",(HasFromPortAlert.HasValue && HasFromPortAlert.Value) },

                 { "IsVesselView", IsVesselView},
                { "PosIdList",  new List<string> { POS_ID }}
            };
            dialogParameters.Add("IsInViewMode", !string.IsNullOrWhiteSpace(PLA_ID) && PLA_ID.Equals("SP"));
            return dialogParameters;
        }

        private Dictionary<string, object> GetToPortServicesDialog()
        {
            Dictionary<string, object> dialogParameters = new Dictionary<string, object>() {
                {"ParentId", this.ID},
                };
            // A blank ToPortId falls back to NextPortId, so the dialog always receives one of the
            // two values.
            dialogParameters.Add("PortId", string.IsNullOrWhiteSpace(ToPortId) ? this.NextPortId : ToPortId);
            dialogParameters.Add("VesselId", this.VES_ID);
            dialogParameters.Add("HasAlertTab", (HasToPortAlert.HasValue && HasToPortAlert.Value));
            dialogParameters.Add("IsVesselView", IsVesselView);
            dialogParameters.Add("PosIdList", new List<string> { POS_ID });
            dialogParameters.Add("IsInViewMode", !string.IsNullOrWhiteSpace(PLA_ID) && PLA_ID.Equals("SP"));
            return dialogParameters;
        }

        /// <summary>
        /// A blank status gives null. Otherwise the stored key value is mapped to an enum member
        /// name, and Enum.Parse turns that name into the member.
        /// </summary>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            if (!string.IsNullOrWhiteSpace(status))
            {
                return (PositionListDateStatus)Enum.Parse(typeof(PositionListDateStatus),
                    EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status));
            }
            return null;
        }

        /// <summary>
        /// An Actual status returns the recorded-event label. Planned, null or any other status
        /// returns the estimate label; for example, Arrival with a null status gives "ETS". Event
        /// types not listed return null.
        /// </summary>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            switch (eventType)
            {
                case PortEventType.Departure:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "E.O.S.P.";
                        case PositionListDateStatus.Planned:
                        default:
                            return "ETA";
                    }
                case PortEventType.Arrival:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "F.A.O.P.";
                        case PositionListDateStatus.Planned:
                        default:
                            return "ETS";
                    }
                case PortEventType.Anchoring:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "BTHD";
                        case PositionListDateStatus.Planned:
                        default:
                            return "ETB";
                    }
                case PortEventType.Berthing:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "UNBTHD";
                        case PositionListDateStatus.Planned:
                        default:
                            return "ETD BRTH";
                    }
                default: return null;
            }
        }

    
        /// <summary>
        /// Starts the load without awaiting it, so the caller returns before the names are set.
        /// After one uncancelled load, later calls do nothing.
        /// </summary>
        private void GetVesselMaster()
        {
            if (!_isVesselMasterDetailsLoaded)
            {
                var task = SetVesselMasterAsync();
            }
        }

        private async Task SetVesselMasterAsync()
        {
            if (!string.IsNullOrWhiteSpace(VES_ID))
            {
                // The agent loader makes the same release and create calls, so the two loads share
                // one current-token slot.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                List<OnboardSeniorOfficer> seniorOfficers = null;
                // AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy state is
                // undone even when the request is cancelled or throws.
                this.AddIsBusy();
                try
                {
                    seniorOfficers = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VES_ID, token);
                    // This line is reached only when the call was not cancelled. A cancelled load
                    // leaves the flag false, and the next call tries again.
                    _isVesselMasterDetailsLoaded = true;
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (seniorOfficers != null && seniorOfficers.Any())
                {
                    // Each rank takes the first matching officer. If no officer has that rank, the
                    // name is set to null.
                    var master = seniorOfficers.FirstOrDefault(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue());
                    VesselMasterName = master?.FullName;
                    var chiefEngg = seniorOfficers.FirstOrDefault(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue());
                    ChiefEnggName = chiefEngg?.FullName;
                }
            }
        }

        /// <summary>
        /// Loading needs both ids and runs at most until one uncancelled load succeeds. The task is
        /// not awaited.
        /// </summary>
        private void ShowAgentInformation()
        {
            if (!_isAgentsDetailsLoaded && !string.IsNullOrWhiteSpace(POS_ID) && !string.IsNullOrWhiteSpace(VES_ID))
            {
                var task = SetAgentInformationAsync();
            }
        }

        /// <summary>
        /// Works in two phases. It first fetches the position record, then looks up as many as
        /// three agent companies in parallel, using the same token for every request.
        /// </summary>
        private async Task SetAgentInformationAsync()
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            PoslistDetails poslist = null;

            PoslistRequest request = new PoslistRequest
            {
                ActivityId = POS_ID,
                VesselId = VES_ID
            };

            this.AddIsBusy();
            try
            {
                poslist = await this.VMService.DataService.SSMarineVoyageReportingAPI.GetPosListByVesselAndPosId(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // After a cancelled fetch poslist stays null, so no lookups are queued and Agents is
            // left unchanged.
            List<Task<CompanyEntityDetails>> tasks = new List<Task<CompanyEntityDetails>>();

            if (poslist != null && poslist.PosAgent1 != null)
            {
                tasks.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent1, token));
            }
            if (poslist != null && poslist.PosAgent2 != null)
            {
                tasks.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent2, token));
            }
            if (poslist != null && poslist.PosAgent3V != null)
            {
                tasks.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent3V, token));
            }

            if (tasks != null && tasks.Any())
            {
                this.AddIsBusy();
                try
                {
                    // If any lookup is cancelled, the exception is caught, the loaded flag stays
                    // false and Agents is not assigned, so a later call retries the whole chain.
                    await Task.WhenAll(tasks.ToArray());
                    _isAgentsDetailsLoaded = true;
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (_isAgentsDetailsLoaded && tasks != null && tasks.Any())
                {
                    // Lookups that returned null are dropped, and the rest keep the agent 1, 2, 3
                    // order.
                    Agents = tasks.Where(task => task.Result != null).Select(task => task.Result).ToList();
                }
            }

        }

        /// <summary>
        /// Opens the daily speed-order dialog as read-only. VesselDetail and VoyageActivity are
        /// passed explicitly as null.
        /// </summary>
        private void ViewDailySpeedOrders()
        {
           
            var dialogParameters = new Dictionary<string, object>()
                {
                    { "VesselId",this.VES_ID },
                    {"PositionId", this.POS_ID},
                    {"CharterId",this.CharterId },
                    {"ParentId", this.ID},
                     {"VesselDetail", null},
                     {"VoyageActivity", null},
                     {"IsEditable", false}
                };
            this.VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(NavigationContext, dialogParameters);
        }

        /// <summary>
        /// The voyage speed-order view is identified by vessel, position and VoyId, with no editing
        /// flag passed.
        /// </summary>
        private void ViewVoyageSpeedOrders()
        {

            var dialogParameters = new Dictionary<string, object>()
                {
                    { "VesselId",this.VES_ID },
                    {"PosId", this.POS_ID},
                    {"VoyId",this.VoyId }
                };
            this.VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(NavigationContext, dialogParameters);
        }

        /// <summary>
        /// Navigation happens only when both the vessel and position ids are present; otherwise the
        /// call does nothing.
        /// </summary>
        private void ViewCIIWithCorrections()
        {
            if (!string.IsNullOrWhiteSpace(VES_ID) && !string.IsNullOrWhiteSpace(POS_ID))
            {
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    VesselId = VES_ID,
                    PosId = POS_ID,
                };
                this.VMService.ModuleNavigationService.Common.NavigateToCIIWithCorrectionDialogView(NavigationContext, parameter);
            }
        }


        /// <summary>
        /// Passes the details to the assigned callback, or does nothing when none is set.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod.Invoke(details);
            }
        }
        /// <summary>
        /// Only the vessel id is passed to the operational index details dialog.
        /// </summary>
        private void ViewVOIDetails()
        {
           

            CommonViewNavigationParameter commonViewNavigationParameter = new CommonViewNavigationParameter()
            {
                VesselId = VES_ID,
            };
            this.VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, commonViewNavigationParameter);
        }

        /// <summary>
        /// The report filter covers one month before to one month after the local DateTime.Now, so
        /// the window moves with the time of the call.
        /// </summary>
        private void NavigateVoyageReport()
        {
            this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
            {
                VesselId = VES_ID,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview()
                {
                    Id = VES_ID,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate
                }
            });
        }
    }
}
