/*
 * Loads the landed-item history of one vessel into a bindable collection, filtered by a date range
 * and an optional item type. The constructor sets the range to three months ago through the end of
 * today and selects the "All" type. Changing either date or the type re-evaluates the Search and
 * Clear commands. Search calls Refresh, which empties the collection, queries the vessel PMS
 * service, wraps each result in a row view model and then invokes OnRefreshComplete. Cleanup
 * releases the commands, the lookup list, the selection and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ItemHistory
{
    public class ItemsHistoryCollectionViewModel : BaseEntityCollection<LandedItemHistoryResponseViewModel>
    {
        /// <summary>
        /// Invoked at the end of each Refresh that finishes normally or is cancelled, even when no
        /// rows were added.
        /// </summary>
        public Action OnRefreshComplete;

        public DateTime? FromDate
        {
            get { return _fromDate; }

            set
            {
                // Set returns true only when the value actually changed, so the commands re-query
                // CanExecute only on real edits; Search is enabled only while both dates have
                // values.
                if (Set(() => FromDate, ref _fromDate, value))
                    RaiseCommandChanges();
            }
        }

        private string _vesselId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private List<Lookup> _typeList;
        private Lookup _selectedType;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                    RaiseCommandChanges();
            }
        }

        public List<Lookup> TypeList
        {
            get { return _typeList; }

            set { Set(() => TypeList, ref _typeList, value); }
        }

        public Lookup SelectedType
        {
            get { return _selectedType; }
            set
            {
                if (Set(() => SelectedType, ref _selectedType, value))
                {
                    OnSelectedTypeChanged();
                }
            }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchHistory, CanSearchHistory)); }
        }

        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchParameters, CanClearSearchParameters));

        public ItemsHistoryCollectionViewModel(INavigationContext navigationContext, string vesselId) : base(
            navigationContext)
        {
            _vesselId = vesselId;
            
            // Worked example: at 15 May 14:30, FromDate becomes 15 Feb 00:00 and ToDate becomes 15
            // May 23:59:59. AddMonths clamps the day, so 31 May gives the last day of February.
            var defaultPastDate = DateTime.Now.AddMonths(-3);
            FromDate = new DateTime(defaultPastDate.Year, defaultPastDate.Month, defaultPastDate.Day);
            ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            
            // The list has to exist before SetDefaultType runs, because SetDefaultType does
            // nothing while _typeList is null.
            InitialiseLookup();
            SetDefaultType();
        }
        
        public ItemsHistoryCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                
            }
        }

        protected override async System.Threading.Tasks.Task Refresh(System.Threading.CancellationToken token)
        {
            Reset();
            AddIsBusy();

            List<Contracts.Custom.LandingForm.LandedItemHistoryResponse> response = null;

            // Both dates must have values here, which the Search command's CanExecute requires.
            // Dates are widened to whole days: a FromDate of 3 Mar 10:00 becomes 3 Mar 00:00, and
            // a ToDate of 5 Mar 08:00 becomes 5 Mar 23:59:59.
            var request = new Contracts.Custom.LandingForm.LandedItemHistoryRequest
            {
                VesselId = _vesselId,
                FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day),
                ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day, 23, 59, 59),
                ItemType = GetItemType()
            };
            
            try
            {
                // Without a vessel id no call is made, so the response stays null, the collection
                // stays empty and the callback still runs.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLandedItemsHistory(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Pairs the AddIsBusy above whether the call succeeds, is cancelled or throws.
                // Cancellation is swallowed, so the method continues with a null response.
                RemoveIsBusy();
            }
            
            // Rows are added only after the busy flag is cleared, one view model per response
            // entry.
            if (response != null && response.Any())
                AddRange(response.Select(history => new LandedItemHistoryResponseViewModel(history, NavigationContext)));

            RaiseOnRefreshComplete();
        }
        
        protected override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// "All" has a null Identifier and yields null, meaning no type filter. "Spare" yields 1.
        /// Convert.ToInt32 throws on a non-numeric identifier, but this list holds only "1" and
        /// "2".
        /// </summary>
        private int? GetItemType()
        {
            if (_selectedType != null && !string.IsNullOrWhiteSpace(_selectedType.Identifier))
            {
                return Convert.ToInt32(_selectedType.Identifier);
            }

            return null;
        }

        private void InitialiseLookup()
        {
            // The list is built only once, and going through the property raises change
            // notification for bindings.
            if (_typeList == null)
            {
                TypeList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "All",
                        Identifier = null
                    },
                    new Lookup
                    {
                        Description = "Spare",
                        Identifier = "1"
                    },
                    new Lookup
                    {
                        Description = "Component",
                        Identifier = "2"
                    }
                };
            }
        }

        private void OnSelectedTypeChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanSearchHistory()
        {
            return FromDate.HasValue && ToDate.HasValue;
        }

        private void SearchHistory()
        {
            Refresh();
        }

        private bool CanClearSearchParameters()
        {
            return true;
        }

        /// <summary>
        /// Nulling both dates disables Search until new dates are chosen, and the type returns to
        /// "All". Clear itself is always enabled.
        /// </summary>
        private void ClearSearchParameters()
        {
            FromDate = null;
            ToDate = null;

            SetDefaultType();
        }

        private void SetDefaultType()
        {
            // This picks the first entry without an identifier, which is "All" in the built list.
            if (_typeList != null && _typeList.Any(t => t.Identifier == null))
            {
                SelectedType = _typeList.FirstOrDefault(t => t.Identifier == null);
            }
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        
        public override void Cleanup()
        {
            // The command getters recreate the commands lazily if they are accessed again after
            // cleanup.
            _searchCommand = null;
            _clearCommand = null;

            if (_typeList != null)
            {
                _typeList.Clear();
                _typeList = null;
            }

            // The field is set directly, so no property-change notification is raised here.
            _selectedType = null;

            OnRefreshComplete = null;

            base.Cleanup();
        }
    }
}
