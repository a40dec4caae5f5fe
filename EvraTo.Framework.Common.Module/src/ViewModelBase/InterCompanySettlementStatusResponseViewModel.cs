/*
 * Shows the status of an inter-company settlement request for binding. Its write-through
 * properties copy values into the wrapped entity, call AddConditionalIsDirty only on a difference,
 * and raise PropertyChanged for the property set. IsRequestStatusFail, Action and PrintVisibility
 * compute their results on each read from SettlementStatus, IsCommit and EttId. They compare the
 * status with descriptions from IssueBatchStatusMaster. The setters raise no notification for
 * these derived names, so a view bound to them sees a change only when it reads them again.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an InterCompanySettlementStatusResponse. Besides the write-through properties, it
    /// exposes read-only values derived from SettlementStatus, IsCommit and EttId.
    /// </summary>
    public class InterCompanySettlementStatusResponseViewModel: BaseEntityWrapper<InterCompanySettlementStatusResponse>
    {
		#region Public Properties	

        public String SettlementRequestId
        {
            get
            {
                return Entity == null ? default(String) : Entity.SettlementRequestId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SettlementRequestId, value))
                    {
                        Entity.SettlementRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SettlementRequestId);
                }
            }
        }

        public DateTime SettlementDate
        {
            get
            {
                // SettlementDate is not nullable. With no entity it reads DateTime.MinValue rather
                // than null.
                return Entity == null ? default(DateTime) : Entity.SettlementDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind. Assigning the same
                    // instant with a different Kind is not written.
                    if (!Object.Equals(Entity.SettlementDate, value))
                    {
                        Entity.SettlementDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SettlementDate);
                }
            }
        }

        public DateTime SettlementRequestDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.SettlementRequestDate;
            }
            set
            {
                if (Entity != null)
                {
                    // SettlementRequestDate and SettlementDate are stored separately. Nothing here
                    // orders one before the other.
                    if (!Object.Equals(Entity.SettlementRequestDate, value))
                    {
                        Entity.SettlementRequestDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SettlementRequestDate);
                }
            }
        }

        public String CreatedBy
        {
            get
            {
                return Entity == null ? default(String) : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public byte IsCommit
        {
            get
            {
                // IsCommit is a byte: 0 means a dry run and any other value means commit, as
                // Action shows.
                return Entity == null ? default(byte) : Entity.IsCommit;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: the entity holds 1 and 2 is assigned. The values differ, so 2 is
                    // written and AddConditionalIsDirty is called, although Action still reads
                    // "Commit".
                    if (!Object.Equals(Entity.IsCommit, value))
                    {
                        Entity.IsCommit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommit);
                }
            }
        }

        public String SettlementStatus
        {
            get
            {
                return Entity == null ? default(String) : Entity.SettlementStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // The status is compared as an exact string. A value that differs from a
                    // description only by letter case counts as a different status in
                    // IsRequestStatusFail and PrintVisibility.
                    if (!Object.Equals(Entity.SettlementStatus, value))
                    {
                        Entity.SettlementStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SettlementStatus);
                }
            }
        }

        public String SessionId
        {
            get
            {
                return Entity == null ? default(String) : Entity.SessionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SessionId, value))
                    {
                        Entity.SessionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SessionId);
                }
            }
        }

        public String EttId
        {
            get
            {
                return Entity == null ? default(String) : Entity.EttId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
        /// <summary>
        /// True for every status other than the Completed description, including null, empty,
        /// Pending and Inprogress.
        /// </summary>
        public bool IsRequestStatusFail
        {
            get
            {
                // The string != operator compares ordinally. Example: a status of "X" gives true.
                // With no entity, SettlementStatus reads null, so this also gives true.
                return this.SettlementStatus != IssueBatchStatusMaster.Completed.GetDescription();
            }
        }

        public string Action
        {
            // With no entity, IsCommit reads 0, so Action reads "Dry Run".
            get
            {
                // Only 0 gives "Dry Run". Values 1 through 255 all give "Commit".
                if (this.IsCommit == 0)
                {
                    return "Dry Run";
                }
                else
                {
                    return "Commit";
                }
            }
        }

        /// <summary>
        /// Printing is shown only when the status is non-blank, is not Pending, Inprogress or
        /// Completed, and EttId is non-blank. Example: any other status with EttId set gives true.
        /// </summary>
        public bool PrintVisibility
        {
            get
            {
                // The blank check runs first, so Equals below is never called on a null status.
                if (string.IsNullOrWhiteSpace(this.SettlementStatus))
                {
                    // With no entity, SettlementStatus reads null, so this branch returns false
                    // before EttId is looked at.
                    return false;

                }
                else if (this.SettlementStatus.Equals(IssueBatchStatusMaster.Pending.GetDescription())
                    || this.SettlementStatus.Equals(IssueBatchStatusMaster.Inprogress.GetDescription())
                    || this.SettlementStatus.Equals(IssueBatchStatusMaster.Completed.GetDescription())
                    || string.IsNullOrWhiteSpace(this.EttId))
                {
                    // A whitespace-only EttId counts as blank here, so it hides printing just as
                    // null does.
                    return false;

                }
                return true;

            }
        }

        #endregion


    }
}
