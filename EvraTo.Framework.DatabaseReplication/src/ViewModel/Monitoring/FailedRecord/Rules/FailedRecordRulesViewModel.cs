/*
 * Drives the conflict-rule search screen, where a table lookup, a description and an active flag
 * build a ReplicationConflictRuleRequest that filters and reloads a rules collection. Initialise
 * creates the lookup and the collection, and it has to run before Search dereferences the
 * collection. Add and Edit, from buttons or the one-item context menu, navigate to the add/edit
 * view with a rule id, 0 for Add. They also pass Search as the callback for reloading the list.
 */
#region NameSpace

using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DatabaseReplication.Lookups;

#endregion NameSpace

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord.Rules
{
    public class FailedRecordRulesViewModel : BaseNavigationViewModel
    {
        #region Feilds
        private string _ruleDescription;
        private bool _isActive;

        /// <summary>
        /// Both are created in Initialise with the navigation context and a callback that
        /// re-queries the commands.
        /// </summary>
        private TableNameLookupControlViewModel _tableNameLookupControl;
        private FailedRecordRulesCollectionViewModel _failedRecordCollectionList;

        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        /// <summary>
        /// Set to Search in Initialise, handed to the add/edit view on every navigation, and
        /// cleared in Cleanup.
        /// </summary>
        private Action _refreshActtion;

        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _addRuleCommand;
        private RelayCommand _editRuleCommand;

        #endregion Feilds

        #region Properties

        public string RuleDescription
        {
            get { return _ruleDescription; }
            set { Set(() => RuleDescription, ref _ruleDescription, value); }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }

        public TableNameLookupControlViewModel TableNameLookupControl
        {
            get { return _tableNameLookupControl; }
            set
            {
                // Only an actual replacement of the lookup re-queries the command states.
                if (Set(() => TableNameLookupControl, ref _tableNameLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public FailedRecordRulesCollectionViewModel FailedRecordCollectionList
        {
            get { return _failedRecordCollectionList; }
            set { Set(() => FailedRecordCollectionList, ref _failedRecordCollectionList, value); }
        }

        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            // Built on first read. Its single Edit entry shares EditRuleCommand, so it is enabled
            // and disabled together with that command.
            get { return _contextMenu ?? ( _contextMenu = InitaliseContextMenu()); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        public RelayCommand AddRuleCommand
        {
            get { return _addRuleCommand ?? (_addRuleCommand = new RelayCommand(AddRule)); }
        }

        public RelayCommand EditRuleCommand
        {
            // Edit is the only command with a CanExecute check, so Search, Clear and Add are
            // always enabled.
            get { return _editRuleCommand ?? (_editRuleCommand = new RelayCommand(EditRule, CanEditRule)); }
        }

        #endregion Properties

        #region Constructor

        public FailedRecordRulesViewModel()
            : base("Conflict Rules", "Conflict Rules", icon: new ResourceIcon("ConflictRulesGeometry"))
        {

        }

        #endregion Constructor

        #region functions

        private SpecialisedObservableCollection<MenuItem> InitaliseContextMenu()
        {
            var collection = new SpecialisedObservableCollection<MenuItem>();
            collection.Add(new MenuItem { Label = "Edit", Command = EditRuleCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15 });

            return collection;
        }

        private void Search()
        {
            var request = new ReplicationConflictRuleRequest();
            // The table filter is set only when a lookup item with an entity is selected,
            // otherwise TableId keeps the request's default. Description and IsActive are always
            // copied, even when Description is null.
            if (TableNameLookupControl != null && TableNameLookupControl.SelectedItem != null && TableNameLookupControl.SelectedItem.Entity != null)
            {
                request.TableId = TableNameLookupControl.SelectedItem.Entity.TableId;
            }
            request.Description = RuleDescription;
            request.IsActive = IsActive;
            // Filters are applied before Refresh so that the reload uses the new criteria.
            FailedRecordCollectionList.SetFilters(request);
            FailedRecordCollectionList.Refresh();
        }

        private void ClearSearch()
        {
            if (FailedRecordCollectionList != null)
            {
                FailedRecordCollectionList.Clear();
            }

            if (TableNameLookupControl != null)
            {
                // The selection is nulled before Clear, and IsActive is then reset to true to
                // match the state Initialise sets up.
                TableNameLookupControl.SelectedItem = null;
                TableNameLookupControl.Clear();
            }
            RuleDescription = null;
            IsActive = true;
        }

        private bool CanEditRule()
        {
            return FailedRecordCollectionList != null && FailedRecordCollectionList.SelectedItem != null;
        }

        private void EditRule()
        {
            if (FailedRecordCollectionList != null && FailedRecordCollectionList.SelectedItem != null)
            {
                // Passes the selected rule's FailedRecordRulesId. Value requires that id to be
                // set, so a selected row without an id throws InvalidOperationException.
                NavigateToAddEdit(FailedRecordCollectionList.SelectedItem.FailedRecordRulesId.Value);
            }
        }

        private void AddRule()
        {
            // AddRule reuses the same navigation, passing 0 instead of a selected rule's id.
            NavigateToAddEdit(0);
        }

        private void NavigateToAddEdit(int tableID)
        {
            // The current navigation context and the refresh callback travel with the id, so the
            // add/edit view opens in this context and can rerun Search.
            this.VMService.ModuleNavigationService.DatabaseReplication.NavigateFailedRecordRulesAddEditView(NavigationContext, tableID, _refreshActtion);
        }

        #endregion functions

        #region Events
        /// <summary>
        /// Choosing a table does not start a search; it only re-evaluates command availability.
        /// </summary>
        private void TableNameLookupControl_SelectedItemChanged(TableDetailViewModel selectedTable)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Base Voids

        public override void RaiseCommandChanges()
        {
            // Each command is refreshed only if it has already been built, since the getters
            // create them lazily.
            if (_searchCommand != null) { _searchCommand.RaiseCanExecuteChanged(); }
            if (_addRuleCommand != null) { _addRuleCommand.RaiseCanExecuteChanged(); }
            if (_editRuleCommand != null) { _editRuleCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            TableNameLookupControl = new TableNameLookupControlViewModel(NavigationContext, TableNameLookupControl_SelectedItemChanged);
            // RaiseCommandChanges is handed to the collection so that it can call back and
            // re-evaluate Edit when its selection changes.
            FailedRecordCollectionList = new FailedRecordRulesCollectionViewModel(NavigationContext, RaiseCommandChanges);
            IsActive = true;
            // Search becomes the refresh callback given to the add/edit view, so returning from it
            // can reload the list with the current filters.
            _refreshActtion = Search;
        }

        public override void Cleanup()
        {
            // The lookup selection is cleared, and the collection and context menu are cleaned up
            // and released. base.Cleanup runs last, after this view model's own resources.
            if (TableNameLookupControl != null)
            {
                TableNameLookupControl.SelectedItem = null;
                TableNameLookupControl.Clear();
            }

            if (FailedRecordCollectionList != null)
            {
                FailedRecordCollectionList.Cleanup();
                FailedRecordCollectionList = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }

            _refreshActtion = null;

            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }

        #endregion Base Voids
    }
}
