/*
 * Wraps a CrewContractPayScaleDetails entity for binding, exposing pay-scale identifiers, a name,
 * a wage date range and a value as properties that read from and write through to the entity. Each
 * setter changes the entity only when the new value differs, then calls AddConditionalIsDirty, and
 * raises PropertyChanged whenever an entity exists, even for an unchanged value. Constructors
 * either wrap a supplied entity or create a new one, and the class adds no logic of its own.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewContractPayScaleDetailsViewModel : BaseEntityWrapper<CrewContractPayScaleDetails>
    {
        #region Constructor        
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public CrewContractPayScaleDetailsViewModel(CrewContractPayScaleDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// For an existing entity this passes false as the base's third argument, in contrast with
        /// true in the new-entity overload.
        /// </summary>
        public CrewContractPayScaleDetailsViewModel(CrewContractPayScaleDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            return;
        }
        public CrewContractPayScaleDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Creates a new CrewContractPayScaleDetails to wrap instead of taking one from the caller.
        /// </summary>
        public CrewContractPayScaleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewContractPayScaleDetails(), context, true, isStartMarkingDirty, true)
        {
            return;
        }
        /// <summary>
        /// Uses the base class's parameterless constructor, so no entity is supplied here.
        /// </summary>
        public CrewContractPayScaleDetailsViewModel()
        {
        }
        #endregion Constructor

        #region Entity Properties
        /// <summary>
        /// Names such as PSN_Code match the entity members exactly, and bindings and the
        /// RaisePropertyChanged expression use them as they stand.
        /// </summary>
        public string PSN_Code
        {
            get { return Entity != null ? Entity.PSN_Code : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by value through Object.Equals and null equals null, so
                    // clearing an already-null code does not mark dirty.
                    if (!Object.Equals(Entity.PSN_Code, value))
                    {
                        Entity.PSN_Code = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PSN_Code);
                }
            }
        }
        public string PsnId
        {
            get { return Entity != null ? Entity.PsnId : default(string); }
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
        public string PswId
        {
            get { return Entity != null ? Entity.PswId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PswId, value))
                    {
                        Entity.PswId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PswId);
                }
            }
        }
        public string ColNo
        {
            get { return Entity != null ? Entity.ColNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ColNo, value))
                    {
                        Entity.ColNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ColNo);
                }
            }
        }
        public string PSN_Name
        {
            get { return Entity != null ? Entity.PSN_Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PSN_Name, value))
                    {
                        Entity.PSN_Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PSN_Name);
                }
            }
        }
        /// <summary>
        /// WageStartDate and WageEndDate are nullable and are set independently of each other.
        /// </summary>
        public DateTime? WageStartDate
        {
            get { return Entity != null ? Entity.WageStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Example: going from null to a date is a change and marks dirty; assigning
                    // the same date again is not, but PropertyChanged still fires.
                    if (!Object.Equals(Entity.WageStartDate, value))
                    {
                        Entity.WageStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageStartDate);
                }
            }
        }
        public DateTime? WageEndDate
        {
            get { return Entity != null ? Entity.WageEndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WageEndDate, value))
                    {
                        Entity.WageEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageEndDate);
                }
            }
        }
        /// <summary>
        /// The property named Value shares its name with the setter's implicit value keyword;
        /// inside the setter, Entity.Value is the stored amount and value is the incoming one.
        /// </summary>
        public decimal? Value
        {
            get { return Entity != null ? Entity.Value : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }        
        #endregion Entity Properties

    }
}
