/*
 * Exposes four nullable flags of a wrapped ReportSearchRequest as bindable properties that share
 * one pattern. Each getter returns null when no entity is wrapped, which a view cannot tell apart
 * from a flag that is simply unset. Each setter ignores writes while the entity is null. Otherwise
 * it copies the value onto the entity, calls AddConditionalIsDirty only if the old and new values
 * differ, and calls RaisePropertyChanged in either case.
 */
#region Using

using System;

using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportSearchRequestViewModel : BaseEntityWrapper<ReportSearchRequest>
    {
        #region Override Properies


        public bool? IsDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Equality is by value on the boxed nullables: setting true over true is no
                    // change, while setting false over null is a change and triggers
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even when nothing changed, so bound controls refresh
                    // after every assignment.
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool? IsReportFileExists
        {
            get { return Entity == null ? default(bool?) : Entity.IsReportFileExists; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReportFileExists, value))
                    {
                        Entity.IsReportFileExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReportFileExists);
                }
            }
        }

        public bool? IsParameterMapped
        {
            get { return Entity == null ? default(bool?) : Entity.IsParameterMapped; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsParameterMapped, value))
                    {
                        Entity.IsParameterMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsParameterMapped);
                }
            }
        }

        public bool? IsActive
        {
            get { return Entity == null ? default(bool?) : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        #endregion
    }
}
