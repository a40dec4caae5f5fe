/*
 * Lets the user pick a parent table and one of its fields, then edit and save the field
 * relationships that hang off that field. Initialise starts the table list load, choosing a table
 * loads its fields, and choosing a field creates or resets the editable relationship collection
 * and refreshes it for that field. Saving sends dirty rows with IsChecked true, plus previously
 * saved rows that were removed with IsChecked false, to the replication API in one call. On
 * success it alerts, invokes the callback received through Refresh, clears dirty flags and closes
 * the dialog. The two loads and the save each call ReleaseCurrentCancelationToken before
 * CreateCurrentCancelationToken, so they share one current-token slot.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship
{
    public class AddFieldRelationshipDialogViewModel : BaseNavigationViewModel
    {
        #region Private variables
        /// <summary>
        /// To refresh parent control after save
        /// </summary>
        private Action RefreshParentAfterSave;

        /// <summary>
        /// Lists are replaced whole by the loads rather than changed in place; Cleanup clears and
        /// nulls these backing fields directly, so no property change is raised for them.
        /// </summary>
        private List<TableDetail> _tableList;
        private TableDetail _selectedTable;
        private List<FieldDetails> _fieldList;
        private FieldDetails _selectedField;

        /// <summary>
        /// manage the all data
        /// </summary>
        private TableFieldDetailsEditableCollectionViewModel _tableFieldDetailsEditableCollection;

        /// <summary>
        /// Save command
        /// </summary>
        private RelayCommand _saveCommand;
        #endregion

        #region Public methods
        /// <summary>
        /// Check is valid to add field relation
        /// </summary>
        public bool IsNewRecordAddingAllowed
        {
            // Both selection setters raise a change for this property even when Set reports no
            // change, so the view re-reads it after every assignment.
            get { return this.SelectedTable != null && this.SelectedField != null; }
        }

        /// <summary>
        /// Table list
        /// </summary>
        public List<TableDetail> TableList
        {
            get
            {
                return _tableList;
            }
            set
            {
                // The collection view model receives this list only when GetTableFieldRelationList
                // first creates it.
                Set(() => this.TableList, ref _tableList, value);
            }
        }


        /// <summary>
        /// Selected table
        /// </summary>
        public TableDetail SelectedTable
        {
            get
            {
                return _selectedTable;
            }
            set
            {
                // Set returns true only for a different value, so reassigning the same table does
                // not reload fields.
                if (Set(() => this.SelectedTable, ref _selectedTable, value))
                {
                    // The task is discarded, so the setter returns before the fields arrive and
                    // FieldList is updated later.
                    var loadTask = GetTableFieldList();
                    this.RaiseCommandChanges();
                }
                this.RaisePropertyChanged(() => this.IsNewRecordAddingAllowed);
            }
        }




        /// <summary>
        /// Field details list
        /// </summary>
        public List<FieldDetails> FieldList
        {
            get
            {
                return _fieldList;
            }
            set
            {
                Set(() => this.FieldList, ref _fieldList, value);
            }
        }


        /// <summary>
        /// Selected field
        /// </summary>
        public FieldDetails SelectedField
        {
            get
            {
                return _selectedField;
            }
            set
            {
                // A different field rebuilds the relationship rows for that field before command
                // state is refreshed.
                if (Set(() => this.SelectedField, ref _selectedField, value))
                {
                    this.GetTableFieldRelationList();
                    this.RaiseCommandChanges();
                }

                this.RaisePropertyChanged(() => this.IsNewRecordAddingAllowed);
            }
        }

        public TableFieldDetailsEditableCollectionViewModel TableFieldDetailsEditableCollection
        {
            get
            {
                return _tableFieldDetailsEditableCollection;
            }
            set
            {
                Set(() => this.TableFieldDetailsEditableCollection, ref _tableFieldDetailsEditableCollection, value);
            }
        }

        /// <summary>
        /// Save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access, so RaiseCommandChanges can only re-query CanSave once
                // the view has bound the command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(() => this.Save(), () => CanSave()));
            }
        }
        #endregion

        #region Construct
        public AddFieldRelationshipDialogViewModel()
          : base("Add Field Relation", "Add Field Relation", null)
        {
            // Closing the dialog clears every dirty flag through ClearAllIsDirty; Cleanup detaches
            // this handler again.
            this.Closed += AddFieldRelationshipDialogViewModel_Closed;

            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Field relationship data load
        /// </summary>
        private void GetTableFieldRelationList()
        {
            if (this.TableFieldDetailsEditableCollection == null)
            {
                // The first call creates the collection with the current TableList and a callback
                // that runs RaiseCommandChanges, so row edits can re-enable Save; later calls
                // reuse it and only Reset it.
                this.TableFieldDetailsEditableCollection = new TableFieldDetailsEditableCollectionViewModel(this.TableList, NavigationContext, () => this.RaiseCommandChanges());
            }
            else
            {
                this.TableFieldDetailsEditableCollection.Reset();
            }

            // Rows are loaded only for a field that has an id; for a field without FieldId the
            // collection stays in its reset state.
            if (this.SelectedField != null && this.SelectedField.FieldId.HasValue)
            {
                this.TableFieldDetailsEditableCollection.SelectedField = this.SelectedField;
                this.TableFieldDetailsEditableCollection.Refresh();
            }
        }

        /// <summary>
        /// Table list load
        /// </summary>
        private async Task LoadTableList()
        {
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // The busy count is increased here and always decreased in the finally block, whether
            // the call completes, fails or is cancelled.
            this.AddIsBusy();

            try
            {
                //load all tables here
                this.TableList = await this.VMService.DataService.ReplicationCoreAPI.GetTableList(null, token);
            }
            catch (OperationCanceledException)
            {
                /* ignore */
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Field List
        /// </summary>
        /// <returns></returns>
        private async Task GetTableFieldList()
        {
            // With no table selected, FieldList becomes an empty list rather than null, and no
            // token or busy state is touched.
            if (this.SelectedTable != null)
            {
                ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                this.AddIsBusy();

                try
                {
                    //load all fields here base on selected table
                    this.FieldList = await this.VMService.DataService.ReplicationCoreAPI.GetFieldListByTableId(this.SelectedTable.TableId, token);
                }
                catch (OperationCanceledException)
                {
                    /* ignore */
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            else
                this.FieldList = new List<FieldDetails>();
        }

        /// <summary>
        /// Check is allowed to save
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Save needs a table, a field, a collection and some pending change: either the
            // collection itself is dirty or at least one row is. Example: table and field chosen,
            // one row edited, gives true; nothing edited gives false.
            return this.SelectedTable != null && this.SelectedField != null && this.TableFieldDetailsEditableCollection != null
                && (this.TableFieldDetailsEditableCollection.IsDirty || (this.TableFieldDetailsEditableCollection != null && this.TableFieldDetailsEditableCollection.Any(item => item.IsDirty)));
        }

        /// <summary>
        /// Save
        /// </summary>
        private void Save()
        {
            // CanSave is checked again and Validate must pass; the async save is then started
            // without awaiting, so Save returns at once.
            if (this.CanSave() && this.Validate())
            {
                var saveTask = this.SaveAsync();
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        private async Task SaveAsync()
        {
            // Stays false when the call is cancelled, so a cancelled save shows the failure alert.
            bool result = false;

            // The old token is released before the list is built, but the new one is only created
            // just before the API call.
            ReleaseCurrentCancelationToken();


            List<FieldRelationshipsDetail> fieldRelationshipsDetail = new List<FieldRelationshipsDetail>();
            foreach (var tableFieldDetail in this.TableFieldDetailsEditableCollection.Where(record => record.IsDirty))
            {
                if (tableFieldDetail != null && tableFieldDetail.IsDirty)
                {
                    tableFieldDetail.ParentTableId = this.SelectedTable.TableId;
                    // A field without an id gives a parent field id of 0.
                    tableFieldDetail.ParentFieldId = this.SelectedField.FieldId.HasValue ? this.SelectedField.FieldId.Value : 0;
                    // Kept rows are sent with IsChecked true; removed rows are sent with false
                    // further down.
                    tableFieldDetail.Entity.IsChecked = true;


                    //set field relationship Id for existing record
                    if (this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation != null && this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation.Any())
                    {
                        // A row removed earlier and added again for the same child table and field
                        // reuses the saved relationship id. Example: id 12 for child table 5,
                        // field 8 is removed, then re-added; the new row gets id 12 and leaves the
                        // removed list, so only one entry with IsChecked true is sent.
                        var deleted = this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation.Where(field => field.ChildTableId == tableFieldDetail.ChildTableId &&
                                                                                   field.ChildFieldId == tableFieldDetail.ChildFieldId && field.FieldRealationShipID > 0).FirstOrDefault();

                        if (deleted != null)
                        {
                            tableFieldDetail.FieldRealationShipID = deleted.FieldRealationShipID;
                            this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation.Remove(deleted);
                        }
                    }


                    fieldRelationshipsDetail.Add(tableFieldDetail.Entity);
                }
            }


            //For deleted row
            if (this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation != null && this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation.Any())
            {
                //Onlu existing row
                foreach (var tableFieldDetail in this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation)
                {
                    // Only removed rows with a relationship id other than 0 are sent, since rows
                    // never saved have nothing to unset.
                    if (tableFieldDetail != null && tableFieldDetail.Entity != null && tableFieldDetail.Entity.FieldRealationShipID != 0)
                    {
                        tableFieldDetail.Entity.IsChecked = false;
                        fieldRelationshipsDetail.Add(tableFieldDetail.Entity);
                    }
                }
            }

            var token = this.CreateCurrentCancelationToken();
            try
            {
                //Save field relationship data here
                result = await this.VMService.DataService.ReplicationCoreAPI.SaveTableFieldRelation(fieldRelationshipsDetail, token);
            }
            catch (OperationCanceledException)
            {
                /* ignore */
            }

            // The parent callback runs only after a successful save and only if Refresh supplied
            // one.
            if (result)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Field relationship saved successfully.");
                if (this.RefreshParentAfterSave != null)
                    this.RefreshParentAfterSave();
            }
            else
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Field relationship saving failed.");

            // Dirty flags are cleared and the dialog closes only when the save succeeded.
            if (result)
            {
                // Flags are cleared before closing; the Closed handler clears them again.
                ClearAllIsDirty();

                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Clear is dirty
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (this.TableFieldDetailsEditableCollection != null)
            {

                // Rows are cleared first, then removed rows, then the collection, then the base
                // view model.
                foreach (var item in this.TableFieldDetailsEditableCollection)
                {
                    item.ClearIsDirty();
                }

                //Clear is dirty for manually deleted rows
                if (this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation != null && this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation.Any())
                {
                    foreach (var item in this.TableFieldDetailsEditableCollection.RemovedTableFiledRelation)
                    {
                        item.ClearIsDirty();
                    }
                }
                this.TableFieldDetailsEditableCollection.ClearIsDirty();
            }
            base.ClearIsDirty();
        }
        #endregion

        #region Events
        /// <summary>
        ///  On close of the add field relationship dialog
        /// </summary>
        private void AddFieldRelationshipDialogViewModel_Closed(object sender, EventArgs e)
        {
            ClearAllIsDirty();
        }
        #endregion
        #region Overrides
        /// <summary>
        /// get parameters from previous
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A non-null parameter that is not an Action sets the callback to null; a null
                // parameter keeps the previous callback.
                this.RefreshParentAfterSave = parameter as Action;
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            bool isValid = true;

            if (this.TableFieldDetailsEditableCollection != null && this.TableFieldDetailsEditableCollection.Any(record => record.IsDirty))
            {
                foreach (var entity in this.TableFieldDetailsEditableCollection.Where(record => record.IsDirty))
                {
                    if (entity != null)
                    {
                        // isValid sits last in the expression, so once a row fails, later rows are
                        // still validated while IsValid is true; if IsValid is false, no row
                        // Validate runs. With no dirty rows the result is true.
                        isValid = this.IsValid && entity.Validate() && isValid;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        ///  Initialise view model based on previous selected lookup
        /// </summary>
        protected override void Initialise()
        {
            //Load lookups
            var loadTask = LoadTableList();

            base.Initialise();
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command exists only after SaveCommand has been read once.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (this.TableFieldDetailsEditableCollection != null)
            {
                this.TableFieldDetailsEditableCollection.Cleanup();
                this.TableFieldDetailsEditableCollection = null;
            }


            if (_tableList != null)
            {
                // The list is cleared through the backing field, so no change notification is
                // raised.
                _tableList.Clear();
                _tableList = null;
            }

            // Going through the property runs its setter, which sets FieldList to an empty list
            // that the block below then clears and nulls.
            if (this.SelectedTable != null)
            {
                this.SelectedTable = null;
            }


            if (this.SelectedField != null)
            {
                this.SelectedField = null;
            }

            if (_fieldList != null)
            {
                _fieldList.Clear();
                _fieldList = null;
            }

            this.Closed -= AddFieldRelationshipDialogViewModel_Closed;
            this.RefreshParentAfterSave = null;
            // A later read of SaveCommand would create a new command.
            _saveCommand = null;



            base.Cleanup();
        }
        #endregion
    }
}
