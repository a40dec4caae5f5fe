/*
 * Drives a screen that adds or edits one pay centre. RefreshAsync picks the mode from its string
 * parameter: a blank value fetches the next sequence number and builds a fresh record, and any
 * other value loads that record and preselects its accounting company. It then loads sites, hooks
 * change handlers, decides whether the bank-template section shows and fills the mapping grid from
 * the record's bank files. Saving checks the grid, merges its rows back into the record's bank
 * files, calls the service, broadcasts the result on the "PayCenterRefreshToken" message token and
 * closes. Cleanup unhooks the handlers and releases every child view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
  public class AddEditPayCenterMaintairDetailsViewModel : BaseNavigationViewModel
  {
    #region "Private Variables"

    /// <summary>
    /// Identifier received by RefreshAsync; blank means add mode. It is also copied into each bank
    /// file's Cen_Id when new mappings are merged before a save.
    /// </summary>
    private string _cenId;
    /// <summary>
    /// True while RefreshAsync runs, so a company selection made during loading does not trigger
    /// the supplier lookup in OnCoyIdSelectionChanged.
    /// </summary>
    private bool _isInitialLoad;
    private List<Lookup> _bankTemplates;
    private CostCenterDetailViewModel _payCenterDetail;
    private PayrollAccountCodeLookupControlViewModel _payCenterLookup;
    private string _selectedPayCenter;
    private List<Lookup> _globalSiteList;
    private int _nextSeqNo;
    private BankFileMappingCollectionViewModel _bankFileMappingList;
    /// <summary>
    /// Stays null when no detail record exists after loading; GetValueOrDefault then yields false
    /// and the bank-template section is skipped.
    /// </summary>
    private bool? _isBankTemplateVisible;
    private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
    private BankNameLookupControlViewModel _bankNameLookup;
    private RelayCommand _deleteMappingCommand;
    private RelayCommand _saveCommand;

    #endregion

    #region "Public Properties"

    public List<Lookup> BankTemplates
    {
      get => _bankTemplates;
      set { Set(() => BankTemplates, ref _bankTemplates, value); }
    }

    public CostCenterDetailViewModel PayCenterDetail
    {
      get => _payCenterDetail;
      set { Set(() => PayCenterDetail, ref _payCenterDetail, value); }
    }

    public PayrollAccountCodeLookupControlViewModel PayCenterLookup
    {
      get => _payCenterLookup;
      set { Set(() => PayCenterLookup, ref _payCenterLookup, value);}
    }

    public string SelectedPayCenter
    {
      get => _selectedPayCenter;
      set { Set(() => SelectedPayCenter, ref _selectedPayCenter, value);}
    }

    public List<Lookup> GlobalSiteList
    {
      get => _globalSiteList;
      set { Set(() => GlobalSiteList, ref _globalSiteList, value); }
    }

    public int NextSeqNo
    {
      get => _nextSeqNo;
      set { Set(() => NextSeqNo, ref _nextSeqNo, value);}
    }

    public BankFileMappingCollectionViewModel BankFileMappingList
    {
      get => _bankFileMappingList;
      set { Set(() => BankFileMappingList, ref _bankFileMappingList, value);}
    }

    public bool? IsBankTemplateVisible
    {
      get => _isBankTemplateVisible;
      set { Set(() => IsBankTemplateVisible, ref _isBankTemplateVisible, value);}
    }

    public SpecialisedObservableCollection<MenuItem> MasterContextMenu
    {
      get => _masterContextMenu;
      set { Set(() => MasterContextMenu, ref _masterContextMenu, value);}
    }

    public BankNameLookupControlViewModel BankNameLookup
    {
      get => _bankNameLookup;
      set { Set(() => BankNameLookup, ref _bankNameLookup, value); }
    }

    #endregion

    #region "RelayCommands"

    /// <summary>
    /// Created lazily; the first access is normally from Initialise, where the context menu's
    /// Delete item binds to it.
    /// </summary>
    public RelayCommand DeleteMappingCommand => _deleteMappingCommand ??
                                                (_deleteMappingCommand = new RelayCommand(DeleteMapping, CanDeleteMapping));

    /// <summary>
    /// Enabled only while the navigation context is dirty; see CanSaveDetails.
    /// </summary>
    public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SavePayCenterDetails, CanSaveDetails));

    #endregion


    #region "Constructor & Destructor"

    /// <summary>
    /// The lookup is created here rather than in RefreshAsync, so GetPaycenterDetails can set its
    /// SelectedItem during an edit load.
    /// </summary>
    public AddEditPayCenterMaintairDetailsViewModel() : base("", "", null)
    {
      PayCenterLookup = new PayrollAccountCodeLookupControlViewModel(NavigationContext, OnCoyIdSelectionChanged);
      if (IsInDesignMode) { }
    }

    #endregion


    public override async Task RefreshAsync(object parameter)
    {
      _cenId = parameter as string;
      _isInitialLoad = true;

      if (string.IsNullOrWhiteSpace(_cenId))
      {
        Title = Description = "Add Pay Centre";
        await GetNextSequenceNumber();
        // An existing detail from an earlier refresh is reused, so the fetched sequence number is
        // applied only to a newly created record.
        if (PayCenterDetail == null)
        {
          PayCenterDetail = new CostCenterDetailViewModel(NavigationContext);
          PayCenterDetail.IsActive = true;
          PayCenterDetail.IsAps = false;
          PayCenterDetail.SequenceNumber = NextSeqNo;
        }
      }
      else
      {
        Title = Description = "Edit Pay Centre";
        await GetPaycenterDetails(_cenId);
      }
      // Sites load in both modes after the record, whether or not the record loaded.
      await GetSiteDetails();

      // Null only in edit mode, when the detail call was cancelled or returned nothing and no
      // earlier record exists; every following setup step is then skipped.
      if (PayCenterDetail != null)
      {
        PayCenterDetail.PropertyChanged += PayCenterDetail_PropertyChanged;
        PayCenterDetail.SetStartMarkDirty();
        // The ship-management office flag is derived by comparing ShortCode with the key of
        // PayCentreCode.ShipManOffice; a blank code gives false.
        PayCenterDetail.IsShipManOffice = !string.IsNullOrWhiteSpace(PayCenterDetail.ShortCode) &&
                             PayCenterDetail.ShortCode.Equals(EnumsHelper.GetKeyValue(PayCentreCode.ShipManOffice));
        // Example: IsAps null and not the ship office gives true; IsAps true hides the section
        // whatever the short code is.
        IsBankTemplateVisible = !PayCenterDetail.IsAps.GetValueOrDefault() && !PayCenterDetail.IsShipManOffice.GetValueOrDefault();
        BankFileMappingList = new BankFileMappingCollectionViewModel(NavigationContext, RaiseCommandChanges);
        BankFileMappingList.OnSelectedItemsChanged += SelectedItemsChanged;
        BankNameLookup = new BankNameLookupControlViewModel(NavigationContext, SelectedBankChanged)
        {
          SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
          {
            Identifier = PayCenterDetail.BnkId,
            Description = PayCenterDetail.BnkName
          },NavigationContext)
        };
        BankNameLookup.IsFetchProvider = true;
      }

      // This is reached only when the block above ran, so PayCenterDetail and BankFileMappingList
      // are set here.
      if (IsBankTemplateVisible.GetValueOrDefault())
      {
        //Bank File Section
        await GetBankTemplate();

        // Rows are built only when both the saved bank files and the template list are non-empty;
        // if the template fetch was cancelled, the grid stays empty even for a record with
        // mappings.
        if (PayCenterDetail.Entity.BankFiles != null && PayCenterDetail.Entity.BankFiles.Any() &&
            BankTemplates != null && BankTemplates.Any())
        {
          BankFileMappingList.AddRange(PayCenterDetail.Entity.BankFiles.Select(x => new PayrollBankTemplateViewModel(x,NavigationContext)));
          BankFileMappingList.ToList().ForEach(x =>
          {
            // A row whose ABT_Id matches no template gets a null selection; the row handler keeps
            // the command states current as the row is edited.
            x.SelectedBankTemplate = BankTemplates.FirstOrDefault(y => y.Identifier == x.ABT_Id);
            x.PropertyChanged += BankFile_PropertyChanged;
          });
        }
      }

      // Cleared after every await, so company changes made by the user from now on fetch supplier
      // details.
      _isInitialLoad = false;
    }

    #region "Helpers"

    protected override void Initialise()
    {
      MasterContextMenu = new SpecialisedObservableCollection<MenuItem>
      {
        new MenuItem
        {
          Label = "Delete",
          Command = DeleteMappingCommand,
          Icon = new ResourceIcon("DeleteGeometry")
        }
      };
    }

    /// <summary>
    /// _saveCommand is used through its field so it is not created here, while reading
    /// DeleteMappingCommand creates that command if needed; both recheck their CanExecute.
    /// </summary>
    public override void RaiseCommandChanges()
    {
      _saveCommand?.RaiseCanExecuteChanged();
      DeleteMappingCommand?.RaiseCanExecuteChanged();
      base.RaiseCommandChanges();
    }

    private void BankFile_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
    {
      RaiseCommandChanges();
    }

    private void SelectedItemsChanged()
    {
      RaiseCommandChanges();
    }

    #region DeleteMapping Method

    /// <summary>
    /// True only when at least one selected row is not already marked deleted.
    /// </summary>
    private bool CanDeleteMapping()
    {
      return BankFileMappingList != null && BankFileMappingList.SelectedItems != null && BankFileMappingList.SelectedItems.Any(x => !x.IsDeleted.GetValueOrDefault());
    }

    /// <summary>
    /// Rows are only flagged, not removed, so SetBankTemplateMapping can pass the deletion on to
    /// saved bank files matched by BFM_Id.
    /// </summary>
    private void DeleteMapping()
    {
      if (BankFileMappingList.SelectedItems.Any())
      {
        BankFileMappingList.SelectedItems.ToList().ForEach(x => x.IsDeleted = true);
      }
    }

    #endregion DeleteMapping Method

    /// <summary>
    /// Each service call in this class pairs AddIsBusy with RemoveIsBusy in finally; a cancellation
    /// is swallowed and leaves the previous value in place.
    /// </summary>
    private async Task GetBankTemplate()
    {
      AddIsBusy();
      try
      {
        BankTemplates = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBankTemplate(
          GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }
    }

    /// <summary>
    /// On cancellation NextSeqNo keeps its prior value, which is 0 on a first load.
    /// </summary>
    private async Task GetNextSequenceNumber()
    {
      AddIsBusy();
      try
      {
        NextSeqNo = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterNextSequenceNo(GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }
    }

    /// <summary>
    /// Any property change on the record, not only a change to the payment-card flag, clears the
    /// chosen bank whenever IsPaymentCard is false, then refreshes command states.
    /// </summary>
    private void PayCenterDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
    {
      if (PayCenterDetail != null && !PayCenterDetail.IsPaymentCard && BankNameLookup != null)
      {
        BankNameLookup.SelectedItem = null;
      }
      RaiseCommandChanges();
    }

    private bool CanSaveDetails()
    {
      return NavigationContext != null && NavigationContext.IsDirty;
    }

    private async Task GetSiteDetails()
    {
      // Only the Site type is requested, sent as enum names, so the list passed is ["Site"].
      var siteType = new List<GlobalSiteType> { GlobalSiteType.Site };
      AddIsBusy();
      try
      {
        GlobalSiteList = await VMService.DataService.SSSharedAPI.GetGlobalSite(siteType.Select(x => x.ToString()).ToList(),
          GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }
    }

    /// <summary>
    /// When the call is cancelled or returns null, the current PayCenterDetail and lookup selection
    /// stay as they were.
    /// </summary>
    private async Task GetPaycenterDetails(string cenId)
    {
      CostCenterDetail result = null;
      AddIsBusy();
      try
      {
        result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCostCenterDetailById(cenId,
          GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }

      if (result != null)
      {
        PayCenterDetail = new CostCenterDetailViewModel(result, NavigationContext);

        if (PayCenterDetail != null) { PayCenterLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview
        {
          AccountingCompanyId = PayCenterDetail.CoyId,
          AccountingCompanyName = PayCenterDetail.AccountingCompanyName
        }, NavigationContext); }
      }
    }

    /// <summary>
    /// Callback from the company lookup. A null selection clears both SelectedPayCenter and CoyId.
    /// The supplier fetch is async void and is not awaited.
    /// </summary>
    private void OnCoyIdSelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
    {
      SelectedPayCenter = selectedItem?.AccountingCompanyId;
      if (PayCenterDetail != null)
      {
        PayCenterDetail.CoyId = selectedItem?.AccountingCompanyId;

        if (!_isInitialLoad)
        {
          GetNewAccountingCompanyDetailsByCoyId(PayCenterDetail.CoyId);
        }
      }
    }

    /// <summary>
    /// The confirmation is asked when the grid exists and has no active rows; for example two rows
    /// both marked deleted, or no rows at all. A null grid goes straight to saving.
    /// </summary>
    private void SavePayCenterDetails()
    {
      if (BankFileMappingList != null && !BankFileMappingList.Any(x => !x.IsDeleted.GetValueOrDefault()))
      {
        CheckValidationForTemplateMissing();
      }
      else
      { 
         SavePayCenterAsync();
      }
    }

    private void CheckValidationForTemplateMissing()
    {
      var dialogParameters = new DialogParameters()
      {
        Content = "Bank template mapping are missing, Would you like to continue?",
        CancelButtonContent = "No", OkButtonContent = "Yes",
        Closed = value =>
        {
          // Only a boxed true from the dialog continues; "No" leaves the record unsaved and
          // unchanged.
          if (Equals(value, true))
          {
            SavePayCenterAsync();
          }
        }
      };
      VMService.DialogService.Confirm(dialogParameters);
    }
    
    /// <summary>
    /// Steps run in order: record validation, then the mapping rules, then the merge into the
    /// entity, so the service receives bank files that match the grid.
    /// </summary>
    private async void SavePayCenterAsync()
    {
      if (PayCenterDetail != null && PayCenterDetail.Validate())
      {
        bool canSave = true;
        canSave = canSave && CheckForValidation();
        if (canSave)
        {
          SetBankTemplateMapping();
          
          //Save
          CostCenterUpdateResponse response = null;
          AddIsBusy();
          try
          {
            response = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePayCenterDetail(PayCenterDetail.Entity, true, GetCurrentCancellationToken());
          }
          catch (OperationCanceledException)
          {
          }
          finally
          {
            RemoveIsBusy();
          }

          // On success Result holds the identifier, which is assigned to CenId before the
          // broadcast so receivers see it. On failure a non-blank Result is shown as the error
          // text.
          if (response != null && response.OperationSuccess)
          {
            VMService.DialogService.AlertOnUI(MessageType.Success, "Pay centre details saved successfully.");
            PayCenterDetail.CenId = response.Result;
            Messenger.Default.Send(PayCenterDetail, "PayCenterRefreshToken");
            CloseAfterSave();
          }
          else
          {
            string message = response != null && !string.IsNullOrWhiteSpace(response.Result)
              ? response.Result
              : "Pay center details save failed.";
            VMService.DialogService.AlertOnUI(MessageType.CriticalError, message);
          }
        }
      }
    }

    /// <summary>
    /// Every rule runs even after one fails, so each broken rule shows its own alert. Only rows not
    /// marked deleted count.
    /// </summary>
    private bool CheckForValidation()
    {
      bool canReturn = true;

      if (BankFileMappingList != null && BankFileMappingList.Any(x=>!x.IsDeleted.GetValueOrDefault()))
      {
        // A payment-card pay centre may save without a default template; any other pay centre
        // needs exactly one.
        if (!PayCenterDetail.IsPaymentCard && !BankFileMappingList.Any(x => x.IsDefault.GetValueOrDefault() && !x.IsDeleted.GetValueOrDefault()))
        {
          VMService.DialogService.AlertOnUI(MessageType.CriticalError, "Mark any bank file template as default.");
          canReturn = false;
        }

        if (BankFileMappingList.Count(x => x.IsDefault.GetValueOrDefault() && !x.IsDeleted.GetValueOrDefault()) > 1)
        {
          VMService.DialogService.AlertOnUI(MessageType.CriticalError, "Cannot map more than one default bank file template.");
          canReturn = false;
        }

        // Example: active rows A and B with different IDs and the same ABT_Id fail this rule. A
        // deleted row with that ABT_Id does not count.
        if (BankFileMappingList.Any(x => !x.IsDeleted.GetValueOrDefault() && BankFileMappingList.Any(y => y.ID != x.ID && y.ABT_Id.Equals(x.ABT_Id) && !y.IsDeleted.GetValueOrDefault())))
        {
          VMService.DialogService.AlertOnUI(MessageType.CriticalError, "Cannot map duplicate bank file templates");
          canReturn = false;
        }
      }

      return canReturn;
    }

    /// <summary>
    /// Merges the grid into the record's bank files. Saved rows are matched by BFM_Id and take the
    /// grid's template, default and deleted flags. New rows without a BFM_Id that are not deleted
    /// are appended once. Example: row R1 with BFM "a" marked deleted and a new active row R2 give
    /// saved file "a" with IsDeleted true plus R2's entity.
    /// </summary>
    private void SetBankTemplateMapping()
    {
      if (BankFileMappingList != null && BankFileMappingList.Any())
      {
        if (PayCenterDetail.Entity.BankFiles == null)
        {
          PayCenterDetail.Entity.BankFiles = new List<PayrollBankTemplate>();
        }

        if (PayCenterDetail.Entity.BankFiles.Any())
        {
          foreach (var template in BankFileMappingList.Where(x=>!string.IsNullOrWhiteSpace(x.BFM_Id)))
          {
            if (PayCenterDetail.Entity.BankFiles.Any(x=>!string.IsNullOrWhiteSpace(x.BFM_Id) && x.BFM_Id.Equals(template.BFM_Id)))
            {
              var mapping = PayCenterDetail.Entity.BankFiles.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.BFM_Id) && x.BFM_Id.Equals(template.BFM_Id));
              mapping.ABT_Id = template.ABT_Id;
              mapping.IsDefault = template.IsDefault;
              mapping.IsDeleted = template.IsDeleted;
            }
          }
        }

        if (BankFileMappingList.Any(x => !x.IsDeleted.GetValueOrDefault() && string.IsNullOrWhiteSpace(x.BFM_Id)))
        {
          PayCenterDetail.Entity.BankFiles.AddRange(BankFileMappingList.Where(x => !x.IsDeleted.GetValueOrDefault() && string.IsNullOrWhiteSpace(x.BFM_Id) && !PayCenterDetail.Entity.BankFiles.Contains(x.Entity)).Select(y => y.Entity));
          // Cen_Id is stamped on every bank file, old and new, but only when at least one new row
          // was added.
          PayCenterDetail.Entity.BankFiles.ForEach(x => x.Cen_Id = _cenId);
        }
      }
    }

    /// <summary>
    /// Callback from the bank lookup: it copies the chosen identifier and name into the record, and
    /// a null selection clears both.
    /// </summary>
    private void SelectedBankChanged(BaseScrollItem<Lookup> selectedBank)
    {
      if (PayCenterDetail != null && PayCenterDetail.Entity != null)
      {
        if (selectedBank != null && selectedBank.Entity != null)
        {
          PayCenterDetail.BnkId = selectedBank.Entity.Identifier;
          PayCenterDetail.BnkName = selectedBank.Entity.Description;
        }
        else
        {
          PayCenterDetail.BnkId = null;
          PayCenterDetail.BnkName = null;
        }
      }

    }

    /// <summary>
    /// A blank coyId skips the request; response stays null and the legal-entity fields keep their
    /// values.
    /// </summary>
    public async void GetNewAccountingCompanyDetailsByCoyId(string coyId)
    {
      SupplierDetailsResponse response = null;
      AddIsBusy();
      try
      {
        if (!string.IsNullOrWhiteSpace(coyId))
          response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetSupplierDetails(coyId,
            GetCurrentCancellationToken());
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }

      if (response != null)
      {
        PayCenterDetail.LegalEntityCompanyId = response.CmpId;
        PayCenterDetail.LegalEntityCompanyName = response.CmpName;
      }
    }

    /// <summary>
    /// Clears the parent context's dirty flag before releasing the children. Row and selection
    /// handlers are detached before each collection's Cleanup, so no callback reaches this instance
    /// during teardown. The base cleanup runs last.
    /// </summary>
    public override void Cleanup()
    {
      _saveCommand = null;
      _deleteMappingCommand = null;

      if (NavigationContext != null && NavigationContext.ParentNavigationContext != null)
      {
        NavigationContext.ParentNavigationContext.ClearIsDirty();
      }

      if (PayCenterDetail != null)
      {
        PayCenterDetail.Cleanup();
        PayCenterDetail = null;
      }

      if (PayCenterLookup != null)
      {
        PayCenterLookup.Cleanup();
        PayCenterLookup = null;
      }

      if (GlobalSiteList != null)
      {
        GlobalSiteList.Clear();
        GlobalSiteList = null;
      }

      if (BankTemplates != null)
      {
        BankTemplates.Clear();
        BankTemplates = null;
      }

      if (BankFileMappingList != null)
      {
        if (BankFileMappingList.Any())
        {
          BankFileMappingList.ToList().ForEach(x =>
          {
            x.PropertyChanged -= BankFile_PropertyChanged;
            x.ClearIsDirty();
          });
        }
        BankFileMappingList.OnSelectedItemsChanged -= SelectedItemsChanged;
        BankFileMappingList.Cleanup();
        BankFileMappingList = null;
      }

      if (MasterContextMenu != null)
      {
        MasterContextMenu.Cleanup();
        MasterContextMenu = null;
      }

      if (BankNameLookup != null)
      {
        BankNameLookup.Cleanup();
        BankNameLookup = null;
      }

      base.Cleanup();
    }

    #endregion
  }
}
