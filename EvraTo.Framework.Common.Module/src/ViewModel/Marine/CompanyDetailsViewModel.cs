/*
 * Wraps a CompanyDetails contract entity so a view can bind to and edit it. Each editable property
 * reads from Entity (its default when no entity is wrapped) and on set runs a partial Changing
 * hook that may rewrite the value, writes and marks the wrapper dirty only on a real change, runs
 * the Changed hook, then raises PropertyChanged in every case. Three read-only properties derive
 * on-hold status from the first CompanyPayments entry. Blank-name and blank-country rules are
 * registered and removed as a pair and only fire while CanUserUpdateDetails is true.
 * ViewDocumentCommand starts a compliance-document download whose ProgressIndicator is created
 * beforehand and dropped on completion, at the end of the download, or on Cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using GalaSoft.MvvmLight.Command;
    using System.Reflection;
    using EvraTo.Framework.Common.Core;
    using EvraTo.Framework.Common.Core;
    using System.Windows;
    using Telerik.Windows.Controls;
    using System.Windows.Controls;
    using static Telerik.Charting.Styles.Palette;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using System.Threading;

public partial class CompanyDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails>
 {

        /// <summary>
        /// Every editable property below follows this same shape, so a change to the pattern must
        /// be made in each one.
        /// </summary>
        public System.String CmpId
        {
           // With no wrapped entity the getter yields null rather than throwing, so bindings stay
           // quiet before an entity exists.
           get{ return Entity == null ? default(System.String) : Entity.CmpId; }
           set 
           {
                // A set with no entity is dropped silently: no hook runs, nothing is marked dirty
                // and no notification is raised.
                if(Entity != null)
                {
                    // The hook gets the value by ref and may replace it, so the comparison and the
                    // write below use the possibly rewritten value.
                    OnCmpIdChanging(ref value);
                    // object.Equals copes with nulls on either side; assigning an equal value
                    // skips both the dirty mark and the Changed hook.
                    if(!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }
                    // Raised even when nothing changed, so a binding whose input was rewritten by
                    // the Changing hook re-reads the stored value.
                    RaisePropertyChanged(() => CmpId);
                }
           }
        }

        public System.String CmpName
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpName; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpNameChanging(ref value);
                    if(!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                        OnCmpNameChanged();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
           }
        }

        public System.String CntId
        {
           get{ return Entity == null ? default(System.String) : Entity.CntId; }
           set 
           {
                if(Entity != null)
                {
                    OnCntIdChanging(ref value);
                    if(!object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                        OnCntIdChanged();
                    }
                    RaisePropertyChanged(() => CntId);
                }
           }
        }

        public System.String CmpAddr
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpAddr; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpAddrChanging(ref value);
                    if(!object.Equals(Entity.CmpAddr, value))
                    {
                        Entity.CmpAddr = value;
                        AddConditionalIsDirty();
                        OnCmpAddrChanged();
                    }
                    RaisePropertyChanged(() => CmpAddr);
                }
           }
        }

        /// <summary>
        /// The stored value is a CompanyCountry object, not a string, and it is kept separately
        /// from CntId; setting one does not update the other.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyCountry Country
        {
           get{ return Entity == null ? default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyCountry) : Entity.Country; }
           set 
           {
                if(Entity != null)
                {
                    OnCountryChanging(ref value);
                    // For this reference type object.Equals falls back to reference identity
                    // unless CompanyCountry overrides Equals, so assigning a different but
                    // equal-looking instance can still count as a change.
                    if(!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
           }
        }

        public System.String CmpTown
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpTown; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpTownChanging(ref value);
                    if(!object.Equals(Entity.CmpTown, value))
                    {
                        Entity.CmpTown = value;
                        AddConditionalIsDirty();
                        OnCmpTownChanged();
                    }
                    RaisePropertyChanged(() => CmpTown);
                }
           }
        }

        public System.String CmpState
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpState; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpStateChanging(ref value);
                    if(!object.Equals(Entity.CmpState, value))
                    {
                        Entity.CmpState = value;
                        AddConditionalIsDirty();
                        OnCmpStateChanged();
                    }
                    RaisePropertyChanged(() => CmpState);
                }
           }
        }

        public System.String CmpPostCode
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpPostCode; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpPostCodeChanging(ref value);
                    if(!object.Equals(Entity.CmpPostCode, value))
                    {
                        Entity.CmpPostCode = value;
                        AddConditionalIsDirty();
                        OnCmpPostCodeChanged();
                    }
                    RaisePropertyChanged(() => CmpPostCode);
                }
           }
        }

        public System.String CmpTelephone
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpTelephone; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpTelephoneChanging(ref value);
                    if(!object.Equals(Entity.CmpTelephone, value))
                    {
                        Entity.CmpTelephone = value;
                        AddConditionalIsDirty();
                        OnCmpTelephoneChanged();
                    }
                    RaisePropertyChanged(() => CmpTelephone);
                }
           }
        }

        public System.String CmpMobile
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpMobile; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpMobileChanging(ref value);
                    if(!object.Equals(Entity.CmpMobile, value))
                    {
                        Entity.CmpMobile = value;
                        AddConditionalIsDirty();
                        OnCmpMobileChanged();
                    }
                    RaisePropertyChanged(() => CmpMobile);
                }
           }
        }

        public System.String CmpFax
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpFax; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpFaxChanging(ref value);
                    if(!object.Equals(Entity.CmpFax, value))
                    {
                        Entity.CmpFax = value;
                        AddConditionalIsDirty();
                        OnCmpFaxChanged();
                    }
                    RaisePropertyChanged(() => CmpFax);
                }
           }
        }

        public System.String CmpEmail
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpEmail; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpEmailChanging(ref value);
                    if(!object.Equals(Entity.CmpEmail, value))
                    {
                        Entity.CmpEmail = value;
                        AddConditionalIsDirty();
                        OnCmpEmailChanged();
                    }
                    RaisePropertyChanged(() => CmpEmail);
                }
           }
        }

        public System.String CmpWww
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpWww; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpWwwChanging(ref value);
                    if(!object.Equals(Entity.CmpWww, value))
                    {
                        Entity.CmpWww = value;
                        AddConditionalIsDirty();
                        OnCmpWwwChanged();
                    }
                    RaisePropertyChanged(() => CmpWww);
                }
           }
        }

        public System.String CmpAlternateCode
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpAlternateCode; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpAlternateCodeChanging(ref value);
                    if(!object.Equals(Entity.CmpAlternateCode, value))
                    {
                        Entity.CmpAlternateCode = value;
                        AddConditionalIsDirty();
                        OnCmpAlternateCodeChanged();
                    }
                    RaisePropertyChanged(() => CmpAlternateCode);
                }
           }
        }

        public System.String CmpAuxiliaryCode
        {
           get{ return Entity == null ? default(System.String) : Entity.CmpAuxiliaryCode; }
           set 
           {
                if(Entity != null)
                {
                    OnCmpAuxiliaryCodeChanging(ref value);
                    if(!object.Equals(Entity.CmpAuxiliaryCode, value))
                    {
                        Entity.CmpAuxiliaryCode = value;
                        AddConditionalIsDirty();
                        OnCmpAuxiliaryCodeChanged();
                    }
                    RaisePropertyChanged(() => CmpAuxiliaryCode);
                }
           }
        }

        /// <summary>
        /// Read-only, with no setter or change notification of its own. It is false when there is
        /// no entity, CompanyPayments is null or it is empty; otherwise it is the first payment's
        /// CopIsOnHold.
        /// </summary>
        public System.Nullable<System.Boolean> IsSupplierOnhold
        {
           get{ return Entity == null ? false : (Entity.CompanyPayments == null ? false : Entity.CompanyPayments.Any() ? Entity.CompanyPayments.FirstOrDefault().CopIsOnHold :  false ); }
        }

        public System.Nullable<System.DateTime> OnHoldStartDate
        {
           // When there is no payment this returns default(DateTime), that is DateTime.MinValue,
           // not null, so HasValue is true even then; callers must compare against MinValue.
           get{ return Entity == null ? default(System.DateTime) : (Entity.CompanyPayments == null ? default(System.DateTime) : Entity.CompanyPayments.Any() ? Entity.CompanyPayments.FirstOrDefault().CopStartDate : default(System.DateTime)); }
        }

        public System.String OnHoldReason
        {
           // Null at every missing step: no entity, no payments, an empty list, or a first payment
           // without a PurchAttributeLookup; otherwise that lookup's PatDescription.
           get{ return Entity == null ? default(System.String) : (Entity.CompanyPayments == null ? null : Entity.CompanyPayments.Any() ? (Entity.CompanyPayments.FirstOrDefault().PurchAttributeLookup == null ? null : Entity.CompanyPayments.FirstOrDefault().PurchAttributeLookup.PatDescription ) : null); }
        }

/// <summary>
/// Records whether the two property rules are currently registered, so CreateValidations and
/// RemoveValidations can each be called repeatedly without doubling up or removing twice.
/// </summary>
private bool _hasValidations;

private bool _canUserUpdateDetails;
/// <summary>
/// Both validation rules read this at evaluation time; while it is false a blank name or country
/// passes.
/// </summary>
public bool CanUserUpdateDetails

{
    get
    {
        return _canUserUpdateDetails;
    }
    set
    {
        Set(() => CanUserUpdateDetails, ref _canUserUpdateDetails, value);
    }
}

/// <summary>
/// Holds the indicator for the current download only; CreateProgess fills it and CleanupProgess
/// clears it.
/// </summary>
private EvraTo.Framework.Common.ViewModel.ProgressIndicator _progress;
public EvraTo.Framework.Common.ViewModel.ProgressIndicator Progress

{
    get
    {
        return _progress;
    }
    set
    {
        Set(() => Progress, ref _progress, value);
    }
}

private RelayCommand<System.String> _viewDocumentCommand;

public RelayCommand<System.String> ViewDocumentCommand
{
    get
    {
        // Created on first read and cached; Cleanup nulls the field, so a later read builds a
        // fresh command.
        return _viewDocumentCommand = _viewDocumentCommand ?? new RelayCommand<System.String>(ViewComplianceDocument);
    }
}

/// <summary>
/// Defaults isStartMarkingDirty to true.
/// </summary>
public CompanyDetailsViewModel(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
    : this(entity, context, true)
{
}

/// <summary>
/// Wraps an existing entity and passes false as the third base argument, where the context-only
/// constructor passes true; OnCreated is not called on this path.
/// </summary>
public CompanyDetailsViewModel(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
    : base(entity, context, false, isStartMarkingDirty, true)
{
    OnInitialised();
}

public CompanyDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
    : this(context, true)
{
}

/// <summary>
/// Starts from a new, empty CompanyDetails; OnCreated runs before OnInitialised.
/// </summary>
public CompanyDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context,bool isStartMarkingDirty) : base(new EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails(), context,true,isStartMarkingDirty,true)
{
    this.OnCreated();
    OnInitialised();
}

#region Validations

/// <summary>
/// The rules return an empty string for valid input and a message otherwise; whitespace-only text
/// such as "  " counts as blank.
/// </summary>
public void CreateValidations()
{
    if (!_hasValidations)
    {
        AddPropertyValidation(() => CmpName, () =>
        {
            return (CanUserUpdateDetails==true && string.IsNullOrWhiteSpace(CmpName)) ? "Company name cannot be blank" : string.Empty;
        });
        AddPropertyValidation(() => CntId, () =>
        {
            // The rule is attached to CntId, not to the Country object property, though its
            // message speaks of the country.
            return (CanUserUpdateDetails == true && string.IsNullOrWhiteSpace(CntId)) ? "Country cannot be blank." : string.Empty;
        });
        _hasValidations = true;
    }
}

/// <summary>
/// Removes exactly the two rules added above and resets the flag so they can be added again.
/// </summary>
public void RemoveValidations()
{
    if (_hasValidations)
    {
        RemovePropertyValidation(() => CmpName);
        RemovePropertyValidation(() => CntId);
        _hasValidations = false;
    }
}

#endregion

/// <summary>
/// DownloadFile is started but not awaited, so the command returns at once; a null or whitespace
/// identifier does nothing.
/// </summary>
private void ViewComplianceDocument(string documentIdentifier)
{
    if (!string.IsNullOrWhiteSpace(documentIdentifier))
    {
        DownloadFile(documentIdentifier);
    }
}

/// <summary>
/// Flow: mark busy, replace the cancellation token, ensure a progress indicator, download, then
/// open the file if a path came back, and finally drop the indicator and clear busy.
/// </summary>
private async Task DownloadFile(string documentIdentifier)
{
    string documentPath = null;
    if (!string.IsNullOrWhiteSpace(documentIdentifier))
    {
        // Balanced by RemoveIsBusy at the end of the method.
        AddIsBusy();
        // Drops any token left by an earlier download before making the one passed to this call.
        ReleaseCurrentCancelationToken();
        CancellationToken cancelToken = CreateCurrentCancelationToken();
        // Creates an indicator only if none exists, so an indicator still held from before is
        // reused.
        CreateProgess();
        try
        {
            // The same Progress instance and token are handed to the document service, which
            // reports into the indicator bound by the view.
            documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(documentIdentifier, null, DocumentCategory.ResoureComplianceCertificate, Progress, cancelToken);
        }
        catch (OperationCanceledException)
        {
            // User cancelled download
        }
        catch (Exception)
        {
            // Any other failure shows one generic message; documentPath stays null, so nothing is
            // opened below.
            VMService.DialogService.AlertOnUI(MessageType.Information, "Document could not be downloaded.");
        }
    }
    // Null after cancellation or failure, so the open step is skipped in those cases.
    if (!string.IsNullOrWhiteSpace(documentPath))
    {
        // The returned path is checked on disk before being handed to Process.Start; a path with
        // no file only raises a message.
        if (System.IO.File.Exists(documentPath))
        {
            System.Diagnostics.Process.Start(documentPath);
        }
        else
        {
            VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
        }
    }
    // Runs after success, cancellation and a failed download.
    CleanupProgess();
    // Clears the busy mark set before the download.
    RemoveIsBusy();
}

/// <summary>
/// Subscribes the completion handler so the indicator removes itself once the download reports it
/// is complete.
/// </summary>
private void CreateProgess()
{
    if (Progress == null)
    {
        Progress = new EvraTo.Framework.Common.ViewModel.ProgressIndicator();
        Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
    }
}

private void CleanupProgess()
{
    // Invoke runs the body on the UI thread and waits for it, since Progress is a bound property.
    Application.Current.Dispatcher.Invoke(() =>
    {
        if (Progress != null)
        {
            // Unsubscribing before nulling keeps the discarded indicator from calling back; the
            // null check makes a second call, after completion already cleaned up, a no-op.
            Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
            Progress = null;
        }
    });
}

public override void Cleanup()
{
    // Nulling the cached command lets a later read of ViewDocumentCommand build a new one.
    _viewDocumentCommand = null;
    CleanupProgess();
    base.Cleanup();
}

    /// <summary>
    /// Changing hooks get the incoming value by ref and may replace it; Changed hooks run only
    /// after a real write. A partial method with no implementation is removed together with every
    /// call to it.
    /// </summary>
    partial void OnCmpIdChanging(ref System.String value);
    partial void OnCmpIdChanged();
    partial void OnCmpNameChanging(ref System.String value);
    partial void OnCmpNameChanged();
    partial void OnCntIdChanging(ref System.String value);
    partial void OnCntIdChanged();
    partial void OnCmpAddrChanging(ref System.String value);
    partial void OnCmpAddrChanged();
    partial void OnCountryChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyCountry value);
    partial void OnCountryChanged();
    partial void OnCmpTownChanging(ref System.String value);
    partial void OnCmpTownChanged();
    partial void OnCmpStateChanging(ref System.String value);
    partial void OnCmpStateChanged();
    partial void OnCmpPostCodeChanging(ref System.String value);
    partial void OnCmpPostCodeChanged();
    partial void OnCmpTelephoneChanging(ref System.String value);
    partial void OnCmpTelephoneChanged();
    partial void OnCmpMobileChanging(ref System.String value);
    partial void OnCmpMobileChanged();
    partial void OnCmpFaxChanging(ref System.String value);
    partial void OnCmpFaxChanged();
    partial void OnCmpEmailChanging(ref System.String value);
    partial void OnCmpEmailChanged();
    partial void OnCmpWwwChanging(ref System.String value);
    partial void OnCmpWwwChanged();
    partial void OnCmpAlternateCodeChanging(ref System.String value);
    partial void OnCmpAlternateCodeChanged();
    partial void OnCmpAuxiliaryCodeChanging(ref System.String value);
    partial void OnCmpAuxiliaryCodeChanged();

    /// <summary>
    /// Drops the indicator as soon as it reports completion.
    /// </summary>
    private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs eventArgs)
    {
        // When completion fires first, the CleanupProgess at the end of DownloadFile then finds
        // Progress null and does nothing.
        CleanupProgess();
    }
}

}
