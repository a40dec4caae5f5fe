/*
 * Wraps a FindingActionLite entity so a view can bind to ActionDate, IsDeleted and UpdatedOn. Each
 * getter reads through Entity and gives null without one. Each setter writes into the entity,
 * calls AddConditionalIsDirty only when object.Equals finds a difference, and then raises a change
 * notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="FindingActionLiteViewModel" />
    /// </summary>
    public partial class FindingActionLiteViewModel : BaseEntityWrapper<FindingActionLite>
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
                if (this.Entity != null)
                {
                    // Dates compare by exact ticks, so a time of day that differs by a single tick
                    // counts as a change.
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
        /// Gets or sets the IsDeleted
        /// </summary>
        public bool? IsDeleted
        {
            get
            {
                // Nullable, so null is a third state distinct from false, and a view bound here
                // should expect all three.
                return Entity?.IsDeleted;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Going from null to false counts as a change and reaches
                    // AddConditionalIsDirty, because the boxed comparison treats the two as
                    // unequal.
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UpdatedOn
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Only this property writes UpdatedOn; the other setters here do not touch it
                    // when they change values.
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        #endregion Public Property
        #endregion Property
    }
}
