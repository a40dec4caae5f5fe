/*
 * Adds four nullable flags to the JobDetail wrapper: job criticality, HSE assessment, approver and
 * office approval. Each reads null when there is no Entity. Unlike IsJsaRequired and IsJsaPermit,
 * these flags keep null separate from false. A null result can mean either that there is no entity
 * or that the flag is unset on it.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a JobDetail. Each flag writes through to the entity and marks the record dirty only on
    /// an actual change.
    /// </summary>
    public partial class JobDetailViewModel : BaseEntityWrapper<JobDetail>
    {
        #region Properties

        #region Mapped Properties
        /// <summary>
        /// Nullable flags compare with object.Equals, so going between null and false counts as a
        /// change and marks the record dirty.
        /// </summary>
        public bool? IsJobCritical
        {
            // Returns the entity's stored flag unchanged, so a flag that was never set reads null.
            get { return Entity == null ? null : Entity.IsJobCritical; }
            set
            {
                if (Entity != null)
                {
                    // For example, if the entity holds null and true is assigned, true is stored,
                    // the record is marked dirty, and a notification goes out. Assigning null
                    // again while the entity holds null only raises the notification.
                    if (!object.Equals(Entity.IsJobCritical, value))
                    {
                        Entity.IsJobCritical = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when nothing was stored, so a bound control is refreshed to the
                    // entity's value.
                    RaisePropertyChanged(() => IsJobCritical);
                }
            }
        }

        public bool? IsHSEAssessmentRequired
        {
            get { return Entity == null ? null : Entity.IsHSEAssessmentRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHSEAssessmentRequired, value))
                    {
                        Entity.IsHSEAssessmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHSEAssessmentRequired);
                }
            }
        }

        public bool? IsApproverRequired
        {
            get { return Entity == null ? null : Entity.IsApproverRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApproverRequired, value))
                    {
                        Entity.IsApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsApproverRequired);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the flags above. The setter has no effect when Entity is
        /// null and marks the record dirty only when the nullable value really changes.
        /// </summary>
        public bool? IsOfficeApprovalRequired
        {
            get { return Entity == null ? null : Entity.IsOfficeApprovalRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }
        #endregion

        #region Unmapped Properties

        #endregion

        #endregion
    }
}
