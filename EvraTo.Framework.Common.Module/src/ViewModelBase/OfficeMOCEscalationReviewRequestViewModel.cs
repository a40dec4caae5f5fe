/*
 * Wraps an OfficeMOCEscalationReviewRequest entity for binding, and its three string properties
 * read from and write to the wrapped Entity. Each setter writes and marks the wrapper dirty only
 * when the value differs. It raises a change notification either way, and it does nothing while
 * Entity is null.
 */
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Contracts.Custom.Task;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public  class OfficeMOCEscalationReviewRequestViewModel : BaseEntityWrapper<OfficeMOCEscalationReviewRequest>
    {
        #region Public Properties

        public string ModId
        {
            get => Entity?.ModId;
            // Equals compares the strings by value, so assigning the same text again leaves the
            // dirty state untouched while bindings are still told to refresh.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string RoleIdentifier
        {
            get => Entity?.RoleIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }
        public string VesselId
        {
            // Reads as null when no Entity is wrapped, as the other getters here do.
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #endregion

    }
}
