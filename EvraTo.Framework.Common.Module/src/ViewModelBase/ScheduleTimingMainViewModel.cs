/*
 * Exposes a ScheduleTimingMain entity as bindable properties, each reading through to the wrapped
 * Entity and writing back only when one is present. A setter stores the value and calls
 * AddConditionalIsDirty only when Object.Equals finds it different, but it raises the change
 * notification on every set while an entity exists. Re-assigning the same value therefore still
 * notifies without being marked as a change. Constructors either wrap a supplied entity or create
 * a new one, and Equals compares only InvoiceScheduleId.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ScheduleTimingMainViewModel : BaseEntityWrapper<ScheduleTimingMain>
    {
        /// <summary>
        /// With no entity the getter yields 0 and the setter does nothing, not even a notification.
        /// The same null guard shapes every property below.
        /// </summary>
        public int Attribute { get { return Entity != null ? Entity.Attribute : default(int); } set { if (Entity != null) { if (!Object.Equals(Entity.Attribute, value)) { Entity.Attribute = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Attribute); } } }
        public byte? DateOfMonth { get { return Entity != null ? Entity.DateOfMonth : default(Nullable<byte>); } set { if (Entity != null) { if (!Object.Equals(Entity.DateOfMonth, value)) { Entity.DateOfMonth = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DateOfMonth); } } }
        public string Description { get { return Entity != null ? Entity.Description : null; } set { if (Entity != null) { if (!Object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } } }
        public int Frequency { get { return Entity != null ? Entity.Frequency : default(int); } set { if (Entity != null) { if (!Object.Equals(Entity.Frequency, value)) { Entity.Frequency = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Frequency); } } }
        public int Interval { get { return Entity != null ? Entity.Interval : default(int); } set { if (Entity != null) { if (!Object.Equals(Entity.Interval, value)) { Entity.Interval = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Interval); } } }
        public string InvoiceScheduleId { get { return Entity != null ? Entity.InvoiceScheduleId : null; } set { if (Entity != null) { if (!Object.Equals(Entity.InvoiceScheduleId, value)) { Entity.InvoiceScheduleId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoiceScheduleId); } } }
        public DateTime? QuarterStart { get { return Entity != null ? Entity.QuarterStart : default(Nullable<DateTime>); } set { if (Entity != null) { if (!Object.Equals(Entity.QuarterStart, value)) { Entity.QuarterStart = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuarterStart); } } }

        /// <summary>
        /// Determine whether the current instance is equal to another instance
        /// </summary>
        public bool Equals(ScheduleTimingMainViewModel vm)
        {
            // Object.Equals compares the two ids by string value, so two wrappers whose ids are
            // both null, including two with no entity, count as equal. vm itself must not be null
            // because its property is read directly.
            return Object.Equals(vm.InvoiceScheduleId, InvoiceScheduleId);
        }

        public ScheduleTimingMainViewModel(ScheduleTimingMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity is passed to the base with false as the third argument, while the
        /// new-entity constructor below passes true. Both forward isStartMarkingDirty unchanged.
        /// </summary>
        public ScheduleTimingMainViewModel(ScheduleTimingMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ScheduleTimingMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new ScheduleTimingMain.
        /// </summary>
        public ScheduleTimingMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ScheduleTimingMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ScheduleTimingMainViewModel()
        {
        }
    }
}
