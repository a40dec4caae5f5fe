/*
 * Dialog that chooses which fields of one table are mapped for replication. RefreshAsync reads a
 * table id and a parent-refresh callback from a dictionary. It then loads the table details and
 * the table's fields, and splits the fields into AvailableColumns and MappedColumns. Initialise
 * cross-wires the two lists, so items mapped into one are removed from the other. Saving marks
 * mapped fields active and available ones inactive and sends both in one call. It then reports the
 * outcome, runs the callback on success, clears dirty state and calls CloseAfterSave. Command
 * can-execute state is re-raised when selection, dirtiness or a loaded mapped field changes.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System;
using EvraTo.Contracts.Custom.Replication;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping
{
    public class MapColumnsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Reset to an empty list on every load, so a skipped or cancelled request leaves nothing
        /// to add. It is checked for null before use because the service result is assigned
        /// directly.
        /// </summary>
        private List<FieldDetails> _allTableFields;
        private TableFieldDetail _tableDetails;
        /// <summary>
        /// Comes from the "SelectedId" entry. While it is null, no table fields are fetched and
        /// Save sends nothing.
        /// </summary>
        private int? _selectedTableId;
        private MapColumnsCollectionViewModel _availableColumns;
        private MapColumnsCollectionViewModel _mappedColumns;
        private RelayCommand<IEnumerable> _mapColumnsCommand;
        private RelayCommand<IEnumerable> _unMapColumnsCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Comes from the "Action" entry and is invoked only after a save that returns true.
        /// </summary>
        private Action _refreshParent;

        public TableFieldDetail TableDetails
        {
            get { return _tableDetails; }
            set { Set(() => TableDetails, ref _tableDetails, value); }
        }

        public MapColumnsCollectionViewModel AvailableColumns
        {
            get { return _availableColumns; }
            set
            {
                Set(() => AvailableColumns, ref _availableColumns, value);
            }
        }

        public MapColumnsCollectionViewModel MappedColumns
        {
            get { return _mappedColumns; }
            set
            {
                Set(() => MappedColumns, ref _mappedColumns, value);
            }
        }

        public RelayCommand<IEnumerable> MapColumnsCommand
        {
            // Commands are created on first read; RaiseCommandChanges only notifies commands that
            // already exist.
            get { return _mapColumnsCommand ?? (_mapColumnsCommand = new RelayCommand<IEnumerable>(MapColumns, CanMapColumns)); }
        }
        public RelayCommand<IEnumerable> UnMapColumnsCommand
        {
            get { return _unMapColumnsCommand ?? (_unMapColumnsCommand = new RelayCommand<IEnumerable>(UnMapColumns, CanUnMapColumns)); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public MapColumnsViewModel() : base("Map Columns", "Map Columns")
        {

        }

        /// <summary>
        /// Releasing the previous token before creating a new one cancels any earlier field request
        /// still running. The loaded fields are added to the existing lists without clearing them
        /// first.
        /// </summary>
        private async Task GetSelectedTableAllFields()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            _allTableFields = new List<FieldDetails>();

            // The request needs a table id and a non-blank TableName; otherwise only the empty
            // list and the command refresh remain.
            if (_selectedTableId.HasValue && TableDetails != null && !string.IsNullOrWhiteSpace(TableDetails.TableName))
            {
                AddIsBusy();
                try
                {
                    var request = new TableFieldRequest()
                    {
                        tableName = TableDetails.TableName,
                        tableId = _selectedTableId.Value,
                        fieldStatus = 3
                    };
                    // If the call is cancelled, the assignment never happens and _allTableFields
                    // stays the empty list created above.
                    _allTableFields = await VMService.DataService.ReplicationCoreAPI.GetAllFieldsByStatus(request, token);
                }
                catch (OperationCanceledException)
                {

                }

                RemoveIsBusy();
            }

            if (_allTableFields != null && _allTableFields.Any())
            {
                // A field goes to AvailableColumns when it is inactive or has no FieldId, and to
                // MappedColumns when it is active. For example, a field with IsActive true and
                // FieldId null is added to both lists.
                AvailableColumns.AddRange(_allTableFields.Where(x => !x.IsActive || !x.FieldId.HasValue).Select(x => new FieldDetailsViewModel(x, NavigationContext)));
                MappedColumns.AddRange(_allTableFields.Where(x => x.IsActive).Select(x => new FieldDetailsViewModel(x, NavigationContext)));

                // Loaded items start clean, so Save stays disabled until the user changes
                // something. The handler lets edits on these fields re-evaluate CanSave through
                // x.IsDirty.
                foreach (var mapcolumn in MappedColumns)
                {
                    mapcolumn.RemoveIsDirty();
                    mapcolumn.PropertyChanged += MappedcolumnPropertyChanged;
                }
            }
            RaiseCommandChanges();
        }

        private void MappedcolumnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The command parameter is ignored; the command is enabled only while AvailableColumns is
        /// not busy and holds at least one selected FieldDetailsViewModel.
        /// </summary>
        private bool CanMapColumns(IEnumerable selectedColumns)
        {
            return AvailableColumns != null && !AvailableColumns.IsBusy && AvailableColumns.SelectedItems != null && AvailableColumns.SelectedItems.OfType<FieldDetailsViewModel>().Any();
        }

        /// <summary>
        /// Adding to MappedColumns triggers its TransferItemsAction, which removes the same items
        /// from AvailableColumns.
        /// </summary>
        private void MapColumns(IEnumerable selectedColumns)
        {
            if (MappedColumns != null)
            {
                MappedColumns.MapItems(selectedColumns);
            }
        }

        private bool CanUnMapColumns(IEnumerable selectedColumns)
        {
            return MappedColumns != null && !MappedColumns.IsBusy && MappedColumns.SelectedItems != null && MappedColumns.SelectedItems.OfType<FieldDetailsViewModel>().Any();
        }

        /// <summary>
        /// The mirror of MapColumns: AvailableColumns adds the items, and its TransferItemsAction
        /// removes them from MappedColumns.
        /// </summary>
        private void UnMapColumns(IEnumerable selectedColumns)
        {
            if (AvailableColumns != null)
            {
                AvailableColumns.MapItems(selectedColumns);
            }
        }

        /// <summary>
        /// Save is enabled if either list, any mapped field or this view model is dirty. Dirty
        /// flags on individual available fields are not consulted.
        /// </summary>
        private bool CanSave()
        {
            return MappedColumns != null && AvailableColumns != null && (MappedColumns.IsDirty || MappedColumns.Any(x => x.IsDirty) || AvailableColumns.IsDirty || IsDirty);
        }

        /// <summary>
        /// The task is not awaited, so the command returns at once while SaveMappedColumns runs.
        /// </summary>
        private void Save()
        {
            Task saveTask = SaveMappedColumns();
        }

        private async Task SaveMappedColumns()
        {
            bool result = false;

            // A temporary collection is used only to gather the entities of both lists into one
            // request.
            MapColumnsCollectionViewModel AllMapUnmapColumns = new MapColumnsCollectionViewModel(NavigationContext);

            if (MappedColumns != null && MappedColumns.Any())
            {
                // Activity is set from list membership just before sending: items in MappedColumns
                // become true and items in AvailableColumns become false.
                MappedColumns.ToList().ForEach(x => x.IsActive = true);
                AllMapUnmapColumns.AddRange(MappedColumns);
            }

            if (AvailableColumns != null && AvailableColumns.Any())
            {
                AvailableColumns.ToList().ForEach(x => x.IsActive = false);
                AllMapUnmapColumns.AddRange(AvailableColumns);
            }

            // With no table id or both lists empty, nothing is sent and the dialog stays open with
            // its dirty state intact.
            if (_selectedTableId.HasValue && AllMapUnmapColumns != null && AllMapUnmapColumns.Any())
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();

                try
                {
                    result = await VMService.DataService.ReplicationCoreAPI.SaveColumnsMapping(_selectedTableId.Value, AllMapUnmapColumns.Select(x => x.Entity).ToList(), token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // result stays false if the call is cancelled, so a cancelled save reports the
                // failure message.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Table and fields mapped successfully.");
                    if (_refreshParent != null)
                    {
                        _refreshParent();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Table and fields mapping failed!");
                }

                // Dirty state is cleared and the dialog closes after both success and failure.
                ClearIsDirty();

                CloseAfterSave();
            }
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// The parameter must be a Dictionary holding "SelectedId" (int?) and "Action" (Action), as
        /// built by TableFieldMappingCollectionViewModel.OpenDialog. The indexer throws if either
        /// key is missing.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;

                _selectedTableId = input["SelectedId"] as int?;
                _refreshParent = (Action)input["Action"];

                if (_selectedTableId.HasValue)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    AddIsBusy();

                    try
                    {
                        TableDetails = await VMService.DataService.ReplicationCoreAPI.GetTableAndFieldDetail(_selectedTableId.Value, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    RemoveIsBusy();

                    // After a null or cancelled lookup, a placeholder carrying only TableId keeps
                    // TableDetails non-null.
                    if (TableDetails == null)
                    {
                        TableDetails = new TableFieldDetail();
                        TableDetails.TableId = _selectedTableId.Value;
                    }
                }

                // This runs even without an id; it then only resets _allTableFields and refreshes
                // the commands.
                await GetSelectedTableAllFields();
            }
        }

        /// <summary>
        /// Both lists must exist before the cross-wiring. Each list's TransferItemsAction removes
        /// moved items from the other, and both selection events refresh this dialog's commands.
        /// </summary>
        protected override void Initialise()
        {
            AvailableColumns = new MapColumnsCollectionViewModel(NavigationContext);
            MappedColumns = new MapColumnsCollectionViewModel(NavigationContext);

            AvailableColumns.TransferItemsAction += MappedColumns.UnMapselectedItems;
            MappedColumns.TransferItemsAction += AvailableColumns.UnMapselectedItems;

            AvailableColumns.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedColumns.OnSelectedItemsChanged += RaiseCommandChanges;
        }

        /// <summary>
        /// Keeps the Save command in step with this view model's own dirty flag.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_mapColumnsCommand != null)
            {
                _mapColumnsCommand.RaiseCanExecuteChanged();
            }
            if (_unMapColumnsCommand != null)
            {
                _unMapColumnsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handlers are detached while both lists are still set, because each unsubscribe names a
        /// method on the other list. The lists are nulled only afterwards.
        /// </summary>
        public override void Cleanup()
        {
            ClearIsDirty();

            if (AvailableColumns != null)
            {
                AvailableColumns.Cleanup();
                AvailableColumns.TransferItemsAction -= MappedColumns.UnMapselectedItems;
                AvailableColumns.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            if (MappedColumns != null)
            {
                MappedColumns.Cleanup();
                MappedColumns.TransferItemsAction -= AvailableColumns.UnMapselectedItems;
                MappedColumns.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            _refreshParent = null;
            MappedColumns = null;
            TableDetails = null;
            AvailableColumns = null;
            _saveCommand = null;
            _mapColumnsCommand = null;
            _unMapColumnsCommand = null;
            base.Cleanup();
        }
    }
}
