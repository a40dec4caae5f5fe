/*
 * Wraps one landing-form overview record as a bindable vessel card. Most properties read and write
 * through Entity, and on a real change they mark it dirty and call partial hooks. OnInitialised,
 * called from each constructor, derives the age, four count tiles, the profile icon, the
 * bad-weather rows and the date headers from those values. The tiles share one Parameters
 * dictionary and send clicks through ActionMethod to whatever ActionCommandMethod holds. Cached
 * RelayCommands either navigate through VMService.ModuleNavigationService using the current
 * property values, or start one of two loads through VMService.DataService. Those loads fetch the
 * senior officers or the agents of the position, and both share the base class's current
 * cancellation token and busy marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSInventory
{
    public partial class LandingFormOverviewResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.PMSInventory.LandingFormOverviewResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormOverviewResponseViewModel(EvraTo.Framework.Common.Model.Marine.PMSInventory.LandingFormOverviewResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public LandingFormOverviewResponseViewModel(EvraTo.Framework.Common.Model.Marine.PMSInventory.LandingFormOverviewResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This path wraps an entity that already exists, so OnInitialised reads the values the
            // entity arrived with. It differs from the new-entity constructor in two ways only:
            // the entity it passes, and the third base argument, which is false here and true
            // there. The one-argument form above forwards here with isStartMarkingDirty set to
            // true.
            this.OnCreated();
            // When Entity is null, every getter returns its default and OnInitialised still runs.
            // The counts read 0, the profile icon falls back to Tanker, POS_ID is blank so no
            // weather rows are built, and the four date headers take their estimate labels. Any
            // exception raised here, such as one from an unmapped status, escapes the constructor,
            // so no view model is returned.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public LandingFormOverviewResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Receives the tile clicked on this card. Null means tile clicks are ignored.
        /// </summary>
        public Action<Data.LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Set only after every agent lookup finishes. Until then, ShowAgentInformation may query
        /// again.
        /// </summary>
        private bool _isAgentsDetailsLoaded = false;
        /// <summary>
        /// Backing field for VesselAge. It lives in the view model, not on Entity, so it is not
        /// part of the wrapped record and its setter has no AddConditionalIsDirty call of its own.
        /// </summary>
        private int _vesselAge;

        #region - Constructor -

        /// <summary>
        /// The new-entity path creates the entity with its parameterless constructor. OnInitialised
        /// therefore sees whatever defaults that constructor leaves, plus anything OnCreated
        /// assigns before it runs. The one-argument form above forwards here with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public LandingFormOverviewResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Marine.PMSInventory.LandingFormOverviewResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first so that partial-class hooks can prepare state before
            // OnInitialised reads the entity values.
            this.OnCreated();
            this.OnInitialised();
        }

        #endregion

        #region - Methods -

        /// <summary>
        /// Called from each constructor, after OnCreated. Its steps run in this order: age,
        /// Parameters, the four tiles, the profile icon, the bad-weather rows, the four date
        /// headers and then the sea-passage header. Parameters must be ready before the tiles are
        /// built, because each tile stores the dictionary reference. A throw at any step, for
        /// example from the profile-type or status parsing, skips every later step.
        /// </summary>
        private void OnInitialised()
        {
            // The age is derived from the built date when the card is created. It is not
            // recomputed if VesselBuiltDate changes later.
            this.VesselAge = Model.SharedFunctions.CalculateVesselAge(this.VesselBuiltDate);

            // A caller may have supplied Parameters already. Otherwise a fresh dictionary is
            // created before the keys below are added.
            if (this.Parameters == null)
            {
                // Assigned through the property rather than the field, so the instance held in
                // _parameters is the same one the tiles capture below.
                this.Parameters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws on a duplicate key. These three keys must therefore not
            // already be present, and this block may run only once per instance.
            this.Parameters.Add("VesselId", this.VesselId);
            // Dictionary values may be null, so a null VesselId or VesselName is stored as it is,
            // and only a repeated key throws. The values are copied at this moment.
            this.Parameters.Add("VesselName", this.VesselName);
            // The flag is stored boxed as object, so a reader of ParametersData must cast it back
            // to bool. Every tile built below sees true, because all four share this one
            // dictionary.
            this.Parameters.Add("IsVesselClickedKey", true);

            // All four tiles share the same Parameters dictionary and the same ActionMethod
            // callback. A change to Parameters is seen by every tile, and a click on any tile goes
            // through ActionCommandMethod.
            this.LandingFormWithPort = new Data.LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.LandingFormWithPortCount),
                CommandData = this.ActionMethod,
                Description = Data.Enumerations.LandingFormDashboard.LandingFormWithPort.GetDescription(),
                Type = Data.Enumerations.LandingFormDashboard.LandingFormWithPort,
                ParametersData = this.Parameters
            };

            // Each count property is an Int32 that reads 0 when Entity is null, and
            // Convert.ToInt32 returns an Int32 unchanged. So a LandingFormWithoutPortCount of 3
            // gives ValueData 3. The tile keeps that number even if the count property changes
            // later.
            this.LandingFormWithOutPort = new Data.LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.LandingFormWithoutPortCount),
                CommandData = this.ActionMethod,
                Description = Data.Enumerations.LandingFormDashboard.LandingFormWithOutPort.GetDescription(),
                Type = Data.Enumerations.LandingFormDashboard.LandingFormWithOutPort,
                ParametersData = this.Parameters
            };

            // CommandData is a delegate bound to this instance's ActionMethod, so each tile keeps
            // this view model reachable for as long as the tile itself is referenced. Calling it
            // with the tile routes to ActionCommandMethod, or to nothing when no handler is
            // attached.
            this.LandingBasket = new Data.LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.LandingBasketItemCount),
                CommandData = this.ActionMethod,
                Description = Data.Enumerations.LandingFormDashboard.LandingBasket.GetDescription(),
                Type = Data.Enumerations.LandingFormDashboard.LandingBasket,
                ParametersData = this.Parameters
            };

            // Description is the GetDescription text of the enum member, and Type is the member
            // itself, so a handler receiving the tile can branch on Type. The four tiles use four
            // different LandingFormDashboard members. They differ only in Type, Description and
            // ValueData.
            this.ExpectedItemsToBeReturned = new Data.LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.ExpectedReceiveItemCount),
                CommandData = this.ActionMethod,
                Description = Data.Enumerations.LandingFormDashboard.ExpectedItemsToBeReturned.GetDescription(),
                Type = Data.Enumerations.LandingFormDashboard.ExpectedItemsToBeReturned,
                ParametersData = this.Parameters
            };

            // An empty or blank profile type falls back to the Tanker description. Otherwise the
            // stored key value is mapped to an enum item name, parsed, and its description becomes
            // the icon. Enum.Parse throws if the mapped name matches no VesselProfileType member.
            this.VesselProfileTypeIcon = string.IsNullOrWhiteSpace(this.VesselProfileType) ? Data.Enumerations.VesselProfileType.Tanker.GetDescription() : ((Data.Enumerations.VesselProfileType)Enum.Parse(typeof(Data.Enumerations.VesselProfileType), EnumsHelper.GetEnumItemFromKeyValue(typeof(Data.Enumerations.VesselProfileType), this.VesselProfileType))).GetDescription();

            // "SP" position lists take their bad-weather rows from the entity's own weather
            // details. Any other non-blank POS_ID builds rows from the IsDelay and
            // IsPortBadWeather flags. A blank POS_ID leaves BadWeatherDetails untouched.
            if (!string.IsNullOrWhiteSpace(this.POS_ID) && this.PLA_ID == "SP")
            {
                //INITIAL WEATHER LOADED IN POSITION LIST OVERVIEW
                this.BadWeatherDetails = this.Entity != null && this.Entity.WeatherDetail != null && this.Entity.WeatherDetail.Any() ?
                    this.Entity.WeatherDetail.Where(obj => obj.IsBreakInPassage || obj.BadWeatherAlert).Select(obj => new EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel(obj, this.NavigationContext)).ToList() :
                    new List<EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel>();

                //TOTAL DISTANCE
                if (this.Entity != null)
                {
                    // Once EOSP has happened as an event, the distance travelled replaces the
                    // total distance. While it is still planned, the stored total stays.
                    this.Entity.TotalDistance = this.EospStatus == EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event.GetKeyValue() ? this.DistanceTravelled : this.Entity.TotalDistance;
                }
            }
            else if (!string.IsNullOrWhiteSpace(POS_ID))
            {
                // Each row is built locally and assigned once at the end, so the bound list raises
                // a single change.
                var weatherDetails = new List<EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel>();

                //FILL DELAYS
                if (IsDelay == true)
                {
                    // Delay row: the passage and log distances are zero. PosId and PlaId are set
                    // so the row can point back to this position.
                    weatherDetails.Add(new EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VoyageActivityBadWeatherDetail()
                    {
                        IsBreakInPassage = this.IsDelay.GetValueOrDefault(),
                        DistanceOnPassage = 0.0M,
                        DistanceLog = 0.0M
                    }, this.NavigationContext, false)
                    { PosId = POS_ID, PlaId = PLA_ID });
                }

                //FILL LAY DAY
                if (this.IsPortBadWeather == true)
                {
                    // Lay-day row: the log distance depends on whether a delay row was also added,
                    // so its value follows IsDelay rather than this flag.
                    weatherDetails.Add(new EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel(new EvraTo.Framework.Common.Model.Marine.VesselDashboard.VoyageActivityBadWeatherDetail()
                    {
                        BadWeatherAlert = this.IsPortBadWeather.GetValueOrDefault(),
                        DistanceOnPassage = 0.0M,
                        DistanceLog = IsDelay == true ? 5 : 0,
                    }, this.NavigationContext, false)
                    { PosId = POS_ID, PlaId = PLA_ID });
                }

                // Assigned even when IsDelay and IsPortBadWeather are both false or null, so a
                // non-SP position with neither flag ends with an empty list rather than null. With
                // both flags true the list holds two rows, and the delay row comes first.
                this.BadWeatherDetails = weatherDetails;
            }

            //DATES HEADER
            var eospDateStatus = this.GetPositionListDateStatus(this.EospStatus);
            // EOSP is the only status kept in a local, because the sea-passage header below reads
            // it again. A blank EospStatus gives a null status here. That gives the estimate label
            // for this header and, for an SP row, the ETA sea-passage header.
            this.EospDateHeader = this.GetDateHeader(eospDateStatus, EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.EOSP);
            // FAOP, BERTH and UNBERTH each parse their own status string inline and pass it with
            // the matching event type. GetDateHeader picks the label pair by event type first, so
            // passing a different event type would give that event's labels.
            this.FaopDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(this.FaopStatus), EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.FAOP);
            this.BerthDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(this.BerthStatus), EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.BERTH);
            // All four parses run on every instance, including non-SP rows. A non-blank status
            // that maps to no enum member therefore stops OnInitialised here, before the
            // sea-passage header is set.
            this.UnBerthDateHeader = this.GetDateHeader(this.GetPositionListDateStatus(this.UnBerthStatus), EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.UNBERTH);
            //SEA PASSAGE HEADER
            if (!string.IsNullOrWhiteSpace(this.POS_ID) && this.PLA_ID == "SP" && eospDateStatus.HasValue && eospDateStatus.Value == EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event)
            {
                // ToString on the enum gives the member name, EOSP, not a description. This header
                // therefore reads differently from the E.O.S.P. date header built above.
                this.EospSeapassageHeader = EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.EOSP.ToString();
            }
            else if (!string.IsNullOrWhiteSpace(this.POS_ID) && this.PLA_ID == "SP" && (!eospDateStatus.HasValue || eospDateStatus.HasValue && eospDateStatus.Value == EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Planned))
            {
                // The two branches cover Event, Planned and null. Any other status leaves
                // EospSeapassageHeader at whatever value it already had, and so does every row
                // that is not SP or has a blank POS_ID.
                this.EospSeapassageHeader = "ETA";
            }
        }

        /// <summary>
        /// Loads the master and chief engineer names for the vessel. It is async void because a
        /// RelayCommand invokes it, so exceptions other than cancellation are not caught here and
        /// escape to the caller's context.
        /// </summary>
        private async void GetVesselMaster()
        {
            // The busy mark is set before the cancellation steps and the request. The finally
            // below removes it whether the request completes, is skipped, is cancelled or throws.
            this.AddIsBusy();
            // Any earlier request that is still running is cancelled before a new token is issued,
            // so only the latest call fills the names.
            this.ReleaseCurrentCancelationToken();
            // The new token goes only to the officer request. If the service observes it and ends
            // with OperationCanceledException, that exception is swallowed below and seniorOfficer
            // stays null.
            var cancelToken = this.CreateCurrentCancelationToken();

            // This stays null when VesselId is blank or the call is cancelled. In that case the
            // else branch clears both names.
            List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> seniorOfficer = null;

            try
            {
                // With a blank VesselId no request is sent at all. The try still runs its finally,
                // so the busy mark is removed, and the names are then cleared below.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // The await has no ConfigureAwait, so the rest of the method resumes on the
                    // captured synchronization context when one exists. The name properties below
                    // are set there.
                    seniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { } finally { this.RemoveIsBusy(); }

            // An empty list is handled like a null one, so the else branch clears both names
            // instead of leaving values from an earlier load.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // If several officers share a rank, the first one returned is used. If no officer
                // has that rank, the result is null.
                this.VesselMasterName = seniorOfficer
                    .Where(x => x.Rank == EvraTo.DataServices.Shared.Enumerations.OnBoardCrewRank.Master.GetKeyValue())
                    .Select(x => x.FullName)
                    .FirstOrDefault();
                // Each rank is searched separately over the same list, so one response can fill
                // both names, only one, or neither. For example, a list with a Master but no
                // chief-engineer rank sets VesselMasterName and sets ChiefEnggName to null.
                this.ChiefEnggName = seniorOfficer
                    .Where(x => x.Rank == EvraTo.DataServices.Shared.Enumerations.OnBoardCrewRank.ChiefEngineer.GetKeyValue())
                    .Select(x => x.FullName)
                    .FirstOrDefault();
            }
            else
            {
                // Both names are cleared together, so a cancelled or empty reload also wipes names
                // shown from an earlier successful load.
                this.VesselMasterName = null;
                this.ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Passed to each tile as its command. It forwards the tile to ActionCommandMethod and does
        /// nothing when no handler has been attached.
        /// </summary>
        public void ActionMethod(Data.LandingPageDetails details)
        {
            // The tile is forwarded unchanged, even a null argument, so the handler sees exactly
            // what the caller passed. Each tile holds ActionMethod rather than the handler itself.
            // Replacing ActionCommandMethod later therefore changes where clicks from every tile
            // go.
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Every navigation below is skipped when VesselId is blank, so a card with no vessel does
        /// nothing on click.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (!string.IsNullOrWhiteSpace(this.VesselId))
            {
                // Only VesselId is passed to this navigation; VesselName is not sent.
                this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(this.VesselId);
            }
        }

        private void NavigatePositionList()
        {
            if (!string.IsNullOrWhiteSpace(this.VesselId))
            {
                // Unlike the vessel-details navigation, this one also passes VesselName, which may
                // be null when the entity has none.
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(this.VesselId, this.VesselName);
            }
        }

        private void NavigateLandingFormBrowseView()
        {
            // The browse view receives a vessel menu item built from VesselId and VesselName, not
            // the raw id alone.
            if (!string.IsNullOrWhiteSpace(this.VesselId))
            {
                // Both with-port and without-port forms are requested, so the browse view opens
                // unfiltered by port for this vessel.
                EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter navigationParam =
                                    new EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter
                                    {
                                        SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel, Identifier = this.VesselId, DisplayText = this.VesselName },
                                        GetLandingFormsWithoutPort = true,
                                        GetLandingFormsWithPort = true,
                                    };

                // The parameter object is built fresh on every click from the current VesselId and
                // VesselName. Values changed after construction are used here, unlike the copies
                // held in Parameters.
                this.VMService.ModuleNavigationService.InventoryLandingForm.NavigateToLandingFormBrowseView(navigationParam);
            }
        }

        /// <summary>
        /// returns the position list date status
        /// </summary>
        /// <param name="status">value returned by api</param>
        /// <returns>position list date status</returns>
        private EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            // A blank status maps to null, and GetDateHeader treats null as planned. A non-blank
            // value that maps to no enum member makes Enum.Parse throw.
            return !string.IsNullOrWhiteSpace(status) ? (EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus), status)) : null;
        }

        /// <summary>
        /// gets the date column header where the col header differs by status and event type
        /// </summary>
        /// <param name="dateStatus"></param>
        private string GetDateHeader(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus? dateStatus, EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType eventType)
        {
            // Each event shows its actual label once the status is Event. For Planned, null or any
            // other status it shows the estimate label. An unknown event type returns null.
            switch (eventType)
            {
                // Labels are chosen by event type first, then by status. For BERTH, Event gives
                // BTHD and every other status gives ETB.
                case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.BERTH:
                    switch (dateStatus)
                    {
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event:
                            return "BTHD";
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Planned:
                            return "ETB";
                        // A null dateStatus matches no case label in a switch on a nullable enum,
                        // so it falls to default. That is how a blank status string ends with the
                        // estimate label.
                        default:
                            return "ETB";
                    }

                // For EOSP, Event gives E.O.S.P., while Planned, null and any other status give
                // ETA. ETA is also the text OnInitialised uses for the sea-passage header of a
                // planned SP row.
                case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.EOSP:
                    switch (dateStatus)
                    {
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event:
                            return "E.O.S.P.";
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Planned:
                            return "ETA";
                        default:
                            return "ETA";
                    }

                // For FAOP, Event gives F.A.O.P. and every other status gives ETS.
                case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.FAOP:
                    switch (dateStatus)
                    {
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event:
                            return "F.A.O.P.";
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Planned:
                            return "ETS";
                        default:
                            return "ETS";
                    }

                // For UNBERTH, Event gives UNBTHD and every other status gives ETD BRTH.
                case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PortEventType.UNBERTH:
                    switch (dateStatus)
                    {
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Event:
                            return "UNBTHD";
                        case EvraTo.DataServices.Shared.Enumerations.VoyageReporting.PositionListDateStatus.Planned:
                            return "ETD BRTH";

                        default:
                            return "ETD BRTH";
                    }
                // OnInitialised passes only EOSP, FAOP, BERTH and UNBERTH. This null is reached
                // only by a call with some other PortEventType.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Opens port services dialog View with the dialog view model specific for the view
        /// </summary>
        private void OpenFromPortServices()
        {
            // The parameter dictionary is built anew on each open from the current ID, FromPortId,
            // VesselId, alert flag, IsVesselView and POS_ID, so edits made after construction
            // reach the dialog. PosIdList holds exactly one entry, which is null when POS_ID is
            // null.
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(base.NavigationContext, this.GetFromPortServicesDialog());
        }

        /// <summary>
        /// Views Port Services Dialog endNavigation parameters ref for cached instance
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetFromPortServicesDialog()
        {
            // The alert tab appears only when HasFromPortAlert is true. A null value counts as
            // false.
            return new Dictionary<string, object>()
            {
                {"ParentId", this.ID },
                {"PortId", this.FromPortId },
                { "VesselId", this.VesselId },
                { "HasAlertTab", this.HasFromPortAlert.HasValue && this.HasFromPortAlert.Value},
                { "IsVesselView", this.IsVesselView },
                { "PosIdList", new List<string>() { this.POS_ID } },
            };
        }

        /// <summary>
        /// Both checks use the current values, so a card whose POS_ID or VesselId is blank never
        /// starts a load and never sets the flag. Clicks made while a load is still running are not
        /// blocked, and each one starts another load.
        /// </summary>
        private void ShowAgentInformation()
        {
            // Agents are fetched only once per card. The flag is set only after every lookup
            // completes, so a cancelled or empty attempt can be retried.
            if (!this._isAgentsDetailsLoaded && !string.IsNullOrWhiteSpace(this.POS_ID) && !string.IsNullOrWhiteSpace(this.VesselId))
            {
                // The task is started and not awaited, so the command returns at once. Faults
                // other than cancellation are left on the task.
                var task = SetAgentInformationAsync();
            }
        }

        /// <summary>
        /// Runs in two stages that share one token. First it fetches the position record for POS_ID
        /// and VesselId, then it runs a company lookup for each agent id on that record. Agents is
        /// written only at the very end, after every lookup has finished.
        /// </summary>
        private async Task SetAgentInformationAsync()
        {
            // A new call cancels any pending one, and that includes a senior-officer load, because
            // both methods use the same current token.
            this.ReleaseCurrentCancelationToken();
            // The token is created before the request object and the busy mark. The same token is
            // handed to the position request and to each company lookup below.
            var token = this.CreateCurrentCancelationToken();

            // Stays null when the request is skipped or cancelled. In that case none of the three
            // agent checks pass, no lookup runs, and the method ends without touching Agents or
            // the flag.
            EvraTo.Framework.Common.Model.Marine.VoyageReporting.PoslistDetails poslist = null;
            // ActivityId carries POS_ID. ShowAgentInformation requires POS_ID to be non-blank
            // before it calls here.
            var request = new EvraTo.Framework.Common.Model.Marine.VoyageReporting.PoslistRequest()
            {
                ActivityId = this.POS_ID,
                VesselId = this.VesselId
            };

            // This busy mark covers the position request only. It is removed in the finally below
            // before any agent lookup starts, and the lookups add their own mark.
            this.AddIsBusy();
            try
            {
                // ShowAgentInformation already requires a non-blank VesselId, so this check only
                // matters for a caller that skips that guard.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    poslist = await this.VMService.DataService.SSMarineVoyageReportingAPI.GetPosListByVesselAndPosId(request, token);
                }
            }
            catch (OperationCanceledException) { } finally { this.RemoveIsBusy(); }

            // Up to three agent lookups run at once, one for each non-null agent id. With no
            // agents nothing runs and the flag stays false.
            var tasks = new List<Task<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails>>();
            // The three ids are checked separately, so any subset can be present. For example, a
            // record with agents 1 and 3 gives two tasks in that order, and Agents then holds at
            // most those two.
            if (poslist != null && poslist.PosAgent1 != null)
            {
                // Each lookup is called here and not awaited yet, so all of them are started
                // before the single wait below rather than one after another.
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

            //GET VENDORS
            if (tasks != null && tasks.Any())
            {
                // The finally below removes this mark whether the lookups all succeed, one is
                // cancelled, or one faults.
                this.AddIsBusy();
                try
                {
                    // If any lookup is cancelled, the whole wait is abandoned, the flag stays
                    // false and Agents is left unchanged.
                    await Task.WhenAll(tasks.ToArray());
                    // Set only after the wait succeeds. From then on ShowAgentInformation returns
                    // at once for this card, even if every lookup returned null and Agents ended
                    // empty.
                    this._isAgentsDetailsLoaded = true;
                }
                catch (OperationCanceledException) { } finally { this.RemoveIsBusy(); }

                // When the flag was set by the wait above, every task has finished, so reading
                // Result returns at once. The list is assigned as a whole.
                if (this._isAgentsDetailsLoaded && tasks != null && tasks.Any())
                {
                    // Agents whose lookup returned null are dropped. The order follows agent 1, 2
                    // and then 3.
                    this.Agents = tasks.Where(task => task.Result != null).Select(task => task.Result).ToList();
                }
            }
        }

        /// <summary>
        /// Open port services dialog View with the dialog view model specific for the view
        /// </summary>
        private void OpenToPortServices()
        {
            // Opens the same dialog as the from-port action, with two differences. PortId falls
            // back to NextPortId, and HasAlertTab follows HasToPortAlert only, not
            // HasNextPortAlert, which IsToPortAlertVisible also counts.
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(base.NavigationContext, this.GetToPortServicesDialog());
        }

        /// <summary>
        /// Views Port Services Dialog end
        /// Navigation parameters - ref for cached instance
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // When ToPortId is blank, the next port is used, so the dialog still has a port to
            // show.
            return new Dictionary<string, object>()
            {
                {"ParentId", this.ID },
                {"PortId", string.IsNullOrWhiteSpace(this.ToPortId)? this.NextPortId: this.ToPortId },
                { "VesselId", this.VesselId },
                { "HasAlertTab", this.HasToPortAlert.HasValue && this.HasToPortAlert.Value},
                { "IsVesselView", this.IsVesselView },
                { "PosIdList", new List<string>() { this.POS_ID } },
            };
        }
        /// <summary>
        /// Navigates only for a non-blank VesselId. The preview, the ids and the filter dates are
        /// read from the current property values at click time.
        /// </summary>
        private void NavigateVoyageReporting()
        {
            // Date drops the time of day, and AddMonths keeps the day where it can, clamping to
            // the month's last day otherwise. For example, FromDate 31 Mar and ToDate 20 May give
            // 28 Feb (29 Feb in a leap year) to 20 Jun. A ToDate with no FromDate gives a null
            // start and an end one month after ToDate.
            if (!string.IsNullOrWhiteSpace(this.VesselId))
            {
                // The voyage filter spans one month before the start date to one month after the
                // end date. Without an end date it spans to one month after the start date. For
                // example, a FromDate of 10 Mar with no ToDate gives 10 Feb to 10 Apr. With no
                // FromDate the start bound is null.
                this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new ModuleNavigation.VoyageReporting.VoyageListParameter
                {
                    FilterStartDate = this.FromDate == null ? null : this.FromDate.Value.Date.AddMonths(-1),
                    FilterEndDate = this.ToDate != null ? this.ToDate.Value.Date.AddMonths(1) : this.FromDate == null ? null : this.FromDate.Value.Date.AddMonths(1),
                    VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = this.VesselId, Name = this.VesselName, VesselBuiltDate = this.VesselBuiltDate },
                    VesselId = this.VesselId,
                    PosId = this.POS_ID,
                    PlaId = this.PLA_ID,
                    IsAutoViewOpen = true
                });
            }
        }

        /// <summary>
        /// Builds the navigation parameter with VesselId as its only set value. It then opens the
        /// operational index details dialog with this view model's navigation context.
        /// </summary>
        private void ViewVOIDetails()
        {
            // No VesselId check is made here, so the dialog opens even when VesselId is null.
            var openDetailsNavItem = new ModuleNavigation.Common.CommonViewNavigationParameter { VesselId = this.VesselId };
            this.VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(base.NavigationContext, openDetailsNavItem);
        }
        #endregion

        #region - Wrapper Properties -

        /// <summary>
        /// Held in _vesselAge rather than on Entity. Unlike the entity-backed properties, its
        /// setter has no Changing or Changed hook and no AddConditionalIsDirty call of its own.
        /// </summary>
        public int VesselAge
        {
            get
            {
                return _vesselAge;
            }
            set
            {
                base.Set(() => VesselAge, ref _vesselAge, value);
            }
        }

        /// <summary>
        /// This is read-only and derived from IsNextPositionAvailable: Good when a next position
        /// exists, otherwise Bad. No change notification is raised for it here.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI VesselPosition
        {
            get
            {
                // For example, IsNextPositionAvailable true gives KPI.Good. False gives KPI.Bad,
                // including the false that a null Entity reads as.
                return IsNextPositionAvailable ? EvraTo.Framework.Common.Model.KPI.Good : EvraTo.Framework.Common.Model.KPI.Bad;
            }
        }

        #region - Actions -

        private bool _isActionsOpen;
        /// <summary>
        /// Kept in the view model only, through the base Set helper. It is not stored on Entity and
        /// has no partial hooks.
        /// </summary>
        public bool IsActionsOpen
        {
            get
            {
                return _isActionsOpen;
            }
            set
            {
                base.Set(() => IsActionsOpen, ref _isActionsOpen, value);
            }
        }

        #endregion

        #region - Additional Data -

        /// <summary>
        /// vessel master
        /// </summary>
        private string _vesselMasterName;
        /// <summary>
        /// Filled by GetVesselMaster from the first officer whose Rank equals the Master key value.
        /// That load clears it to null when it finds no officers.
        /// </summary>
        public string VesselMasterName
        {
            get
            {
                return _vesselMasterName;
            }
            set
            {
                base.Set(() => VesselMasterName, ref _vesselMasterName, value);
            }

        }

        /// <summary>
        /// cheif engineer
        /// </summary>
        private string _chiefEnggName;
        /// <summary>
        /// Filled by the same load as VesselMasterName, from the first officer with the
        /// ChiefEngineer rank key. It starts null.
        /// </summary>
        public string ChiefEnggName
        {
            get
            {
                return _chiefEnggName;
            }
            set
            {
                base.Set(() => ChiefEnggName, ref _chiefEnggName, value);
            }
        }

        /// <summary>
        /// Additional parameters to be passed in the landing page details
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _parameters;
        /// <summary>
        /// The tiles keep the dictionary reference they received in OnInitialised. Assigning a new
        /// dictionary here does not reach them, while adding to or changing the existing one does.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                base.Set(() => Parameters, ref _parameters, value);
            }
        }

        private bool _isSelected;
        /// <summary>
        /// Kept in the view model only and not stored on Entity.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                base.Set(() => IsSelected, ref _isSelected, value);
            }
        }

        private List<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> _agents;
        /// <summary>
        /// Replaced as a whole by SetAgentInformationAsync, ordered agent 1, 2, then 3. It starts
        /// null, and a load that is cancelled or finds no agent ids leaves it as it was.
        /// </summary>
        public List<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> Agents { get { return _agents; } set { base.Set(() => Agents, ref _agents, value); } }

        #endregion

        /// <summary>
        /// Key vessel Key value pair
        /// </summary>
        public string VesselId
        {
            get
            {
                // Several actions check this value: the vessel-details, position-list,
                // landing-form and voyage-reporting navigations, and both loads. When it is blank
                // they do nothing, or clear the names, and a null Entity makes it blank.
                return this.Entity == null ? null : this.Entity.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The changing hook may replace the value by reference before it is compared.
                    // The dirty mark and the changed hook fire only on a real change.
                    // PropertyChanged is raised in every case. Setting any property does nothing
                    // while Entity is null. The other entity-backed properties follow the same
                    // pattern.
                    this.OnVesselIdChanging(ref value);

                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning an equal string from another source neither marks dirty nor calls
                    // the Changed hook. An empty string and null are not equal, so switching
                    // between them counts as a change.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
						// Changing VesselId after construction does not touch the value copied
						// into Parameters. The tiles still pass the old id, while the navigations
						// read this new one.
						this.Entity.VesselId = value;
                        // In every entity-backed setter the dirty mark comes before the Changed
                        // hook, and both come before PropertyChanged.
                        base.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Vessel Name
        /// </summary>
        public string VesselName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselNameChanging(ref value);

                    if (!object.Equals(this.Entity.VesselName, value))
                    {
						// The name copied into Parameters by OnInitialised keeps its old value.
						// The position-list, landing-form and voyage-reporting navigations read
						// this property when clicked.
						this.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Vesselc Type Description provides a detailed description of the vessels ownership category
        /// </summary>
        public string VesselDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselDescriptionChanging(ref value);

                    if (!object.Equals(this.Entity.VesselDescription, value))
                    {
						this.Entity.VesselDescription = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselDescriptionChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        /// <summary>
        /// VesselBuiltDate is the exact date and time the vessel&apos;s construction is completed.  The
        ///  vessel&apos;s estimated age for commercial purposes is calculated from this date.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get
            {
                // Read once by OnInitialised for VesselAge, and again by NavigateVoyageReporting
                // for the vessel preview at click time.
                return this.Entity == null ? null : this.Entity.VesselBuiltDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);

                    // DateTime? compares by value, and null equals null, so setting the same date
                    // does not mark the entity dirty.
                    if (!this.Entity.VesselBuiltDate.Equals(value))
                    {
						this.Entity.VesselBuiltDate = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselBuiltDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// VesselImoNumber is an International Maritime Organization-assigned number that remains the same upon transfer.
        /// External Reference Information: http://www.imo.org/Pages/home.aspx
        /// </summary>
        public string VesselImoNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselImoNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselImoNumberChanging(ref value);

                    if (!object.Equals(this.Entity.VesselImoNumber, value))
                    {
						this.Entity.VesselImoNumber = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselImoNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselImoNumber);
                }
            }
        }

        /// <summary>
        /// IsNextPositionAvailable
        /// </summary>
        public Boolean IsNextPositionAvailable
        {
            get
            {
                // A null Entity reads as false, which VesselPosition reports as KPI.Bad.
                return this.Entity == null ? false : this.Entity.IsNextPositionAvailable;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsNextPositionAvailableChanging(ref value);

                    if (!this.Entity.IsNextPositionAvailable.Equals(value))
                    {
						// VesselPosition is derived from this value, but this setter raises
						// PropertyChanged only for IsNextPositionAvailable.
						this.Entity.IsNextPositionAvailable = value;
                        base.AddConditionalIsDirty();
                        this.OnIsNextPositionAvailableChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        /// <summary>
        /// VoiRatingValue
        /// </summary>
        public Int32? VoiRatingValue
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VoiRatingValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingValueChanging(ref value);

                    // Nullable Equals treats two nulls as equal and null as different from any
                    // value. A change from null to 0 therefore counts as a change and marks dirty.
                    if (!this.Entity.VoiRatingValue.Equals(value))
                    {
						this.Entity.VoiRatingValue = value;
                        base.AddConditionalIsDirty();
                        this.OnVoiRatingValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// VoiRatingColor
        /// </summary>
        public string VoiRatingColor
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VoiRatingColor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingColorChanging(ref value);

                    if (!object.Equals(this.Entity.VoiRatingColor, value))
                    {
						this.Entity.VoiRatingColor = value;
                        base.AddConditionalIsDirty();
                        this.OnVoiRatingColorChanged();
                    }

                    this.RaisePropertyChanged(() => this.VoiRatingColor);
                }
            }
        }

        /// <summary>
        /// VoiRatingId
        /// </summary>
        public string VoiRatingId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VoiRatingId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingIdChanging(ref value);

                    if (!object.Equals(this.Entity.VoiRatingId, value))
                    {
						this.Entity.VoiRatingId = value;
                        base.AddConditionalIsDirty();
                        this.OnVoiRatingIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.VoiRatingId);
                }
            }
        }

        /// <summary>
        /// VoiRatingImpact
        /// </summary>
        public string VoiRatingImpact
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VoiRatingImpact;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoiRatingImpactChanging(ref value);

                    if (!object.Equals(this.Entity.VoiRatingImpact, value))
                    {
						this.Entity.VoiRatingImpact = value;
                        base.AddConditionalIsDirty();
                        this.OnVoiRatingImpactChanged();
                    }

                    this.RaisePropertyChanged(() => this.VoiRatingImpact);
                }
            }
        }

        /// <summary>
        /// RightshipValue
        /// </summary>
        public decimal? RightShipValue
        {
            get
            {
                return this.Entity == null ? null : this.Entity.RightShipValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRightShipValueChanging(ref value);

                    // Decimal equality compares numeric value, so 1.0 and 1.00 are equal.
                    // Assigning one over the other neither marks dirty nor calls the Changed hook.
                    if (!this.Entity.RightShipValue.Equals(value))
                    {
						this.Entity.RightShipValue = value;
                        base.AddConditionalIsDirty();
                        this.OnRightShipValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.RightShipValue);
                }
            }
        }

        /// <summary>
        /// GHGRating
        /// </summary>
        public string GHGRating
        {
            get
            {
                return this.Entity == null ? null : this.Entity.GHGRating;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingChanging(ref value);

                    if (!object.Equals(this.Entity.GHGRating, value))
                    {
						this.Entity.GHGRating = value;
                        base.AddConditionalIsDirty();
                        this.OnGHGRatingChanged();
                    }

                    this.RaisePropertyChanged(() => this.GHGRating);
                }
            }
        }

        /// <summary>
        /// GHGRatingBackgroundColor
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get
            {
                return this.Entity == null ? null : this.Entity.GHGRatingBackgroundColor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingBackgroundColorChanging(ref value);

                    if (!object.Equals(this.Entity.GHGRatingBackgroundColor, value))
                    {
						this.Entity.GHGRatingBackgroundColor = value;
                        base.AddConditionalIsDirty();
                        this.OnGHGRatingBackgroundColorChanged();
                    }

                    this.RaisePropertyChanged(() => this.GHGRatingBackgroundColor);
                }
            }
        }

        /// <summary>
        /// GHGRatingFontColor
        /// </summary>
        public string GHGRatingFontColor
        {
            get
            {
                return this.Entity == null ? null : this.Entity.GHGRatingFontColor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGHGRatingFontColorChanging(ref value);

                    if (!object.Equals(this.Entity.GHGRatingFontColor, value))
                    {
						this.Entity.GHGRatingFontColor = value;
                        base.AddConditionalIsDirty();
                        this.OnGHGRatingFontColorChanged();
                    }

                    this.RaisePropertyChanged(() => this.GHGRatingFontColor);
                }
            }
        }

        /// <summary>
        /// CIIRatingValue
        /// </summary>
        public decimal? CIIRatingValue
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CIIRatingValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingValueChanging(ref value);

                    // Uses the same decimal comparison as RightShipValue, so a change in scale
                    // alone is not a change.
                    if (!this.Entity.CIIRatingValue.Equals(value))
                    {
						this.Entity.CIIRatingValue = value;
                        base.AddConditionalIsDirty();
                        this.OnCIIRatingValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.CIIRatingValue);
                }
            }
        }

        /// <summary>
        /// CIIRatingGrade
        /// </summary>
        public string CIIRatingGrade
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CIIRatingGrade;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingGradeChanging(ref value);

                    if (!object.Equals(this.Entity.CIIRatingGrade, value))
                    {
						this.Entity.CIIRatingGrade = value;
                        base.AddConditionalIsDirty();
                        this.OnCIIRatingGradeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CIIRatingGrade);
                }
            }
        }

        /// <summary>
        /// CIIRatingColor
        /// </summary>
        public string CIIRatingColor
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CIIRatingColor;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIRatingColorChanging(ref value);

                    if (!object.Equals(this.Entity.CIIRatingColor, value))
                    {
						this.Entity.CIIRatingColor = value;
                        base.AddConditionalIsDirty();
                        this.OnCIIRatingColorChanged();
                    }

                    this.RaisePropertyChanged(() => this.CIIRatingColor);
                }
            }
        }

        /// <summary>
        /// CIIAttainedValue
        /// </summary>
        public decimal? CIIAttainedValue
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CIIAttainedValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIAttainedValueChanging(ref value);

                    if (!this.Entity.CIIAttainedValue.Equals(value))
                    {
						this.Entity.CIIAttainedValue = value;
                        base.AddConditionalIsDirty();
                        this.OnCIIAttainedValueChanged();
                    }

                    this.RaisePropertyChanged(() => this.CIIAttainedValue);
                }
            }
        }

        /// <summary>
        /// PLKIDRecordType
        /// </summary>
        public string PLKIDRecordType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PLKIDRecordType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPLKIDRecordTypeChanging(ref value);

                    if (!object.Equals(this.Entity.PLKIDRecordType, value))
                    {
						this.Entity.PLKIDRecordType = value;
                        base.AddConditionalIsDirty();
                        this.OnPLKIDRecordTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// VesselProfileType
        /// </summary>
        public string VesselProfileType
        {
            get
            {
                // OnInitialised maps this key to VesselProfileTypeIcon once; this setter does not
                // update the icon.
                return this.Entity == null ? null : this.Entity.VesselProfileType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselProfileTypeChanging(ref value);

                    if (!object.Equals(this.Entity.VesselProfileType, value))
                    {
						this.Entity.VesselProfileType = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselProfileTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselProfileType);
                }
            }
        }

        private string _vesselProfileTypeIcon;
        /// <summary>
        /// Filled once by OnInitialised and held in the view model only. It holds the
        /// GetDescription text of the mapped VesselProfileType member.
        /// </summary>
        public string VesselProfileTypeIcon { get { return this._vesselProfileTypeIcon; } set { base.Set(() => VesselProfileTypeIcon, ref _vesselProfileTypeIcon, value); } }

        /// <summary>
        /// LandingFormWithPortCount
        /// </summary>
        public Int32 LandingFormWithPortCount
        {
            get
            {
                // A null Entity reads as 0, and that 0 is what the with-port tile shows.
                return this.Entity == null ? default(Int32) : this.Entity.LandingFormWithPortCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLandingFormWithPortCountChanging(ref value);

                    if (!this.Entity.LandingFormWithPortCount.Equals(value))
                    {
						// The with-port tile copied this count at construction, so a new value
						// here does not change its ValueData.
						this.Entity.LandingFormWithPortCount = value;
                        base.AddConditionalIsDirty();
                        this.OnLandingFormWithPortCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.LandingFormWithPortCount);
                }
            }
        }

        /// <summary>
        /// LandingFormWithoutPortCount
        /// </summary>
        public Int32 LandingFormWithoutPortCount
        {
            get
            {
                return this.Entity == null ? default(Int32) : this.Entity.LandingFormWithoutPortCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLandingFormWithoutPortCountChanging(ref value);

                    if (!this.Entity.LandingFormWithoutPortCount.Equals(value))
                    {
						this.Entity.LandingFormWithoutPortCount = value;
                        base.AddConditionalIsDirty();
                        this.OnLandingFormWithoutPortCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.LandingFormWithoutPortCount);
                }
            }
        }

        /// <summary>
        /// LandingBasketItemCount
        /// </summary>
        public Int32 LandingBasketItemCount
        {
            get
            {
                return this.Entity == null ? default(Int32) : this.Entity.LandingBasketItemCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLandingBasketItemCountChanging(ref value);

                    if (!this.Entity.LandingBasketItemCount.Equals(value))
                    {
						// Like the other counts, the landing-basket tile keeps the number it was
						// built with.
						this.Entity.LandingBasketItemCount = value;
                        base.AddConditionalIsDirty();
                        this.OnLandingBasketItemCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.LandingBasketItemCount);
                }
            }
        }

        /// <summary>
        /// ExpectedReceiveItemCount
        /// </summary>
        public Int32 ExpectedReceiveItemCount
        {
            get
            {
                return this.Entity == null ? default(Int32) : this.Entity.ExpectedReceiveItemCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnExpectedReceiveItemCountChanging(ref value);

                    if (!this.Entity.ExpectedReceiveItemCount.Equals(value))
                    {
						this.Entity.ExpectedReceiveItemCount = value;
                        base.AddConditionalIsDirty();
                        this.OnExpectedReceiveItemCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.ExpectedReceiveItemCount);
                }
            }
        }

        /// <summary>
        /// POS_ID
        /// </summary>
        public string POS_ID
        {
            get
            {
                // A blank POS_ID disables the bad-weather rows, the agent load and the sea-passage
                // header. The port-services dialogs still open and pass it in a one-item list.
                return this.Entity == null ? null : this.Entity.POS_ID;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPOS_IDChanging(ref value);

                    if (!object.Equals(this.Entity.POS_ID, value))
                    {
						// The dialogs and the voyage-reporting navigation read POS_ID when opened,
						// so they see this new value. The weather rows, the TotalDistance swap and
						// the headers built at construction do not.
						this.Entity.POS_ID = value;
                        base.AddConditionalIsDirty();
                        this.OnPOS_IDChanged();
                    }

                    this.RaisePropertyChanged(() => this.POS_ID);
                }
            }
        }

        /// <summary>
        /// PLA_ID
        /// </summary>
        public string PLA_ID
        {
            get
            {
                // OnInitialised compares this with "SP" using string ==, which is ordinal and
                // case-sensitive, so "sp" takes the non-SP path.
                return this.Entity == null ? null : this.Entity.PLA_ID;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPLA_IDChanging(ref value);

                    if (!object.Equals(this.Entity.PLA_ID, value))
                    {
						this.Entity.PLA_ID = value;
                        base.AddConditionalIsDirty();
                        this.OnPLA_IDChanged();
                    }

                    this.RaisePropertyChanged(() => this.PLA_ID);
                }
            }
        }

        /// <summary>
        /// ActivityName
        /// </summary>
        public string ActivityName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ActivityName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActivityNameChanging(ref value);

                    if (!object.Equals(this.Entity.ActivityName, value))
                    {
						this.Entity.ActivityName = value;
                        base.AddConditionalIsDirty();
                        this.OnActivityNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        /// <summary>
        /// LatitudeDegree
        /// </summary>
        public Int32? LatitudeDegree
        {
            get
            {
                // LastEventPosition formats this with the other five coordinate parts and raises
                // no notification of its own when this changes.
                return this.Entity == null ? null : this.Entity.LatitudeDegree;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLatitudeDegreeChanging(ref value);

                    if (!this.Entity.LatitudeDegree.Equals(value))
                    {
						this.Entity.LatitudeDegree = value;
                        base.AddConditionalIsDirty();
                        this.OnLatitudeDegreeChanged();
                    }

                    this.RaisePropertyChanged(() => this.LatitudeDegree);
                }
            }
        }

        /// <summary>
        /// LatitudeMinute
        /// </summary>
        public Int32? LatitudeMinute
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LatitudeMinute;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLatitudeMinuteChanging(ref value);

                    if (!this.Entity.LatitudeMinute.Equals(value))
                    {
						this.Entity.LatitudeMinute = value;
                        base.AddConditionalIsDirty();
                        this.OnLatitudeMinuteChanged();
                    }

                    this.RaisePropertyChanged(() => this.LatitudeMinute);
                }
            }
        }

        /// <summary>
        /// LatitudeDirection
        /// </summary>
        public string LatitudeDirection
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LatitudeDirection;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLatitudeDirectionChanging(ref value);

                    if (!object.Equals(this.Entity.LatitudeDirection, value))
                    {
						this.Entity.LatitudeDirection = value;
                        base.AddConditionalIsDirty();
                        this.OnLatitudeDirectionChanged();
                    }

                    this.RaisePropertyChanged(() => this.LatitudeDirection);
                }
            }
        }

        /// <summary>
        /// LongitudeDegree
        /// </summary>
        public Int32? LongitudeDegree
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LongitudeDegree;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeDegreeChanging(ref value);

                    if (!this.Entity.LongitudeDegree.Equals(value))
                    {
						this.Entity.LongitudeDegree = value;
                        base.AddConditionalIsDirty();
                        this.OnLongitudeDegreeChanged();
                    }

                    this.RaisePropertyChanged(() => this.LongitudeDegree);
                }
            }
        }

        /// <summary>
        /// LongitudeMinute
        /// </summary>
        public Int32? LongitudeMinute
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LongitudeMinute;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeMinuteChanging(ref value);

                    if (!this.Entity.LongitudeMinute.Equals(value))
                    {
						this.Entity.LongitudeMinute = value;
                        base.AddConditionalIsDirty();
                        this.OnLongitudeMinuteChanged();
                    }

                    this.RaisePropertyChanged(() => this.LongitudeMinute);
                }
            }
        }

        /// <summary>
        /// LongitudeDirection
        /// </summary>
        public string LongitudeDirection
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LongitudeDirection;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeDirectionChanging(ref value);

                    if (!object.Equals(this.Entity.LongitudeDirection, value))
                    {
						this.Entity.LongitudeDirection = value;
                        base.AddConditionalIsDirty();
                        this.OnLongitudeDirectionChanged();
                    }

                    this.RaisePropertyChanged(() => this.LongitudeDirection);
                }
            }
        }

        /// <summary>
        /// FromPortId
        /// </summary>
        public string FromPortId
        {
            get
            {
                // The from-port dialog passes this as PortId with no fallback, so a blank value is
                // passed as it is.
                return this.Entity == null ? null : this.Entity.FromPortId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortIdChanging(ref value);

                    if (!object.Equals(this.Entity.FromPortId, value))
                    {
						this.Entity.FromPortId = value;
                        base.AddConditionalIsDirty();
                        this.OnFromPortIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromPortId);
                }
            }
        }

        /// <summary>
        /// FromPortName
        /// </summary>
        public string FromPortName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.FromPortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortNameChanging(ref value);

                    if (!object.Equals(this.Entity.FromPortName, value))
                    {
						this.Entity.FromPortName = value;
                        base.AddConditionalIsDirty();
                        this.OnFromPortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromPortName);
                }
            }
        }

        /// <summary>
        /// FromCntCode
        /// </summary>
        public string FromCntCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.FromCntCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromCntCodeChanging(ref value);

                    if (!object.Equals(this.Entity.FromCntCode, value))
                    {
						this.Entity.FromCntCode = value;
                        base.AddConditionalIsDirty();
                        this.OnFromCntCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromCntCode);
                }
            }
        }

        /// <summary>
        /// FromDate
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                // NavigateVoyageReporting uses only its date part. One month earlier becomes the
                // filter start, and one month later becomes the end when ToDate is null.
                return this.Entity == null ? null : this.Entity.FromDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromDateChanging(ref value);

                    if (!this.Entity.FromDate.Equals(value))
                    {
						this.Entity.FromDate = value;
                        base.AddConditionalIsDirty();
                        this.OnFromDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// ToPortId
        /// </summary>
        public string ToPortId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ToPortId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortIdChanging(ref value);

                    if (!object.Equals(this.Entity.ToPortId, value))
                    {
						this.Entity.ToPortId = value;
                        base.AddConditionalIsDirty();
                        this.OnToPortIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToPortId);
                }
            }
        }

        /// <summary>
        /// ToPortName
        /// </summary>
        public string ToPortName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ToPortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortNameChanging(ref value);

                    if (!object.Equals(this.Entity.ToPortName, value))
                    {
						this.Entity.ToPortName = value;
                        base.AddConditionalIsDirty();
                        this.OnToPortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToPortName);
                }
            }
        }

        /// <summary>
        /// ToCntCode
        /// </summary>
        public string ToCntCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ToCntCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToCntCodeChanging(ref value);

                    if (!object.Equals(this.Entity.ToCntCode, value))
                    {
						this.Entity.ToCntCode = value;
                        base.AddConditionalIsDirty();
                        this.OnToCntCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToCntCode);
                }
            }
        }

        /// <summary>
        /// ToDate
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                // When present, this alone sets the voyage filter end, one month after its date
                // part.
                return this.Entity == null ? null : this.Entity.ToDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToDateChanging(ref value);

                    if (!this.Entity.ToDate.Equals(value))
                    {
						this.Entity.ToDate = value;
                        base.AddConditionalIsDirty();
                        this.OnToDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// NextPortId
        /// </summary>
        public string NextPortId
        {
            get
            {
                // Read by GetToPortServicesDialog as the PortId when ToPortId is blank or
                // whitespace.
                return this.Entity == null ? null : this.Entity.NextPortId;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortIdChanging(ref value);

                    if (!object.Equals(this.Entity.NextPortId, value))
                    {
						this.Entity.NextPortId = value;
                        base.AddConditionalIsDirty();
                        this.OnNextPortIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.NextPortId);
                }
            }
        }

        /// <summary>
        /// NextPortName
        /// </summary>
        public string NextPortName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NextPortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortNameChanging(ref value);

                    if (!object.Equals(this.Entity.NextPortName, value))
                    {
						this.Entity.NextPortName = value;
                        base.AddConditionalIsDirty();
                        this.OnNextPortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.NextPortName);
                }
            }
        }

        /// <summary>
        /// NextCntCode
        /// </summary>
        public string NextCntCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NextCntCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextCntCodeChanging(ref value);

                    if (!object.Equals(this.Entity.NextCntCode, value))
                    {
						this.Entity.NextCntCode = value;
                        base.AddConditionalIsDirty();
                        this.OnNextCntCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.NextCntCode);
                }
            }
        }

        /// <summary>
        /// NextPortDate
        /// </summary>
        public DateTime? NextPortDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NextPortDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortDateChanging(ref value);

                    if (!this.Entity.NextPortDate.Equals(value))
                    {
						this.Entity.NextPortDate = value;
                        base.AddConditionalIsDirty();
                        this.OnNextPortDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.NextPortDate);
                }
            }
        }

        /// <summary>
        /// HasFromPortAlert
        /// </summary>
        public Boolean? HasFromPortAlert
        {
            get
            {
                return this.Entity == null ? null : this.Entity.HasFromPortAlert;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasFromPortAlertChanging(ref value);

                    if (!this.Entity.HasFromPortAlert.Equals(value))
                    {
						this.Entity.HasFromPortAlert = value;
                        base.AddConditionalIsDirty();
                        this.OnHasFromPortAlertChanged();
                    }

                    this.RaisePropertyChanged(() => this.HasFromPortAlert);
                }
            }
        }

        /// <summary>
        /// HasToPortAlert
        /// </summary>
        public Boolean? HasToPortAlert
        {
            get
            {
                return this.Entity == null ? null : this.Entity.HasToPortAlert;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasToPortAlertChanging(ref value);

                    if (!this.Entity.HasToPortAlert.Equals(value))
                    {
						this.Entity.HasToPortAlert = value;
                        base.AddConditionalIsDirty();
                        this.OnHasToPortAlertChanged();
                    }

                    this.RaisePropertyChanged(() => this.HasToPortAlert);
                }
            }
        }

        /// <summary>
        /// HasNextPortAlert
        /// </summary>
        public Boolean? HasNextPortAlert
        {
            get
            {
                // Counts toward IsToPortAlertVisible but not toward HasAlertTab of the to-port
                // dialog.
                return this.Entity == null ? null : this.Entity.HasNextPortAlert;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasNextPortAlertChanging(ref value);

                    if (!this.Entity.HasNextPortAlert.Equals(value))
                    {
						this.Entity.HasNextPortAlert = value;
                        base.AddConditionalIsDirty();
                        this.OnHasNextPortAlertChanged();
                    }

                    this.RaisePropertyChanged(() => this.HasNextPortAlert);
                }
            }
        }

        /// <summary>
        /// IsAgentAvailable
        /// </summary>
        public Boolean? IsAgentAvailable
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsAgentAvailable;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsAgentAvailableChanging(ref value);

                    if (!this.Entity.IsAgentAvailable.Equals(value))
                    {
                        this.Entity.IsAgentAvailable = value;
                        base.AddConditionalIsDirty();
                        this.OnIsAgentAvailableChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsAgentAvailable);
                }
            }
        }

        /// <summary>
        /// TotalDistance
        /// </summary>
        public decimal TotalDistance
        {
            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.TotalDistance;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalDistanceChanging(ref value);

                    if (!this.Entity.TotalDistance.Equals(value))
                    {
						// For SP rows OnInitialised writes Entity.TotalDistance directly,
						// bypassing this setter. That replacement calls no hook, marks nothing
						// dirty and raises no PropertyChanged for TotalDistance.
						this.Entity.TotalDistance = value;
                        base.AddConditionalIsDirty();
                        this.OnTotalDistanceChanged();
                    }

                    this.RaisePropertyChanged(() => this.TotalDistance);
                }
            }
        }

        /// <summary>
        /// DistanceTravelled
        /// </summary>
        public decimal DistanceTravelled
        {
            get
            {
                // For an SP row whose EOSP status is the Event key, OnInitialised copies this into
                // Entity.TotalDistance.
                return this.Entity == null ? default(decimal) : this.Entity.DistanceTravelled;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDistanceTravelledChanging(ref value);

                    if (!this.Entity.DistanceTravelled.Equals(value))
                    {
						this.Entity.DistanceTravelled = value;
                        base.AddConditionalIsDirty();
                        this.OnDistanceTravelledChanged();
                    }

                    this.RaisePropertyChanged(() => this.DistanceTravelled);
                }
            }
        }

        /// <summary>
        /// BerthStatus
        /// </summary>
        public string BerthStatus
        {
            get
            {
                // OnInitialised parses this through EnumsHelper and Enum.Parse to choose
                // BerthDateHeader. A later change here leaves that header as built.
                return this.Entity == null ? null : this.Entity.BerthStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBerthStatusChanging(ref value);

                    if (!object.Equals(this.Entity.BerthStatus, value))
                    {
						this.Entity.BerthStatus = value;
                        base.AddConditionalIsDirty();
                        this.OnBerthStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.BerthStatus);
                }
            }
        }

        /// <summary>
        /// BerthDate
        /// </summary>
        public DateTime? BerthDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.BerthDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBerthDateChanging(ref value);

                    if (!this.Entity.BerthDate.Equals(value))
                    {
						this.Entity.BerthDate = value;
                        base.AddConditionalIsDirty();
                        this.OnBerthDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.BerthDate);
                }
            }
        }

        /// <summary>
        /// UnBerthStatus
        /// </summary>
        public string UnBerthStatus
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UnBerthStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnBerthStatusChanging(ref value);

                    if (!object.Equals(this.Entity.UnBerthStatus, value))
                    {
						this.Entity.UnBerthStatus = value;
                        base.AddConditionalIsDirty();
                        this.OnUnBerthStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.UnBerthStatus);
                }
            }
        }

        /// <summary>
        /// UnBerthDate
        /// </summary>
        public DateTime? UnBerthDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.UnBerthDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnBerthDateChanging(ref value);

                    if (!this.Entity.UnBerthDate.Equals(value))
                    {
						this.Entity.UnBerthDate = value;
                        base.AddConditionalIsDirty();
                        this.OnUnBerthDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.UnBerthDate);
                }
            }
        }

        /// <summary>
        /// FaopStatus
        /// </summary>
        public string FaopStatus
        {
            get
            {
                return this.Entity == null ? null : this.Entity.FaopStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFaopStatusChanging(ref value);

                    if (!object.Equals(this.Entity.FaopStatus, value))
                    {
						this.Entity.FaopStatus = value;
                        base.AddConditionalIsDirty();
                        this.OnFaopStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.FaopStatus);
                }
            }
        }

        /// <summary>
        /// FaopDate
        /// </summary>
        public DateTime? FaopDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.FaopDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFaopDateChanging(ref value);

                    if (!this.Entity.FaopDate.Equals(value))
                    {
						this.Entity.FaopDate = value;
                        base.AddConditionalIsDirty();
                        this.OnFaopDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.FaopDate);
                }
            }
        }

        /// <summary>
        /// EospStatus
        /// </summary>
        public string EospStatus
        {
            get
            {
                // Read twice by OnInitialised. It is compared as a raw string with the Event key
                // value for the TotalDistance swap, and parsed into the enum for both EOSP
                // headers.
                return this.Entity == null ? null : this.Entity.EospStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEospStatusChanging(ref value);

                    if (!object.Equals(this.Entity.EospStatus, value))
                    {
						this.Entity.EospStatus = value;
                        base.AddConditionalIsDirty();
                        this.OnEospStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.EospStatus);
                }
            }
        }

        /// <summary>
        /// EospDate
        /// </summary>
        public DateTime? EospDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EospDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEospDateChanging(ref value);

                    if (!this.Entity.EospDate.Equals(value))
                    {
						this.Entity.EospDate = value;
                        base.AddConditionalIsDirty();
                        this.OnEospDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.EospDate);
                }
            }
        }

        /// <summary>
        /// PosType
        /// </summary>
        public string PosType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PosType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPosTypeChanging(ref value);

                    if (!object.Equals(this.Entity.PosType, value))
                    {
						this.Entity.PosType = value;
                        base.AddConditionalIsDirty();
                        this.OnPosTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PosType);
                }
            }
        }

        /// <summary>
        /// LastestEventDate
        /// </summary>
        public DateTime? LastestEventDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.LastestEventDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLastestEventDateChanging(ref value);

                    if (!this.Entity.LastestEventDate.Equals(value))
                    {
						this.Entity.LastestEventDate = value;
                        base.AddConditionalIsDirty();
                        this.OnLastestEventDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.LastestEventDate);
                }
            }
        }

        private string _eospSeapassageHeader;
        /// <summary>
        /// Set by OnInitialised only for SP rows with a non-blank POS_ID and an EOSP status of
        /// Event, Planned or blank.
        /// </summary>
        public string EospSeapassageHeader { get { return this._eospSeapassageHeader; } set { base.Set(() => EospSeapassageHeader, ref _eospSeapassageHeader, value); } }

        /// <summary>
        /// True when either the to-port or the next-port alert is true. Null counts as false. It is
        /// computed and gets no change notification of its own.
        /// </summary>
        public Boolean IsToPortAlertVisible
        {
            // For example, HasToPortAlert null and HasNextPortAlert true gives true, while both
            // null or false gives false.
            get { return (HasToPortAlert.HasValue && HasToPortAlert.Value) || (HasNextPortAlert.HasValue && HasNextPortAlert.Value); }
        }

        /// <summary>
        /// IsPortBadWeather
        /// </summary>
        public Boolean? IsPortBadWeather
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsPortBadWeather;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsPortBadWeatherChanging(ref value);

                    // OnInitialised adds the lay-day row only when this is exactly true; null and
                    // false add nothing. The setter does not rebuild the rows.
                    if (!this.Entity.IsPortBadWeather.Equals(value))
                    {
						this.Entity.IsPortBadWeather = value;
                        base.AddConditionalIsDirty();
                        this.OnIsPortBadWeatherChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsPortBadWeather);
                }
            }
        }

        #region Bad Weather and Delay Details

        /// <summary>
        /// Backing fields for the weather list and the four tiles. OnInitialised assigns the tiles
        /// once, through their properties.
        /// </summary>
        private List<EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel> _badWeatherDetails;
        private Data.LandingPageDetails _landingFormWithPort;
        private Data.LandingPageDetails _landingFormWithOutPort;
        private Data.LandingPageDetails _landingBasket;
        private Data.LandingPageDetails _expectedItemsToBeReturned;
        /// <summary>
        /// After OnInitialised, every row with a non-blank POS_ID has a list here, possibly empty.
        /// The SP list keeps only weather entries marked as a break in passage or a bad-weather
        /// alert, each wrapped with this view model's navigation context.
        /// </summary>
        public List<EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel> BadWeatherDetails { get { return this._badWeatherDetails; } set { base.Set(() => BadWeatherDetails, ref _badWeatherDetails, value); } }

        #endregion

        /// <summary>
        /// IsDelay
        /// </summary>
        public Boolean? IsDelay
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsDelay;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsDelayChanging(ref value);

                    // OnInitialised tests IsDelay == true, so null counts as false both when
                    // adding the delay row and when choosing the lay-day DistanceLog.
                    if (!this.Entity.IsDelay.Equals(value))
                    {
						this.Entity.IsDelay = value;
                        base.AddConditionalIsDirty();
                        this.OnIsDelayChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsDelay);
                }
            }
        }

        /// <summary>
        /// CharterCompany
        /// </summary>
        public string CharterCompany
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CharterCompany;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterCompanyChanging(ref value);

                    if (!object.Equals(this.Entity.CharterCompany, value))
                    {
						this.Entity.CharterCompany = value;
                        base.AddConditionalIsDirty();
                        this.OnCharterCompanyChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterCompany);
                }
            }
        }

        /// <summary>
        /// CharterVesselCode
        /// </summary>
        public string CharterVesselCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CharterVesselCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterVesselCodeChanging(ref value);

                    if (!object.Equals(this.Entity.CharterVesselCode, value))
                    {
						this.Entity.CharterVesselCode = value;
                        base.AddConditionalIsDirty();
                        this.OnCharterVesselCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterVesselCode);
                }
            }
        }

        /// <summary>
        /// CharterType
        /// </summary>
        public string CharterType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CharterType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterTypeChanging(ref value);

                    if (!object.Equals(this.Entity.CharterType, value))
                    {
						this.Entity.CharterType = value;
                        base.AddConditionalIsDirty();
                        this.OnCharterTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        /// <summary>
        /// CharterNumber
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CharterNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterNumberChanging(ref value);

                    if (!object.Equals(this.Entity.CharterNumber, value))
                    {
						this.Entity.CharterNumber = value;
                        base.AddConditionalIsDirty();
                        this.OnCharterNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }

        /// <summary>
        /// CharterVoyage
        /// </summary>
        public Int32? CharterVoyage
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CharterVoyage;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterVoyageChanging(ref value);

                    if (!this.Entity.CharterVoyage.Equals(value))
                    {
						this.Entity.CharterVoyage = value;
                        base.AddConditionalIsDirty();
                        this.OnCharterVoyageChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterVoyage);
                }
            }
        }

        public Data.LandingPageDetails LandingFormWithPort
        {
            get
            {
                return _landingFormWithPort;
            }
            set
            {
                // Assigns and raises PropertyChanged with no equality check, so assigning the same
                // tile again still notifies bindings.
                _landingFormWithPort = value;
                RaisePropertyChanged(() => LandingFormWithPort);
            }
        }

        public Data.LandingPageDetails LandingFormWithOutPort
        {
            get
            {
                return _landingFormWithOutPort;
            }
            set
            {
                // Uses the same unconditional assign-and-notify pattern as LandingFormWithPort.
                _landingFormWithOutPort = value;
                RaisePropertyChanged(() => LandingFormWithOutPort);
            }
        }

        public Data.LandingPageDetails LandingBasket
        {
            get
            {
                return _landingBasket;
            }
            set
            {
                _landingBasket = value;
                RaisePropertyChanged(() => LandingBasket);
            }
        }

        public Data.LandingPageDetails ExpectedItemsToBeReturned
        {
            get
            {
                return _expectedItemsToBeReturned;
            }
            set
            {
                _expectedItemsToBeReturned = value;
                RaisePropertyChanged(() => ExpectedItemsToBeReturned);
            }
        }

        #endregion

        #region - Additional Wrapper Properies -

        /// <summary>
        /// Rebuilt on each read from the six coordinate properties. With a null Entity every part
        /// is empty, and only the degree marks, minute marks and spacing remain.
        /// </summary>
        public String LastEventPosition
        {
            // Null parts format as empty text, so a missing coordinate still yields the
            // separators. For example, 12, 30 and N with 45, 15 and E gives "12°, 30' N 45°, 15'
            // E".
            get { return this.LatitudeDegree.ToString() + "°, " + this.LatitudeMinute.ToString() + "' " + this.LatitudeDirection + " " + this.LongitudeDegree.ToString() + "°, " + this.LongitudeMinute.ToString() + "' " + this.LongitudeDirection; }
        }

        /// <summary>
        /// OnInitialised sets the four date headers once from their status strings. Changing
        /// BerthStatus, UnBerthStatus, FaopStatus or EospStatus later does not refresh them.
        /// </summary>
        private string _eospDateHeader;
        public string EospDateHeader { get { return this._eospDateHeader; } set { base.Set(() => EospDateHeader, ref _eospDateHeader, value); } }

        private string _faopDateHeader;
        public string FaopDateHeader { get { return this._faopDateHeader; } set { base.Set(() => FaopDateHeader, ref _faopDateHeader, value); } }

        private string _berthDateHeader;
        public string BerthDateHeader { get { return this._berthDateHeader; } set { base.Set(() => BerthDateHeader, ref _berthDateHeader, value); } }

        private string _unBerthDateHeader;
        public string UnBerthDateHeader { get { return this._unBerthDateHeader; } set { base.Set(() => UnBerthDateHeader, ref _unBerthDateHeader, value); } }

        private EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard.VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        /// <summary>
        /// Held in the view model only; OnInitialised does not set it.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard.VesselSentinelScoreResponseViewModel VesselSentinelValue { get { return this._vesselSentinelValue; } set { base.Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); } }

        #endregion

        #region - Commands -

        private GalaSoft.MvvmLight.Command.RelayCommand _vesselMasterCommand;
        /// <summary>
        /// Commands are created lazily and cached, so bindings always receive the same instance.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand VesselMasterCommand { get { return this._vesselMasterCommand ?? (this._vesselMasterCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetVesselMaster)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _vesselDetailsCommand;
        /// <summary>
        /// These commands are built without a canExecute delegate, so MVVM Light's RelayCommand
        /// always reports them as executable. The VesselId checks live inside the handlers, and the
        /// port-services and operational index actions have none.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand VesselDetailsCommand { get { return this._vesselDetailsCommand ?? (this._vesselDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateVesselDetails)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigatePositionListCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigatePositionListCommand { get { return this._navigatePositionListCommand ?? (this._navigatePositionListCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigatePositionList)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateLandingFormBrowseViewCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateLandingFormBrowseViewCommand { get { return this._navigateLandingFormBrowseViewCommand ?? (this._navigateLandingFormBrowseViewCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateLandingFormBrowseView)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _openFromPortServicesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand OpenFromPortServicesCommand { get { return this._openFromPortServicesCommand ?? (this._openFromPortServicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenFromPortServices)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _showAgentInformationCommand;
        /// <summary>
        /// The handler starts the agent load without awaiting it, so the command returns before
        /// Agents is filled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowAgentInformationCommand { get { return this._showAgentInformationCommand ?? (this._showAgentInformationCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowAgentInformation)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _openToPortServicesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand OpenToPortServicesCommand { get { return this._openToPortServicesCommand ?? (this._openToPortServicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenToPortServices)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateVoyageReportingCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateVoyageReportingCommand { get { return this._navigateVoyageReportingCommand ?? (this._navigateVoyageReportingCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateVoyageReporting)); } }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewVOIDetailsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewVOIDetailsCommand { get { return this._viewVOIDetailsCommand?? (this._viewVOIDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewVOIDetails)); } }

        #endregion
        /// <summary>
        /// Each entity-backed property has one pair of hooks. The Changing hook gets the incoming
        /// value by ref before the comparison, and the Changed hook runs only after Entity was
        /// updated. Under the language rules, a partial void method with no implementing
        /// declaration, and every call to it, including its argument evaluation, is dropped.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnVesselImoNumberChanging(ref string value);
        partial void OnVesselImoNumberChanged();
        /// <summary>
        /// The hook's parameter is a plain Boolean, matching IsNextPositionAvailable, so it cannot
        /// receive null.
        /// </summary>
        partial void OnIsNextPositionAvailableChanging(ref Boolean value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref Int32? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnVesselProfileTypeChanging(ref string value);
        partial void OnVesselProfileTypeChanged();
        partial void OnLandingFormWithPortCountChanging(ref Int32 value);
        partial void OnLandingFormWithPortCountChanged();
        partial void OnLandingFormWithoutPortCountChanging(ref Int32 value);
        partial void OnLandingFormWithoutPortCountChanged();
        partial void OnLandingBasketItemCountChanging(ref Int32 value);
        partial void OnLandingBasketItemCountChanged();
        partial void OnExpectedReceiveItemCountChanging(ref Int32 value);
        partial void OnExpectedReceiveItemCountChanged();
        partial void OnPOS_IDChanging(ref string value);
        partial void OnPOS_IDChanged();
        partial void OnPLA_IDChanging(ref string value);
        partial void OnPLA_IDChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnLatitudeDegreeChanging(ref Int32? value);
        partial void OnLatitudeDegreeChanged();
        partial void OnLatitudeMinuteChanging(ref Int32? value);
        partial void OnLatitudeMinuteChanged();
        partial void OnLatitudeDirectionChanging(ref string value);
        partial void OnLatitudeDirectionChanged();
        partial void OnLongitudeDegreeChanging(ref Int32? value);
        partial void OnLongitudeDegreeChanged();
        partial void OnLongitudeMinuteChanging(ref Int32? value);
        partial void OnLongitudeMinuteChanged();
        partial void OnLongitudeDirectionChanging(ref string value);
        partial void OnLongitudeDirectionChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromCntCodeChanging(ref string value);
        partial void OnFromCntCodeChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToCntCodeChanging(ref string value);
        partial void OnToCntCodeChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnNextPortIdChanging(ref string value);
        partial void OnNextPortIdChanged();
        partial void OnNextPortNameChanging(ref string value);
        partial void OnNextPortNameChanged();
        partial void OnNextCntCodeChanging(ref string value);
        partial void OnNextCntCodeChanged();
        partial void OnNextPortDateChanging(ref DateTime? value);
        partial void OnNextPortDateChanged();
        partial void OnHasFromPortAlertChanging(ref Boolean? value);
        partial void OnHasFromPortAlertChanged();
        partial void OnHasToPortAlertChanging(ref Boolean? value);
        partial void OnHasToPortAlertChanged();
        partial void OnHasNextPortAlertChanging(ref Boolean? value);
        partial void OnHasNextPortAlertChanged();
        partial void OnIsAgentAvailableChanging(ref Boolean? value);
        partial void OnIsAgentAvailableChanged();
        /// <summary>
        /// Neither TotalDistance hook runs for the SP replacement in OnInitialised, which writes
        /// the entity field directly.
        /// </summary>
        partial void OnTotalDistanceChanging(ref decimal value);
        partial void OnTotalDistanceChanged();
        partial void OnDistanceTravelledChanging(ref decimal value);
        partial void OnDistanceTravelledChanged();
        partial void OnBerthStatusChanging(ref string value);
        partial void OnBerthStatusChanged();
        partial void OnBerthDateChanging(ref DateTime? value);
        partial void OnBerthDateChanged();
        partial void OnUnBerthStatusChanging(ref string value);
        partial void OnUnBerthStatusChanged();
        partial void OnUnBerthDateChanging(ref DateTime? value);
        partial void OnUnBerthDateChanged();
        partial void OnFaopStatusChanging(ref string value);
        partial void OnFaopStatusChanged();
        partial void OnFaopDateChanging(ref DateTime? value);
        partial void OnFaopDateChanged();
        partial void OnEospStatusChanging(ref string value);
        partial void OnEospStatusChanged();
        partial void OnEospDateChanging(ref DateTime? value);
        partial void OnEospDateChanged();
        partial void OnPosTypeChanging(ref string value);
        partial void OnPosTypeChanged();
        partial void OnLastestEventDateChanging(ref DateTime? value);
        partial void OnLastestEventDateChanged();
        /// <summary>
        /// These hooks run on later changes of the weather flags. The setters themselves do not
        /// rebuild the rows that OnInitialised built.
        /// </summary>
        partial void OnIsPortBadWeatherChanging(ref Boolean? value);
        partial void OnIsPortBadWeatherChanged();
        partial void OnIsDelayChanging(ref Boolean? value);
        partial void OnIsDelayChanged();
        partial void OnCharterCompanyChanging(ref string value);
        partial void OnCharterCompanyChanged();
        partial void OnCharterVesselCodeChanging(ref string value);
        partial void OnCharterVesselCodeChanged();
        partial void OnCharterTypeChanging(ref string value);
        partial void OnCharterTypeChanged();
        partial void OnCharterNumberChanging(ref string value);
        partial void OnCharterNumberChanged();
        partial void OnCharterVoyageChanging(ref Int32? value);
        partial void OnCharterVoyageChanged();
    }
}
