/*
 * Drives the Tanks tab of the engine log book for one vessel and log date: it loads tank readings
 * for the oil, fresh water and Marpol groups and links bilge and sludge discharge events to the
 * log book. Refresh fetches data in two parallel batches, because the second batch needs the log
 * book id, visibility flags and vessel data set by the first. After that it rebuilds both event
 * collections and fills them with linked events, or with candidate events from the environmental
 * manager if none are linked. Save gathers only dirty tank rows plus event association changes
 * into one log book entry, then resets the tab and recomputes its completion status.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    /// <summary>
    /// View model for the Tanks tab; Status is set from the tank values and the parent is notified
    /// through the callback given at construction.
    /// </summary>
    public class TanksTabViewModel : TabStatusItemViewModel
    {
        #region Fields
        private string _vesselName;
        private string _engineLogBookTypeId;
        /// <summary>
        /// Event associations loaded for the current log book; SaveTanksData appends new links to
        /// this list and flags removed links as deleted before sending it.
        /// </summary>
        private List<VesModuleAssociationDetail> _sludgeBilgeEvents;
        /// <summary>
        /// Holds the most recent environmental manager query result; both the bilge and the sludge
        /// loaders write to it.
        /// </summary>
        private List<LinkBilgeSludgeEventDetailResponse> _eventListFromEnvironment;
        /// <summary>
        /// Environmental manager control permissions passed into both event collections; an empty
        /// service response keeps the earlier value.
        /// </summary>
        private List<ControlPermission> _environmentManagerControlRights;
        /// <summary>
        /// Cached group layout for the tab; once it holds entries, GetGroupsVisibilityByTabId
        /// returns early and keeps the current flags and names.
        /// </summary>
        private List<ELBTabGroupResponse> _groupBoxResponse;
        private string _vesselId;
        private DateTime _logDate;
        /// <summary>
        /// Fallback log book id for saving, taken from dirty tank rows when no log book id came
        /// back for the date.
        /// </summary>
        private string _logBookId;
        /// <summary>
        /// Parent callback run after the completion status changes, so the parent can re-evaluate
        /// its own commands.
        /// </summary>
        private Action _parentRaiseCommandChanges;
        #endregion

        #region Observable Properties
        // Viewmodels
        private SpecialisedObservableCollection<TanksDataViewModel> _oilTanksCollection;
        /// <summary>
        /// Oil tank rows bound to the view; the loader replaces this collection on every refresh,
        /// and when the group is hidden it is left empty.
        /// </summary>
        public SpecialisedObservableCollection<TanksDataViewModel> OilTanksCollection
        {
            get { return _oilTanksCollection; }
            set { Set(() => OilTanksCollection, ref _oilTanksCollection, value); }
        }
        private SpecialisedObservableCollection<TanksDataViewModel> _marpolTanksCollection;
        public SpecialisedObservableCollection<TanksDataViewModel> MarpolTanksCollection
        {
            get { return _marpolTanksCollection; }
            set { Set(() => MarpolTanksCollection, ref _marpolTanksCollection, value); }
        }
        private SpecialisedObservableCollection<TanksDataViewModel> _freshWaterTanksCollection;
        public SpecialisedObservableCollection<TanksDataViewModel> FreshWaterTanksCollection
        {
            get { return _freshWaterTanksCollection; }
            set { Set(() => FreshWaterTanksCollection, ref _freshWaterTanksCollection, value); }
        }
        private List<string> _latitudeDirectionList;
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }
        private List<string> _longitudeDirectionList;
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }
        private EnvironmentSludgeBilgeEventCollectionViewModel _bilgeEventCollection;
        public EnvironmentSludgeBilgeEventCollectionViewModel BilgeEventCollection
        {
            get { return _bilgeEventCollection; }
            set { Set(() => BilgeEventCollection, ref _bilgeEventCollection, value); }
        }
        private EnvironmentSludgeBilgeEventCollectionViewModel _sludgeEventCollection;
        public EnvironmentSludgeBilgeEventCollectionViewModel SludgeEventCollection
        {
            get { return _sludgeEventCollection; }
            set { Set(() => SludgeEventCollection, ref _sludgeEventCollection, value); }
        }
        //dtos
        private EngineLogbookEventHeaderResponse _bilgeEventDetails;
        /// <summary>
        /// Header details for bilge water discharge events; set only when the group is visible and
        /// the service returns a non-null value.
        /// </summary>
        public EngineLogbookEventHeaderResponse BilgeEventDetails
        {
            get { return _bilgeEventDetails; }
            set { Set(() => BilgeEventDetails, ref _bilgeEventDetails, value); }
        }

        private EngineLogbookEventHeaderResponse _sludgeEventDetails;
        public EngineLogbookEventHeaderResponse SludgeEventDetails
        {
            get { return _sludgeEventDetails; }
            set { Set(() => SludgeEventDetails, ref _sludgeEventDetails, value); }
        }
        /// <summary>
        /// Time window derived from the first and last watch slots of the log date; it bounds the
        /// environmental events offered for linking.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _isTankWaterVisbile;
        private bool _isTankOilVisible;
        private bool _isTankMarpolVisible;
        private bool _isEROilResidueVisible;
        private bool _isERBilgeWaterVisible;
        private bool _isWaterMarpolTankVisibile;

        /// <summary>
        /// Visibility of the fresh water group, taken from the server group layout, or true when
        /// there is none.
        /// </summary>
        public bool IstankWaterVisible
        {
            get => _isTankWaterVisbile;
            set => Set(() => IstankWaterVisible, ref _isTankWaterVisbile, value);
        }

        public bool IsTankOilVisible
        {
            get => _isTankOilVisible;
            set => Set(() => IsTankOilVisible, ref _isTankOilVisible, value);
        }

        public bool IsTankMarpolVisible
        {
            get => _isTankMarpolVisible;
            set => Set(() => IsTankMarpolVisible, ref _isTankMarpolVisible, value);
        }

        public bool IsEROilResidueVisible
        {
            get => _isEROilResidueVisible;
            set => Set(() => IsEROilResidueVisible, ref _isEROilResidueVisible, value);
        }

        public bool IsERBilgeWaterVisible
        {
            get => _isERBilgeWaterVisible;
            set => Set(() => IsERBilgeWaterVisible, ref _isERBilgeWaterVisible, value);
        }

        /// <summary>
        /// True when either the fresh water group or the Marpol group is shown, so a container
        /// holding both can hide only when both are hidden.
        /// </summary>
        public bool IsWaterMarpolTankVisibile
        {
            get => _isWaterMarpolTankVisibile;
            set => Set(() => IsWaterMarpolTankVisibile, ref _isWaterMarpolTankVisibile, value);
        }

        /// <summary>
        /// Group titles start from the defaults below and are replaced by server group names
        /// whenever the layout lists that group.
        /// </summary>
        public string EROilResidueGroupName
        {
            get => _eROilResidueGroupName;
            set => Set(() => EROilResidueGroupName, ref _eROilResidueGroupName, value);
        }

        public string ErBilgeWaterGroupboxName
        {
            get => _erBilgeWaterGroupboxName;
            set => Set(() => ErBilgeWaterGroupboxName, ref _erBilgeWaterGroupboxName, value);
        }

        public string TankWaterGroupboxName
        {
            get => _tankWaterGroupboxName;
            set => Set(() => TankWaterGroupboxName, ref _tankWaterGroupboxName, value);
        }

        public string TankOilGroupboxName
        {
            get => _tankOilGroupboxName;
            set => Set(() => TankOilGroupboxName, ref _tankOilGroupboxName, value);
        }

        public string TankMarpolGroupboxName
        {
            get => _tankMarpolGroupboxName;
            set => Set(() => TankMarpolGroupboxName, ref _tankMarpolGroupboxName, value);
        }

        private string _eROilResidueGroupName = "ER Oil Residue (Sludge)";
        private string _erBilgeWaterGroupboxName = "ER Oily Bilge Water";
        private string _tankWaterGroupboxName = "Tank Level For Water";
        private string _tankOilGroupboxName = "Tank Level For Oil";
        private string _tankMarpolGroupboxName = "Tank Level For Marpol";

        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Runtime constructor; the callback lets this tab ask its parent to re-query command state
        /// after a status change.
        /// </summary>
        public TanksTabViewModel(INavigationContext navigationContext, string tabTitle, Action parentRaiseCommandChanges) : base(navigationContext, tabTitle)
        {
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Designer constructor that fills sample tank rows with no change callback so a design
        /// surface has something to render.
        /// </summary>
        public TanksTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "TANKS")
        {
            // This constructor will only be used when DesignerProperties.GetIsInDesignMode
            if (IsInDesignMode)
            {
                // Sample of initialization
                OilTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Main Engine Sump 1", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Main Engine Sump 2", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Diesel Oil Sump 1", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Diesel Oil Sump 2", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Cam Shaft 1", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Cam Shaft 2", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. or D.O.F.V. Cooling 1", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. or D.O.F.V. Cooling 2", null));
                OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Stern Tube Drain", null));
                FreshWaterTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. Tanks 1", null));
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. Tanks 2", null));
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. Tanks 3", null));
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "F.W. Tanks 4", null));
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "M/E Expansion TK", null));
                FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, "D/G Expansion TK", null));
                MarpolTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
                MarpolTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Marpol Tank Name 1", null));
                MarpolTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Marpol Tank Name 2", null));
                MarpolTanksCollection.Add(new TanksDataViewModel(NavigationContext, "Marpol Tank Name 3", null));
            }

            // These direction lists are filled outside the design-mode check, so they exist
            // whenever this constructor runs; the runtime constructor does not set them.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        #endregion


        #region Private Methods



        /// <summary>
        /// Get the visibility and names of the group boxes for the tab
        /// </summary>
        private async Task GetGroupsVisibilityByTabId(CancellationToken cancelToken)
        {
            // Layout is fetched once per view model instance; later refreshes keep the flags from
            // the first successful load.
            if (_groupBoxResponse != null && _groupBoxResponse.Any()) return;
            // Starts as an empty list so that a cancelled call leaves the cache empty and the next
            // refresh tries again.
            _groupBoxResponse = new List<ELBTabGroupResponse>();
            AddIsBusy();
            try
            {

                // The request carries the vessel and the key of the Tanks tab, so the response
                // lists only this tab's groups.
                _groupBoxResponse = await VMService.DataService.VesselServiceCoreAPI.GetGroupsVisibilityByTabId(new GetELBVesselParameterRequest()
                {
                    VesselId = _vesselId,
                    TabId = EngineLogBookTabStructure.Tanks.GetKeyValue()
                }, cancelToken);


            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each known group id that appears in the response sets its title and visibility; a
            // group missing from a non-empty response keeps its current values.
            if (_groupBoxResponse != null && _groupBoxResponse.Any())
            {
                // Any is checked first so that FirstOrDefault cannot return null here; when an id
                // appears twice, the first entry wins.
                if (_groupBoxResponse.Any(x => x.GroupId == EngineLogBookParameterGroups.TanksOil.GetKeyValue()))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EngineLogBookParameterGroups.TanksOil.GetKeyValue());
                    TankOilGroupboxName = response.GroupName;
                    IsTankOilVisible = response.IsActive;
                }
                if (_groupBoxResponse.Any(x => x.GroupId == EngineLogBookParameterGroups.TanksFreshWater.GetKeyValue()))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EngineLogBookParameterGroups.TanksFreshWater.GetKeyValue());
                    TankWaterGroupboxName = response.GroupName;
                    IstankWaterVisible = response.IsActive;
                }
                if (_groupBoxResponse.Any(x => x.GroupId == EngineLogBookParameterGroups.TanksMarpol.GetKeyValue()))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EngineLogBookParameterGroups.TanksMarpol.GetKeyValue());
                    TankMarpolGroupboxName = response.GroupName;
                    IsTankMarpolVisible = response.IsActive;
                }
                if (_groupBoxResponse.Any(x => x.GroupId == EngineLogBookParameterGroups.TanksOilResidue.GetKeyValue()))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EngineLogBookParameterGroups.TanksOilResidue.GetKeyValue());
                    EROilResidueGroupName = response.GroupName;
                    IsEROilResidueVisible = response.IsActive;
                }
                if (_groupBoxResponse.Any(x => x.GroupId == EngineLogBookParameterGroups.TanksBilgeWater.GetKeyValue()))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EngineLogBookParameterGroups.TanksBilgeWater.GetKeyValue());
                    ErBilgeWaterGroupboxName = response.GroupName;
                    IsERBilgeWaterVisible = response.IsActive;
                }
            }
            else
            {
                // With no layout data all five groups are shown; the title fields keep their
                // built-in defaults.
                IsTankOilVisible = true;
                IsTankMarpolVisible = true;
                IstankWaterVisible = true;
                IsERBilgeWaterVisible = true;
                IsEROilResidueVisible = true;
            }
            // Example: water hidden and Marpol shown gives true; the combined flag is false only
            // when both groups are hidden.
            IsWaterMarpolTankVisibile = IstankWaterVisible || IsTankMarpolVisible;
        }

        /// <summary>
        /// Get List of Sludge Bilge Event Details in VesModuleAssociation 
        /// </summary>
        private async Task GetSludgeBilgeLinkedEventDetailsInVesModuleAssociation(CancellationToken cancelToken)
        {
            // Stays null when the guard below skips the call; the code after the try block then
            // creates an empty list.
            List<VesModuleAssociationDetail> response = null;

            AddIsBusy();
            try
            {
                // The call needs both the vessel id and the log book id from
                // GetEngineLogbookDetails, and it is skipped when both event groups are hidden.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_engineLogBookTypeId) && (IsEROilResidueVisible || IsERBilgeWaterVisible))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetELBLinkedEnvManEventDetail(new EngineLogbookLogDateRequest()
                    {
                        VesselId = _vesselId,
                        EngineLogbookId = _engineLogBookTypeId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            // Either branch leaves _sludgeBilgeEvents non-null, which
            // ConvertSludgeBilgeEventsDetails needs before it will add or flag anything.
            if (response != null && response.Any())
            {
                _sludgeBilgeEvents = new List<VesModuleAssociationDetail>();
                _sludgeBilgeEvents.AddRange(response);
            }
            else
            {
                _sludgeBilgeEvents = new List<VesModuleAssociationDetail>();
            }
        }

        /// <summary>
        /// Get the EngineLogbook Details By LogDate
        /// </summary>
        private async Task GetEngineLogbookDetails(CancellationToken cancelToken)
        {
            // A cancelled call leaves this null, so the log book id below becomes null as well.
            EngineLogbookLogDateResponse response = null;
            AddIsBusy();
            try
            {

                response = await VMService.DataService.VesselServiceCoreAPI
                                       .GetEngineLogbookByLogDate(new EngineLogbookLogDateRequest()
                                       {
                                           VesselId = _vesselId,
                                           EngineLogbookDate = _logDate
                                       }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // When no log book exists for the date, _engineLogBookTypeId is cleared and the
            // save falls back to _logBookId.
            _logBookId = null;
            // The log book id comes from this date's lookup; a null response clears it so that
            // saving falls back to an id taken from tank rows.
            _engineLogBookTypeId = response?.EngineLogbookId;
        }

        /// <summary>
        /// Get Bilge Sludge EVent details Linked to EngineLogbook
        /// </summary>
        private async Task GetLinkedSludgeBilgeEventDetails(CancellationToken cancelToken)
        {
            // Linked events are requested only when a log book exists and at least one event group
            // is visible; otherwise the code falls back to environmental candidates.
            List<LinkBilgeSludgeEventDetailResponse> response = null;
            AddIsBusy();
            try
            {
                // Depends on _engineLogBookTypeId from the first Refresh batch and on the
                // visibility flags from the group layout.
                if (!string.IsNullOrWhiteSpace(_engineLogBookTypeId) && (IsEROilResidueVisible || IsERBilgeWaterVisible))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI
                                       .GetLinkedSludgeBilgeEventDetailToELB(_engineLogBookTypeId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // Linked events are split by discharge type. Example: three results with EntIds bilge,
            // sludge, bilge put two rows in the bilge collection and one in the sludge collection.
            if (response != null && response.Any())
            {
                // Both collections must already exist; Refresh creates them before calling this
                // method.
                BilgeEventCollection.AddRange(response.Where(x => x.EntId == DischargeTypeMaster.BilgeWaterDischarge.GetKeyValue()).Select(x => new LinkBilgeSludgeEventDetailResponseViewModel(x, NavigationContext)));
                SludgeEventCollection.AddRange(response.Where(x => x.EntId == DischargeTypeMaster.SludgeDischarge.GetKeyValue()).Select(x => new LinkBilgeSludgeEventDetailResponseViewModel(x, NavigationContext)));
            }
            else
            {
                // With nothing linked yet, events in the watch window are loaded from the
                // environmental manager and shown as preselected.
                await GetSludgeBilgeEventDetailFromEnvironment(cancelToken);
            }
            // Event counts are recomputed after either path so that the group headers match the
            // rows just added.
            if (BilgeEventCollection != null)
            {
                BilgeEventCollection.UpdateEventCount();
            }
            if (SludgeEventCollection != null)
            {
                SludgeEventCollection.UpdateEventCount();
            }
        }


        /// <summary>
        /// Get Log Book Watch Details for Date
        /// </summary>
        private async Task GetLogBookWatchDetails(CancellationToken cancelToken)
        {
            // Watch slots for the date give the window used to search environmental events; when
            // there are no slots, the earlier window is kept.
            List<LogBookWatchDetail> logBookWatch = null;
            AddIsBusy();
            try
            {

                logBookWatch = await VMService.DataService.VesselServiceCoreAPI
                                       .GetLogBookWatchDetail(new EngineLogDetailsRequest()
                                       {
                                           VesselId = _vesselId,
                                           LogDate = _logDate
                                       }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the hour part of each slot text is used. Example: first slot "00:00-04:00" and
            // last slot "20:00-24:00" give _fromDate = LogDate + 0 h and _toDate = LogDate + 24 h.
            if (logBookWatch != null && logBookWatch.Any())
            {
                // The from time comes from the left side of the first slot's "start-end" text;
                // minutes after the colon are ignored.
                var strFromDate = logBookWatch.Select(x => x.TimeSlotDescription).FirstOrDefault();
                var timeSlotFromDate = strFromDate.Split('-');
                var strFromTime = timeSlotFromDate[0].Split(':');
                // The hour is added to that slot's own LogDate, so a window can run past midnight
                // when the slot dates differ.
                _fromDate = logBookWatch.Select(x => x.LogDate).FirstOrDefault().AddHours(Convert.ToDouble(strFromTime[0].Trim()));
                var strToDate = logBookWatch.Select(x => x.TimeSlotDescription).LastOrDefault();
                var timeSlotToDate = strToDate.Split('-');
                // The to time comes from the right side of the last slot's text, index 1 after
                // splitting on '-'.
                var strToTime = timeSlotToDate[1].Split(':');
                _toDate = logBookWatch.Select(x => x.LogDate).LastOrDefault().AddHours(Convert.ToDouble(strToTime[0].Trim()));
            }
        }

        /// <summary>
        /// Loads bilge discharge header details only when the bilge group is visible; when it is
        /// hidden, BilgeEventDetails keeps its earlier value.
        /// </summary>
        private async Task GetBilgeEventDetail(CancellationToken token)
        {
            // Check if visible
            if (!_isERBilgeWaterVisible) return;

            EngineLogbookEventHeaderResponse response = null;
            AddIsBusy();
            try
            {
                // The attribute lookup picks the bilge water header; GetSludgeEventDetail makes
                // the same call with the sludge attribute.
                response = await VMService.DataService.VesselServiceCoreAPI.GetELBEventHeaderDetail(new GetELBEventHeaderDetailRequest() { Attribute = EnvironmentAttributeLookup.BilgeWaterDischarge }, token);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or cancelled response leaves the previous header in place instead of clearing
            // it.
            if (null != response)
            {
                BilgeEventDetails = response;
            }
        }

        /// <summary>
        /// Sludge counterpart of GetBilgeEventDetail, gated on the oil residue group being visible.
        /// </summary>
        private async Task GetSludgeEventDetail(CancellationToken token)
        {
            // Check if visible
            if (!IsEROilResidueVisible) return;
            EngineLogbookEventHeaderResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetELBEventHeaderDetail(new GetELBEventHeaderDetailRequest() { Attribute = EnvironmentAttributeLookup.SludgeDischarge }, token);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (null != response)
            {
                SludgeEventDetails = response;
            }
        }


        /// <summary>
        /// This method is for getting the OilTank Parameter in by group
        /// </summary>
        private async Task GetOilTankParameters(CancellationToken cancelToken)
        {
            // The collection is replaced before the visibility check, so a hidden group still ends
            // with an empty, non-null collection for SetTabCompletionStatus and the save path.
            OilTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
            // This runs after GetGroupsVisibilityByTabId has set the flag; Refresh orders its
            // batches for that reason.
            if (!IsTankOilVisible) return;
            // No local try block here: cancellation propagates to Refresh's handler, and the
            // collection stays empty.
            List<EngineLogBookParameter> oilTankParameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest()
            {
                VesselId = _vesselId,
                ParameterGroup = EngineLogBookParameterGroups.TanksOil,
                LogDate = _logDate
            }, cancelToken);
            if (oilTankParameters != null)
            {
                foreach (var parameter in oilTankParameters)
                {
                    // Each row keeps its parameter and detail ids for saving, gets
                    // RaiseCommandChanges so edits update Save and Cancel, and takes the tab's
                    // read-only state.
                    OilTanksCollection.Add(new TanksDataViewModel(NavigationContext, parameter.ParameterName, RaiseCommandChanges)
                    {
                        MeasurementUnit = parameter.MeasurementUnit,
                        ParameterValue = parameter.ParameterValue,
                        ComponentId = parameter.ComponentId,
                        ParameterId = parameter.ParameterId,
                        EngineLogBookId = parameter.EngineLogBookId,
                        EngineLogBookDetailId = parameter.EngineLogBookDetailId,
                        IsLoaded = true,
                        IsTanksReadOnly = IsTabReadOnly,
                    });
                }
            }

        }

        /// <summary>
        /// This method is for getting the FreshWater Tank Parameter in by group
        /// </summary>
        private async Task GetFreshWaterTankParameters(CancellationToken cancelToken)
        {
            // Same pattern as the oil loader, for the fresh water group: reset, visibility check,
            // then one row per returned parameter.
            FreshWaterTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
            if (!IstankWaterVisible) return;
            List<EngineLogBookParameter> waterTankParameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest()
            {
                VesselId = _vesselId,
                ParameterGroup = EngineLogBookParameterGroups.TanksFreshWater,
                LogDate = _logDate
            }, cancelToken);
            if (waterTankParameters != null)
            {
                foreach (var parameter in waterTankParameters)
                {
                    FreshWaterTanksCollection.Add(new TanksDataViewModel(NavigationContext, parameter.ParameterName, RaiseCommandChanges)
                    {
                        MeasurementUnit = parameter.MeasurementUnit,
                        ParameterValue = parameter.ParameterValue,
                        ComponentId = parameter.ComponentId,
                        ParameterId = parameter.ParameterId,
                        EngineLogBookId = parameter.EngineLogBookId,
                        EngineLogBookDetailId = parameter.EngineLogBookDetailId,
                        IsLoaded = true,
                        IsTanksReadOnly = IsTabReadOnly,
                    });
                }
            }

        }

        /// <summary>
        /// This method is for getting the MarpolTank Parameter in by group
        /// </summary>
        private async Task GetMarpolTankParameters(CancellationToken cancelToken)
        {
            // Same pattern as the oil loader, for the Marpol group.
            MarpolTanksCollection = new SpecialisedObservableCollection<TanksDataViewModel>();
            if (!IsTankMarpolVisible) return;
            List<EngineLogBookParameter> marpolTankParameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest()
            {
                VesselId = _vesselId,
                ParameterGroup = EngineLogBookParameterGroups.TanksMarpol,
                LogDate = _logDate
            }, cancelToken);
            if (marpolTankParameters != null)
            {
                foreach (var parameter in marpolTankParameters)
                {
                    MarpolTanksCollection.Add(new TanksDataViewModel(NavigationContext, parameter.ParameterName, RaiseCommandChanges)
                    {
                        MeasurementUnit = parameter.MeasurementUnit,
                        ParameterValue = parameter.ParameterValue,
                        ComponentId = parameter.ComponentId,
                        ParameterId = parameter.ParameterId,
                        EngineLogBookId = parameter.EngineLogBookId,
                        EngineLogBookDetailId = parameter.EngineLogBookDetailId,
                        IsLoaded = true,
                        IsTanksReadOnly = IsTabReadOnly,
                    });
                }
            }

        }

        /// <summary>
        /// Opens the oily water separator entry screen through module navigation with this tab's
        /// navigation context.
        /// </summary>
        public void AddOilyWaterSeparator()
        {
            VMService.ModuleNavigationService.EngineLogBook.NavigateAddOilyWaterSeparator(NavigationContext);
        }

        /// <summary>
        /// Opens the incinerator entry screen through module navigation with this tab's navigation
        /// context.
        /// </summary>
        public void AddIncinerator()
        {
            VMService.ModuleNavigationService.EngineLogBook.NavigateAddIncinerator(this.NavigationContext);
        }

        /// <summary>
        /// This method is for Saving the Tanks details
        /// </summary>
        private async void SaveTanksData()
        {
            // Only rows marked dirty are sent; unchanged tank readings are left out of the save
            // request.
            List<ElbLogBookDetail> listOfDataToSave = new List<ElbLogBookDetail>();

            // These calls also set _logBookId from any dirty row that carries a log book id,
            // before LogId is chosen below.
            ConvertTanksDataToEngineLogBookDetail(OilTanksCollection, ref listOfDataToSave);
            ConvertTanksDataToEngineLogBookDetail(FreshWaterTanksCollection, ref listOfDataToSave);
            ConvertTanksDataToEngineLogBookDetail(MarpolTanksCollection, ref listOfDataToSave);

            // Event changes are merged into _sludgeBilgeEvents, with bilge links tagged with the
            // oily bilge water association type and sludge links with the oily residue type.
            ConvertSludgeBilgeEventsDetails(BilgeEventCollection, VesselModuleAssociationType.EngineRoomOilyBilgeWater.GetKeyValue(), ref _sludgeBilgeEvents);
            ConvertSludgeBilgeEventsDetails(SludgeEventCollection, VesselModuleAssociationType.EngineRoomOilyResided.GetKeyValue(), ref _sludgeBilgeEvents);

            UpdateResponse<List<EngineLogBookMain>> saveResponse = null;
            // The current token is swapped for a fresh one created in the save call, so this save
            // does not run under the token of an earlier load.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            List<EngineLogBookMain> listOfEngineLogBook = new List<EngineLogBookMain>();
            // The log book found for the date takes priority; when it is null, the id taken from
            // dirty tank rows is used.
            listOfEngineLogBook.Add(new EngineLogBookMain()
            {
                LogId = _engineLogBookTypeId ?? _logBookId,
                LogDate = _logDate,
                VesselId = _vesselId
            });
            // The list holds exactly one entry; the loop attaches the tank details and any event
            // associations to it.
            foreach (var item in listOfEngineLogBook)
            {
                item.ElbLogBookDetails = new List<ElbLogBookDetail>();
                item.ElbLogBookDetails.AddRange(listOfDataToSave);
                // LinkedEventDetail stays unset when there are no associations to send.
                if (_sludgeBilgeEvents != null && _sludgeBilgeEvents.Any())
                {
                    item.LinkedEventDetail = new List<VesModuleAssociationDetail>();
                    item.LinkedEventDetail.AddRange(_sludgeBilgeEvents);
                }
            }
            try
            {
                // SaveTanksData is async void, so cancellation is caught here and any other
                // exception is not returned to the command caller.
                saveResponse = await VMService.DataService.VesselServiceCoreAPI
                                        .SaveEngineLogBook(listOfEngineLogBook, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, including after cancellation, skips the alert and leaves dirty
            // state unchanged so the user can try again.
            if (saveResponse != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Tanks entries saved successfully.");
                // Clears dirty flags and reloads the tab, then the status is recomputed and
                // reported to the parent.
                ResetTanksTab();
                SetTabCompletionStatus();
            }
        }

        /// <summary>
        /// Merges the rows of one event collection into the association list under the given
        /// association type id; a null list or collection does nothing.
        /// </summary>
        public void ConvertSludgeBilgeEventsDetails(EnvironmentSludgeBilgeEventCollectionViewModel eventsList, string associationId,
            ref List<VesModuleAssociationDetail> _sludgeBilgeEvents)
        {
            // Rows with a VmaId that are not deleted, and rows without a VmaId that are deleted,
            // need no change and fall through both branches.
            if (_sludgeBilgeEvents != null && eventsList != null)
            {
                // Rows are processed in collection order; each one can at most add one entry or
                // flag one existing entry.
                foreach (var item in eventsList)
                {
                    // New
                    if (string.IsNullOrWhiteSpace(item.VmaId) && !item.IsDeleted)
                    {
                        // A row without a VmaId is new: it becomes a log book to environmental
                        // manager link whose RelatedId is the event's EnhId.
                        _sludgeBilgeEvents.Add(new VesModuleAssociationDetail()
                        {
                            VmaId = item.VmaId,
                            VesId = _vesselId,
                            SourceName = VesselModuleAssociationTable.EngineLogbook.GetKeyValue(),
                            RelatedTo = VesselModuleAssociationTable.EnvironmentalManager.GetKeyValue(),
                            AssociationTypeId = associationId,
                            RelatedId = item.EnhId,
                            IsDeleted = false
                        });
                    }
                    // Delete event
                    else if (!string.IsNullOrWhiteSpace(item.VmaId) && item.IsDeleted)
                    {
                        // No need to delete if not in the tabs
                        if (_sludgeBilgeEvents != null && _sludgeBilgeEvents.Any(x => x.VmaId == item.VmaId && !x.IsDeleted && x.AssociationTypeId == associationId))
                        {
                            // Reached only when an active link with this VmaId and association
                            // type exists; the first match by VmaId is the one flagged as deleted.
                            var sludgeBilgeEventDetail = _sludgeBilgeEvents.FirstOrDefault(x => x.VmaId == item.VmaId);
                            if (sludgeBilgeEventDetail != null)
                                sludgeBilgeEventDetail.IsDeleted = true;
                        }

                    }
                }
            }



        }

        /// <summary>
        /// This method is for converting TankParameterData to EngineLogBookDetail 
        /// </summary>
        /// <param name="listOfData"></param>
        /// <param name="listOfDataToSave"></param>
        public void ConvertTanksDataToEngineLogBookDetail(SpecialisedObservableCollection<TanksDataViewModel> listOfData, ref List<ElbLogBookDetail> listOfDataToSave)
        {
            // Appends one detail per dirty row to the caller's list; a null collection or list
            // adds nothing.
            if (listOfData != null && listOfDataToSave != null)
            {
                // Only rows with IsDirty set are converted, so untouched rows never overwrite
                // stored values.
                foreach (var item in listOfData.Where(x => x.IsDirty))
                {
                    // Required on save in case there is no tanks data
                    if (item.EngineLogBookId != null)
                    {
                        // The last dirty row with a log book id wins; this gives the save a LogId
                        // when the date lookup returned none.
                        _logBookId = item.EngineLogBookId;
                    }

                    // A null ParameterValue is sent as null, and LogBookDetailId is null for rows
                    // that have no stored detail yet.
                    listOfDataToSave.Add(new ElbLogBookDetail()
                    {
                        LogBookDetailId = item.EngineLogBookDetailId,
                        VesselParameterId = item.ParameterId,
                        ParameterValue = item.ParameterValue
                    });
                }
            }
        }

        /// <summary>
        /// This method is for Can save Tank Data
        /// </summary>
        bool CanSave()
        {
            // Save is enabled by any dirty navigation context or by any dirty row in either event
            // collection, which lets event-only edits be saved.
            return (NavigationContext != null && NavigationContext.IsDirty) || (SludgeEventCollection != null && SludgeEventCollection.Any(x => x.IsDirty))
                || (BilgeEventCollection != null && BilgeEventCollection.Any(x => x.IsDirty));
        }

        /// <summary>
        /// This method is for Cancel Tank Data
        /// </summary>
        void Cancel()
        {
            // Cancel discards edits by clearing dirty state and reloading from the service.
            ResetTanksTab();
        }

        /// <summary>
        /// Dirty flags are cleared before Refresh so that reloaded rows and command checks start
        /// from a clean state.
        /// </summary>
        private void ResetTanksTab()
        {
            // Clears the dirty flags on tank rows and on this tab's navigation context and its
            // parent.
            ClearIsDirtyTanksTab();
            // Refresh is async void, so it returns at its first await and RaiseCommandChanges
            // below runs before the reload finishes.
            Refresh(Parameter);
            // Re-queries Save and Cancel right away, so both turn off once the dirty flags are
            // cleared.
            RaiseCommandChanges();
        }

        /// <summary>
        /// This method is for Can cancel
        /// </summary>
        bool CanCancel()
        {
            // Cancel looks only at the navigation context, unlike CanSave, which also counts dirty
            // event rows.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// This method is for clear is dirty in TanksTabList
        /// </summary>
        private void ClearIsDirtyTanksTab()
        {
            //Oil
            ClearIsDirtyParameterGroup(OilTanksCollection);
            //FreshWater
            ClearIsDirtyParameterGroup(FreshWaterTanksCollection);
            //Marpol
            ClearIsDirtyParameterGroup(MarpolTanksCollection);

            // The parent context is cleared only when this tab's context is dirty and the parent
            // is dirty too.
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                if (this.NavigationContext.ParentNavigationContext != null && this.NavigationContext.ParentNavigationContext.IsDirty)
                {
                    // Clearing the parent as well lets the parent's dirty indicator drop once this
                    // tab has been saved or cancelled.
                    this.NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                this.NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        ///  This method is for clear is dirty of ParameterGroup
        /// </summary>
        /// <param name="listOfParameter"></param>
        private void ClearIsDirtyParameterGroup(SpecialisedObservableCollection<TanksDataViewModel> listOfParameter)
        {
            // Expects a non-null collection; the tank loaders always assign one during Refresh.
            foreach (var item in listOfParameter)
            {
                item.ClearIsDirty();
            }
        }

        /// <summary>
        /// This method is for Raising the changes in Save/Cancel Command
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Either command may not exist yet because the command getters create them lazily; a
            // missing command is skipped.
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private void SetTabCompletionStatus()
        {
            bool oilFreshwaterMarpol = false;
            // Only visible groups count. A group with at least one value means work has begun.
            if ((IsTankOilVisible && OilTanksCollection.Any(x => x.ParameterValue != null)) || (IsTankMarpolVisible && MarpolTanksCollection.Any(x => x.ParameterValue != null)) || (IstankWaterVisible && FreshWaterTanksCollection.Any(x => x.ParameterValue != null)))
            {
                //any has value
                oilFreshwaterMarpol = true;
            }

            if (oilFreshwaterMarpol)
            {
                // Example: oil visible with three tanks, two with values and one null, gives
                // Progress; when every visible row has a value the result is Complete.
                Status = ((IsTankOilVisible && OilTanksCollection.Any(x => x.ParameterValue == null)) || (IsTankMarpolVisible && MarpolTanksCollection.Any(x => x.ParameterValue == null)) || (IstankWaterVisible && FreshWaterTanksCollection.Any(x => x.ParameterValue == null))) ? CompletionStatus.Progress : CompletionStatus.Complete;
            }
            else
            {
                // No visible group holds any value, including when every group is hidden or empty.
                Status = CompletionStatus.NotStarted;
            }

            // The parent is told every time the status is recomputed, whether or not it changed.
            _parentRaiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// Fetches the vessel header to get the name passed into the event collections.
        /// </summary>
        private async Task GetVesselDetail(CancellationToken token)
        {
            // Starts as a placeholder instance; with a blank vessel id no call is made and the
            // placeholder's Name is copied.
            VesselPreview vesselDetail = new VesselPreview();
            AddIsBusy();
            try
            {
                // Not null, okay to call service
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // A cancelled call leaves the placeholder in place, so its Name is the one
                    // copied below.
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null service response keeps the previous vessel name.
            if (null != vesselDetail)
            {
                _vesselName = vesselDetail.Name;
            }

        }

        /// <summary>
        /// Adapts the collection-changed event signature so that adding or removing event rows
        /// re-queries Save and Cancel.
        /// </summary>
        void RaiseSaveCommandChanges(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches sludge and bilge candidate events at the same time and waits for both before the
        /// busy state ends.
        /// </summary>
        private async Task GetSludgeBilgeEventDetailFromEnvironment(CancellationToken token)
        {

            AddIsBusy();
            try
            {
                // Both requests use the same _fromDate.._toDate window from the watch slots; only
                // the discharge type differs.
                await Task.WhenAll(GetSludgeEventDetailFromEnvironment(token), GetBilgeEventDetailFromEnvironment(token));
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads bilge discharge events in the watch window that can be linked, and adds them to
        /// the bilge collection as selected rows.
        /// </summary>
        private async Task GetBilgeEventDetailFromEnvironment(CancellationToken token)
        {
            try
            {
                // The EntId filter limits results to bilge water discharges for this vessel.
                _eventListFromEnvironment = await VMService.DataService.VesselServiceCoreAPI.GetBilgeSludgeEventDetailToLink(new LinkBilgeSludgeEventDetailRequest()
                {
                    FromDate = _fromDate,
                    ToDate = _toDate,
                    VesselId = _vesselId,
                    EntId = DischargeTypeMaster.BilgeWaterDischarge.GetKeyValue()
                }, token);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or failed result adds nothing, so the collection keeps whatever rows it
            // already had.
            if (_eventListFromEnvironment != null && _eventListFromEnvironment.Any())
            {
                // Rows are preselected, so saving without changes would link every candidate
                // shown.
                BilgeEventCollection.AddRange(_eventListFromEnvironment.Select(x => new LinkBilgeSludgeEventDetailResponseViewModel(x, NavigationContext) { IsSelected = true }));
            }
        }

        /// <summary>
        /// Sludge counterpart of GetBilgeEventDetailFromEnvironment, filtered by the sludge
        /// discharge type.
        /// </summary>
        private async Task GetSludgeEventDetailFromEnvironment(CancellationToken token)
        {

            try
            {
                _eventListFromEnvironment = await VMService.DataService.VesselServiceCoreAPI.GetBilgeSludgeEventDetailToLink(new LinkBilgeSludgeEventDetailRequest()
                {
                    FromDate = _fromDate,
                    ToDate = _toDate,
                    VesselId = _vesselId,
                    EntId = DischargeTypeMaster.SludgeDischarge.GetKeyValue()
                }, token);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_eventListFromEnvironment != null && _eventListFromEnvironment.Any())
            {
                // Candidate sludge events are added as selected rows, the same way as the bilge
                // rows.
                SludgeEventCollection.AddRange(_eventListFromEnvironment.Select(x => new LinkBilgeSludgeEventDetailResponseViewModel(x, NavigationContext) { IsSelected = true }));
            }
        }

        /// <summary>
        /// Get EnvironmentManager Control Rights
        /// </summary>
        private async Task GetEnvironmentManagerControlRightsAsync(CancellationToken cancelToken)
        {

            List<ControlPermission> response = null;
            AddIsBusy();
            try
            {
                // Permissions are looked up by the environmental management module name and then
                // passed to both event collections.
                response = await VMService.DataService.SSSharedAPI.GetControlPermissionsByName("EnvironmentalManagement", cancelToken);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or null response leaves the earlier permission list as it was.
            if (response != null && (response.Any()))
            {
                _environmentManagerControlRights = response;
            }


        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Loads the tab for the vessel and log date carried by the parameter; with any other
        /// parameter, the event collections are still rebuilt from the current fields.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            // A parameter that is not a vessel preview scroll item, or one with a blank vessel id,
            // skips the load and reuses the earlier vessel, date and window.
            if (parameter is BaseScrollItem<VesselVoyagePreview> data && !string.IsNullOrWhiteSpace(data.Entity.VesselId))
            {
                _vesselId = data.Entity.VesselId;
                _logDate = data.Entity.LogDate;
                // The token is replaced so all loads in this refresh share one fresh token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // First batch: the log book id, vessel name, permissions and group visibility,
                    // all of which the second batch depends on.
                    await Task.WhenAll(GetEngineLogbookDetails(cancelToken), GetVesselDetail(cancelToken), GetEnvironmentManagerControlRightsAsync(cancelToken), GetGroupsVisibilityByTabId(cancelToken));
                    // Second batch: tank rows and event headers need the visibility flags, the
                    // association lookup needs the log book id, and the watch details set the
                    // event window.
                    await Task.WhenAll(GetOilTankParameters(cancelToken), GetFreshWaterTankParameters(cancelToken), GetMarpolTankParameters(cancelToken)
                       , GetBilgeEventDetail(cancelToken), GetSludgeEventDetail(cancelToken), GetLogBookWatchDetails(cancelToken), GetSludgeBilgeLinkedEventDetailsInVesModuleAssociation(cancelToken));
                }
                catch (OperationCanceledException)
                {
                    /* Api cancelled */
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The collections are rebuilt after both batches so that they receive the vessel name,
            // the watch window and the permissions just loaded; earlier collections are dropped
            // without Cleanup.
            SludgeEventCollection = new EnvironmentSludgeBilgeEventCollectionViewModel(NavigationContext, _vesselId, _vesselName, _fromDate, _toDate, DischargeTypeMaster.SludgeDischarge.GetKeyValue(), EnvironmentAttributeLookup.SludgeDischarge, _environmentManagerControlRights);

            BilgeEventCollection = new EnvironmentSludgeBilgeEventCollectionViewModel(NavigationContext, _vesselId, _vesselName, _fromDate, _toDate, DischargeTypeMaster.BilgeWaterDischarge.GetKeyValue(), EnvironmentAttributeLookup.BilgeWaterDischarge, _environmentManagerControlRights);

            // Subscribing here, on the new instances, keeps Save and Cancel in step with adding,
            // removing and unmapping event rows.
            SludgeEventCollection.CollectionChanged += RaiseSaveCommandChanges;
            SludgeEventCollection.OnItemUnmapped = RaiseCommandChanges;
            BilgeEventCollection.CollectionChanged += RaiseSaveCommandChanges;
            BilgeEventCollection.OnItemUnmapped = RaiseCommandChanges;
            // Each collection refreshes itself before linked or candidate events are added below.
            SludgeEventCollection.Refresh();
            BilgeEventCollection.Refresh();

            // A second fresh token is used for loading linked events, separate from the one the
            // batches above used.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // This needs the collections built above; it adds the linked events, or the
                // environmental candidates when nothing is linked.
                await GetLinkedSludgeBilgeEventDetails(token);
            }
            catch (OperationCanceledException)
            {
                /* Api cancelled */
            }
            finally
            {
                RemoveIsBusy();
            }
            // Status is computed from the loaded tank values once every load is done.
            SetTabCompletionStatus();
        }



        /// <summary>
        /// Releases child view models, lists and callbacks so the tab holds no references after it
        /// closes.
        /// </summary>
        public override void Cleanup()
        {
            // Each tank collection is cleaned up before the field is cleared; a null collection is
            // skipped.
            if (_oilTanksCollection != null)
            {
                _oilTanksCollection.Cleanup();
                _oilTanksCollection = null;
            }
            if (_freshWaterTanksCollection != null)
            {
                _freshWaterTanksCollection.Cleanup();
                _freshWaterTanksCollection = null;
            }
            if (_marpolTanksCollection != null)
            {
                _marpolTanksCollection.Cleanup();
                _marpolTanksCollection = null;
            }

            if (_latitudeDirectionList != null)
            {
                _latitudeDirectionList.Clear();
                _latitudeDirectionList = null;
            }

            if (_longitudeDirectionList != null)
            {
                _longitudeDirectionList.Clear();
                _longitudeDirectionList = null;
            }

            if (_bilgeEventCollection != null)
            {
                // Dirty flags on event rows are cleared before the collection is cleaned up, so
                // closing the tab leaves no pending event edits flagged.
                _bilgeEventCollection.ToList().ForEach(x => x.ClearIsDirty());
                _bilgeEventCollection.Cleanup();
                _bilgeEventCollection = null;
            }

            if (_sludgeEventCollection != null)
            {
                _sludgeEventCollection.ToList().ForEach(x => x.ClearIsDirty());
                _sludgeEventCollection.Cleanup();
                _sludgeEventCollection = null;
            }

            if (_sludgeBilgeEvents != null)
            {
                _sludgeBilgeEvents = null;
            }
            if (_environmentManagerControlRights != null)
            {
                _environmentManagerControlRights.Clear();
                _environmentManagerControlRights = null;
            }
            // Clearing the command fields means their getters would create new commands if the
            // view is bound again.
            this._saveCommand = null;
            this._cancelCommand = null;
            this._addOilyWaterSeparatorCommand = null;
            this._addIncineratorCommand = null;
            this._parentRaiseCommandChanges = null;
            _sludgeEventDetails = null;
            _bilgeEventDetails = null;
            // The base cleanup runs last, after every field of this class has been released.
            base.Cleanup();
        }


        #endregion
        #region Commands
        private RelayCommand _addOilyWaterSeparatorCommand;
        public RelayCommand AddOilyWaterSeparatorCommand
        {
            get
            {
                // Created on first access and cached until Cleanup clears the field.
                return _addOilyWaterSeparatorCommand ?? (_addOilyWaterSeparatorCommand = new RelayCommand(AddOilyWaterSeparator));
            }
        }

        private RelayCommand _addIncineratorCommand;
        public RelayCommand AddIncineratorCommand
        {
            get
            {
                return _addIncineratorCommand ?? (_addIncineratorCommand = new RelayCommand(AddIncinerator));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Save runs SaveTanksData when CanSave is true; RaiseCommandChanges makes the
                // command re-check that condition after edits.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveTanksData, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel is enabled only while the navigation context is dirty; see CanCancel.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }
        #endregion
    }
}
