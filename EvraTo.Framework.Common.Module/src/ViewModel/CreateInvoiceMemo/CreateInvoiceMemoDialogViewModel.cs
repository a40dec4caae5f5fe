/*
 * Backs the dialog that creates a memo against an invoice, or a reply to an existing memo.
 * RefreshAsync takes the invoice, looks up its accounting company to learn whether it belongs to a
 * vessel, builds a child CreateInvoiceMemoViewModel, and fills its recipient list from the
 * invoice's ship, company and direction. When the dialog is for crew accounts payable, it also
 * loads the memo types. Save validates the child, builds the email parameters and the save
 * request, calls the accounts service, and then broadcasts a CreateMemoSource message and closes,
 * whatever the result. The Save command is enabled while either this view model or the child is
 * dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceMemo
{
    /// <summary>
    /// Represents Create Memo Dialog ViewModel.
    /// </summary>
    public partial class CreateInvoiceMemoDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Stores the value indicating current invoice is for creating Crew Invoice Memo
        /// </summary>
        private bool _isForCrewAccountsPayable = false;

        /// <summary>
        /// Stores the current invoice details selected for creating memo
        /// </summary>
        private InvoiceHeader _invoiceDetail;


        /// <summary>
        /// Set only by GetAccountingCompanyDetails; true when the invoice's accounting company type
        /// is anything but Office. RefreshAsync never resets it, so if no lookup succeeds it keeps
        /// its previous value, false on the first refresh.
        /// </summary>
        private bool _isVessel;



        /// <summary>
        /// Backs the <see cref="T:CreateMemoView"/>.
        /// </summary>
        private CreateInvoiceMemoViewModel _createMemoView;

        /// <summary>
        /// Created lazily by SaveCommand and nulled in Cleanup, so RaiseCommandChanges skips it
        /// until the command has been read.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand property.
        /// </summary> 
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CreateInvoiceMemoDialogViewModel"/> class.
        /// </summary>
        public CreateInvoiceMemoDialogViewModel()
            : base("Create Memo", "Create Memo", new ResourceIcon("InvoiceGeometry"))
        {
            // Sample data is filled in only for the designer; at run time the child view model is
            // built in RefreshAsync.
            if (IsInDesignMode)
            {
                CreateMemoView = new CreateInvoiceMemoViewModel();

                CreateMemoView.RecipientList = new List<MemoRecipientType>();
                CreateMemoView.RecipientList.Add(MemoRecipientType.All);
                CreateMemoView.SelectedRecipient = CreateMemoView.RecipientList.FirstOrDefault();
                CreateMemoView.MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>();
                CreateMemoView.MemoTypeList.Add(new MemoNoteTypeResponse() { MntId = "GLAS00000001", MntName = "For Information Only" });
                CreateMemoView.SelectedMemoNoteType = CreateMemoView.MemoTypeList.FirstOrDefault();
                CreateMemoView.Title = "Testing Memo";
                CreateMemoView.Message = "This memo is only for the testing purpose.";
                CreateMemoView.CcEmail = "Team@memo.example";
            }
        }

        /// <summary>
        /// Raises Command Change Events
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The check avoids creating the command just to raise an event when nothing is bound
            // to it yet.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the dialog for the given invoice.
        /// </summary>
        /// <param name="parameter">The object being passed to the item.</param>
        public override async Task RefreshAsync(object parameter)
        {
            await base.RefreshAsync(parameter);

            // The parameter must be an InvoiceHeader or null; any other type makes this cast throw
            // before the InvoiceMemo check further down is reached.
            _invoiceDetail = (InvoiceHeader)parameter;

            // The company lookup must finish before the child is built, because _isVessel is
            // passed to its constructor and is used to choose the recipients.
            await GetAccountingCompanyDetails();

            // The child receives RaiseCommandChanges as a callback, along with the invoice and its
            // reference.
            CreateMemoView = new CreateInvoiceMemoViewModel(NavigationContext, RaiseCommandChanges, _invoiceDetail, _invoiceDetail?.Reference, _isVessel);

            // Recipients are picked in this order: a ship-sourced invoice of a vessel company gets
            // only VesselLogin; any other company than head office gets only Crew; a head-office
            // outgoing invoice gets All; a head-office incoming invoice becomes a reply with five
            // of six recipients.
            if (_invoiceDetail != null && !string.IsNullOrWhiteSpace(_invoiceDetail.SourceShipId) &&
                _isVessel)
            {
                CreateMemoView.IsReply = false;
                CreateMemoView.RecipientList = new List<MemoRecipientType>();
                CreateMemoView.RecipientList.Add(MemoRecipientType.VesselLogin);
            }
            else
            {
                if (_invoiceDetail != null &&
                      _invoiceDetail.CoyId != Framework.Common.ModuleNavigation.Common.Constants.HeadOfficeCoyId)
                {
                    CreateMemoView.IsReply = false;
                    CreateMemoView.RecipientList = new List<MemoRecipientType>();
                    CreateMemoView.RecipientList.Add(MemoRecipientType.Crew);
                }
                else
                {
                    if (_invoiceDetail.InvoiceDirection == InvoiceDirection.Outgoing)
                    {
                        CreateMemoView.IsReply = false;
                        CreateMemoView.RecipientList = new List<MemoRecipientType>();
                        CreateMemoView.RecipientList.Add(MemoRecipientType.All);
                    }
                    else
                    {
                        CreateMemoView.IsReply = true;
                        // For an incoming invoice, crew accounts payable drops Ship and keeps
                        // VAccountingLogin, and the other case does the reverse. Example: not crew
                        // accounts payable gives Crew, Ship, VAccounting, ShipSure,
                        // ShipSureAccount, and Crew is selected.
                        CreateMemoView.RecipientList = new List<MemoRecipientType> { MemoRecipientType.Crew,
                            MemoRecipientType.Ship,MemoRecipientType.VAccountingLogin ,
                            MemoRecipientType.VAccounting ,MemoRecipientType.ShipSure, MemoRecipientType.ShipSureAccount};

                        if (_isForCrewAccountsPayable)
                        {
                            CreateMemoView.RecipientList.Remove(MemoRecipientType.Ship);
                        }
                        else
                        {
                            CreateMemoView.RecipientList.Remove(MemoRecipientType.VAccountingLogin);
                        }
                    }
                }
            }

            // The first entry becomes the default. With the lists built above it is VesselLogin,
            // Crew or All.
            CreateMemoView.SelectedRecipient = CreateMemoView.RecipientList.FirstOrDefault();

            // Memo types are loaded only for crew accounts payable, and only when the default
            // recipient is not ShipSure or ShipSureAccount. For an incoming invoice the default is
            // Crew, so they load.
            if (_isForCrewAccountsPayable && CreateMemoView.SelectedRecipient != null && CreateMemoView.SelectedRecipient != MemoRecipientType.ShipSure && CreateMemoView.SelectedRecipient != MemoRecipientType.ShipSureAccount)
            {
                await LoadMemoTypeComboOnRecipientChange();
            }
            // A memo parameter switches to reply mode: it records the memo being answered,
            // replaces the recipient list with five entries without ShipSureAccount, and titles
            // the dialog "FIN -" plus the source document id. The selected recipient set above is
            // not recomputed.
            if (parameter is InvoiceMemo invMemo)
            {
                CreateMemoView.RepliedToMemoId = invMemo.MemoId;
                CreateMemoView.IsReply = true;
                CreateMemoView.RecipientList = new List<MemoRecipientType>{
                    MemoRecipientType.Crew,
                    MemoRecipientType.Ship,MemoRecipientType.VAccountingLogin ,
                    MemoRecipientType.VAccounting ,MemoRecipientType.ShipSure
                };
                Title = $"FIN -{CreateMemoView.InvoiceMemo.SourceDocumentId}";
            }
        }

        /// <summary>
        /// Determine whether page can be closed or not
        /// </summary>
        /// <returns>True if closeable otherise false.</returns>
        public override bool CanClose()
        {
            // Closing is refused while any AddIsBusy call is still waiting for its matching
            // RemoveIsBusy, so a running service call cannot be cut off by closing.
            if (IsBusy)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check the any changes in Memo 
        /// </summary>
        /// <returns>True if the memo can be saved otherwise false</returns>
        private bool CanSave()
        {
            // The dialog's own dirty flag and the child's are combined, so an edit in either one
            // enables Save.
            return IsDirty || (_createMemoView != null && _createMemoView.IsDirty);
        }

        /// <summary>
        /// Feths accounting company details for invoice assign charge to
        /// </summary>
        private async Task GetAccountingCompanyDetails()
        {
            // With no accounting company id, no lookup is made and _isVessel is left as it was.
            if (!string.IsNullOrWhiteSpace(_invoiceDetail.AccountingCompanyID))
            {
                AccountingCompanyPreview details = null;
                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed, which leaves details null. The finally
                    // block always balances the busy counter.
                    details = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(
                    new GetAccountingCompanyByCoyIdRequest()
                    {
                        AccountingCompanyId = _invoiceDetail.AccountingCompanyID,
                        IsCalledFromAP = false,
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (details != null)
                {
                    // The company type is compared with the key value of the Office enumeration
                    // member, not with the enumeration itself.
                    _isVessel = details.AccountingCompanyType != EnumsHelper.GetKeyValue(AccountingCompanyType.Office);
                }
            }
        }

        /// <summary>
        /// Loads the memo types the chosen recipient can be sent and selects the first.
        /// </summary>
        private async Task LoadMemoTypeComboOnRecipientChange()
        {
            List<MemoNoteTypeResponse> result = null;
            AddIsBusy();
            try
            {
                // The list comes from one service call with no recipient argument, so every
                // recipient that triggers the load gets the same types.
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyMemoTypes(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // On cancellation the result stays null and the existing list and selection are kept.
            if (result != null)
            {
                CreateMemoView.MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>(result);
                CreateMemoView.SelectedMemoNoteType = CreateMemoView.MemoTypeList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Save memo properties.
        /// </summary>
        private async void Save()
        {
            if (_createMemoView != null)
            {
                // Validation appears to clear IsValid when it fails, so it is reset before each
                // attempt so that an earlier failure does not stick.
                _createMemoView.IsValid = true; // every time when save value IsValid set to true

                if (_createMemoView.Validate())
                {
                    MemoEmailParameters emailParams = new MemoEmailParameters();

                    // A new MemoEmailParameters may or may not create its lists, so both are
                    // guaranteed to be non-null before use.
                    if (emailParams.Recipients == null)
                    {
                        emailParams.Recipients = new List<string>();
                    }

                    if (emailParams.CcRecipients == null)
                    {
                        emailParams.CcRecipients = new List<string>();
                    }

                    // When cc addresses were entered, they replace the empty cc list as a copy.
                    if (_createMemoView.ToCCRecipients.Any())
                    {
                        emailParams.CcRecipients = _createMemoView.ToCCRecipients.ToList();
                    }

                    if (_isForCrewAccountsPayable)
                    {
                        // For crew accounts payable the recipient's email field may hold several
                        // addresses separated by commas. For example "a,b" becomes two recipients.
                        // When it is blank, the recipient list stays empty.
                        if (!string.IsNullOrWhiteSpace(_createMemoView.SelectedRecipientDetails.UserEmail))
                        {
                            List<string> recipientList = new List<string>(_createMemoView.SelectedRecipientDetails.UserEmail.Split(',').ToList());
                            emailParams.Recipients = recipientList;
                        }
                    }
                    else
                    {
                        // In every other case the email is added as it is, even when it is empty
                        // or null.
                        emailParams.Recipients.Add(_createMemoView.SelectedRecipientDetails.UserEmail);
                    }

                    // Message and title are trimmed on the entity itself before sending, so the
                    // child sees the trimmed text too.
                    _createMemoView.Entity.Message = _createMemoView.Entity.Message.Trim();
                    _createMemoView.Entity.Title = _createMemoView.Entity.Title.Trim();

                    AddIsBusy();
                    try
                    {
                        SaveInvoiceMemoRequest request = new SaveInvoiceMemoRequest()
                        {
                            EmailParameters = emailParams,
                            InvoiceMemoToSave = _createMemoView.Entity,
                            RepliedToMemoId = _createMemoView.RepliedToMemoId,
                            IsForCrewAccountsPayable = _isForCrewAccountsPayable
                        };

                        // The old token is released and a new one is created, so this save is not
                        // affected by cancellation of earlier loads.
                        this.ReleaseCurrentCancelationToken();

                        CancellationToken token = CreateCurrentCancelationToken();

                        bool memoResp = false;

                        memoResp = await this.VMService.DataService.AccountsServiceCoreAPI.SaveInvoiceMemo(request, token);

                        if (memoResp)
                        {
                            // A successful save with no recipient email shows an extra alert
                            // saying the memo was recorded but not mailed, and then the success
                            // message.
                            if (string.IsNullOrEmpty(_createMemoView.SelectedRecipientDetails.UserEmail))
                            {
                                this.VMService.DialogService.Alert("The memo has been recorded but not sent by mail {0}.");
                            }

                            this.VMService.DialogService.AlertOnUI(MessageType.Info, "Memo created successfully.");
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                        }
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // The broadcast and the close happen after success, failure or exception
                    // alike, but not when validation fails.
                    Messenger.Default.Send<CreateMemoSource>(CreateMemoSource.Default);

                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Clean up all used resource by ViewModel.
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned up before it is released, and the base cleanup runs last.
            this._saveCommand = null;
            this._invoiceDetail = null;

            if (this._createMemoView != null)
            {
                _createMemoView.Cleanup();

                _createMemoView = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Decides which of the two recipient lists an incoming invoice gets, whether memo types
        /// load, and how the recipient email is split on save. It must be set before RefreshAsync
        /// runs.
        /// </summary>
        public bool IsForCrewAccountsPayable
        {
            get { return _isForCrewAccountsPayable; }
            set
            {
                _isForCrewAccountsPayable = value;
                RaisePropertyChanged(() => IsForCrewAccountsPayable);
            }
        }

        /// <summary>
        /// Raises a change notification so the view rebinds whenever RefreshAsync replaces the
        /// child.
        /// </summary>
        public CreateInvoiceMemoViewModel CreateMemoView
        {
            get { return _createMemoView; }
            set
            {
                _createMemoView = value;
                RaisePropertyChanged(() => CreateMemoView);
            }
        }
    }
}
