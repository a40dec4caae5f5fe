/*
 * Runs a dialog that composes a ledger memo for one voucher and saves it. Refresh copies the
 * navigation arguments into fields and builds the inner memo view model, passing it
 * RaiseCommandChanges and OnSelectedRecipient as callbacks. Picking a recipient fetches that
 * recipient's details for the stored company and voucher, then stores the details and the user id
 * on the inner view model. Save checks the form, builds email parameters from the recipient's
 * email and the CC list, and asks for confirmation when the email is blank. SaveMemo then sends
 * the request, reports the result, broadcasts a change message and closes the dialog. The busy
 * counter keeps the dialog from closing while a request is running.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using MemoRecipientType = EvraTo.DataServices.Shared.Enumerations.Accounts.MemoRecipientType;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Memo
{
    public class CreateLedgerMemoDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Built anew by each Refresh, and cleaned up and set to null in Cleanup; Save and SaveMemo
        /// go through this field directly.
        /// </summary>
        private CreateLedgerMemoViewModel _createLedgerMemoView;
        /// <summary>
        /// These four values come from the Refresh arguments and are used later by the recipient
        /// lookup and by the save request.
        /// </summary>
        private string _accountingCompanyId;
        private string _voucherId;
        private bool _isVessel;
        private string _entityOrVesselName;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties      
        public CreateLedgerMemoViewModel CreateLedgerMemoView
        {
            get => _createLedgerMemoView;
            set => Set(() => CreateLedgerMemoView, ref _createLedgerMemoView, value);
        }
        
        /// <summary>
        /// Created on first access. Save is enabled only when the inner view model and the
        /// navigation context exist and the context is dirty.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructor       
        public CreateLedgerMemoDialogViewModel() : base("Create Memo", "Create Memo", null)
        {
            // Sample data for the designer only; at run time the inner view model stays null until
            // Refresh runs.
            if (IsInDesignMode)
            {
                this.CreateLedgerMemoView = new CreateLedgerMemoViewModel();
                this.CreateLedgerMemoView.RecipientList = new List<MemoRecipientType>();
                this.CreateLedgerMemoView.RecipientList.Add(MemoRecipientType.Team);
                this.CreateLedgerMemoView.SelectedRecipient = this.CreateLedgerMemoView.RecipientList.FirstOrDefault();
                this.CreateLedgerMemoView.LedgerNoteTypeList = new SpecialisedObservableCollection<EvraTo.Contracts.Custom.Accounts.MemoNoteTypeResponse>();
                this.CreateLedgerMemoView.LedgerNoteTypeList.Add(new EvraTo.Contracts.Custom.Accounts.MemoNoteTypeResponse() { MntId = "GLAS000001", MntName = "For Information Only" });
                this.CreateLedgerMemoView.SelectedLedgerNoteType = this.CreateLedgerMemoView.LedgerNoteTypeList.FirstOrDefault();
                this.CreateLedgerMemoView.Title = "Testing Memo";
                this.CreateLedgerMemoView.Message = "This memo is only for the testing purpose.";
                this.CreateLedgerMemoView.CcEmail = "Team@sample-company.example";
            }
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            // Stays null unless the optional "replyToMemoId" key is present with a non-null value.
            string replyMemoId = null;
            var args = parameter as System.Collections.Generic.Dictionary<string, object>;
            // The keys accountingCompanyId, voucherId, isVessel, entityOrVesselName and
            // showApproverOption are required; a missing key throws KeyNotFoundException, and the
            // two flags must be boxed bools for the casts to work.
            this._accountingCompanyId = args["accountingCompanyId"].ToString();
            this._voucherId = args["voucherId"].ToString();
            if (args.ContainsKey("replyToMemoId"))
            {
                var repliedToMemoId = args["replyToMemoId"];
                if (repliedToMemoId != null)
                {
                    replyMemoId = repliedToMemoId.ToString();
                }
            }

            this._isVessel = (bool)args["isVessel"];
            this._entityOrVesselName = args["entityOrVesselName"].ToString();
            var showApprovorOption = (bool)args["showApproverOption"];

            // The inner view model calls back into this class, through RaiseCommandChanges to
            // refresh Save and through OnSelectedRecipient when the recipient changes, so it is
            // built before base.Refresh runs.
            this.CreateLedgerMemoView = new CreateLedgerMemoViewModel(this.NavigationContext, this.RaiseCommandChanges, this._accountingCompanyId, this._voucherId, replyMemoId, showApprovorOption, OnSelectedRecipient, this._isVessel);
            base.Refresh(parameter);           
        }

        private async void OnSelectedRecipient(MemoRecipientType? selectedRecipient)
        {
            // The previous token is released before a new one is made, and the new token goes with
            // the lookup request, so each selection runs under its own token.
            this.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            this.AddIsBusy();
            try
            {
                var getGLTransactionMemoRecipientResponse =await VMService.DataService.AccountsServiceCoreAPI.GetGLTransactionMemoRecipient(new GetGLTransactionMemoRecipientRequest
                {
                    AccountingCompanyID = _accountingCompanyId,
                    VoucherNumber = _voucherId,
                    Recipient = selectedRecipient.Value
                }, token);

                this.CreateLedgerMemoView.SelectedRecipientDetails = getGLTransactionMemoRecipientResponse;
            }
            catch (System.OperationCanceledException)
            {
            }
           
            // If the lookup is cancelled, SelectedRecipientDetails keeps its earlier value, and
            // the check below reads whatever was last stored.
            this.RemoveIsBusy();
            // Missing details clear ToUserId and show an alert; otherwise the recipient's UserId
            // is copied. Either way, Save's enabled state is then re-evaluated.
            if (CreateLedgerMemoView.SelectedRecipientDetails == null)
            {
                this.CreateLedgerMemoView.ToUserId = null;
                VMService.DialogService.AlertOnUI(MessageType.Danger, "Recipient details not found.");
            }
            else
            {
                this.CreateLedgerMemoView.ToUserId = this.CreateLedgerMemoView.SelectedRecipientDetails.UserId;
            }
            this.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is blocked while any lookup or save started with AddIsBusy is still running.
            return base.CanClose() && !base.IsBusy;
        }

        protected bool CanSave()
        {
            return this.CreateLedgerMemoView != null && this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        protected async void Save()
        {
            // Validate comes first, and then recipient details are needed, because the recipient's
            // email is read from them.
            if (this._createLedgerMemoView.Validate())
            {
                if (this._createLedgerMemoView.SelectedRecipientDetails == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Danger, "Recipient details not found.");
                    return;
                }

                MemoEmailParameters emailParams = null;

                    // The parameters object is always new here, so both null checks below set the
                    // lists to empty lists.
                    emailParams = new MemoEmailParameters();

                if (emailParams.Recipients == null)
                {
                    emailParams.Recipients = new System.Collections.Generic.List<string>();
                }

                if (emailParams.CcRecipients == null)
                {
                    emailParams.CcRecipients = new System.Collections.Generic.List<string>();
                }

                // A non-empty CC selection replaces the empty list with a copy. For example, two
                // selected CC addresses give CcRecipients with those two entries.
                if (_createLedgerMemoView.ToCCRecipients.Any())
                {
                    emailParams.CcRecipients = _createLedgerMemoView.ToCCRecipients.ToList();
                }

                // The recipient's email is added even when it is blank; the check below then
                // decides whether to ask the user first.
                emailParams.Recipients.Add(_createLedgerMemoView.SelectedRecipientDetails.UserEmail);

                if (!string.IsNullOrWhiteSpace(_createLedgerMemoView.SelectedRecipientDetails.UserEmail))
                {
                    SaveMemo(emailParams);
                }
                else
                {
                    // SaveMemo runs only when the dialog closes with true ("Yes"); "No" or a
                    // dismissal returns false or null and nothing is saved.
                    var dialogParameters = new DialogParameters
                    {
                        Content = "Selected recipient does not contain email address.\nAre you sure you want to continue?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = value =>
                        {
                            if (value == true)
                            {
                                SaveMemo(emailParams);
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
            }
        }

        private async void SaveMemo(MemoEmailParameters emailParams)
        {
            this.AddIsBusy();
            try
            {
                // Message and title are trimmed on the entity itself before it is sent.
                this._createLedgerMemoView.Entity.Message = this._createLedgerMemoView.Entity.Message.Trim();
                this._createLedgerMemoView.Entity.Title = this._createLedgerMemoView.Entity.Title.Trim();
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var result =await VMService.DataService.AccountsServiceCoreAPI.SaveGeneralLedgerMemo(new SaveGeneralLedgerMemoRequest
                {
                    MemoToSave = this._createLedgerMemoView.Entity,
                    EmailParameters = emailParams,
                    RepliedToMemoId = this._createLedgerMemoView.RepliedToMemoId,
                    EntityOrVesselName = this._entityOrVesselName
                }, token);

                // A null result, or a result with OperationSuccess false, is reported as a
                // failure.
                if (result != null && result.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Memo created successfully.");
                   
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Danger, "Memo creation failed.");
                }

                // Sent whether or not the save succeeded: an Add change with no entity, tagged
                // with this navigation context's ID, so listeners can reload.
                Messenger.Default.Send(new EntityChangedMessage<LedgerCustomEntity>(null, ChangeTypes.Add, this.NavigationContext.ID));
            }
            catch (System.OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }     
            // Placed after the finally block, so the dialog also closes after a failed or
            // cancelled save.
            this.CloseAfterSave();

        }

        #endregion

        #region Commands
        /// <summary>
        /// Reading SaveCommand creates the command if needed; its CanExecuteChanged is raised
        /// before the base commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Cleanup		
		/// <summary>
		/// The inner view model is cleaned up before its reference is dropped, and the command is
		/// cleared so it is rebuilt on next access.
		/// </summary>
		public override void Cleanup()
		{
			if (_createLedgerMemoView != null)
			{
				_createLedgerMemoView.Cleanup();
				_createLedgerMemoView = null;
			}

            _saveCommand = null;
			base.Cleanup();
		}
		#endregion
    }
}
