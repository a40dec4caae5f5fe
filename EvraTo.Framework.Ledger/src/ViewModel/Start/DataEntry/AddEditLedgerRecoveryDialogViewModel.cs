/*
 * Drives a dialog that edits the recovery lines attached to one general ledger voucher line and
 * writes the edited set back to that line on save. Refresh reads the voucher line and its ids from
 * a parameter dictionary. It then either loads the stored recovery lines from the accounts service
 * or wraps the lines the voucher line already holds in a LedgerRecoveriesDetailCollection. That
 * collection reports removed lines through RemoveRecoveryLines and edits through
 * RaiseCommandChanges, which re-evaluates whether Save is enabled. Save merges the removed ids
 * into the voucher line's deletion list, replaces its recovery details and notifies the parent
 * view through the messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Common.ModuleNavigation.Common.LedgerConstants.Lookups;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Common.Constants;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// View Model for the Add/Edit Recovery dialog.
    /// </summary>
    internal class AddEditLedgerRecoveryDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Wraps the recovery lines shown in the dialog; it is replaced on each Refresh or
        /// successful load and cleaned up in Cleanup.
        /// </summary>
        private LedgerRecoveriesDetailCollection _recoveryLineCollection;
        private string _curId;
        private string _chhId;
        private string _coyId;
        /// <summary>
        /// Id of the detail line whose stored recovery lines are fetched when the voucher line
        /// holds none yet.
        /// </summary>
        private string _selectedDetailLineId;
        private List<GeneralLedgerTransactionDetailRecoveryMain> _recoveryLines;
        private List<GeneralLedgerTransactionDetailRecoveryMain> _recoveryLinesForReset;
        /// <summary>
        /// Deletion list of the voucher line being edited; Save appends the ids removed in this
        /// dialog and stores the list back on the entity.
        /// </summary>
        private List<string> _deletedRecoveryLinesId;
        /// <summary>
        /// Ids removed during this dialog session only; it is reset on every Refresh and merged
        /// only when Save runs, so closing without saving discards them.
        /// </summary>
        private List<string> _deletedRecoveryLinesIdLocal;
        private string _customerCompany;
        /// <summary>
        /// The voucher line passed in by the caller; Save writes recovery details and deleted ids
        /// directly onto it.
        /// </summary>
        private GeneralLedgerAddEditViewModel _selectedDataEntryLine;
        private RelayCommand _saveCommand;

        #endregion Fields

        #region Constructor

        public AddEditLedgerRecoveryDialogViewModel()
            : base("Add Recovery", "Add Recovery")
        {
            // No parameters arrive in the designer, so an empty collection with no callbacks is
            // built for the view to bind to.
            if (IsInDesignMode)
            {
                RecoveryLineCollection = new LedgerRecoveriesDetailCollection(NavigationContext, new List<GeneralLedgerTransactionDetailRecoveryMain>(), null, null, null, null, null, null);
            }
        }

        #endregion Constructor

        #region Properties

        public LedgerRecoveriesDetailCollection RecoveryLineCollection
        {
            get { return _recoveryLineCollection; }
            set
            {
                Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value);
            }
        }

        public string CurId
        {
            get { return _curId; }
            set
            {
                Set(() => CurId, ref _curId, value);
            }
        }

        #endregion Properties

        #region BaseViewModel Implementation

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding ChartHeaderId, CoyId,
        /// SelectedDetailLineId, the invoice currency id, CustomerCompany and the selected voucher
        /// line. The voucher line's members are read without a null check, so it must be a
        /// GeneralLedgerAddEditViewModel. Because the method awaits the load, base.Refresh runs
        /// only after GetRecoveryLines finishes.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> dictionaryParameters = parameter as Dictionary<string, object>;

                _chhId = (string)dictionaryParameters["ChartHeaderId"];
                _coyId = (string)dictionaryParameters["CoyId"];
                _selectedDetailLineId = (string)dictionaryParameters["SelectedDetailLineId"];
                CurId = (string)dictionaryParameters[Constants.InvoiceCurrencyId];
                _deletedRecoveryLinesIdLocal = new List<string>();
                _customerCompany = (string)dictionaryParameters["CustomerCompany"];


                _selectedDataEntryLine = dictionaryParameters[Constants.SelectedVoucherLine] as GeneralLedgerAddEditViewModel;
                _deletedRecoveryLinesId = _selectedDataEntryLine.Entity.DeletedRecoveryLinesId;

                // Gives the voucher line a list so the emptiness check below and Save can work on
                // it.
                if (_selectedDataEntryLine.RecoveryDetails == null)
                {
                    _selectedDataEntryLine.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
                }

                if (_selectedDataEntryLine.Entity.DeletedRecoveryLinesId == null)
                {

                    _deletedRecoveryLinesId = new List<string>();
                }
                else
                {
                    _deletedRecoveryLinesId = _selectedDataEntryLine.Entity.DeletedRecoveryLinesId;
                }

                // Lines are fetched only when the voucher line holds none and a detail line id is
                // known. Otherwise the lines already held on the voucher line are reused, so
                // reopening the dialog shows edits saved in an earlier session.
                if (_selectedDataEntryLine.RecoveryDetails != null && !_selectedDataEntryLine.RecoveryDetails.Any() && !string.IsNullOrEmpty(_selectedDetailLineId))
                {
                    await GetRecoveryLines(_selectedDetailLineId);
                }
                else
                {
                    // RaiseCommandChanges and RemoveRecoveryLines are passed as callbacks so the
                    // collection can refresh Save's state and report removed lines.
                    RecoveryLineCollection = new LedgerRecoveriesDetailCollection(NavigationContext, _selectedDataEntryLine.RecoveryDetails, _chhId, _coyId, RaiseCommandChanges, CurId, RemoveRecoveryLines, _customerCompany);

                }
            }

            base.Refresh(parameter);
        }
        #region Deleted recovery lines list

        /// <summary>
        /// Callback from the collection. Only lines with a non-empty GlrId are recorded: removing
        /// three lines, one of them with an empty GlrId, adds two ids.
        /// </summary>
        private void RemoveRecoveryLines(List<GeneralLedgerTransactionDetailRecoveryMain> listOfRecoveryLinesToRemove)
        {
            _deletedRecoveryLinesIdLocal.AddRange(listOfRecoveryLinesToRemove.Where(y => !string.IsNullOrEmpty(y.GlrId)).Select(x => x.GlrId).ToList());
        }
        #endregion


        #endregion BaseViewModel Implementation

        #region Methods

        /// <summary>
        /// Fetches recovery lines for the given id under a new cancellation token, releasing the
        /// previous token first. Cancellation and any other failure are swallowed and leave
        /// collection null. In that case the dialog keeps its current RecoveryLineCollection, which
        /// is null on a first load.
        /// </summary>
        private async Task GetRecoveryLines(string gltId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            List<GeneralLedgerTransactionDetailRecoveryMain> collection = null;

            AddIsBusy();
            //Recovery lines against a detail line
            try
            {
                collection = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerRecoveryLines(gltId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                //if cancellation is requested
            }
            catch (Exception)
            {
                //load failed; the current lines are kept
            }
            finally
            {
                // Runs on success, failure and cancellation, so the busy indicator is always
                // removed.
                RemoveIsBusy();
            }

            if (collection != null)
            {
                // The field is set directly and the change is raised by hand, giving the view the
                // same notification the property setter would.
                _recoveryLineCollection = new LedgerRecoveriesDetailCollection(NavigationContext, collection, _chhId, _coyId, RaiseCommandChanges, CurId, RemoveRecoveryLines, _customerCompany);
                RaisePropertyChanged(() => RecoveryLineCollection);

            }
        }


        #endregion Methods

        #region Commands

        public RelayCommand SaveCommand
        {
            get
            {
#pragma warning disable CS0612 // Type or member is obsolete
                // The command is created on first read; CanSave is re-evaluated whenever
                // RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
#pragma warning restore CS0612 // Type or member is obsolete
            }
        }

        /// <summary>
        /// Save is enabled only after something in the dialog has marked the navigation context
        /// dirty.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // If Validate fails, nothing is written to the voucher line and the dialog stays open.
            if (Validate())
            {
                if (RecoveryLineCollection != null)
                {

                    // When the voucher line already had a deletion list, _deletedRecoveryLinesId
                    // is that same list, so AddRange changes the entity's list in place.
                    if (_deletedRecoveryLinesIdLocal.Any())
                    {
                        if (_deletedRecoveryLinesId != null)
                        {
                            //there were already deleted lines. Add current to the existing
                            _deletedRecoveryLinesId.AddRange(_deletedRecoveryLinesIdLocal);
                        }
                        else
                        {
                            _deletedRecoveryLinesId = _deletedRecoveryLinesIdLocal;
                        }
                    }

                    // Both branches replace the voucher line's recovery details with the entities
                    // from the dialog's collection and store the merged deletion list. Only the
                    // second branch marks the voucher line dirty.
                    if (_selectedDataEntryLine.RecoveryDetails == null)
                    {
                        _selectedDataEntryLine.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
                        //add new lines
                        _selectedDataEntryLine.RecoveryDetails.AddRange(RecoveryLineCollection.Select(x => x.Entity).ToList());
                        _selectedDataEntryLine.Entity.DeletedRecoveryLinesId = _deletedRecoveryLinesId;

                    }
                    else
                    {
                        //clear existing lines and add the new lines
                        _selectedDataEntryLine.RecoveryDetails.Clear();
                        _selectedDataEntryLine.RecoveryDetails.AddRange(RecoveryLineCollection.Select(x => x.Entity).ToList());
                        _selectedDataEntryLine.Entity.DeletedRecoveryLinesId = _deletedRecoveryLinesId;

                        _selectedDataEntryLine.AddIsDirty();
                    }
                    // An empty GeneralLedgerTransactionDetailRecoveryMain is sent as a signal on
                    // the parent context's ID token, so only receivers registered for that parent
                    // get it.
                    Messenger.Default.Send(new GeneralLedgerTransactionDetailRecoveryMain(), NavigationContext.ParentNavigationContext.ID);
                }
                // Runs after successful validation even when no collection exists.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Called by the collection after edits; refreshes Save's enabled state before the base
        /// handling.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans up the collection and drops the command, so a later read of SaveCommand builds a
        /// new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_recoveryLineCollection != null)
            {
                _recoveryLineCollection.Cleanup();
                _recoveryLineCollection = null;
            }

            if (_deletedRecoveryLinesIdLocal != null)
            {
                _deletedRecoveryLinesIdLocal = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Parent Implementation
    }
}
