using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for ChaseStartTimeDetailResponse
    /// </summary>
    public partial class ChaseStartTimeDetailResponseViewModel : BaseEntityWrapper<ChaseStartTimeDetailResponse>
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the ChsTime property.
        /// </summary>
        public TimeSpan? ChsTime
        {
            get { return this.Entity != null ? this.Entity.ChsTime : default(TimeSpan?); }
            set
            {
                if (this.Entity != null)
                {
                    // A chase time set to the same value does not mark the schedule dirty.
                    if (!Equals(this.Entity.ChsTime, value))
                    {
                        this.Entity.ChsTime = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChsTime);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to create validation rules for UI
        /// </summary>
        private void CreateValidationRules()
        {
            ///Day of week validation rule
            this.AddPropertyValidation(() => this.ChsDayOfWeek, () => string.IsNullOrWhiteSpace(this.ChsDayOfWeek) ? "Day of week cannot be blank." : string.Empty);
            ///Chase Time validation rule
            this.AddPropertyValidation(() => this.ChsTime, () => !this.ChsTime.HasValue ? "Chase Time cannot be blank." : string.Empty);
        }
        #endregion

    }
}
