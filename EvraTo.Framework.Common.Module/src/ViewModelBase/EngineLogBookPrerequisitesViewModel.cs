/*
 * Wraps an EngineLogBookPrerequisites entity so a view can bind to its LogBookStatus and
 * InitiatedDate. Each getter reads through Entity and gives null when no entity is set. Each
 * setter writes into the entity, calls AddConditionalIsDirty only when the value differs, and then
 * raises a change notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="EngineLogBookPrerequisitesViewModel" />
    /// </summary>
    public partial class EngineLogBookPrerequisitesViewModel : BaseEntityWrapper<EngineLogBookPrerequisites>
    {
        #region Property
        #region Public Property

        /// <summary>
        /// Gets or sets the LogBookStatus
        /// </summary>
        public LogbookSetupStatus? LogBookStatus
        {
            get
            {
                return Entity?.LogBookStatus;
            }

            set
            {
                // Without an entity the assigned value is dropped and no notification is raised,
                // so a binding keeps showing null.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LogBookStatus, value))
                    {
                        this.Entity.LogBookStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, for example when the same status is
                    // assigned twice, so bound views refresh while the dirty call is skipped.
                    this.RaisePropertyChanged(() => this.LogBookStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InitiatedDate
        /// </summary>
        public DateTime? InitiatedDate
        {
            get
            {
                return Entity?.InitiatedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // A null date and a set date compare as different, so clearing or first
                    // setting the date marks the wrapper dirty.
                    if (!object.Equals(this.Entity.InitiatedDate, value))
                    {
                        this.Entity.InitiatedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InitiatedDate);
                }
            }
        }

        #endregion Public Property
        #endregion Property
    }
}
