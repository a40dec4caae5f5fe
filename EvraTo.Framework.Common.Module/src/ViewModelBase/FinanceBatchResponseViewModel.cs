/*
 * Wraps a FinanceBatchResponse entity for binding, exposing its batch fields as properties that
 * read from the entity and write back into it. Every setter follows one path: it does nothing
 * while no entity is attached, copies the value and calls AddConditionalIsDirty only when the
 * value differs, and raises PropertyChanged for its own name whether or not the value changed.
 * SuccessTotalCount and Action are read-only and are worked out from the counts and the commit
 * flag on every read, not stored. SuccessTotalCount joins the two nullable counts with a slash,
 * and a missing count prints as an empty string, so 7 of 10 shows "7/10" while a null success
 * count shows "/10".
 */
using EvraTo.Framework.Common.Services;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class used for all scenarios in relation to FinanceBatch
    /// </summary>
    public class FinanceBatchResponseViewModel : BaseEntityWrapper<FinanceBatchResponse>
    {
        #region Properties

        /// <summary>
        /// Gets or sets finance batch: Template Batch Id.
        /// </summary>
        public string BatchProcessId
        {
            // Returns null instead of throwing while no entity is attached; the other string
            // getters here use the same guard.
            get => Entity != null ? Entity.BatchProcessId : null;
            set
            {
                // With no entity the assignment is dropped without error and no change
                // notification is raised.
                if (Entity != null)
                {
                    // Object.Equals compares by value, so assigning the same id again neither
                    // writes nor marks the wrapper dirty; null compared with null also counts as
                    // unchanged.
                    if (!Equals(Entity.BatchProcessId, value))
                    {
                        Entity.BatchProcessId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh after every
                    // accepted set, not only after real edits.
                    this.RaisePropertyChanged(() => this.BatchProcessId);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Created on.
        /// </summary>
        public DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
            set
            {
                if (Entity != null)
                {
                    // Both sides are nullable DateTime values boxed for Object.Equals, so null
                    // against null is unchanged and skips the dirty mark.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Created by.
        /// </summary>
        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Commit.
        /// </summary>
        public bool? IsCommit
        {
            // With no entity this yields false, not null, but an attached entity can still report
            // null, so callers see three states: true, false and null.
            get => Entity != null ? Entity.IsCommit : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCommit, value))
                    {
                        Entity.IsCommit = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCommit);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Status.
        /// </summary>
        public string BatchStatus
        {
            get => Entity != null ? Entity.BatchStatus : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BatchStatus, value))
                    {
                        Entity.BatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BatchStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Request date.
        /// </summary>
        public DateTime? RequestDate
        {
            get => Entity?.RequestDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequestDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Total Count.
        /// </summary>
        public int? TotalCount
        {
            // A null count stays null here; the slash text built from it prints nothing for a
            // missing count.
            get => Entity?.TotalCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Success Count.
        /// </summary>
        public int? SuccessCount
        {
            get => Entity?.SuccessCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SuccessCount, value))
                    {
                        Entity.SuccessCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SuccessCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets finance batch: Company identifier.
        /// </summary>
        public string CoyId
        {
            get => Entity != null ? Entity.CoyId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Gets  SuccessTotalCount.
        /// </summary>
        public string SuccessTotalCount => SuccessCount.ToString() + "/" + TotalCount.ToString();
        /// <summary>
        /// Gets  Action.
        /// </summary>
        public string Action
        {
            get
            {
                // Only an explicit true selects the commit label; null and false both fall
                // through, so a batch whose flag was never set reads as "Dry Run".
                if (IsCommit.HasValue && IsCommit.Value)
                {
                    return "Commit Reval";
                }
                else
                {
                    return "Dry Run";
                }

            }
        }
        #endregion
        /// <summary>
        /// Wraps the entity supplied by the caller instead of creating a new one, and the
        /// constructor body adds no initialisation of its own.
        /// </summary>
        public FinanceBatchResponseViewModel(FinanceBatchResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
    }
}
