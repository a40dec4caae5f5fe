/*
 * Wraps a FindingActionSummary entity so a view can bind to ActionDate and DueDate. Both are
 * nullable and read as null without an entity. Setters write into the entity, call
 * AddConditionalIsDirty only on a real change, and notify whenever an entity exists.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="FindingActionSummaryViewModel" />
    /// </summary>
    public partial class FindingActionSummaryViewModel : BaseEntityWrapper<FindingActionSummary>
    {
        #region Property
        #region Public Property

        /// <summary>
        /// Gets or sets the ActionDate
        /// </summary>
        public DateTime? ActionDate
        {
            get
            {
                return Entity?.ActionDate;
            }

            set
            {
                // Values assigned while Entity is null are lost and trigger no notification.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActionDate, value))
                    {
                        this.Entity.ActionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActionDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DueDate
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity?.DueDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // No check ties DueDate to ActionDate here, so either can be set to any date,
                    // including one earlier than the other.
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised for an unchanged value too, so a view refreshes even when the dirty
                    // call was skipped.
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        #endregion Public Property
        #endregion Property
    }
}
