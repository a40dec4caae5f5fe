/*
 * Wraps an ImportBulkAdjustmentMultiTypeResponse entity so each of its fields can be bound and
 * edited through change-notifying properties. Every property follows one pattern. The getter reads
 * from the entity, or returns the type default when there is no entity. The setter writes through
 * to the entity, calls AddConditionalIsDirty only when the value really changed, and then raises
 * PropertyChanged. The constructors either wrap an existing entity or create an empty one, and
 * chain to the base with a flag that differs between those two cases.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Each property maps one-to-one onto the same-named entity member, and nothing here validates
    /// or converts values.
    /// </summary>
    public class ImportBulkAdjustmentMultiTypeResponseViewModel : BaseEntityWrapper<ImportBulkAdjustmentMultiTypeResponse>
    {
        #region Model Properties
        /// <summary>
        /// Reads as null while Entity is null. A value set at that time is discarded and raises no
        /// change notification, so the entity must be present before values are bound into it.
        /// </summary>
        public string PpcId
        {
            get => Entity != null ? Entity.PpcId : default(string);
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // writing the same text again never reaches the dirty-marking call.
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after the comparison, so it fires even when the value is unchanged.
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CrewFullName
        {
            get => Entity != null ? Entity.CrewFullName : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFullName, value))
                    {
                        Entity.CrewFullName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFullName);
                }
            }
        }
        public string CrewPCN
        {
            get => Entity != null ? Entity.CrewPCN : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        public string MovementType
        {
            get => Entity != null ? Entity.MovementType : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementType, value))
                    {
                        Entity.MovementType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementType);
                }
            }
        }
        public string ServicePeriod
        {
            get => Entity != null ? Entity.ServicePeriod : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServicePeriod, value))
                    {
                        Entity.ServicePeriod = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServicePeriod);
                }
            }
        }
        public string CrewRank
        {
            get => Entity != null ? Entity.CrewRank : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRank, value))
                    {
                        Entity.CrewRank = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRank);
                }
            }
        }
        /// <summary>
        /// AdjustmentTypeId and AdjustmentType are separate entity fields; setting one neither
        /// updates nor notifies the other.
        /// </summary>
        public string AdjustmentTypeId
        {
            get => Entity != null ? Entity.AdjustmentTypeId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentTypeId, value))
                    {
                        Entity.AdjustmentTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustmentTypeId);
                }
            }
        }
        public string AdjustmentType
        {
            get => Entity != null ? Entity.AdjustmentType : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentType, value))
                    {
                        Entity.AdjustmentType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustmentType);
                }
            }
        }
        /// <summary>
        /// The nullable decimal is boxed for object.Equals, which compares decimals by numeric
        /// value. With 1.0 stored, setting 1.00 counts as unchanged, so the entity keeps 1.0 and is
        /// not marked dirty. Null against null is also unchanged.
        /// </summary>
        public decimal? Amount
        {
            get => Entity != null ? Entity.Amount : default(decimal?);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        /// <summary>
        /// ErrorMessage goes through the same dirty-marking path as the data fields, so changing it
        /// counts as an edit.
        /// </summary>
        public string ErrorMessage
        {
            get => Entity != null ? Entity.ErrorMessage : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ErrorMessage, value))
                    {
                        Entity.ErrorMessage = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }
        public string SetId
        {
            get => Entity != null ? Entity.SetId : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string AdjustmentReason
        {
            get => Entity != null ? Entity.AdjustmentReason : default(string);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentReason, value))
                    {
                        Entity.AdjustmentReason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AdjustmentReason);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads as false, which cannot be told apart from a stored false.
        /// </summary>
        public bool IsExtraCrew
        {
            get => Entity != null ? Entity.IsExtraCrew : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExtraCrew, value))
                    {
                        Entity.IsExtraCrew = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExtraCrew);
                }
            }
        }
        #endregion Model Properties

        #region Constructors
        /// <summary>
        /// Wraps an existing entity with dirty marking enabled from the start.
        /// </summary>
        public ImportBulkAdjustmentMultiTypeResponseViewModel(ImportBulkAdjustmentMultiTypeResponse entity, INavigationContext context) : this(entity, context, true)
        { }
        /// <summary>
        /// Passes false as the base's third argument for a supplied entity, while the empty-entity
        /// constructor passes true; the final true is the same in both.
        /// </summary>
        public ImportBulkAdjustmentMultiTypeResponseViewModel(ImportBulkAdjustmentMultiTypeResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        { }
        public ImportBulkAdjustmentMultiTypeResponseViewModel(INavigationContext context) : this(context, true)
        { }
        /// <summary>
        /// Creates a fresh empty entity, so Entity is not null on this path and all properties
        /// start at their type defaults.
        /// </summary>
        public ImportBulkAdjustmentMultiTypeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ImportBulkAdjustmentMultiTypeResponse(), context, true, isStartMarkingDirty, true)
        { }
        /// <summary>
        /// No entity or navigation context is given here, so getters return defaults and setters do
        /// nothing until Entity is non-null.
        /// </summary>
        public ImportBulkAdjustmentMultiTypeResponseViewModel() : base()
        { }
        #endregion Constructors
    }
}
