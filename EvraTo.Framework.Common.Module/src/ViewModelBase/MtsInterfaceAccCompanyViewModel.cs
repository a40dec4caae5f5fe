/*
 * Wraps a record linking a company to a user as bindable properties that read and write the entity
 * held by the base wrapper: company id and name, user id and name, and an integer Enabled value.
 * Getters yield null when no entity is attached, and setters drop writes in that case. A setter
 * stores the value and flags dirty only on an actual change, and raises a change notification
 * after every write it accepts.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MtsInterfaceAccCompanyViewModel : BaseEntityWrapper<MtsInterfaceAccCompany>
	{
        public string CoyId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.CoyId;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                // Only a differing value reaches the entity and AddConditionalIsDirty, so
                // re-entering the same id leaves the dirty state as it was.
                if (!object.Equals(this.Entity.CoyId, value))
                {
                    this.Entity.CoyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.CoyId);
            }
        }
        public string AccCompanyName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.AccCompanyName;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.AccCompanyName, value))
                {
                    this.Entity.AccCompanyName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.AccCompanyName);
            }
        }
        public string UserId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.UserId;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.UserId, value))
                {
                    this.Entity.UserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.UserId);
            }
        }
        public string UserName
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.UserName;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.UserName, value))
                {
                    this.Entity.UserName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => this.UserName);
            }
        }
        /// <summary>
        /// Enabled is a nullable int rather than a bool, so null, 0 and 1 are three distinct values
        /// here. Moving from null to 0 counts as a change.
        /// </summary>
        public int? Enabled
        {
            get
            {
                return this.Entity == null ? default(int?) : this.Entity.Enabled;
            }
            set
            {
                if (this.Entity == null)
                {
                    return;
                }

                if (!object.Equals(this.Entity.Enabled, value))
                {
                    this.Entity.Enabled = value;
                    AddConditionalIsDirty();
                }

                // The notification comes after the equality check, so it fires even for an
                // unchanged value. It never fires when Entity is null, because the earlier return
                // skips it.
                RaisePropertyChanged(() => this.Enabled);
            }
        }
    }
}
