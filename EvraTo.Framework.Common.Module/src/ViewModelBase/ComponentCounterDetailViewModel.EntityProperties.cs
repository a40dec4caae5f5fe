/*
 * Exposes each field of a ComponentCounterDetail as a bindable property that reads from and writes
 * into the wrapped Entity held by BaseEntityWrapper. Every setter follows one pattern. It does
 * nothing while Entity is null. It copies the value into Entity only when Object.Equals reports a
 * difference, and calls AddConditionalIsDirty after such a copy. It then raises PropertyChanged
 * for the property whether or not the value changed. The constructors either wrap an entity
 * supplied by the caller or create an empty ComponentCounterDetail, and pass on an
 * isStartMarkingDirty flag that defaults to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    public partial class ComponentCounterDetailViewModel : BaseEntityWrapper<ComponentCounterDetail>
    {
        /// <summary>
        /// The property keeps no value of its own and Entity is the single source of truth. A value
        /// assigned directly on Entity is seen on the next read, but in this class only these
        /// setters raise PropertyChanged.
        /// </summary>
        public string ComponentRunTimeId
        {
            get
            {
                // With no entity the null-conditional read returns null instead of throwing, so a
                // binding simply shows an empty value.
                return this.Entity?.ComponentRunTimeId;
            }
            set
            {
                // A write made while Entity is null is dropped silently: the value is lost and no
                // PropertyChanged is raised.
                if (this.Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal.
                    // Assigning "P-7" over an existing "P-7", or null over null, therefore skips
                    // both the write and the dirty call.
                    if (Object.Equals(this.Entity.ComponentRunTimeId, value) == false)
                    {
                        this.Entity.ComponentRunTimeId = value;
                        // This line is reached only on a real change, so assigning the same value
                        // again never triggers the dirty marking.
                        this.AddConditionalIsDirty();
                    }
                    // The event is raised even when the value was equal and nothing was written,
                    // so a binding that pushes its current value back still gets a notification.
                    // The lambda lets MvvmLight take the property name from the expression, so the
                    // notified name stays in step if the property is renamed.
                    this.RaisePropertyChanged(() => this.ComponentRunTimeId);
                }
            }
        }
                      
        public string ComponentId
        {
            get
            {
                return this.Entity?.ComponentId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ComponentId, value) == false)
                    {
                        this.Entity.ComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }
                      
        public string ComponentName
        {
            get
            {
                return this.Entity?.ComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ComponentName, value) == false)
                    {
                        this.Entity.ComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
                      
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.VesselId, value) == false)
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
                      
        /// <summary>
        /// This property and the ones after it repeat the same guard, compare, write, mark-dirty
        /// and notify steps. A new property should keep every step: dropping RaisePropertyChanged
        /// leaves bound views stale, and dropping AddConditionalIsDirty lets an edit skip the dirty
        /// marking.
        /// </summary>
        public string ParentComponentRunTimeId
        {
            get
            {
                return this.Entity?.ParentComponentRunTimeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ParentComponentRunTimeId, value) == false)
                    {
                        this.Entity.ParentComponentRunTimeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentComponentRunTimeId);
                }
            }
        }
                      
        public string ParentComponentName
        {
            get
            {
                return this.Entity?.ParentComponentName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ParentComponentName, value) == false)
                    {
                        this.Entity.ParentComponentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ParentComponentName);
                }
            }
        }
                      
        public string ComponentHeirarchy
        {
            get
            {
                return this.Entity?.ComponentHeirarchy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ComponentHeirarchy, value) == false)
                    {
                        this.Entity.ComponentHeirarchy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentHeirarchy);
                }
            }
        }
                      
        public string IntervalType
        {
            get
            {
                return this.Entity?.IntervalType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.IntervalType, value) == false)
                    {
                        this.Entity.IntervalType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }
                      
        public string IntervalTypeId
        {
            get
            {
                return this.Entity?.IntervalTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.IntervalTypeId, value) == false)
                    {
                        this.Entity.IntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervalTypeId);
                }
            }
        }
                      
        public string ComponentHistoryId
        {
            get
            {
                return this.Entity?.ComponentHistoryId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.ComponentHistoryId, value) == false)
                    {
                        this.Entity.ComponentHistoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComponentHistoryId);
                }
            }
        }
                      
        public string UpdateRemarks
        {
            get
            {
                return this.Entity?.UpdateRemarks;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.UpdateRemarks, value) == false)
                    {
                        this.Entity.UpdateRemarks = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdateRemarks);
                }
            }
        }
                      
        public string MeterConditionId
        {
            get
            {
                return this.Entity?.MeterConditionId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.MeterConditionId, value) == false)
                    {
                        this.Entity.MeterConditionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MeterConditionId);
                }
            }
        }
                      
        public string MlaIdMeterMode
        {
            get
            {
                return this.Entity?.MlaIdMeterMode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.MlaIdMeterMode, value) == false)
                    {
                        this.Entity.MlaIdMeterMode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MlaIdMeterMode);
                }
            }
        }
                      
        public string MeterMode
        {
            get
            {
                return this.Entity?.MeterMode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.MeterMode, value) == false)
                    {
                        this.Entity.MeterMode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MeterMode);
                }
            }
        }
                      
        /// <summary>
        /// Unlike the string properties, this one holds a reference to a
        /// SearchCounterHistoryResponse object. Mutating that object's own members bypasses this
        /// setter, so no dirty marking or PropertyChanged for this property follows.
        /// </summary>
        public SearchCounterHistoryResponse PreviousReadingDetail
        {
            get
            {
                return this.Entity?.PreviousReadingDetail;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals defers to SearchCounterHistoryResponse's own Equals. Whether a
                    // new instance with the same contents counts as a change therefore depends on
                    // how that type defines equality.
                    if (object.Equals(this.Entity.PreviousReadingDetail, value) == false)
                    {
                        this.Entity.PreviousReadingDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PreviousReadingDetail);
                }
            }
        }
                      

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public ComponentCounterDetailViewModel(ComponentCounterDetail entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the context-only constructors pass true
        /// after creating the entity themselves. The last base argument is true in all four
        /// chaining constructors.
        /// </summary>
        public ComponentCounterDetailViewModel(ComponentCounterDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds around a new, empty ComponentCounterDetail, again with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public ComponentCounterDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The fresh entity is created here and handed to the base, where the other constructors
        /// pass one received from the caller; its fields start at their default values.
        /// </summary>
        public ComponentCounterDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentCounterDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ComponentCounterDetailViewModel()
        {
        }
    }
}
