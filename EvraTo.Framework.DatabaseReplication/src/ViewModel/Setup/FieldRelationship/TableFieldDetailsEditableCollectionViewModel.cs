/*
 * Manages an editable list of field relationship rows for one selected field. RefreshItems fetches
 * the relations of SelectedField from the replication API and wraps each in a
 * FieldRelationshipsDetailViewModel that shares TableList, the navigation context and the parent
 * callback. The remove command asks for confirmation, then moves the selected row into
 * RemovedTableFiledRelation and marks the list dirty. LoadFieldListCommand fills the selected
 * row's field list from its child table. Validation rejects rows that point back at SelectedField
 * or repeat another row's child field, and Cleanup releases the removed rows and callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship
{
    public class TableFieldDetailsEditableCollectionViewModel : BaseEditableCollection<FieldRelationshipsDetailViewModel>
    {
        /// <summary>
        /// Called when the dirty state changes, and also handed to every row this class creates, so
        /// the parent can re-evaluate its commands; it is null after Cleanup.
        /// </summary>
        private Action RaiseParentCommandChanges;
        private RelayCommand _loadFieldListCommand;
        private RelayCommand _removeCommand;
        /// <summary>
        /// Holds rows taken out of Items by Remove; it stays null until the first confirmed removal
        /// creates it.
        /// </summary>
        private List<FieldRelationshipsDetailViewModel> _removedTableFiledRelation;
        #region Public Property
        public RelayCommand LoadFieldListCommand
        {
            get { return _loadFieldListCommand ?? (_loadFieldListCommand = new RelayCommand(LoadFieldList)); }
        }
        public RelayCommand RemoveCommand
        {
            // CanExecute depends on SelectedItem, so RaiseCommandChanges re-queries it whenever
            // the selection changes.
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveSelectedFieldRelationshipConfirm, CanRemove)); }
        }
        public List<FieldRelationshipsDetailViewModel> RemovedTableFiledRelation
        {
            get { return _removedTableFiledRelation; }
            set { Set(() => RemovedTableFiledRelation, ref _removedTableFiledRelation, value); }
        }
        private FieldDetails _selectedField;
        public FieldDetails SelectedField
        {
            get { return _selectedField; }
            set { Set(() => SelectedField, ref _selectedField, value); }
        }

        private List<TableDetail> _tableList;
        public List<TableDetail> TableList
        {
            get { return _tableList; }
            set { Set(() => TableList, ref _tableList, value); }
        }
        #endregion
        #region Constructor
        public TableFieldDetailsEditableCollectionViewModel
            (
                List<TableDetail> tableList,
                INavigationContext navigationContext,
                Action raiseParentCommandChanges
            )
            : base(navigationContext)
        {
            RaiseParentCommandChanges = raiseParentCommandChanges;

            TableList = tableList;

            // Adds sample rows only at design time; at run time the list starts empty until
            // RefreshItems runs.
            if (IsInDesignMode)
            {
                Items.Add(
                    new FieldRelationshipsDetailViewModel(navigationContext)
                    {
                        ChildTableId = 1,
                        ChildTableName = "COMPSERV",
                        ChildFieldId = 1,
                        ParentFieldName = "CMP_ID"
                    }
                    );

                Items.Add(
                    new FieldRelationshipsDetailViewModel(navigationContext)
                    {
                        ChildTableId = 2,
                        ChildTableName = "VESSEL",
                        ChildFieldId = 3,
                        ChildFieldName = "VES_ID"
                    }
                    );
            }
        }
        #endregion

        #region Protected Methods
        protected override bool ValidateItem(FieldRelationshipsDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // The duplicate check runs first and shows its own warning; the row must then be
            // non-null, the list non-empty and the row's own Validate must pass.
            if (ValidateDuplicateRelation(item))
            {
                return item != null && Items != null && Items.Any() && item.Validate();
            }
            else
            {
                return false;
            }
                
        }



        /// <summary>
        /// Does nothing unless a field with an id is selected. Rows are appended through AddRange,
        /// not cleared here first.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            if (SelectedField != null && SelectedField.FieldId != null)
            {
                List<FieldRelationshipsDetail> fieldRelationshipsDetailList = null;

                // The busy counter is raised here and lowered in the finally block, so it stays
                // balanced even if the call fails or is cancelled.
                AddIsBusy();

                try
                {
                    fieldRelationshipsDetailList = await VMService.DataService.ReplicationCoreAPI.GetTableFieldRelation(SelectedField.FieldId.Value, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // A cancelled request leaves the list null, so nothing is added.
                if (fieldRelationshipsDetailList != null && fieldRelationshipsDetailList.Any())
                {
                    AddRange(fieldRelationshipsDetailList.Select(x => new FieldRelationshipsDetailViewModel(TableList, x, NavigationContext, RaiseParentCommandChanges)));
                }
            }
        }

        public override object Create()
        {
            // The new row wraps an empty entity but shares TableList and the parent callback with
            // the loaded rows.
            var item = new FieldRelationshipsDetailViewModel(TableList, new FieldRelationshipsDetail(), NavigationContext, RaiseParentCommandChanges);
           return item;
        }

        protected override void Cancel(FieldRelationshipsDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // A cancelled row is cleaned up so it is not left holding resources.
            if(item != null) { item.Cleanup(); item = null; }
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // The command is created lazily, so it is only refreshed once it exists.
            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void OnIsDirtyChanged()
        {
            // Forwards dirty changes to the owner before the base handling runs.
            if (RaiseParentCommandChanges != null)
            {
                RaiseParentCommandChanges();
            }

            base.OnIsDirtyChanged();
        }
        #endregion

        #region Command
        bool CanRemove()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Receives the dialog result; only an explicit true acts, while false or null leaves the
        /// list unchanged.
        /// </summary>
        void Remove(bool? confirm)
        {
            if (confirm == true)
            {
                if (RemovedTableFiledRelation == null)
                {
                    RemovedTableFiledRelation = new List<FieldRelationshipsDetailViewModel>();
                }

                // The row is recorded before it leaves Items, while SelectedItem still refers to
                // it.
                RemovedTableFiledRelation.Add(SelectedItem);

                Remove(SelectedItem);
                AddIsDirty();
            }
        }

        void RemoveSelectedFieldRelationshipConfirm()
        {
            if (CanRemove())
            {
                VMService.DialogService.Confirm("Are you sure you want to delete the selected item?", Remove);
            }
        }
        void LoadFieldList()
        {
            // Fire-and-forget: the command does not await the load.
            var t = LoadFieldListAsync();
        }
        private async Task LoadFieldListAsync()
        {
            if (SelectedItem != null)
            {
                if (SelectedItem.Entity != null)
                {
                    // The child field id and the row are captured before the await, so the earlier
                    // choice can be restored on this row afterwards.
                    int currentField = SelectedItem.Entity.ChildFieldId;
                    var item = SelectedItem;
                    // The current cancellation token is replaced before the new request is made.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        SelectedItem.FieldList = await VMService.DataService.ReplicationCoreAPI.GetFieldListByTableId(SelectedItem.Entity.ChildTableId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // For example, with ChildFieldId 3 the field whose FieldId is 3 is selected
                    // again; if no field matches, SelectedField becomes null.
                    if (item.FieldList != null && item.FieldList.Any())
                    {
                        item.SelectedField = item.FieldList.Where(
                            field => field.FieldId == currentField).FirstOrDefault();
                    }
                }
                else
                {
                    // A row without an entity gets an empty field list rather than a fetched one.
                    SelectedItem.FieldList = new List<FieldDetails>();
                }
            }
        }
        private bool ValidateDuplicateRelation(FieldRelationshipsDetailViewModel item)
        {
            // For example, if SelectedField has id 5 and the row's ChildFieldId is 5, the row
            // would refer to itself and is rejected.
            if(SelectedField != null && SelectedField.FieldId == item.ChildFieldId)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Can not save reference to same field.");
                return false;
            }
            else if (this.Where(field => field.ChildFieldId == item.ChildFieldId).Count() > 1)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "The table field relationship already exist.");
                return false;
            }

            return true;

        }
        #endregion

        #region Dispose
        public override void Cleanup()
        {
            // Callbacks and commands are dropped first so that the cleanup below triggers no
            // parent or command updates.
            RaiseParentCommandChanges = null;

            _loadFieldListCommand = null;
            _removeCommand = null;

            if (RemovedTableFiledRelation != null)
            {
                if (RemovedTableFiledRelation.Any())
                {
                    // Removed rows are no longer in Items, so the base cleanup would not reach
                    // them; each one is cleaned up here.
                    foreach (var tableFiledRelation in RemovedTableFiledRelation)
                    {
                        tableFiledRelation.Cleanup();
                    }
                    RemovedTableFiledRelation.Clear();
                }

                RemovedTableFiledRelation = null;
            }

            if (SelectedField != null)
            {
                SelectedField = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
