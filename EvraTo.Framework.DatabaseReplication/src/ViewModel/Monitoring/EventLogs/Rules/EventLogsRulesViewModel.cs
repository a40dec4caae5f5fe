/*
 * Drives a search screen for replication event log rules. The bound filter fields are copied into
 * a ReplicationEventLogRequest, which is pushed into an EventLogsRulesCollectionViewModel that is
 * then refreshed. Initialise must run before any search, because it creates that collection, the
 * yes/no choices for the action-required filter and the refresh delegate. Adding and editing both
 * go through one navigation call that takes a rule id, and the context menu's Edit entry reuses
 * the edit command. Cleanup tears down the child collections and drops the cached commands, so
 * their getters rebuild them on next use.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules
{
    public class EventLogsRulesViewModel : BaseNavigationViewModel
    {
        private string _eventLogDescription;
        public string EventLogDescription
        {
            get { return _eventLogDescription; }
            set { Set(() => EventLogDescription, ref _eventLogDescription, value); }
        }

        private string _functionality;
        public string Functionality
        {
            get { return _functionality; }
            set { Set(() => Functionality, ref _functionality, value); }
        }

        private string _eventLogType;
        public string EventLogType
        {
            get { return _eventLogType; }
            set { Set(() => EventLogType, ref _eventLogType, value); }
        }

        private bool _isEventLogRuleActive;
        public bool IsEventLogRuleActive
        {
            get { return _isEventLogRuleActive; }
            set { Set(() => IsEventLogRuleActive, ref _isEventLogRuleActive, value); }
        }

        private EventLogsRulesCollectionViewModel _eventLogsCollectionList;
        public EventLogsRulesCollectionViewModel EventLogsCollectionList
        {
            get { return _eventLogsCollectionList; }
            set { Set(() => EventLogsCollectionList, ref _eventLogsCollectionList, value); }
        }

        private SpecialisedObservableCollection<bool> _actionRequiredList;
        public SpecialisedObservableCollection<bool> ActionRequiredList
        {
            get { return _actionRequiredList; }
            set { Set(() => ActionRequiredList, ref _actionRequiredList, value); }
        }

        /// <summary>
        /// Nullable selection from ActionRequiredList. Null is passed into the request as it is,
        /// and ClearSearch resets it to null.
        /// </summary>
        private bool? _actionRequiredSelctedItem;
        public bool? ActionRequiredSelctedItem
        {
            get { return _actionRequiredSelctedItem; }
            set { Set(() => ActionRequiredSelctedItem, ref _actionRequiredSelctedItem, value); }
        }

        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get
            {
                // The menu is built on first read and cached; Cleanup disposes and nulls it, so a
                // later read builds a new one.
                return _contextMenu ?? (_contextMenu = InitaliseContextMenu());
            }
        }

        /// <summary>
        /// Set in Initialise to a delegate for Search and handed to the add/edit navigation.
        /// Invoking it re-runs the search with the filter values as they are at that moment.
        /// </summary>
        private Action _refreshAction;

        #region commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        private RelayCommand _addEventLogsRuleCommand;
        public RelayCommand AddEventLogsRuleCommand
        {
            get { return _addEventLogsRuleCommand ?? (_addEventLogsRuleCommand = new RelayCommand(AddEventLogsRule)); }
        }

        private RelayCommand _editEventLogsRuleCommand;
        public RelayCommand EditEventLogsRuleCommand
        {
            // Only this command's can-execute check depends on the selected row; it is
            // re-evaluated through RaiseCommandChanges.
            get { return _editEventLogsRuleCommand ?? (_editEventLogsRuleCommand = new RelayCommand(EditEventLogsRule, CanEditEventLogsRule)); }
        }

        #endregion commands

        public EventLogsRulesViewModel() : base("Event Logs Rules", "Event Logs Rules", new ResourceIcon("EventLogRulesGeometry"))
        {
        }

        private SpecialisedObservableCollection<MenuItem> InitaliseContextMenu()
        {
            return new SpecialisedObservableCollection<MenuItem>
            {
                new MenuItem() { Label = "Edit", Command = EditEventLogsRuleCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize=15 }
            };

        }

        #region private methods

        private bool CanSearch()
        {
            return !(string.IsNullOrEmpty(EventLogDescription) && string.IsNullOrEmpty(Functionality) && string.IsNullOrEmpty(EventLogType) && !IsEventLogRuleActive && IsEventLogRuleActive);
        }

        private void Search()
        {
            // A fresh request is built from the current field values on each call, so filters
            // changed since the last search take effect. EventLogsCollectionList must already
            // exist, which Initialise ensures.
            var searchRequest = new ReplicationEventLogRequest();
            searchRequest.Description = EventLogDescription;
            searchRequest.Functionality = Functionality;
            searchRequest.LogType = EventLogType;
            searchRequest.IsActive = IsEventLogRuleActive;
            searchRequest.ActionRequired = ActionRequiredSelctedItem;
            // Filters are set before Refresh so the reload uses them.
            EventLogsCollectionList.SetFilters(searchRequest);
            EventLogsCollectionList.Refresh();
        }

        private void ClearSearch()
        {
            // The collection is null after Cleanup, hence the check before clearing its rows.
            if (EventLogsCollectionList != null)
                EventLogsCollectionList.Clear();

            ActionRequiredSelctedItem = null;
            EventLogDescription = null;
            Functionality = null;
            EventLogType = null;
            // Active goes back to true, the same default Initialise sets, not to false.
            IsEventLogRuleActive = true;
        }

        private bool CanEditEventLogsRule()
        {
            // Edit is available only when a row is selected. RaiseCommandChanges is handed to the
            // collection in Initialise, giving it a way to have this check run again.
            return EventLogsCollectionList != null &&
                EventLogsCollectionList.SelectedItem != null;
        }

        private void AddEventLogsRule()
        {
            // Id 0 is passed for a new rule, while edit passes the selected rule's id, so both use
            // one add/edit view.
            NavigateToAddEditView(0);
        }

        private void EditEventLogsRule()
        {
            if (EventLogsCollectionList != null && EventLogsCollectionList.SelectedItem != null)
            {
                // The selection is checked again here as well as in CanEditEventLogsRule before
                // the selected row's rule id is read.
                NavigateToAddEditView(EventLogsCollectionList.SelectedItem.EventLogRuleId.Value);
            }
        }

        private void NavigateToAddEditView(int ruleId)
        {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateEventLogsRulesAddEditView(NavigationContext, ruleId, _refreshAction);
        }

        #endregion private methods

        public override void RaiseCommandChanges()
        {
            // Null-conditional calls skip commands not yet created. The clear command has no
            // can-execute check, so it is not raised.
            _searchCommand?.RaiseCanExecuteChanged();
            _addEventLogsRuleCommand?.RaiseCanExecuteChanged();
            _editEventLogsRuleCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            // The collection receives RaiseCommandChanges as a callback so it can update command
            // states from its side.
            EventLogsCollectionList = new EventLogsRulesCollectionViewModel(NavigationContext, RaiseCommandChanges);
            // Only true and false are offered; leaving nothing selected keeps the action-required
            // filter at null.
            ActionRequiredList = new SpecialisedObservableCollection<bool>
            {
                true,
                false
            };
            IsEventLogRuleActive = true;
            _refreshAction = new Action(Search);
        }

        public override void Cleanup()
        {
            // Child collections are cleaned up and nulled before the base Cleanup. The cached
            // commands are dropped so their getters build new ones if the view model is used
            // again.
            if (ActionRequiredList != null)
            {
                ActionRequiredList.Cleanup();
                ActionRequiredList = null;
            }

            if (EventLogsCollectionList != null)
            {
                EventLogsCollectionList.Cleanup();
                EventLogsCollectionList = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            ActionRequiredSelctedItem = null;

            _refreshAction = null;

            _searchCommand = null;
            _clearCommand = null;
            _addEventLogsRuleCommand = null;
            _editEventLogsRuleCommand = null;

            base.Cleanup();
        }
    }
}
