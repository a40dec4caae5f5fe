/*
 * View model for a dialog that loads seafarer recovery rows for one invoice line, checks them
 * against that line, and hands the accepted rows back to the caller. Refresh reads a parameter
 * dictionary holding the line, a caller-owned list of consume lines, a callback and a selected
 * flag. From these it decides whether the consume button shows and whether a detail collection is
 * built at once. Each detail collection it builds is given RaiseCommandChanges and
 * CalculateHeaderAmounts as callbacks, so it can re-evaluate Save and recompute the header totals.
 * Save validates every row, and only when all checks pass does it refill the caller's list, invoke
 * the callback and close.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// ViewModel for the seafarer recoveries dialog screen 
    /// </summary>
    public class SeafarerRecoveriesDialogViewModel : BaseNavigationViewModel
    {
        #region  Variable

        /// <summary>
        /// Callback taken from the "Action" entry in Refresh; Save invokes it only after every
        /// validation passes, and Cleanup drops it.
        /// </summary>
        private Action<List<SeafarerRecoveryDetailsForConsumeResponse>> _onSeafarerRecoveryConsumed;
        private InvoiceDetailEditEntityResponse _lineDetails;
        private SeafarerRecoveriesDetailCollectionViewModel _seafarerRecoveriesDetail;
        /// <summary>
        /// The caller's list instance; it is passed to each detail collection, and Save clears and
        /// refills this same object, so anyone holding the reference sees the saved rows.
        /// </summary>
        private List<SeafarerRecoveryDetailsForConsumeResponse> _seafarerRecoveryConsumeLines;
        /// <summary>
        /// Header totals, all rebuilt from zero by CalculateHeaderAmounts.
        /// </summary>
        private decimal? _recoveryLineTotalAmount;
        private decimal? _validRecoveryAmount;
        private decimal? _suspenseAmount;
        private decimal? _duplicateAmount;
        /// <summary>
        /// True when the caller reports recoveries already selected for the line; it hides the
        /// consume button and keeps CanSave false.
        /// </summary>
        private bool _isSeafarerRecoverySelected;
        private bool _isConsumeButtonVisible;


        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the invoice line detail
        /// </summary>
        public InvoiceDetailEditEntityResponse LineDetails
        {
            get => this._lineDetails;
            set => Set(() => this.LineDetails, ref this._lineDetails, value);
        }

        /// <summary>
        /// Gets or sets the seafarer recovery details.
        /// </summary>
        public SeafarerRecoveriesDetailCollectionViewModel SeafarerRecoveriesDetail
        {
            get => this._seafarerRecoveriesDetail;
            set => Set(() => this.SeafarerRecoveriesDetail, ref this._seafarerRecoveriesDetail, value);
        }

        private int _seafarerRecoveriesCount;

        /// <summary>
        /// Red only when the line exists, has a currency amount, and that amount is below zero; a
        /// null line, null amount, zero or positive amount all give Normal.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AmountColor
        {
            get
            {
                if (LineDetails != null && LineDetails.IndAmountCurr.HasValue && LineDetails.IndAmountCurr.Value < 0)
                {
                    return KPI.Red;
                }
                return KPI.Normal;
            }
        }

        public decimal? RecoveryLineTotalAmount
        {
            get
            {
                return this._recoveryLineTotalAmount;
            }
            set
            {
                Set(() => this.RecoveryLineTotalAmount, ref this._recoveryLineTotalAmount, value);
            }
        }

        public decimal? ValidRecoveryAmount
        {
            get
            {
                return this._validRecoveryAmount;
            }
            set
            {
                Set(() => this.ValidRecoveryAmount, ref this._validRecoveryAmount, value);
            }
        }

        public decimal? SuspenseAmount
        {
            get
            {
                return this._suspenseAmount;
            }
            set
            {
                Set(() => this.SuspenseAmount, ref this._suspenseAmount, value);
            }
        }

        public decimal? DuplicateAmount
        {
            get
            {
                return this._duplicateAmount;
            }
            set
            {
                Set(() => this.DuplicateAmount, ref this._duplicateAmount, value);
            }
        }

        public bool IsConsumeButtonVisible
        {
            get
            {
                return this._isConsumeButtonVisible;
            }
            set
            {
                Set(() => this.IsConsumeButtonVisible, ref this._isConsumeButtonVisible, value);
            }
        }

        /// <summary>
        /// Number of rows whose action is Voyage, set by CalculateHeaderAmounts alongside the
        /// totals.
        /// </summary>
        public int SeafarerRecoveriesCount
        {
            get
            {
                return this._seafarerRecoveriesCount;
            }
            set
            {
                Set(() => this.SeafarerRecoveriesCount, ref this._seafarerRecoveriesCount, value);
            }
        }

        #region Button commands

        private RelayCommand _consumeSeafarerDetailsCommand;

        public RelayCommand ConsumeSeafarerDetailsCommand
        {
            get
            {
                // Created on first access and cached in the field afterwards.
                return this._consumeSeafarerDetailsCommand ?? (this._consumeSeafarerDetailsCommand = new RelayCommand(ConsumeSeafarerDetails));
            }
        }


        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Guarded by CanSave; RaiseCommandChanges re-queries it whenever the collection
                // reports a change.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion //Button Commands

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SeafarerRecoveriesDialogViewModel() : base("Seafarer Recovery", "Seafarer Recovery", null) { }

        #endregion

        #region Method

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with the keys LineDetails,
        /// SeafarerRecoveryConsumeLines, Action and IsSeafarerRecoverySelected. A missing key
        /// throws KeyNotFoundException, the bool cast needs a boxed bool, and any entry of the
        /// wrong type becomes null through the as casts.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> dicParameter = parameter as Dictionary<string, object>;
                LineDetails = dicParameter["LineDetails"] as InvoiceDetailEditEntityResponse;
                _seafarerRecoveryConsumeLines = dicParameter["SeafarerRecoveryConsumeLines"] as List<SeafarerRecoveryDetailsForConsumeResponse>;
                _onSeafarerRecoveryConsumed = dicParameter["Action"] as Action<List<SeafarerRecoveryDetailsForConsumeResponse>>;
                _isSeafarerRecoverySelected = (bool)dicParameter["IsSeafarerRecoverySelected"];
                // Fresh loading is offered only when the line is neither consumed nor already has
                // selected recoveries.
                if (LineDetails.IsSeafarerRecoveryConsumed || _isSeafarerRecoverySelected)
                {
                    this.IsConsumeButtonVisible = false;
                }
                else
                {
                    this.IsConsumeButtonVisible = true;
                }

                if (LineDetails != null)
                {
                    // A consumed line reloads its details from IndText1 and IndId. A line that is
                    // only selected shows the passed-in lines with no text. In every other case
                    // the collection stays as it was (null on first open) until the consume
                    // command builds it.
                    if (LineDetails.IsSeafarerRecoveryConsumed)
                    {
                        this.SeafarerRecoveriesDetail = new SeafarerRecoveriesDetailCollectionViewModel(this.NavigationContext, LineDetails.IndText1, RaiseCommandChanges, this._seafarerRecoveryConsumeLines, this.CalculateHeaderAmounts);
                        this.SeafarerRecoveriesDetail.SetSeafarerDetails(LineDetails.IndId);
                        this.SeafarerRecoveriesDetail.Refresh();
                    }
                    else if (this._seafarerRecoveryConsumeLines != null && this._seafarerRecoveryConsumeLines.Any() && _isSeafarerRecoverySelected)
                    {
                        this.SeafarerRecoveriesDetail = new SeafarerRecoveriesDetailCollectionViewModel(this.NavigationContext, null, RaiseCommandChanges, this._seafarerRecoveryConsumeLines, this.CalculateHeaderAmounts);
                    }
                }

                // Re-evaluates Save now that the collection may have been replaced.
                RaiseCommandChanges();
            }
            // Runs for a null parameter as well, so base refresh logic always executes.
            base.Refresh(parameter);
        }

        private void ConsumeSeafarerDetails()
        {
            // Replaces any existing collection with a fresh load for this line, using the same
            // steps as the consumed branch of Refresh.
            SeafarerRecoveriesDetail = new SeafarerRecoveriesDetailCollectionViewModel(this.NavigationContext, LineDetails.IndText1, RaiseCommandChanges, this._seafarerRecoveryConsumeLines,CalculateHeaderAmounts);
            SeafarerRecoveriesDetail.SetSeafarerDetails(LineDetails.IndId);
            SeafarerRecoveriesDetail.Refresh();
        }

        private bool CanSave()
        {
            // Save is enabled only after a collection exists and the line is neither consumed nor
            // selected, which in practice means after the consume command ran; LineDetails must be
            // non-null here.
            return this.NavigationContext != null && this.SeafarerRecoveriesDetail != null && !LineDetails.IsSeafarerRecoveryConsumed && !_isSeafarerRecoverySelected;
        }

        private void Save()
        {
            bool canSave = false;
            // Starts true and stays true only while every row's Validate returns true.
            bool inValidcom = true;
            bool isCurrencyValid = true;
            bool isActionNotSet = false;
            decimal? recoveryLinesSum = 0;
            bool isAccountNotValid = false;
            bool isLineprocessingStatus = false;

            // A null or empty collection makes Save do nothing: no alert, no callback and no
            // close.
            if (this.SeafarerRecoveriesDetail != null && this.SeafarerRecoveriesDetail.Any())
            {
                #region Validations

                foreach (var item in this.SeafarerRecoveriesDetail)
                {
                    // Validate is called before the && so it runs on every row even after an
                    // earlier row has failed.
                    inValidcom = item.Validate() && inValidcom;
                    
                    // Row amounts must add up exactly to the line amount; for example rows of 100
                    // and 50 pass only for a line amount of 150.
                    recoveryLinesSum = recoveryLinesSum + item.Amount;

                    if (item.Currency != LineDetails.CurId)
                    {
                        isCurrencyValid = false;
                    }
                    if (item.SeafarerAction == null)
                    {
                        isActionNotSet = true;
                    }

                    // Blank accounts and the account value "ZP" both count as invalid.
                    if (string.IsNullOrWhiteSpace(item.SeafarerAccount) || item.SeafarerAccount == "ZP")
                    {
                        isAccountNotValid = true;
                    }

                    // A row passes only with a status equal to Processed or Unprocessed; a missing
                    // status or any other value blocks the save.
                    if (!item.ProcessingStatus.HasValue || ((item.ProcessingStatus.Value != (int)ProcessingState.Processed) && (item.ProcessingStatus.Value != (int)ProcessingState.Unprocessed)))
                    {
                        isLineprocessingStatus = true;
                    }
                }
                // Exact decimal equality is required between the line amount and the row sum, with
                // no rounding tolerance.
                if (inValidcom && !isActionNotSet && LineDetails.IndAmountCurr == recoveryLinesSum && isCurrencyValid && !isAccountNotValid && !isLineprocessingStatus)
                {
                    canSave = true;
                }
                else
                {
                    canSave = false;
                }

                // Only the first failing check is reported, in this order: processing status,
                // currency, action, amount, account, then text. Fixing one issue can therefore
                // reveal the next on a later Save.
                if (!canSave)
                {
                    if (isLineprocessingStatus)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Seafarer recoveries are being processed OR they not processed with valid status. Please check the seafarer recovery details screen.");
                    }
                    else if (!isCurrencyValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected seafarer recovery line currency does not match with the line detail.");
                    }
                    else if (isActionNotSet)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Action is not set for seafarer recovery line(s). Please go to the seafarer recovery screen to set action.");
                    }
                    else if (LineDetails.IndAmountCurr != recoveryLinesSum)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Total invoice line and sum of seafearer ocr lines for this line is not matching.");
                    }
                    else if (isAccountNotValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Account is not valid for seafarer recovery line(s). Please go to the seafarer recovery screen to set valid account.");
                    }
                    else if (!inValidcom)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Text is missing.");
                    }
                }

                #endregion //Validations

                // Rows are copied back as their Entity objects into the caller's list in place. If
                // that list is null, no callback fires, but the dialog still closes below.
                if ((this.SeafarerRecoveriesDetail != null && this._seafarerRecoveryConsumeLines != null) && canSave)
                {
                    this._seafarerRecoveryConsumeLines.Clear();
                    this._seafarerRecoveryConsumeLines.AddRange(this.SeafarerRecoveriesDetail.Select(x => x.Entity));

                    if (this._onSeafarerRecoveryConsumed != null)
                    {
                        this._onSeafarerRecoveryConsumed(_seafarerRecoveryConsumeLines);
                    }
                }

                if (canSave)
                {
                    this.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Totals are reset first, so repeated calls never accumulate. Rows from the detail
        /// collection take priority over the stored consume lines, and when both are empty the
        /// totals stay zero and the count is left unchanged. For example, rows of Voyage 100, Local
        /// 30 and Others 20 give total 150, valid 100, suspense 30, duplicate 20 and count 1. Rows
        /// with any other action add only to the total.
        /// </summary>
        private void CalculateHeaderAmounts()
        {
            // Each property Set below raises change notification, so bindings update on every
            // addition.
            this.RecoveryLineTotalAmount = 0;
            this.ValidRecoveryAmount = 0;
            this.SuspenseAmount = 0;
            this.DuplicateAmount = 0;
            if (this.SeafarerRecoveriesDetail != null && this.SeafarerRecoveriesDetail.Any())
            {
                foreach (var item in this.SeafarerRecoveriesDetail)
                {
                    this.RecoveryLineTotalAmount = this.RecoveryLineTotalAmount + item.Amount;
                    if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Voyage))
                    {
                        this.ValidRecoveryAmount = this.ValidRecoveryAmount + item.Amount;
                    }
                    else if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Local))
                    {
                        this.SuspenseAmount = this.SuspenseAmount + item.Amount;
                    }
                    else if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Others))
                    {
                        this.DuplicateAmount = this.DuplicateAmount + item.Amount;
                    }
                }
                this.SeafarerRecoveriesCount = this.SeafarerRecoveriesDetail.Where(x => x.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Voyage)).Count();
            }
            else if (this._seafarerRecoveryConsumeLines != null && this._seafarerRecoveryConsumeLines.Any())
            {
                foreach (var item in this._seafarerRecoveryConsumeLines)
                {
                    this.RecoveryLineTotalAmount = this.RecoveryLineTotalAmount + item.Amount;
                    if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Voyage))
                    {
                        this.ValidRecoveryAmount = this.ValidRecoveryAmount + item.Amount;
                    }
                    else if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Local))
                    {
                        this.SuspenseAmount = this.SuspenseAmount + item.Amount;
                    }
                    else if (item.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Others))
                    {
                        this.DuplicateAmount = this.DuplicateAmount + item.Amount;
                    }
                }
                this.SeafarerRecoveriesCount = this._seafarerRecoveryConsumeLines.Where(x => x.SeafarerAction == EnumsHelper.GetKeyValue(OCRSeafarerRecoveryAction.Voyage)).Count();
            }
        }

        /// <summary>
        /// Checks the backing field rather than the property so that raising changes never creates
        /// the Save command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            // The collection is cleaned up before its reference is released, then base cleanup
            // runs last.
            if (this._lineDetails != null)
            {
                this._lineDetails = null;
            }
            if (this._seafarerRecoveriesDetail != null)
            {
                this._seafarerRecoveriesDetail.Cleanup();
                this._seafarerRecoveriesDetail = null;
            }
            this._consumeSeafarerDetailsCommand = null;
            this._saveCommand = null;
            this._onSeafarerRecoveryConsumed = null;
            base.Cleanup();
        }

        #endregion //Methods
    }
}
