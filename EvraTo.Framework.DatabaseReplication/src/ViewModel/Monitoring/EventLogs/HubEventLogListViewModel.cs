/*
 * Drives a screen that searches hub event logs by site and by the criteria in an
 * EventLogSearchRequestViewModel. Initialise builds the filter, the site lookup and the log
 * collection and hooks their events. The search command validates, copies the selected site's id
 * into the filter, then resets, filters and refreshes the collection. Refresh(parameter) lets
 * navigation preselect a site from a dictionary and search at once. ClearDetails empties the
 * filter, lookup and list, and Cleanup unhooks handlers and drops every child view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Windows.Controls;
using System.ComponentModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs
{
    public class HubEventLogListViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// SiteId of the site selected at the last search; SearchEventLogDetails resets it to null
        /// before each search, so it stays null unless a selected item with an entity exists.
        /// </summary>
        private int? _siteId;
        /// <summary>
        /// Built in the constructor with two entries, Constant.Reviewed mapped to true and
        /// Constant.NotReviewed to false, matching the bool stored in the filter's Status; Cleanup
        /// clears it and sets it to null.
        /// </summary>
        private Dictionary<string, bool> _statusList;
        #endregion

        #region Properties

        public Dictionary<string, bool> StatusList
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

        private ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        public ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get
            {
                return _siteListLookupControl;
            }
            set
            {
                // Set returns true only when the reference really changes, so command state is
                // re-evaluated only on a new lookup, not on reassigning the same one.
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private HubEventLogCollectionViewModel _eventLogList;
        public HubEventLogCollectionViewModel EventLogList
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

        private List<MenuItem> _eventLogContextMenu;
        public List<MenuItem> EventLogContextMenu
        {
            get
            {
                return _eventLogContextMenu;
            }
            set
            {
                Set(() => EventLogContextMenu, ref _eventLogContextMenu, value);
            }
        }

        private EventLogSearchRequestViewModel _eventLogSearchFilter;
        public EventLogSearchRequestViewModel EventLogSearchFilter
        {
            get
            {
                return _eventLogSearchFilter;
            }
            set
            {
                if (Set(() => EventLogSearchFilter, ref _eventLogSearchFilter, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private string _siteListSearchText;
        public string SiteListSearchText
        {
            get
            {
                return _siteListSearchText;
            }
            set
            {
                Set(() => SiteListSearchText, ref _siteListSearchText, value);
            }
        }

        private RelayCommand _searchEventLogCommand;
        public RelayCommand SearchEventLogCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls the field, so a later read builds a
                // fresh command.
                return _searchEventLogCommand ?? (_searchEventLogCommand = new RelayCommand(SearchEventLogDetails));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }
        #endregion

        public HubEventLogListViewModel() : base("Event Logs", "Event Logs", new ResourceIcon("EventLogGeometry"))
        {
            // The rule reads SiteListLookupControl, which is only created in Initialise, so
            // validation must not run before Initialise.
            AddValidationRules();
            StatusList = new Dictionary<string, bool>();
            StatusList.Add(Constant.Reviewed, true);
            StatusList.Add(Constant.NotReviewed, false);
        }

        private void AddValidationRules()
        {
            // Example: typing "abc" with no site picked gives the error; empty text or any
            // selected item passes.
            ValidationRules.Add(GetPropertyName(() => SiteListSearchText), () =>
            {
                if (SiteListLookupControl.SelectedItem == null && !String.IsNullOrEmpty(SiteListSearchText))
                {
                    return "Select valid site or clear input";
                }

                return null;
            });
        }

        /// <summary>
        /// Status false is the value StatusList maps to Constant.NotReviewed.
        /// </summary>
        private void ClearDetails()
        {
            if (EventLogSearchFilter != null)
            {
                EventLogSearchFilter.FromDate = null;
                EventLogSearchFilter.ToDate = null;
                EventLogSearchFilter.ReceivedFromDate = null;
                EventLogSearchFilter.ReceivedToDate = null;
                EventLogSearchFilter.Description = null;
                EventLogSearchFilter.Status = false;
            }
            // This subscribes again on every clear, and Refresh calls ClearDetails too, so the
            // handler can run several times for one property change. It is skipped while no
            // filter exists yet.
            if (EventLogSearchFilter != null)
                EventLogSearchFilter.PropertyChanged += EventLogSearchFilter_PropertyChanged;
            // The selection is nulled before Clear so the lookup holds neither a chosen site nor
            // loaded items afterwards.
            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }

            if (EventLogList != null)
            {
                EventLogList.Reset();
            }
            SiteListSearchText = null;
        }

        /// <summary>
        /// Does nothing when validation fails. Example: a selected site with SiteId 7 sends SiteId
        /// 7 in the filter; with no selection SiteId is set to null, so an earlier site is not
        /// carried over.
        /// </summary>
        private void SearchEventLogDetails()
        {
            if (Validate())
            {
                _siteId = null;
                if (SiteListLookupControl != null && SiteListLookupControl.SelectedItem != null && SiteListLookupControl.SelectedItem.Entity != null)
                {
                    _siteId = SiteListLookupControl.SelectedItem.Entity.SiteId;
                }
                if (EventLogSearchFilter != null && EventLogSearchFilter.Entity != null)
                    EventLogSearchFilter.SiteId = _siteId;

                if (EventLogList != null)
                {
                    // Reset runs before SetFilters and Refresh so rows from the previous search
                    // are dropped before the new criteria are loaded.
                    EventLogList.Reset();
                    EventLogList.SetFilters(EventLogSearchFilter.Entity);
                    EventLogList.Refresh();
                }
            }
        }

        /// <summary>
        /// Passed to the lookup's constructor; clearing the typed text once a site is chosen keeps
        /// the validation rule satisfied.
        /// </summary>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<SiteDetail> selectedSite)
        {
            RaiseCommandChanges();
            SiteListSearchText = null;
        }

        /// <summary>
        /// Clearing a start date also clears its end date. Example: From set and To set, user
        /// clears From, so To becomes null. Setting ToDate raises this handler again, but that
        /// property name matches neither test, so it only refreshes command state.
        /// </summary>
        private void EventLogSearchFilter_PropertyChanged(object sender, PropertyChangedEventArgs evenetArgument)
        {
            if (evenetArgument.PropertyName == GetPropertyName(() => EventLogSearchFilter.FromDate) && EventLogSearchFilter.FromDate == null && EventLogSearchFilter.ToDate != null)
                EventLogSearchFilter.ToDate = null;
            if (evenetArgument.PropertyName == GetPropertyName(() => EventLogSearchFilter.ReceivedFromDate) && EventLogSearchFilter.ReceivedFromDate == null && EventLogSearchFilter.ReceivedToDate != null)
                EventLogSearchFilter.ReceivedToDate = null;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the lookup's CurrentTextSearch rather than the argument; the validation rule
        /// checks this copied value.
        /// </summary>
        private void SitelistCurrentSearchTextChanged(string searchText)
        {
            if (SiteListLookupControl != null)
            {
                SiteListSearchText = SiteListLookupControl.CurrentTextSearch;
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding an int under "SiteId"; "VesselName"
        /// and "VesselId" are optional and become null when absent. ClearDetails runs first so
        /// earlier criteria do not mix with the navigated site.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                ClearDetails();
                Dictionary<string, object> options = parameter as Dictionary<string, object>;
                int siteId = (int)options["SiteId"];
                string siteName = options.ContainsKey("VesselName") ? options["VesselName"] as string : null;
                string siteNumber = options.ContainsKey("VesselId") ? options["VesselId"] as string : null;

                if (SiteListLookupControl != null)
                {
                    // Builds the SiteDetail directly from the parameters, so the site is selected
                    // without a lookup query and the validation rule passes.
                    SiteListLookupControl.SelectedItem = new BaseScrollItem<SiteDetail>() { Entity = new SiteDetail() { SiteId = siteId, SiteName = siteName, SiteNo = siteNumber } };
                }

                if (EventLogSearchFilter == null)
                {
                    // Created here when navigation arrives before a filter exists, so
                    // SearchEventLogDetails has an entity to copy the SiteId into.
                    EventLogSearchFilter = new EventLogSearchRequestViewModel(new EventLogSearchRequest(), NavigationContext, false);
                }
                EventLogSearchFilter.Status = false;

                SearchEventLogDetails();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Refreshes the search command first, then lets the base class refresh its own
            // commands.
            if (SearchEventLogCommand != null)
            {
                SearchEventLogCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // Created before the lookup and the collection because setting SiteListLookupControl
            // already calls RaiseCommandChanges.
            EventLogSearchFilter = new EventLogSearchRequestViewModel(NavigationContext, false);

            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            SiteListLookupControl.IsHubRequired = true;
            SiteListLookupControl.OnCurrentSearchTextChanged += SitelistCurrentSearchTextChanged;
            EventLogList = new HubEventLogCollectionViewModel(NavigationContext, null);

            EventLogSearchFilter.Status = false;
            // Subscribed after Status is set so the initial value does not run the date handler.
            EventLogSearchFilter.PropertyChanged += EventLogSearchFilter_PropertyChanged;
        }

        /// <summary>
        /// Each child is cleaned up and its handlers removed before its reference is dropped; the
        /// filter and menu fields are nulled directly, raising no property change, and base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (EventLogList != null)
            {
                EventLogList.CleanupItems();
                EventLogList.Cleanup();
                EventLogList = null;
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.OnCurrentSearchTextChanged -= SitelistCurrentSearchTextChanged;
                SiteListLookupControl.CleanupItems();
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            if (_eventLogContextMenu != null)
            {
                _eventLogContextMenu.Clear();
                _eventLogContextMenu = null;
            }

            if (_eventLogSearchFilter != null)
            {
                EventLogSearchFilter.PropertyChanged -= EventLogSearchFilter_PropertyChanged;
                _eventLogSearchFilter = null;
            }

            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            _searchEventLogCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
    }
}
