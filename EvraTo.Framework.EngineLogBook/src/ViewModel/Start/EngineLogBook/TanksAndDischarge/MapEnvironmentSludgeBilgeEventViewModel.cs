/*
 * A view model for a screen that lists a vessel's bilge and sludge events within a date range and
 * lets the user choose which to link to an environment event. RefreshAsync copies navigation
 * parameters into private fields, then loads the vessel header, the event header and the event
 * list at the same time. Rows already present and not deleted in the passed-in SelectedList show
 * as selected and locked; the other rows can be toggled, and IsAllSelected is kept in step through
 * OnItemSelectionChanged. LinkCommand sends only the newly chosen entities through the Messenger
 * on a lookup-specific token, then closes the screen.
 */
#region Microsoft Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services.Default;

#endregion 

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.TanksAndDischarge
{
    public class MapEnvironmentSludgeBilgeEventViewModel : BaseNavigationViewModel
    {
        #region Private variables

        private string _vesselId;
        private string _eventId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private EnvironmentAttributeLookup _lookupValue;
        private bool _isAllSelected;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private EngineLogbookEventHeaderResponse _subHeaderDetails;
        private SpecialisedObservableCollection<LinkBilgeSludgeEventDetailResponseViewModel> _eventCollection;
        private List<LinkBilgeSludgeEventDetailResponseViewModel> _selectedList;
        private RelayCommand _linkCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Items are only updated when Set reports a real change, and only enabled rows are
        /// touched, so locked rows that were linked earlier stay selected.
        /// </summary>
        public bool IsAllSelected { get => _isAllSelected; set { if (Set(() => IsAllSelected, ref _isAllSelected, value)) { if (EventCollection != null && EventCollection.Any()) { EventCollection.Where(x => x.IsSelectionEnabled).ToList().ForEach(x => x.IsSelected = value); } } } }
        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        public EngineLogbookEventHeaderResponse SubHeaderDetails { get => _subHeaderDetails; set => Set(() => SubHeaderDetails, ref _subHeaderDetails, value); }
        public SpecialisedObservableCollection<LinkBilgeSludgeEventDetailResponseViewModel> EventCollection { get => _eventCollection; set => Set(() => EventCollection, ref _eventCollection, value); }
        public List<LinkBilgeSludgeEventDetailResponseViewModel> SelectedList { get => _selectedList; set => Set(() => SelectedList, ref _selectedList, value); }


        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first access; CanLinkEvents is re-checked whenever RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand LinkCommand => _linkCommand ?? (_linkCommand = new RelayCommand(LinkEvents, CanLinkEvents));

        #endregion

        #region Constructor

        /// <summary>
        /// The base title is replaced in GetEventDetail once the event header returns a name.
        /// </summary>
        public MapEnvironmentSludgeBilgeEventViewModel() : base("Link ER Oily Bilge Water", "Link ER Oily Bilge Water", null)
        {
            // If in design mode
            if (IsInDesignMode)
            {
                // Design-time sample row only; at runtime the collection comes from Initialise.
                EventCollection = new SpecialisedObservableCollection<LinkBilgeSludgeEventDetailResponseViewModel>
                {
                    new LinkBilgeSludgeEventDetailResponseViewModel(NavigationContext.DesignContext())
                    {
                        StartDate = DateTime.Now,
                        EndDate = DateTime.Now,
                        IsAtSea = true,
                        TankName = "Bilge Primary TK",
                        InitialQuantity = Convert.ToDecimal(3),
                        FinalQuantity = Convert.ToDecimal(2),
                    }
                };
            }
        }

        #endregion

        /// <summary>
        /// Refresh View Async
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {

            // A parameter that is not this dictionary type, or a missing key, leaves the earlier
            // field values in place.
            if (parameter is Dictionary<string, object> eventParameters)
            {
                if (eventParameters.ContainsKey("VesselId"))
                {
                    _vesselId = Convert.ToString(eventParameters["VesselId"]);
                }

                if (eventParameters.ContainsKey("EventId"))
                {
                    _eventId = Convert.ToString(eventParameters["EventId"]);
                }

                if (eventParameters.ContainsKey("StartDate"))
                {
                    _fromDate = Convert.ToDateTime(eventParameters["StartDate"]);
                }

                if (eventParameters.ContainsKey("EndDate"))
                {
                    _toDate = Convert.ToDateTime(eventParameters["EndDate"]);
                }

                if (eventParameters.ContainsKey("LookupValue"))
                {
                    // A direct cast, so the stored value must be a boxed
                    // EnvironmentAttributeLookup.
                    _lookupValue = (EnvironmentAttributeLookup)eventParameters["LookupValue"];
                }

                if (eventParameters.ContainsKey("CheckList"))
                {
                    // The as cast gives null for any other type, and then every row is treated as
                    // selectable and none as preselected.
                    SelectedList = eventParameters["CheckList"] as List<LinkBilgeSludgeEventDetailResponseViewModel>;
                }
            }

            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            // The token goes to the two service calls; the vessel header refresh does not take it.
            // Each load pairs AddIsBusy with RemoveIsBusy.
            await Task.WhenAll(new Task[] { GetVesselHeaderDetail(), GetEventDetail(token), GetEventsList(token) });

        }

        /// <summary>
        /// Initialise the specialised Observable collections
        /// Initialising the values or List
        /// </summary>
        protected override void Initialise()
        {
            // GetEventsList adds rows to this collection with AddRange rather than replacing it.
            EventCollection = new SpecialisedObservableCollection<LinkBilgeSludgeEventDetailResponseViewModel>(NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            // This checks the field rather than the property, so raising changes never creates the
            // command.
            if (_linkCommand != null)
            {
                LinkCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Private Methods

        /// <summary>
        /// Get vessel header details
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused; only the vessel id is updated on each refresh.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail().ConfigureAwait(true);
            RemoveIsBusy();
        }

        /// <summary>
        /// Get event detail
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetEventDetail(System.Threading.CancellationToken token)
        {
            EngineLogbookEventHeaderResponse response = null;

            AddIsBusy();
            try
            {
                // A cancelled request is swallowed, so response stays null and the header and
                // title keep their previous values.
                response = await VMService.DataService.VesselServiceCoreAPI.GetELBEventHeaderDetail(new GetELBEventHeaderDetailRequest() { Attribute = _lookupValue }, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                SubHeaderDetails = response;
                // For example, an EventName of "Oily Water" gives a Title of "Link Oily Water",
                // while a blank name sets Title to null.
                Title = !string.IsNullOrWhiteSpace(SubHeaderDetails.EventName) ? "Link " + SubHeaderDetails.EventName : null;
            }
        }

        /// <summary>
        /// Get events list
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetEventsList(System.Threading.CancellationToken token)
        {
            List<LinkBilgeSludgeEventDetailResponse> response = null;

            AddIsBusy();
            try
            {
                // Without a vessel id no request is made and response stays null.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetBilgeSludgeEventDetailToLink(
                        new LinkBilgeSludgeEventDetailRequest()
                        {
                            VesselId = _vesselId,
                            EntId = _eventId,
                            FromDate = _fromDate,
                            ToDate = _toDate
                        }, token).ConfigureAwait(true);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                EventCollection.AddRange(response.Select(x => new LinkBilgeSludgeEventDetailResponseViewModel(x, NavigationContext, false)));
                foreach (var item in EventCollection)
                {
                    // Suppose SelectedList holds a non-deleted entry with EnhId A. Row A then
                    // becomes disabled and selected, and row B becomes enabled and unselected.
                    // Deleted entries are ignored, so their rows are selectable again.
                    item.IsSelectionEnabled = SelectedList == null || !SelectedList.Any(y => y.EnhId == item.EnhId && !y.IsDeleted);
                    item.IsSelected = SelectedList != null && SelectedList.Any(y => y.EnhId == item.EnhId && !y.IsDeleted);
                    item.OnSelectionChanged = OnItemSelectionChanged;
                    // This is called after the flags are set, so the preselection becomes the
                    // item's starting state for dirty tracking, which CanLinkEvents reads.
                    item.SetStartMarkDirty();
                }
            }

            if (EventCollection != null && EventCollection.Any())
            {
                // The argument is ignored; the call syncs IsAllSelected and the command state once
                // after loading. If every row is locked, All over an empty set is true, so the
                // header checkbox shows checked.
                OnItemSelectionChanged(EventCollection.FirstOrDefault());
            }
        }

        /// <summary>
        /// Can link event
        /// </summary>
        /// <returns></returns>
        private bool CanLinkEvents()
        {
            // Link is enabled only when at least one row has changed from its start mark.
            return EventCollection != null && EventCollection.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Link event
        /// </summary>
        private void LinkEvents()
        {
            // With no newly selected enabled rows, nothing is sent and the screen stays open.
            if (EventCollection != null && EventCollection.Any(x => x.IsSelected && x.IsSelectionEnabled))
            {
                List<LinkBilgeSludgeEventDetailResponse> selectedList = EventCollection.Where(x => x.IsSelected && x.IsSelectionEnabled).Select(x => x.Entity).ToList();

                // The token ends with the lookup's ToString, for example
                // "LinkBilgeSludgeEventTokenX". Receivers must register for a List of
                // LinkBilgeSludgeEventDetailResponse with that exact token.
                Messenger.Default.Send(selectedList, $"LinkBilgeSludgeEventToken{_lookupValue.ToString()}");

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Wired to every row's OnSelectionChanged; it recomputes the header state from the whole
        /// collection instead of using the row passed in.
        /// </summary>
        private void OnItemSelectionChanged(LinkBilgeSludgeEventDetailResponseViewModel obj)
        {
            if (EventCollection.Where(x => x.IsSelectionEnabled).All(x => x.IsSelected))
            {
                // This writes the field rather than the property, so the IsAllSelected setter does
                // not push the value back to every row.
                _isAllSelected = true;
            }
            else
            {
                _isAllSelected = false;
            }
            RaisePropertyChanged(() => IsAllSelected);
            // This lets LinkCommand re-evaluate CanLinkEvents after the selection change.
            RaiseCommandChanges();

        }


        #endregion

        public override void Cleanup()
        {
            // The command is rebuilt lazily on next access, and the vessel header child is cleaned
            // up before it is dropped.
            _linkCommand = null; _subHeaderDetails = null;
            if (_vesselHeaderDetail != null) { _vesselHeaderDetail.Cleanup(); _vesselHeaderDetail = null; };

            base.Cleanup();
        }
    }
}
