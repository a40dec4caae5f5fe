/*
 * Binds the fields of a budget report request to the UI through an entity wrapper: each getter
 * reads the wrapped Entity and each setter writes back to it. Every setter keeps one order: do
 * nothing when Entity is null, compare the old and new values with object.Equals, write and call
 * AddConditionalIsDirty only when they differ, then raise a change notification for that property.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own, so a property can only be read or set through the wrapped entity.
    /// </summary>
    public class BudgetReportRequestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetReportRequest>
    {
        public bool IsSubmitToGmBm
        {
            get
            {
                // With no Entity the getter returns false, so a missing entity and an entity
                // holding false read the same.
                return (Entity != null) ? Entity.IsSubmitToGmBm : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSubmitToGmBm, value))
                    {
                        Entity.IsSubmitToGmBm = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change: setting true
                    // over true skips the dirty call but still notifies.
                    RaisePropertyChanged(() => IsSubmitToGmBm);
                }
            }
        }

        public string RequestId
        {
            get
            {
                return (Entity != null) ? Entity.RequestId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality is ordinal and case-sensitive, so changing "abc" to "ABC"
                    // counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }

        public string ManagementTypeId
        {
            get
            {
                return (Entity != null) ? Entity.ManagementTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementTypeId, value))
                    {
                        Entity.ManagementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementTypeId);
                }
            }
        }

        public CreatePresentationReportOptions ReportOption
        {
            get
            {
                return (Entity != null) ? Entity.ReportOption : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Unless CreatePresentationReportOptions overrides Equals, object.Equals
                    // compares references, so a new options instance with the same contents still
                    // counts as a change.
                    if (!object.Equals(Entity.ReportOption, value))
                    {
                        Entity.ReportOption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportOption);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes ExportType
        {
            get
            {
                // With no Entity the getter returns the enum's zero value, which may not be a
                // named member.
                return (Entity != null) ? Entity.ExportType : default(EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes);
            }
            set
            {
                if (Entity != null)
                {
                    // Both enum values are boxed and compared by their underlying value.
                    if (!object.Equals(Entity.ExportType, value))
                    {
                        Entity.ExportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExportType);
                }
            }
        }
    }
}
