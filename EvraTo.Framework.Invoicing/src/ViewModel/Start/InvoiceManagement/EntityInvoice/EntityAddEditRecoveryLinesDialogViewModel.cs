/*
 * Lets the user view and edit the recovery lines of one invoice detail line in a dialog. Refresh
 * reads a parameter dictionary from the caller. It either loads the lines from the accounts
 * service or wraps the list it was given in an EntityRecoveriesDetailCollectionViewModel, passing
 * RaiseCommandChanges and RemoveRecoveryLines as delegates. Save validates every row, refills the
 * caller's list in place and passes the collected deleted ids to the caller's Action before
 * closing. Cleanup releases the collection, the deleted ids and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// EntityAddEditRecoveryLinesDialogViewModel Class provides methods for rendering the EntityAddEditRecoveryLinesDialogViewModel
    /// and performing Recovery Detail operations. 
    /// </summary>
    public class EntityAddEditRecoveryLinesDialogViewModel : BaseNavigationViewModel
    {
        #region Local Variables

        /// <summary>
        /// Replaced with a new instance on every load and released in Cleanup.
        /// </summary>
        private EntityRecoveriesDetailCollectionViewModel _recoveryLineCollection;
        /// <summary>
        /// Stays null until the first removal. It collects IdrId values that are handed to
        /// _deletedRecoveryList on a successful save.
        /// </summary>
        private List<string> _deletedRecoveryLines;
        private bool _hasRecoveryLines;
        private string _curId;
        private string _chhId;
        private string _coyId;
        private string _selectedDetailLineId;
        /// <summary>
        /// The same list instance the caller put in the parameter dictionary. GetRecoveryLines and
        /// Save clear and refill it, so the caller sees the result without a return value.
        /// </summary>
        private List<RecoveryEditEntityResponse> _recoveryLines;
        private bool _allowRecovery;
        private string _customerCompany;
        private string _description;
        private decimal? _amount;
        /// <summary>
        /// Callback supplied by the caller. It is invoked only from a valid Save.
        /// </summary>
        private Action<List<string>> _deletedRecoveryList;
        private string _coyCurrencyId;
        private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
        private InvoiceDetailEditEntityResponse _lineDeatils;

        #endregion Local Variables

        #region Properties
        /// <summary>
        /// Gets or sets the grid data for the invoice Recovery table.
        /// </summary>
        public EntityRecoveriesDetailCollectionViewModel RecoveryLineCollection
        {
            get
            {
                return _recoveryLineCollection;
            }

            set
            {
                Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value);
            }
        }

        /// <summary>
        /// Gets or sets Currency Id.
        /// </summary>
        public string CurId
        {
            get
            {
                return _curId;
            }

            set
            {
                Set(() => CurId, ref _curId, value);
            }
        }

        /// <summary>
        /// To Set The Add button and Menu Item Button Accessiblity
        /// </summary>
        public bool AllowRecovery
        {
            get
            {
                return _allowRecovery;
            }

            set
            {
                Set(() => AllowRecovery, ref _allowRecovery, value);
            }
        }

        /// <summary>
        /// Gets or sets EntityInvoice FNEntityInvoice detail.
        /// </summary>
        public InvoiceDetailEditEntityResponse LineDeatils
        {
            get
            {
                return _lineDeatils;
            }

            set
            {
                Set(() => LineDeatils, ref _lineDeatils, value);
            }
        }

        /// <summary>
        /// Gets or sets the AmountColor for the Currency in red
        /// </summary>
        public KPI AmountColor
        {
            get
            {
                // Only a strictly negative IndAmountCurr gives RedAlert. Null details, a null
                // amount or zero give None, so -5 gives RedAlert and 0 gives None.
                if (this.LineDeatils != null && this.LineDeatils.IndAmountCurr.HasValue && this.LineDeatils.IndAmountCurr.Value < 0)
                {
                    return KPI.RedAlert;
                }
                else
                {
                    return KPI.None;
                }
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read. Its enabled state follows CanSave, so it is enabled only
                // while the navigation context is dirty.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Properties

        #region Con(De)structors

        /// <summary>
        /// To initialise new instance of RI Line Add/Edit
        /// </summary>
        public EntityAddEditRecoveryLinesDialogViewModel() : base("Add Recovery", "Add Recovery", null)
        {
            // Gives the designer an empty collection to bind to, built with null ids and
            // delegates.
            if (IsInDesignMode)
            {
                RecoveryLineCollection = new EntityRecoveriesDetailCollectionViewModel(NavigationContext, new List<RecoveryEditEntityResponse>(),
                    null, null, null, null, null, null, string.Empty, null, null, null, false);
            }

            // The starting value comes from the module security key. Refresh can later set it to
            // false but never back to true.
            AllowRecovery = VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission;
        }

        #endregion Con(De)structors

        #region Methods

        /// <summary>
        /// Reads the passed parameters and refreshes the recovery lines.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Every key read below must be present, because the dictionary indexer throws on a
                // missing key, and each direct cast needs a value of the matching type.
                var data = parameter as Dictionary<string, object>;
                _chhId = (string)data["ChartHeaderId"];
                _coyId = (string)data["CoyId"];
                _selectedDetailLineId = (string)data["SelectedDetailLineId"];
                _recoveryLines = data[Constants.RecoveryLines] as List<RecoveryEditEntityResponse>;
                CurId = (string)data[Constants.InvoiceCurrencyId];
                _coyCurrencyId = (string)data[Constants.CoyCurrencyId];
                _description = (string)data["Description"];
                // May be null. It is passed to the collection as 0 in that case.
                _amount = (decimal?)data["Amount"];
                _customerCompany = (string)data["CustomerCompany"];
                _deletedRecoveryList = data["Action"] as Action<List<string>>;
                _hasRecoveryLines = (bool)data["HasRecoveryLines"];
                _crewSpecificAccountType = data["CrewSpecificAccountType"] as List<FNAttributeLookupCodeDetails>;
                LineDeatils = data["LineDetails"] as InvoiceDetailEditEntityResponse;
                // AmountColor has no setter and depends on LineDeatils, so its change is raised
                // here by hand.
                RaisePropertyChanged(() => AmountColor);

                bool deferredSeafarerManningPlacementId = false;
                if (LineDeatils != null)
                {
                    deferredSeafarerManningPlacementId = LineDeatils.IsSeafarerRecoveryAvailable;
                }

                // When seafarer recovery is available, adding is switched off, and the same flag
                // is also passed to the collection.
                if (deferredSeafarerManningPlacementId)
                {
                    AllowRecovery = false;
                }

                // Loads from the server only when the caller's list exists but is empty, a detail
                // line id is set and HasRecoveryLines is true. For example, an empty list with
                // HasRecoveryLines false builds an empty collection locally, and a null list
                // reaches the else branch with null.
                if (_recoveryLines != null && !_recoveryLines.Any() && !string.IsNullOrEmpty(_selectedDetailLineId) && _hasRecoveryLines)
                {
                    await GetRecoveryLines(_selectedDetailLineId);
                }
                else
                {
                    RecoveryLineCollection = new EntityRecoveriesDetailCollectionViewModel(NavigationContext, _recoveryLines,
                    _chhId, _coyId, RaiseCommandChanges, CurId, _coyCurrencyId, RemoveRecoveryLines, _description, _amount ?? 0, _customerCompany, _crewSpecificAccountType, deferredSeafarerManningPlacementId);
                }

                // Aligns every line's CurId with the invoice currency. After an awaited load,
                // _recoveryLines holds the server rows, so those are aligned too.
                if (_recoveryLines != null && _recoveryLines.Any(x => x.CurId != CurId))
                {
                    _recoveryLines.ForEach(x => x.CurId = CurId);
                }
            }

            // Runs whether or not a parameter was passed.
            base.Refresh(parameter);
        }

        /// <summary>
        /// To add list of to the list of items of a removable RIL
        /// </summary>
        /// <param name="listOfRecoveryLinesToRemove"></param>
        private void RemoveRecoveryLines(List<RecoveryEditEntityResponse> listOfRecoveryLinesToRemove)
        {
            if (_deletedRecoveryLines == null)
            {
                _deletedRecoveryLines = new List<string>();
            }

            // Only rows with a non-blank IdrId are recorded, so rows that were never saved are
            // skipped. Repeated ids are not filtered out.
            _deletedRecoveryLines.AddRange(listOfRecoveryLinesToRemove.Where(y => !string.IsNullOrWhiteSpace(y.IdrId)).Select(x => x.IdrId).ToList());
        }

        /// <summary>
        /// To Get List of Recovery By passing indId
        /// </summary>
        private async Task GetRecoveryLines(string indId)
        {
            // The earlier token is released without being cancelled, so a load still in flight
            // runs to its end.
            ReleaseCurrentCancelationToken();
            // Token used only for this load.
            CancellationToken currentToken = CreateCurrentCancelationToken();

            List<RecoveryEditEntityResponse> recoveryLineRes = null;
            AddIsBusy();

            try
            {
                // A cancellation is swallowed here, which leaves recoveryLineRes null.
                recoveryLineRes = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceRecoveryLinesByIndId(indId, currentToken);
            }
            catch (System.OperationCanceledException)
            {
            }

            bool deferredSeafarerManningPlacementId = false;
            if (LineDeatils != null)
            {
                deferredSeafarerManningPlacementId = LineDeatils.IsSeafarerRecoveryAvailable;
            }

            if (recoveryLineRes != null && recoveryLineRes.Any())
            {
                // Needs a non-null _recoveryLines. Refresh calls this method only when that list
                // exists.
                _recoveryLines.Clear();
                _recoveryLines.AddRange(recoveryLineRes);
                // Server rows are wrapped with an empty description and a null amount. The
                // empty-result branch below passes the dialog's description and amount instead.
                RecoveryLineCollection = new EntityRecoveriesDetailCollectionViewModel(NavigationContext, recoveryLineRes,
                    _chhId, _coyId, RaiseCommandChanges, CurId, _coyCurrencyId, RemoveRecoveryLines, string.Empty, null, _customerCompany, _crewSpecificAccountType, deferredSeafarerManningPlacementId);
            }
            else
            {
                // Reached on an empty result and also when the load was cancelled, in which case
                // recoveryLineRes is still null and is replaced by an empty list.
                _recoveryLines.Clear();
                recoveryLineRes = recoveryLineRes ?? new List<RecoveryEditEntityResponse>();
                _recoveryLines.AddRange(recoveryLineRes);
                RecoveryLineCollection = new EntityRecoveriesDetailCollectionViewModel(NavigationContext, recoveryLineRes,
                    _chhId, _coyId, RaiseCommandChanges, CurId, _coyCurrencyId, RemoveRecoveryLines, _description, _amount ?? 0, _customerCompany, _crewSpecificAccountType, deferredSeafarerManningPlacementId);
            }

            RemoveIsBusy();
        }
        /// <summary>
        /// Command to check can save.
        /// </summary>
        /// <returns>Returns true when there are unsaved changes</returns>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// To save the ILM data
        /// </summary>
        private void Save()
        {
            // Starts true, so a null or empty collection counts as valid and the dialog closes.
            bool isValid = true;
            bool isAuxMandatoryDetailsMissing = false;
            bool isNonAuxMandatoryDetailsMissing = false;
            if (RecoveryLineCollection != null && RecoveryLineCollection.Count > 0)
            {
                foreach (EntityRecoveryDetailWrapperViewModel recoveryDetail in RecoveryLineCollection)
                {
                    bool wrapperValidate = recoveryDetail.Validate();

                    // Uses &= instead of stopping at the first failure, so every row is validated
                    // and receives the invoice CurId.
                    isValid &= wrapperValidate;
                    isAuxMandatoryDetailsMissing = isAuxMandatoryDetailsMissing || recoveryDetail.IsAuxMandatoryDetailsMissing;
                    // A company that matches the supplier is reported with the same message as
                    // missing non-aux fields.
                    isNonAuxMandatoryDetailsMissing = isNonAuxMandatoryDetailsMissing || recoveryDetail.IsNonAuxMandatoryDetailsMissing || recoveryDetail.IsCompanySameAsSupplier;
                    recoveryDetail.CurId = CurId;
                }
            }

            if (!isValid)
            {
                // The aux message wins when both kinds are missing. An invalid row with neither
                // flag shows no alert, and the dialog stays open.
                if (isAuxMandatoryDetailsMissing)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory aux fields are missing at detail level.");
                }
                else if (isNonAuxMandatoryDetailsMissing)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory fields are missing at detail level.");
                }
            }

            if (RecoveryLineCollection != null && isValid)
            {
                // Writes the edited entities back into the caller's list instance.
                _recoveryLines.Clear();
                _recoveryLines.AddRange(RecoveryLineCollection.Select(x => x.Entity));

                if (_deletedRecoveryList != null)
                {
                    // The callback always receives a non-null list, which is empty when nothing
                    // was deleted.
                    _deletedRecoveryList(_deletedRecoveryLines != null && _deletedRecoveryLines.Any() ? _deletedRecoveryLines : new List<string>());
                }
            }

            if (isValid)
            {
                // An invalid save leaves the dialog open so the rows can be corrected.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Raise commands on property change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command may not exist yet, because it is created only when SaveCommand is first
            // read.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Releases the resources held by the dialog.
        /// </summary>
        public override void Cleanup()
        {
            if (_recoveryLineCollection != null)
            {
                // The collection is cleaned up before the reference is dropped.
                _recoveryLineCollection.Cleanup();
                _recoveryLineCollection = null;
            }

            if (_deletedRecoveryLines != null)
            {
                _deletedRecoveryLines.Clear();
                _deletedRecoveryLines = null;
            }

            if (_lineDeatils != null)
            {
                _lineDeatils = null;
            }

            // A later read of SaveCommand would create a new command.
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
