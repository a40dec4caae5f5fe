/*
 * Wraps one field-relationship record so a detail row can edit it. The record-backed properties
 * write straight through to the wrapped record and mark it dirty only on a real change, while the
 * table and field lists are view-only state kept in this class. Choosing a table through
 * SelectedTable starts GetTableFieldList, which fetches that table's fields from the replication
 * service and reselects the field whose id equals ChildFieldId. The list-taking constructor seeds
 * the table selection without fetching and registers the two mandatory-selection rules. Dirty
 * changes are pushed to the owning screen through a callback it supplies, so its commands can
 * re-evaluate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FieldRelationshipsDetailViewModel : BaseEntityWrapper<FieldRelationshipsDetail>
    {
        #region private declaration
        /// <summary>
        /// Set only by the list-taking constructor; the other constructors leave it null, and
        /// OnIsDirtyChanged then skips the call.
        /// </summary>
        private Action RaiseParentCommandChanges;
        private List<FieldDetails> _fieldList;
        private FieldDetails _selectedField;
        private List<TableDetail> _tableList;
        private TableDetail _selectedTable;
        #endregion

        #region public properties

        /// <summary>
        /// Each record-backed property below follows the same pattern: reads return 0, null or
        /// false when there is no Entity, writes are ignored when there is no Entity, dirtiness is
        /// added only when the value differs, and the change notification is raised even for an
        /// equal value.
        /// </summary>
        public int FieldRealationShipID
        {
            get { return Entity != null ? Entity.FieldRealationShipID : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FieldRealationShipID, value))
                    {
                        Entity.FieldRealationShipID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FieldRealationShipID);
                }
            }
        }

        public int ParentTableId
        {
            get { return Entity != null ? Entity.ParentTableId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentTableId, value))
                    {
                        Entity.ParentTableId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentTableId);
                }
            }
        }

        public string ParentTableName
        {
            get { return Entity != null ? Entity.ParentTableName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentTableName, value))
                    {
                        Entity.ParentTableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentTableName);
                }
            }
        }

        public int ChildTableId
        {
            get { return Entity != null ? Entity.ChildTableId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChildTableId, value))
                    {
                        Entity.ChildTableId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildTableId);
                }
            }
        }

        public string ChildTableName
        {
            get { return Entity != null ? Entity.ChildTableName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChildTableName, value))
                    {
                        Entity.ChildTableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildTableName);
                }
            }
        }

        public int ParentFieldId
        {
            get { return Entity != null ? Entity.ParentFieldId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentFieldId, value))
                    {
                        Entity.ParentFieldId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentFieldId);
                }
            }
        }

        public string ParentFieldName
        {
            get { return Entity != null ? Entity.ParentFieldName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentFieldName, value))
                    {
                        Entity.ParentFieldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentFieldName);
                }
            }
        }

        public int ChildFieldId
        {
            get { return Entity != null ? Entity.ChildFieldId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChildFieldId, value))
                    {
                        Entity.ChildFieldId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildFieldId);
                }
            }
        }

        public string ChildFieldName
        {
            get { return Entity != null ? Entity.ChildFieldName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChildFieldName, value))
                    {
                        Entity.ChildFieldName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildFieldName);
                }
            }
        }

        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsChecked
        {
            get { return Entity != null ? Entity.IsChecked : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        #endregion

        #region constructor
        public FieldRelationshipsDetailViewModel(FieldRelationshipsDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public FieldRelationshipsDetailViewModel(FieldRelationshipsDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a fresh empty record; unlike the list-taking constructor it sets no callback, no
        /// table list and no validation rules.
        /// </summary>
        public FieldRelationshipsDetailViewModel(INavigationContext context)
            : base(new FieldRelationshipsDetail(), context, true, true, true)
        {
        }

        /// <summary>
        /// The table is preselected by matching TableId against the record's ChildTableId; for
        /// example, ChildTableId 12 picks the table whose TableId is 12, or null if none matches.
        /// </summary>
        public FieldRelationshipsDetailViewModel(List<TableDetail> tableList, FieldRelationshipsDetail entity, INavigationContext context, Action raiseParentCommandChanges) : this(entity, context, true)
        {
            this.RaiseParentCommandChanges = raiseParentCommandChanges;
            TableList = tableList;

            if (TableList != null && TableList.Any() && entity != null)
            {
                // Writing the backing field rather than SelectedTable skips the setter, so no
                // field list is fetched here; FieldList stays null and SelectedField unset until
                // the table is changed through the property.
                _selectedTable = tableList.Where(table => table.TableId == entity.ChildTableId).FirstOrDefault();
                RaisePropertyChanged(() => SelectedTable);
            }
            this.AddValidationRules();
        }
        #endregion

        #region base override method
        /// <summary>
        /// Runs the parent's callback before the base handling, so the owning screen sees each
        /// change of dirtiness.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (RaiseParentCommandChanges != null)
            {
                RaiseParentCommandChanges();
            }
            base.OnIsDirtyChanged();
        }
        #endregion

        #region private method
        /// <summary>
        /// Each rule is stored under the property's name and returns a message while the selection
        /// is empty, or null once something is chosen.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedTable), () =>
            {
                if (SelectedTable == null)
                {
                    return "Table is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedField), () =>
            {
                if (SelectedField == null)
                {
                    return "Field is mandatory.";
                }
                return null;
            });
        }


        #endregion

        #region private async method

        /// <summary>
        /// Loads the field list for SelectedTable and restores the field selection from the record.
        /// </summary>
        private async Task GetTableFieldList()
        {

            // Read before the await, so the lookup below uses the record's child field id as it
            // stood when the table changed.
            int currentField = this.ChildFieldId;
            if (this.SelectedTable != null)
            {
                // Releasing the previous token before creating a new one lets a quicker table
                // change cancel a still-running fetch; the cancelled call is swallowed and leaves
                // FieldList as it was.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is
                // restored even when the fetch throws or is cancelled.
                this.AddIsBusy();
                try
                {
                    this.FieldList = await this.VMService.DataService.ReplicationCoreAPI.GetFieldListByTableId(this.SelectedTable.TableId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            else
            {
                // With no table the list is emptied rather than nulled; this path has no await, so
                // it completes before SelectedTable's setter returns.
                this.FieldList = new List<FieldDetails>();
            }

            // For example, ChildFieldId 7 and a list holding FieldId 7 selects that field; if no
            // item matches, FirstOrDefault yields null, which the field rule reports as mandatory.
            if (this.FieldList != null && this.FieldList.Any() && this.Entity != null)
            {
                this.SelectedField = this.FieldList.Where(field => field.FieldId == currentField).FirstOrDefault();
            }
            else
            {
                this.SelectedField = null;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Order matters here. Nulling SelectedTable through its setter runs GetTableFieldList
        /// synchronously, which sets FieldList to a new empty list and SelectedField to null after
        /// the clears above. Only then is base cleanup called.
        /// </summary>
        public override void Cleanup()
        {
            if (this.FieldList != null)
            {
                this.FieldList.Clear();
                this.FieldList = null;
            }

            if (this.SelectedField != null)
            {
                this.SelectedField = null;
            }

            if (this.SelectedTable != null)
            {
                this.SelectedTable = null;
            }

            base.Cleanup();
        }


        #endregion

        public List<FieldDetails> FieldList
        {
            get { return _fieldList; }
            set
            {
                _fieldList = value;
                RaisePropertyChanged(() => FieldList);
            }
        }

        /// <summary>
        /// Setting this stores only the selection; it does not write ChildFieldId or ChildFieldName
        /// on the record.
        /// </summary>
        public FieldDetails SelectedField
        {
            get { return _selectedField; }
            set
            {
                _selectedField = value;
                RaisePropertyChanged(() => SelectedField);
            }
        }

        public List<TableDetail> TableList
        {
            get { return _tableList; }
            set
            {
                _tableList = value;
                RaisePropertyChanged(() => TableList);
            }
        }

        /// <summary>
        /// The fetch task is not awaited, so the setter returns before the new list arrives;
        /// FieldList and SelectedField change later, when the service answers.
        /// </summary>
        public TableDetail SelectedTable
        {
            get { return _selectedTable; }
            set
            {
                _selectedTable = value;
                RaisePropertyChanged(() => SelectedTable);
                var task = GetTableFieldList();
            }
        }
    }
}
