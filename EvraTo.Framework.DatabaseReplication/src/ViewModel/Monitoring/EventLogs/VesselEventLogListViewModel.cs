/*
 * Backs the vessel event log search screen, with filters for status, description text and a
 * from/to date range. The status choices are built from every value of the SiteEventLogStatus
 * enum. Search is enabled only while at least one filter has a value. It resets the log
 * collection, passes the filters to it and refreshes. Clear empties every filter and resets the
 * collection. Changing any filter re-evaluates the search command, and the constructor calls
 * Initialise directly to build the status list and the collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs
{
    public class VesselEventLogListViewModel : BaseNavigationViewModel
    {
        private SiteEventLogStatus? _selectedStatus;
        private string _descriptionText;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        
        private List<Lookup> _statusList;
        private VesselEventLogCollectionViewModel _eventLogList;
        
        private RelayCommand _searchEventLogCommand;
        private RelayCommand _clearCommand;

        public SiteEventLogStatus? SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                // Set returns true only when the value changed, so assigning the same status does
                // not re-evaluate the search command.
                if (Set(() => SelectedStatus, ref _selectedStatus, value))
                    RaiseCommandChanges();
            }
        }

        public string DescriptionText
        {
            get
            {
                return _descriptionText;
            }
            set
            {
                if (Set(() => DescriptionText, ref _descriptionText, value))
                    RaiseCommandChanges();
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    // Clearing the start date also clears the end date. For example, a range of 1
                    // to 10 becomes no range at all, and ToDate raises its own command refresh
                    // before this one.
                    if (value == null)
                        ToDate = null;
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                    RaiseCommandChanges();
            }
        }

        public List<Lookup> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        public VesselEventLogCollectionViewModel EventLogList
        {
            get
            {
                return _eventLogList;
            }
            set
            {
                Set(() => EventLogList, ref _eventLogList, value);
            }
        }

        /// <summary>
        /// Search command.
        /// </summary>
        public RelayCommand SearchEventLogCommand
        {
            get
            {
                // Created on first access and reused afterwards; its availability comes from
                // CanSearchEventLog.
                return _searchEventLogCommand ?? (_searchEventLogCommand = new RelayCommand(SearchEventLogDetails, CanSearchEventLog));
            }
        }

        /// <summary>
        /// Clear command.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Has no can-execute check, so clearing is always available.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public VesselEventLogListViewModel() :
            base(title: "Event Logs", long_title: "Event Logs", iconModel: new ResourceIcon("EventLogGeometry"))
        {
            Initialise();
        }
        private void GetEventLogStatusList()
        {
            var resultList = new List<Lookup>();
            // StatusList is cleared to an empty list first and then replaced with the complete
            // list once it is built.
            StatusList = new List<Lookup>();

            var siteEventLogStatus = EnumsHelper.GetValues<SiteEventLogStatus>();

            foreach (SiteEventLogStatus status in siteEventLogStatus)
            {
                // Each entry uses the enum's key value as its identifier and the enum's
                // description as its display text.
                resultList.Add(new Lookup()
                {
                    Identifier = EnumsHelper.GetKeyValue<SiteEventLogStatus>(status),
                    Description = EnumsHelper.GetDescription<SiteEventLogStatus>(status)
                });
            }

            StatusList = resultList;
        }
        /// <summary>
        /// Clear command action.
        /// </summary>
        private void ClearDetails()
        {
            // Each assignment goes through its setter. Clearing FromDate also nulls ToDate, so the
            // explicit ToDate assignment that follows makes no further change.
            SelectedStatus = null;
            FromDate = null;
            ToDate = null;
            DescriptionText = null;

            if (EventLogList != null)
                EventLogList.Reset();
        }

        /// <summary>
        /// Result can search method.
        /// </summary>
        private bool CanSearchEventLog()
        {
            // Description text that is empty or whitespace only does not count. For example, "  "
            // alone leaves search disabled, while "error" enables it.
            return (SelectedStatus != null || FromDate != null || ToDate != null || (!string.IsNullOrWhiteSpace(DescriptionText)));
        }

        /// <summary>
        /// Search event log details.
        /// </summary>
        private void SearchEventLogDetails()
        {
            if (EventLogList != null)
            {
                // The collection is reset before the new filters are applied, so the refresh
                // starts from the first page of the new search.
                EventLogList.Reset();
                EventLogList.SetFilters(SelectedStatus, FromDate, ToDate, DescriptionText);                
                EventLogList.Refresh();
            }
        }

        /// <summary>
        /// Resets the vessel event logs.
        /// </summary>
        private void Reset()
        {
            if (EventLogList != null)
            {
                EventLogList.CleanupItems();
                EventLogList.Cleanup();
                EventLogList = null;
            }
        }

        /// <summary>
        /// Raise command changed.
        /// </summary>
        public override void RaiseCommandChanges()
        {        

            // Reading the property creates the command if it does not exist, so this check always
            // passes and the command is always notified.
            if (SearchEventLogCommand != null)
            {
                SearchEventLogCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise method.
        /// </summary>
        protected override void Initialise()
        {
            GetEventLogStatusList();
            // The collection is created with no selection callback, so selection changes are not
            // reported back to this view model.
            EventLogList = new VesselEventLogCollectionViewModel(NavigationContext, null);
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public override void Cleanup()
        {
            // Items are cleaned up before the collection itself, and then the reference is
            // dropped.
            if (EventLogList != null)
            {
                EventLogList.CleanupItems();
                EventLogList.Cleanup();
                EventLogList = null;
            }

            if (StatusList != null)
            {
                // The list is emptied before the reference is released.
                StatusList.Clear();
                StatusList = null;
            }

            _searchEventLogCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }

    }
}
