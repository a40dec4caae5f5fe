using Contracts = EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

#region CertificateIssueDetailViewModel

public partial class CertificateIssueDetailViewModel : BaseEntityWrapper<Contracts.Vessel.CertificateIssueDetail>
{
    #region Properties

    /// <summary>
    /// Reads as DateTime.MinValue when no entity is attached.
    /// </summary>
    public DateTime IssueDate
    {
        get => Entity?.IssueDate ?? default;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.IssueDate, value))
            {
                Entity.IssueDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => IssueDate);
        }
    }

    /// <summary>
    /// DateTime.MinValue doubles as no expiry. OnInitialised turns it into a null form value.
    /// </summary>
    public DateTime ExpiryDate
    {
        get => Entity?.ExpiryDate ?? default;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.ExpiryDate, value))
            {
                Entity.ExpiryDate = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => ExpiryDate);
        }
    }

    public DateTime? UpdatedOn
    {
        get => Entity?.UpdatedOn;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.UpdatedOn, value))
            {
                Entity.UpdatedOn = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => UpdatedOn);
        }
    }

    public DateTime? UpdatedOnUTC
    {
        get => Entity?.UpdatedOnUTC;
        set
        {
            if (Entity is null) return;

            if (!object.Equals(Entity.UpdatedOnUTC, value))
            {
                Entity.UpdatedOnUTC = value;
                AddConditionalIsDirty();
            }
            RaisePropertyChanged(() => UpdatedOnUTC);
        }
    }
    #endregion Properties

    #region Init

    /// <summary>
    /// Nullable copy of the expiry date for the form, so an unset expiry shows as blank instead of
    /// the minimum date.
    /// </summary>
    private DateTime? _expiryDateForm;
    private void OnInitialised()
    {
        // Any real date passes through unchanged, while DateTime.MinValue becomes null.
        ExpiryDateForm = ExpiryDate != default(DateTime) ? ExpiryDate : null;
    }

    #endregion Init
}

#endregion CertificateIssueDetailViewModel
