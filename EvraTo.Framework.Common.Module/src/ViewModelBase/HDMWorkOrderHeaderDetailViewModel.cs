/*
 * Exposes the fields of an HDMWorkOrderHeaderDetail record as properties that a bound view can
 * read and edit. Each property reads straight from the wrapped Entity. On set, it writes the value
 * back to the entity, calls AddConditionalIsDirty only when the value really differs, and then
 * raises a change notification for that property. The two constructors differ only in where the
 * record comes from: a freshly created one, for which the base wrapper gets an extra true
 * argument, or one supplied by the caller. No state is kept here beyond the wrapped record.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property is a thin pass-through, so the entity held by the base wrapper is the single
    /// source of truth for all values shown through this class.
    /// </summary>
    public class HDMWorkOrderHeaderDetailViewModel : BaseEntityWrapper<HDMWorkOrderHeaderDetail>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HDMWorkOrderHeaderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HDMWorkOrderHeaderDetail(), context, true)
        {
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMWorkOrderHeaderDetailViewModel(HDMWorkOrderHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string PtrId
        {
            get
            {
                // With no wrapped record the getter yields null instead of throwing, so a view
                // bound before a record is attached simply shows an empty field.
                return Entity != null ? Entity.PtrId : null;
            }
            set
            {
                // When Entity is null the assignment is dropped silently and no change
                // notification is raised either.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value, so writing the same text again, or
                    // null over null, skips the dirty marking below.
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every write
                    // as long as a record is present.
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Follows the same read-through, compare, mark-dirty, notify sequence as PtrId, and every
        /// other string property in this class repeats it.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string CabinId
        {
            get
            {
                return Entity != null ? Entity.CabinId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CabinId, value))
                    {
                        Entity.CabinId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CabinId);
                }
            }
        }

        public string CabinName
        {
            get
            {
                return Entity != null ? Entity.CabinName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CabinName, value))
                    {
                        Entity.CabinName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CabinName);
                }
            }
        }

        public string Maker
        {
            get
            {
                return Entity != null ? Entity.Maker : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public string Model
        {
            get
            {
                return Entity != null ? Entity.Model : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public string DepartmentName
        {
            get
            {
                return Entity != null ? Entity.DepartmentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is case-sensitive, so changing only the letter case
                    // counts as an edit and marks the record dirty.
                    if (!Object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        /// <summary>
        /// No trimming or length check happens here; whatever the view sends is stored on the
        /// entity as it is.
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
    }
}
