/*
 * Wraps an Etahistory entity so a view can bind to PehDate and PehUpdatedOn. Setters write into
 * the entity, call AddConditionalIsDirty only when the value differs, and raise a notification
 * whenever an entity is present.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="EtahistoryViewModel" />
    /// </summary>
    public partial class EtahistoryViewModel : BaseEntityWrapper<Etahistory>
    {
        #region Property
        #region Public Property

        /// <summary>
        /// Gets or sets the PehDate
        /// </summary>
        public DateTime PehDate
        {
            get
            {
                // With no entity this returns DateTime.MinValue rather than null, which a view
                // cannot tell apart from a stored minimum date.
                return Entity?.PehDate ?? default(DateTime);
            }

            set
            {
                // Assignments made before an entity exists are discarded without a notification.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PehDate, value))
                    {
                        this.Entity.PehDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PehDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PehUpdatedOn
        /// </summary>
        public DateTime? PehUpdatedOn
        {
            get
            {
                // Unlike PehDate this stays nullable, so a missing entity shows as null.
                return Entity?.PehUpdatedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PehUpdatedOn, value))
                    {
                        this.Entity.PehUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so re-assigning the same timestamp
                    // still refreshes bindings but skips the dirty call.
                    this.RaisePropertyChanged(() => this.PehUpdatedOn);
                }
            }
        }

        #endregion Public Property
        #endregion Property
    }
}
