/*
 * Binds a light audit log entry's update time to the wrapped entity, held both as a plain date and
 * as an optional UTC date.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionAuditLogLightViewModel : BaseEntityWrapper<InspectionAuditLogLight>
    {
        public DateTime UpdatedOn
        {
            // With no entity, the non-nullable getter returns DateTime.MinValue rather than null.
            get { return Entity == null ? new DateTime() : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public DateTime? UpdatedOnUtc
        {
            get { return Entity == null ? new DateTime?() : Entity.UpdatedOnUtc; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so assigning the same instant with a
                    // different Kind counts as no change and leaves the dirty state alone.
                    if (!Equals(Entity.UpdatedOnUtc, value))
                    {
                        Entity.UpdatedOnUtc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOnUtc);
                }
            }
        }
    }
}
