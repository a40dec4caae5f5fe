/*
 * Exposes fields of a wrapped ScheduleTaskDocument entity as bindable properties. Getters fall
 * back to defaults when no entity is wrapped. Setters write through, mark dirty only on real
 * change, and always notify.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ScheduleTaskDocumentViewModel : BaseEntityWrapper<ScheduleTaskDocument>
    {
        public System.Guid UniqueIdentifier
        {
            // With no entity this returns Guid.Empty.
            get => this.Entity?.UniqueIdentifier ?? default(System.Guid);
            set
            {
                // Without an entity the value is discarded and no notification is raised.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UniqueIdentifier, value))
                    {
                        this.Entity.UniqueIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UniqueIdentifier);
                }
            }
        }

        public System.DateTime? CreatedOn
        {
            // A missing entity and an unset date both read as null.
            get => this.Entity?.CreatedOn ?? default(System.DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    // Two nulls compare equal, so clearing an already-empty date leaves the dirty
                    // state untouched.
                    if (!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }
    }
}
