#pragma warning disable FXCOP
// ReSharper disable All

using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The view model class that represents OverhaulJobDetail
    /// </summary>
    public class OverhaulJobDetailViewModel : BaseEntityWrapper<OverhaulJobDetail>
    {

        #region Entity Properties

        /// <summary>
        /// Gets or Sets LastCompletedDate
        /// </summary>
        public DateTime LastCompletedDate
        {
            // With no wrapped entity this returns default(DateTime), midnight on 1 January of year
            // 1, instead of throwing, so bindings can read before an entity is attached.
            get { return (Entity == null ? default(DateTime) : Entity.LastCompletedDate); }
            set
            {
                // A write made while no entity is attached is dropped and raises no notification.
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as unchanged and the record is not marked.
                    if (!Object.Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after the entity holds the new value, and on every write even when
                    // nothing changed, so handlers that read the property see the current value.
                    this.RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        /// <summary>
        /// Gets or Sets LastRunningHours
        /// </summary>
        public Int32? LastRunningHours
        {
            get { return (Entity == null ? default(Nullable<Int32>) : Entity.LastRunningHours); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal but null and 0 as different, so
                    // clearing a reading of 0 marks the record.
                    if (!Object.Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        /// <summary>
        /// Gets or Sets NextDueDate
        /// </summary>
        public DateTime? NextDueDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.NextDueDate); }
            set
            {
                if (Entity != null)
                {
                    // Null to null is no change; clearing a due date, or setting one where none
                    // was, counts as an edit.
                    if (!Object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        public OverhaulJobDetailViewModel(OverhaulJobDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity to wrap.</param>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public OverhaulJobDetailViewModel(OverhaulJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        public OverhaulJobDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity should be marked as dirty.</param>
        public OverhaulJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OverhaulJobDetail(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverhaulJobDetailViewModel"/> class.
        /// </summary>
        public OverhaulJobDetailViewModel()
        { }

        #endregion
    }
}
