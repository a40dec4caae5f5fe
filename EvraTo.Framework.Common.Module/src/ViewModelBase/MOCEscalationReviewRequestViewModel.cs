/*
 * Wraps a MOCEscalationReviewRequest entity for binding, exposing its ModId, RoleIdentifier and
 * VesselId as properties that write through to the entity, mark the wrapper dirty on a real change
 * and raise change notification.
 */
using System;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Document;

using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOCEscalationReviewRequestViewModel : BaseEntityWrapper<MOCEscalationReviewRequest>
    {
        #region Properties

        #region Entity

        /// <summary>
        /// Gets or sets the ModId.
        /// </summary>
        /// <value>
        /// The ModId.
        /// </value>
        public string ModId
        {
            get
            {
                return this.Entity?.ModId;
            }
            set
            {
                // With no Entity the setter does nothing at all, not even notification, and the
                // getter above returns null.
                if (this.Entity != null)
                {
                    // object.Equals compares the strings by value, so assigning an equal string
                    // (or null over null) skips AddConditionalIsDirty and leaves the dirty state
                    // untouched.
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, so bindings
                    // re-read the property on every assignment.
                    this.RaisePropertyChanged(() => this.ModId);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return this.Entity?.RoleIdentifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same write-through rule as ModId: dirty only on a real change, silent when
                    // Entity is null.
                    if (!object.Equals(this.Entity.RoleIdentifier, value))
                    {
                        this.Entity.RoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RoleIdentifier);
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
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion

        #endregion
    }
}
