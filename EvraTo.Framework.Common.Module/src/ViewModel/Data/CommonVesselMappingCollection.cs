/*
 * Holds the vessel view models for one source id, loads them page by page from the marine API, and
 * tracks which of them are selected. RefreshVesselDetailsAsync gathers every page and then hands
 * the list to InitCollection. InitCollection wraps each vessel, hooks its selection event and adds
 * the items. It then reselects the ids that VesselIdRequested subscribers report, recomputes
 * IsSelectAll and SelectedVesselsCount, and invokes OnVesselListRefreshComplete. Each item
 * selection change recomputes the same two values and raises IsSelectedChanged. Base IsBusy
 * changes are passed on as IsBusyChanged, and Cleanup detaches every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class CommonVesselMappingCollection : SpecialisedObservableCollection<MarineVesselDetailResponseViewModel>
    {
        public event EventHandler IsSelectedChanged;
        public event EventHandler IsBusyChanged;
        public event EventHandler<List<string>> VesselIdRequested;
        public Action OnVesselListRefreshComplete;
        private string _sourceId;
        private List<MarineVesselDetailResponse> _marineVesselsList;
        /// <summary>
        /// Only ever set to true or false by the code here; it is false whenever the collection is
        /// empty.
        /// </summary>
        private bool? _isSelectAll = false;
        public bool? IsSelectAll => _isSelectAll;
        /// <summary>
        /// The selected ids are not stored. Each read builds a new list and lets subscribers fill
        /// it. With no subscriber the list is empty and nothing gets reselected.
        /// </summary>
        private List<string> SelectedVesselIds
        {
            get
            {
                List<string> vesselIds = new List<string>();
                VesselIdRequested?.Invoke(this, vesselIds);
                return vesselIds;
            }
        }
        private int _selectedVesselsCount;
        public int SelectedVesselsCount
        {
            get { return _selectedVesselsCount; }
            set
            {
                _selectedVesselsCount = value;
                RaisePropertyChanged(() => SelectedVesselsCount);
            }
        }
        public CommonVesselMappingCollection(INavigationContext context, string sourceId) : base(context)
        {
            _sourceId = sourceId;
            PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// Reselection only sets items to true and never clears any. IsSelectAll and the count are
        /// recomputed after it, and the callback runs last so it sees the final state.
        /// </summary>
        private void OnRefreshListComplete()
        {
            List<string> tempVesselIds = SelectedVesselIds;
            Items.ToList().ForEach(vessel =>
            {
                if (tempVesselIds.Contains(vessel.VesselId))
                    vessel.SetIsSelectedInternally(true);
            });
            UpdateIsSelectAllInternally();
            UpdateSelectedVesselsCount();
            OnVesselListRefreshComplete?.Invoke();
        }
        /// <summary>
        /// Passes changes of the base IsBusy property on to listeners as IsBusyChanged.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null)
            {
                if (!string.IsNullOrWhiteSpace(e.PropertyName) && Equals(e.PropertyName, nameof(IsBusy)))
                {
                    RaiseIsBusyChanged();
                }
            }
        }
        private void RaiseIsBusyChanged()
        {
            IsBusyChanged?.Invoke(this, EventArgs.Empty);
        }
        private void OnIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateIsSelectAllInternally();
            RaiseIsSelectedChanged();
            UpdateSelectedVesselsCount();
        }
        private void UpdateIsSelectAllInternally()
        {
            // All() returns true on an empty sequence, so the Count check is what keeps an empty
            // collection at false. A null IsSelected counts as not selected.
            _isSelectAll = this.Count > 0 ? this.ToList().All(vessel => vessel.IsSelected.GetValueOrDefault()) : false;
            RaisePropertyChanged(() => IsSelectAll);
        }
        public void UpdateSelectedVesselsCount()
        {
            // Null counts as unselected. For example, with five items where two are true and one
            // is null, the count is 2.
            SelectedVesselsCount = this.Count(vessel => vessel.IsSelected.GetValueOrDefault());
        }
        private void RaiseIsSelectedChanged()
        {
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Appends to the items already present without clearing them. Each handler is hooked
        /// before the items are added. Clearing IsInitialLoad makes any later
        /// RefreshVesselDetailsAsync call do nothing.
        /// </summary>
        public void InitCollection(List<MarineVesselDetailResponse> result)
        {
            List<MarineVesselDetailResponseViewModel> rawData = result.Select(x => new MarineVesselDetailResponseViewModel(x, NavigationContext)).ToList();
            rawData.ForEach(vessel => vessel.IsSelectedChanged += OnIsSelectedChanged);
            AddRange(rawData);
            IsInitialLoad = false;
            OnRefreshListComplete();
        }
        public async Task RefreshVesselDetailsAsync()
        {
            // Loading happens only while IsInitialLoad is set, which InitCollection clears.
            if (IsInitialLoad)
            {
                if (_marineVesselsList == null)
                {
                    _marineVesselsList = new List<MarineVesselDetailResponse>();
                }
                _marineVesselsList.Clear();
                PagedResponse<List<MarineVesselDetailResponse>> result = null;
                // Stays null until the first page with data arrives. For example, TotalPages 3
                // fetches pages 1, 2 and 3, and stops when the page number reaches 4. A null
                // response sets it to 0, which ends the loop.
                int? totalPages = default;
                PagedRequest pageRequest = new PagedRequest
                {
                    PageNumber = 1
                };
                MarineVesselDetailRequest searchRequest = new MarineVesselDetailRequest
                {
                    SourceId = _sourceId,
                    SourceTypeId = EnumsHelper.GetKeyValue(MarineVesselMapping.OverdueMCJob),
                    FetchOnlySelected = false,
                    PagedRequest = pageRequest
                };
                // Cancellation is checked before each page. A cancelled call is swallowed, and the
                // finally block always releases the busy count.
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    while ((totalPages == null || pageRequest.PageNumber <= (int)totalPages) && !token.IsCancellationRequested)
                    {
                        result = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(searchRequest, token);
                        if (result != null && result.Result != null)
                        {
                            _marineVesselsList.AddRange(result.Result.ToList());
                            if (totalPages == null)
                            {
                                totalPages = result.TotalPages;
                                pageRequest.TotalRecords = result.TotalRecords;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }
                        pageRequest.PageNumber++;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Only the last response is checked. If it had no result, the pages already
                // gathered are not loaded. If cancellation came before any call, result is null
                // and nothing is loaded.
                if (result != null && result.Result != null && _marineVesselsList != null)
                {
                    InitCollection(_marineVesselsList);
                }
            }
        }
        /// <summary>
        /// Turning checking off deselects items that are selected or null. In both directions
        /// IsSelectAll is reset to false, and SelectedVesselsCount is not recomputed here.
        /// </summary>
        public void SetIsCheckable(bool canCheck)
        {
            Items.ToList().ForEach(x =>
            {
                if ((x.IsSelected == null || x.IsSelected.Value == true) && canCheck == false)
                    x.SetIsSelectedInternally(false);
                x.IsCheckable = canCheck;
            });
            _isSelectAll = false;
            RaisePropertyChanged(() => IsSelectAll);
        }
        /// <summary>
        /// Unlike SetIsCheckable, this leaves current selections unchanged, yet still resets
        /// IsSelectAll to false.
        /// </summary>
        public void SetIsCheckableAndShowSelectedVessels(bool canCheck)
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    x.IsCheckable = canCheck;
                });
            }
            _isSelectAll = false;
            RaisePropertyChanged(() => IsSelectAll);
        }
        /// <summary>
        /// Removes every subscriber of each event and drops the completion callback and the cached
        /// page list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (IsBusyChanged != null)
            {
                foreach (EventHandler d in IsBusyChanged.GetInvocationList())
                {
                    IsBusyChanged -= d;
                }
                IsBusyChanged = null;
            }
            if (IsSelectedChanged != null)
            {
                foreach (EventHandler d in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= d;
                }
                IsSelectedChanged = null;
            }
            if (VesselIdRequested != null)
            {
                foreach (EventHandler<List<string>> d in VesselIdRequested.GetInvocationList())
                {
                    VesselIdRequested -= d;
                }
                VesselIdRequested = null;
            }
            OnVesselListRefreshComplete = null;
            _marineVesselsList = null;
            base.Cleanup();
        }

        /// <summary>
        /// The new value is used only by a later refresh, and a refresh fetches only while
        /// IsInitialLoad is still set.
        /// </summary>
        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}
