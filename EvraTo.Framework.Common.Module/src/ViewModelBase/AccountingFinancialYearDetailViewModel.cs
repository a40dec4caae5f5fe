using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

/// <summary>
/// Wraps one financial-year period; the setters follow the same null-guard, dirty-on-change and
/// always-notify pattern as the other wrappers.
/// </summary>
public class AccountingFinancialYearDetailViewModel : BaseEntityWrapper<AccountingFinancialYearDetail>
{
    /// <summary>
    /// Gets or sets the AFY Id.
    /// </summary>
    public string AfyId
    {
        get { return Entity?.AfyId; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AfyId, value))
            {
                Entity.AfyId = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyId);
        }
    }

    /// <summary>
    /// Gets or sets the AFY End Date.
    /// </summary>
    public DateTime AfyEndDate
    {
        // Falls back to DateTime.MinValue when no entity is wrapped, so callers cannot tell a
        // missing entity from a real date by null.
        get { return Entity?.AfyEndDate ?? default(DateTime); }
        set
        {
            if (Entity == null) return;
            // DateTime equality compares ticks only, so two values that differ only in Kind count
            // as equal and do not mark the wrapper dirty.
            if (!Equals(Entity.AfyEndDate, value))
            {
                Entity.AfyEndDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyEndDate);
        }
    }

    /// <summary>
    /// Gets or sets the AFY Start Date.
    /// </summary>
    public DateTime AfyStartDate
    {
        get { return Entity?.AfyStartDate ?? default(DateTime); }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AfyStartDate, value))
            {
                Entity.AfyStartDate = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyStartDate);
        }
    }

    /// <summary>
    /// Gets or sets the AFY Period.
    /// </summary>
    public int? AfyPeriod
    {
        // Stays nullable so an unset period reads as null instead of zero.
        get { return Entity?.AfyPeriod; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AfyPeriod, value))
            {
                Entity.AfyPeriod = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyPeriod);
        }
    }



    /// <summary>
    /// Gets or sets the Coy Id.
    /// </summary>
    public string CoyId
    {
        get { return Entity?.CoyId; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.CoyId, value))
            {
                Entity.CoyId = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => CoyId);
        }
    }

    /// <summary>
    /// Gets or sets the AFY Updated On Date.
    /// </summary>
    public DateTime AfyUpdatedOn
    {
        // Like the period dates, an absent entity reads as DateTime.MinValue, not null.
        get { return Entity?.AfyUpdatedOn ?? default(DateTime); }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AfyUpdatedOn, value))
            {
                Entity.AfyUpdatedOn = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyUpdatedOn);
        }
    }

    /// <summary>
    /// Gets or sets the AFY Updated By (User ID).
    /// </summary>
    public string AfyUpdatedBy
    {
        get { return Entity?.AfyUpdatedBy; }
        set
        {
            if (Entity == null) return;
            if (!Equals(Entity.AfyUpdatedBy, value))
            {
                Entity.AfyUpdatedBy = value;
                AddConditionalIsDirty();
            }

            RaisePropertyChanged(() => AfyUpdatedBy);
        }
    }
}
