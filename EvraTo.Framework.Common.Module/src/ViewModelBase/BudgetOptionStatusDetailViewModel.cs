/*
 * Wraps a BudgetOptionStatusDetail entity as a bindable view model, and every property reads
 * straight from the wrapped Entity and writes straight back to it. Each setter follows the same
 * three steps. It skips everything when no entity is attached. It marks the wrapper dirty through
 * AddConditionalIsDirty only when the stored value really changes. It raises a property-changed
 * notification whenever an entity is present. No state is kept outside the entity, so what a
 * binding shows and what the entity holds are the same values.
 */
using System;

using EvraTo.Contracts.Custom.Budget;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Operational.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; BaseEntityWrapper supplies Entity, dirty tracking and change
    /// notification, and every member here relies on them.
    /// </summary>
    public class BudgetOptionStatusDetailViewModel : BaseEntityWrapper<BudgetOptionStatusDetail>
    {
        #region Public Properties

        #region BidBudgetOption

        /// <summary>
        /// The getter yields null when no entity is attached, through the null-conditional access.
        /// </summary>
        public string BudgetOptionId
        {
            get { return Entity?.BudgetOptionId; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised,
                // so a binding keeps showing null.
                if (Entity != null)
                {
                    // The static object.Equals compares by value, so assigning an identical
                    // string, or null over null, leaves the dirty state untouched.
                    if (!Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        // Reached only on a real change: setting "A" over "A" skips this call but
                        // still notifies below.
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so the view is refreshed even when the
                    // value was identical.
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        #endregion

        #region BudgetStatus

        /// <summary>
        /// Has only a setter, so the status can be assigned through this wrapper but reading it
        /// needs the Entity itself; assignment follows the same change-then-dirty rule as the other
        /// properties.
        /// </summary>
        public BudgetOptionStatus BudgetStatus
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetStatus, value))
                    {
                        Entity.BudgetStatus = value;
                        AddConditionalIsDirty();
                    }
                    // Uses nameof rather than an expression, which yields the same property name,
                    // "BudgetStatus".
                    RaisePropertyChanged(nameof(BudgetStatus));
                }
            }
        }

        #endregion

        #region CreatedOn

        /// <summary>
        /// CreatedOn, UtcCreatedOn and LocalCreatedOn are three independent values; setting one
        /// does not update the others.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return Entity?.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates are compared by value, so null over null or the same instant
                    // again leaves the wrapper clean.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        #endregion

        #region UtcCreatedOn

        public DateTime? UtcCreatedOn
        {
            get { return Entity?.UtcCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UtcCreatedOn, value))
                    {
                        Entity.UtcCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UtcCreatedOn);
                }
            }
        }

        #endregion

        #region LocalCreatedOn

        public DateTime? LocalCreatedOn
        {
            get { return Entity?.LocalCreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocalCreatedOn, value))
                    {
                        Entity.LocalCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocalCreatedOn);
                }
            }
        }

        #endregion

        #region CreatedBy

        public string CreatedBy
        {
            get { return Entity?.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        #endregion

        #region BudgetOptionStatusId

        public string BudgetOptionStatusId
        {
            get { return Entity?.BudgetOptionStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionStatusId, value))
                    {
                        Entity.BudgetOptionStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatusId);
                }
            }
        }

        #endregion

        #region BudgetOptionStatusBackColor

        /// <summary>
        /// Back and fore colours are stored as plain strings; no parsing or validation happens
        /// here.
        /// </summary>
        public string BudgetOptionStatusBackColor
        {
            get { return Entity?.BudgetOptionStatusBackColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionStatusBackColor, value))
                    {
                        Entity.BudgetOptionStatusBackColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatusBackColor);
                }
            }
        }

        #endregion

        #region BudgetOptionStatusForeColor

        public string BudgetOptionStatusForeColor
        {
            get { return Entity?.BudgetOptionStatusForeColor; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetOptionStatusForeColor, value))
                    {
                        Entity.BudgetOptionStatusForeColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionStatusForeColor);
                }
            }
        }


        #endregion

        #region BudHistoryRemark

        /// <summary>
        /// The remark is stored unchanged; an empty string and null count as different values, so
        /// switching between them marks the wrapper dirty.
        /// </summary>
        public string BudHistoryRemark
        {
            get { return Entity?.BudHistoryRemark; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudHistoryRemark, value))
                    {
                        Entity.BudHistoryRemark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudHistoryRemark);
                }
            }
        }

        #endregion

        #region BudgetStatusAction

        /// <summary>
        /// Same pass-through pattern as the others; the text is stored exactly as given, with no
        /// trimming.
        /// </summary>
        public string BudgetStatusAction
        {
            get { return Entity?.BudgetStatusAction; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetStatusAction, value))
                    {
                        Entity.BudgetStatusAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetStatusAction);
                }
            }
        }
        #endregion
        #endregion
    }
}
