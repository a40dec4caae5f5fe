using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Reports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a chase start time record for editing. Each setter writes through to the wrapped
    /// entity and marks the wrapper dirty only when the value actually changes.
    /// </summary>
    public class ChaseStartTimeDetailResponseViewModel : BaseEntityWrapper<ChaseStartTimeDetailResponse>
    {
        public string ChsId
        {
            get { return this.Entity?.ChsId; }
            set
            {
                // With no entity, the setter does nothing and raises no change notification.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChsId, value))
                    {
                        this.Entity.ChsId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value was equal, so bindings refresh on every
                    // assignment.
                    this.RaisePropertyChanged(() => this.ChsId);
                }
            }
        }

        public string ChsDayOfWeek
        {
            get { return this.Entity?.ChsDayOfWeek; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChsDayOfWeek, value))
                    {
                        this.Entity.ChsDayOfWeek = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChsDayOfWeek);
                }
            }
        }

        public TimeSpan? ChsTime
        {
            // Returns null when no entity is wrapped, the same as a blank time.
            get { return this.Entity == null ? default(TimeSpan?) : this.Entity.ChsTime; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChsTime, value))
                    {
                        this.Entity.ChsTime = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChsTime);
                }
            }
        }

        public ChaseStartTimeDetailResponseViewModel(ChaseStartTimeDetailResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// The overloads without isStartMarkingDirty pass true. Validation rules are added after
        /// the base constructor has run.
        /// </summary>
        public ChaseStartTimeDetailResponseViewModel(ChaseStartTimeDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.CreateValidationRules();
        }

        public ChaseStartTimeDetailResponseViewModel(INavigationContext context)
             : this(context, true) { }

        public ChaseStartTimeDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new ChaseStartTimeDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.CreateValidationRules();
        }

        /// <summary>
        /// CreateValidationRules is not called here, so an instance built this way has no
        /// required-field checks of its own.
        /// </summary>
        public ChaseStartTimeDetailResponseViewModel() { }

        /// <summary>
        /// Both the day and the time are required, and a whitespace-only day counts as blank. An
        /// empty message means the field is valid.
        /// </summary>
        private void CreateValidationRules()
        {
            this.AddPropertyValidation(() => this.ChsDayOfWeek, () => string.IsNullOrWhiteSpace(this.ChsDayOfWeek) ? "Day of week cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => this.ChsTime, () => !this.ChsTime.HasValue ? "Chase Time cannot be blank." : string.Empty);
        }
    }
}
