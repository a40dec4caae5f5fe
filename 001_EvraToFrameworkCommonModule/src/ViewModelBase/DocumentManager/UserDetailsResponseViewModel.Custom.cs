using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    /// <summary>
    /// ViewModel class representing UserDetailsResponse.
    /// </summary>
    public partial class UserDetailsResponseViewModel : BaseEntityWrapper<UserDetailsResponse>
    {
        /// <summary>
        /// The Last Logged In Date.
        /// </summary>
        public System.Nullable<System.DateTime> LastLoggedInDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.LastLoggedInDate;
            }
            set
            {
                // With no entity the setter does nothing and raises nothing, and the getter
                // returns null.
                if (Entity != null)
                {
                    // Only a real change writes to the entity and marks the wrapper dirty, so
                    // re-setting the same date leaves the dirty state as it was.
                    if (!object.Equals(Entity.LastLoggedInDate, value))
                    {
                        Entity.LastLoggedInDate = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even when the value is unchanged, so bindings refresh
                    // on every set while an entity is present.
                    RaisePropertyChanged(() => LastLoggedInDate);
                }
            }
        }
        /// <summary>
        /// The last password change date
        /// </summary>
        public System.Nullable<System.DateTime> LastPasswordChangedDate
        {
            get
            {
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.LastPasswordChangedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPasswordChangedDate, value))
                    {
                        Entity.LastPasswordChangedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPasswordChangedDate);
                }
            }
        }
        /// <summary>
        /// Removes the Owner ID from entity
        /// </summary>
        public void RemoveOwnerId()
        {
            if (Entity != null)
            {
                // The owner is cleared without marking the wrapper dirty, so this alone does not
                // show the record as edited.
                Entity.OwnerId = null;
                RaisePropertyChanged(() => OwnerId);
            }
        }
    }
}
