/*
 * Presents one row of an external bulk adjustment transaction. Entity-backed properties read and
 * write the wrapped ExternalBulkAdjustmentTransactionDetails. A separately assigned DataRow
 * supplies extra cells, which SetDynamicColumns turns into GenericColumn items. The entity
 * constructors run OnInitialised, which derives CrewFullName once and makes sure Columns exists,
 * so DataRow must be assigned and SetDynamicColumns called after construction. Cleanup releases
 * the columns and drops the row before the base cleanup runs.
 */
using Microsoft.Practices.ObjectBuilder2;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource.Controls;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper
{
    public class ExternalBulkAdjustmentTransactionDetailsViewModel : BaseEntityWrapper<ExternalBulkAdjustmentTransactionDetails>
    {
        #region Private variables

        /// <summary>
        /// Held only in the view model; nothing here copies it to or from the entity.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// Source of the dynamic cells; it is not part of the entity and is not read until
        /// SetDynamicColumns runs.
        /// </summary>
        private DataRow _dataRow;
        /// <summary>
        /// Computed once in OnInitialised from CrewLastName and CrewForeName; later edits to those
        /// names do not refresh it.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Created empty by OnInitialised on the entity constructors and filled by
        /// SetDynamicColumns; the parameterless constructor leaves it null.
        /// </summary>
        private SpecialisedObservableCollection<GenericColumn> _columns;
        #endregion

        #region Properties

        public int SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }
        public DataRow DataRow
        {
            get { return _dataRow; }
            set { Set(() => DataRow, ref _dataRow, value); }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(() => CrewFullName, ref _crewFullName, value); }
        }
        public SpecialisedObservableCollection<GenericColumn> Columns
        {
            get
            {
                return _columns;
            }
            set { Set(() => Columns, ref _columns, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds one GenericColumn per column of the row's table, in table order, with the column
        /// name as header. Each call appends to Columns without clearing it, so a second call
        /// duplicates the cells. Does nothing when DataRow is null; when DataRow is set, Columns
        /// must already be non-null. Example: a table with columns ROW, A and B yields two items,
        /// headed A and B.
        /// </summary>
        public void SetDynamicColumns()
        {
            if (DataRow != null)
            {
                // Walks the owning table's schema rather than the row itself, so every row of the
                // same table produces the same headers.
                foreach (DataColumn column in DataRow.Table.Columns)
                {
                    // The ROW column is kept out of the dynamic cells; the match is exact and
                    // case-sensitive.
                    if (column.ColumnName == "ROW")
                        continue;

                    // Convert.ChangeType turns the cell value into the column's declared DataType.
                    // A DBNull cell is given a null value instead of being converted.
                    var genericColumn = new GenericColumn(NavigationContext)
                    {
                        Header = column.ColumnName,
                        Value = DataRow.IsNull(column) ? null : Convert.ChangeType(DataRow[column.ColumnName], column.DataType)
                    };
                    Columns.Add(genericColumn);
                }
            }
        }

        /// <summary>
        /// Tears down the columns before the base cleanup: each GenericColumn is cleaned, then the
        /// collection itself, which is then emptied and dropped, so Columns reads null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            // Clean up the data row
            if (_dataRow != null)
            {
                // Assigned to the field directly, so no change notification is raised for DataRow
                // during cleanup.
                _dataRow = null;
            }
            if (_columns != null)
            {
                _columns.ForEach(col => col.Cleanup());
                _columns.Cleanup();
                _columns.Clear();
                // Nothing here recreates the collection after this point.
                _columns = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets the IsTransactionValid property.
        /// </summary>
        [GPYROrder(20)]
        public Boolean IsTransactionValid
        {
            get
            {
                // Pattern shared by every entity-backed property below: reads fall back to the
                // type default when there is no entity, so an unset wrapper shows false, zero or
                // null.
                return Entity != null ? Entity.IsTransactionValid : default(Boolean);
            }
            set
            {
                // Writes without an entity are dropped silently and raise no notification.
                if (Entity != null)
                {
                    // The dirty mark is added only for a real change, but PropertyChanged is
                    // raised on every write, so setting the same value again refreshes bindings
                    // without dirtying the row.
                    if (!Object.Equals(Entity.IsTransactionValid, value))
                    {
                        Entity.IsTransactionValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTransactionValid);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RowNumber property.
        /// </summary>
        [GPYROrder(40)]
        public Int32 RowNumber
        {
            get
            {
                return Entity != null ? Entity.RowNumber : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewId property.
        /// </summary>
        [GPYROrder(60)]
        public String CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewForeName property.
        /// </summary>
        [GPYROrder(80)]
        public String CrewForeName
        {
            get
            {
                return Entity != null ? Entity.CrewForeName : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewLastName property.
        /// </summary>
        [GPYROrder(100)]
        public String CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankShortCode property.
        /// </summary>
        [GPYROrder(120)]
        public String RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankDescription property.
        /// </summary>
        [GPYROrder(140)]
        public String RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PpcId property.
        /// </summary>
        [GPYROrder(160)]
        public String PpcId
        {
            get
            {
                return Entity != null ? Entity.PpcId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the PsnId property.
        /// </summary>
        [GPYROrder(180)]
        public String PsnId
        {
            get
            {
                return Entity != null ? Entity.PsnId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsnId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalBulkAdjustmentTransactionDetailsViewModel"/> class.
        /// </summary>
        public ExternalBulkAdjustmentTransactionDetailsViewModel(ExternalBulkAdjustmentTransactionDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalBulkAdjustmentTransactionDetailsViewModel"/> class.
        /// </summary>
        public ExternalBulkAdjustmentTransactionDetailsViewModel(ExternalBulkAdjustmentTransactionDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has stored the entity, because CrewFullName is read from the
            // entity-backed name properties.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalBulkAdjustmentTransactionDetailsViewModel"/> class using default values.
        /// </summary>
        public ExternalBulkAdjustmentTransactionDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalBulkAdjustmentTransactionDetailsViewModel"/> class using default values.
        /// </summary>
        public ExternalBulkAdjustmentTransactionDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new ExternalBulkAdjustmentTransactionDetails(), context, true, isStartMarkingDirty, true)
        {
            // Same derivation on a fresh empty entity: both names are null, so CrewFullName comes
            // out as an empty string.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalBulkAdjustmentTransactionDetailsViewModel"/> class.
        /// Use this constructor for the parent view model that will maint collection of children view models.
        /// </summary>
        public ExternalBulkAdjustmentTransactionDetailsViewModel()
        {
        }

        /// <summary>
        /// Puts the surname first and drops blank parts, so no stray spaces appear. Example: last
        /// name X and fore name Y give "X Y"; last name X with a whitespace fore name gives "X";
        /// both blank give an empty string.
        /// </summary>
        private void OnInitialised()
        {
            CrewFullName = string.Join(" ", new List<string> { CrewLastName, CrewForeName }.Where(name => !string.IsNullOrWhiteSpace(name)));
            // Creates the collection only when none exists yet, so SetDynamicColumns has somewhere
            // to add its items.
            if (Columns == null)
            {
                Columns = new SpecialisedObservableCollection<GenericColumn>();
            }
        }

        #endregion
    }
}
