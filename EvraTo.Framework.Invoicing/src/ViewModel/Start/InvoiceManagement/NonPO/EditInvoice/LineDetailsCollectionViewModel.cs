/*
 * Keeps the editable grid of non-PO invoice lines in step with its header. Added, duplicated,
 * imported and deleted lines are mirrored into the header entity's InvoiceDetails list and its
 * removal tracker, and amount changes are reported as old/new CurrencyValues pairs through a
 * header callback. Record numbers come from a running maximum seeded from the loaded lines.
 * Recharge and recovery dialogs are opened after registering a Messenger handler keyed by the
 * navigation context ID; the handler unregisters itself and writes the reply onto the chosen line.
 * Export builds an XLSX workbook from the grid columns and opens the downloaded file.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;
using EditInvoiceDetailViewModel = EvraTo.Framework.Invoicing.ViewModel.Data.EditInvoiceDetailViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    /// <summary>
    /// Holds the lines as EditInvoiceDetailViewModel items. The base editable collection drives
    /// create, validate, commit, cancel and delete, and this class overrides each of those steps so
    /// the header entity and the header totals stay aligned with the grid.
    /// </summary>
    public class LineDetailsCollectionViewModel : BaseEditableCollection<EditInvoiceDetailViewModel>
    {
        /// <summary>
        /// Header view model for the invoice being edited. Its Entity.InvoiceDetails list is
        /// updated alongside the grid, and its company, currency, chart header and rates seed every
        /// line this class creates.
        /// </summary>
        private readonly EditInvoiceHeaderViewModel _invoiceHeader;
        private EditInvoiceDetailViewModel _lastValidatedEntity;
        /// <summary>
        /// Highest IndRecNo handed out so far. It is seeded from the loaded lines (0 when there are
        /// none) and incremented by UpdateItem, DuplicateLines and UpdateInvoiceDetails, so with
        /// lines numbered 1, 2 and 5 the next new line gets 6.
        /// </summary>
        private int _maxRecordNumber;
        /// <summary>
        /// Callback from the constructor that receives old/new amount pairs in each currency:
        /// deletion sends new amounts of zero, duplication sends doubled amounts, and cancel sends
        /// the pre-edit amounts. Cleanup sets it to null, after which those calls are skipped.
        /// </summary>
        private Action<CurrencyValues> _onDetailAmountChanged;
        /// <summary>
        /// Culture replaced by SetCulture during an agent export; RestoreCulture puts it back and
        /// clears it. Null means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore = null;
        /// <summary>
        /// Chart header passed by the creator; the replace-account dialog receives it as ChartId.
        /// </summary>
        private readonly string _chartHeaderId;
        /// <summary>
        /// True from Create, or from an import through UpdateInvoiceDetails, until the row is
        /// committed or cancelled or the imported lines are removed; while it is true
        /// IsVesselReadOnly reports true.
        /// </summary>
        private bool _isNewBeingAdded;
        /// <summary>
        /// Quick account allocation mode; when set, CanUserAddNewRows is false.
        /// </summary>
        private readonly bool _isQuickAccountAllocation;
        /// <summary>
        /// Line whose recharge or recovery dialog was opened from the grid through
        /// OpenRechargeRecoveryCommand. When set, the dialog reply handlers update this line
        /// instead of the current selection.
        /// </summary>
        private EditInvoiceDetailViewModel _rechargeRecoverySelectedItem;
        /// <summary>
        /// Callback from the owning dialog, invoked after deletes and from RaiseCommandChanges so
        /// the dialog can refresh its own commands.
        /// </summary>
        private Action _raiseDialogCommandChanges;
        private AccountingCompanyType _coyType;
        /// <summary>
        /// Recharge accounts of the company's chart header, loaded by
        /// GetRechargeDetailsFromChartHeader on the first recharge reply and reused for later
        /// replies.
        /// </summary>
        private RechargeDetailsFromChartHeaderResponseViewModel _rechargeDetailsFromChartHdr;
        private decimal? _recoveryTotalAmount;
        private decimal? _rechargeTotal;
        /// <summary>
        /// VCA mode flag; when set, CanUserAddNewRows returns false before anything else is
        /// checked.
        /// </summary>
        private bool _isForVca;
        private bool _isMultiInvoiceNonPo;
        /// <summary>
        /// Rate helper handed to each line view model this class creates.
        /// </summary>
        private EvraTo.Framework.Common.Helpers.AccCompanyCurrencyRateHelper _accCmpCurrRateHelper;

        #region ViewModel Properties

        /// <summary>
        /// The vessel is locked while a new row is being added. Otherwise it is locked once the
        /// header is saved or already has lines. For example, a new header with no lines leaves it
        /// editable, and adding the first line locks it.
        /// </summary>
        public bool IsVesselReadOnly
        {
            get
            {
                if (_isNewBeingAdded)
                {
                    return true;
                }
                else
                {
                    if (_invoiceHeader != null)
                    {
                        return !_invoiceHeader.IsNew || Items.Any();
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// The supplier can change only when the invoice was not created outside invoice approval
        /// and no line is in edit mode. RaiseCommandChanges re-raises this property.
        /// </summary>
        public bool CanChangeSupplier
        {
            get
            {
                if (_invoiceHeader != null)
                {
                    return !_invoiceHeader.IsInvoiceCreatedOutsideInvoiceApproval && !IsInEditMode;
                }

                return false;
            }
        }

        /// <summary>
        /// Invoice currency read live from the header; InvoiceHeader_OnCurrencySelection raises its
        /// change.
        /// </summary>
        public string HeaderCurrencyId
        {
            get
            {
                if (_invoiceHeader != null)
                {
                    return _invoiceHeader.CurId;
                }

                return null;
            }
        }

        /// <summary>
        /// Company base currency, null until an accounting company is chosen;
        /// InvoiceHeader_OnAccountingCompanySelection raises its change.
        /// </summary>
        public string BaseCurrencyId
        {
            get
            {
                if (_invoiceHeader != null && _invoiceHeader.Acccompany != null)
                {
                    return _invoiceHeader.Acccompany.CoyCurr;
                }

                return null;
            }
        }

        /// <summary>
        /// Rows can be added only outside VCA and quick allocation modes, and only once the header
        /// has both a currency and an accounting company, because Create reads both. The header
        /// selection events re-raise this property.
        /// </summary>
        public bool CanUserAddNewRows
        {
            get
            {
                if (_isForVca)
                {
                    return false;
                }

                if (!_isQuickAccountAllocation && _invoiceHeader != null)
                {
                    return _invoiceHeader.CurId != null && _invoiceHeader.Acccompany != null;
                }

                return false;
            }
        }


        /// <summary>
        /// The add button also hides while a row is in edit mode; RaiseCustomProperties re-raises
        /// it.
        /// </summary>
        public bool ShowAddButton
        {
            get
            {
                return CanUserAddNewRows && !IsInEditMode;
            }
        }

        public bool IsQuickAccountAllocation
        {
            get
            {
                return _isQuickAccountAllocation;
            }
        }

        /// <summary>
        /// Sum of each line's RecoveryTotal, recomputed by SetRecoveryParameters.
        /// </summary>
        public decimal? RecoveryTotalAmount
        {
            get { return _recoveryTotalAmount; }
            set { this.Set(() => RecoveryTotalAmount, ref _recoveryTotalAmount, value); }
        }

        /// <summary>
        /// Sum of IndAmountCurr over the lines that carry a recharge code, recomputed by
        /// SetRechargeParameters.
        /// </summary>
        public decimal? RechargeTotal
        {
            get { return _rechargeTotal; }
            set { this.Set(() => RechargeTotal, ref _rechargeTotal, value); }
        }

        public bool IsForVca
        {
            get { return _isForVca; }
            set
            {
                Set(() => IsForVca, ref _isForVca, value);
            }
        }

        public bool IsMultiInvoiceNonPo
        {
            get { return _isMultiInvoiceNonPo; }
            set
            {
                Set(() => IsMultiInvoiceNonPo, ref _isMultiInvoiceNonPo, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The commands below are created on first read and cached in their fields; Cleanup sets
        /// each of these fields back to null.
        /// </summary>
        private RelayCommand<EditInvoiceDetailViewModel> _getAuxiliariesCommand;

        /// <summary>
        /// Takes the line as a parameter instead of using the selection, and loads that line's
        /// auxiliary lookups.
        /// </summary>
        public RelayCommand<EditInvoiceDetailViewModel> GetAuxiliariesCommand
        {
            get
            {
                return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand<EditInvoiceDetailViewModel>(GetDebitAuxiliaryDescriptions));
            }
        }

        private RelayCommand _rechargeCommand;

        /// <summary>
        /// Acts on the single selected line; CanRecharge decides when it is enabled.
        /// </summary>
        public RelayCommand RechargeCommand
        {
            get
            {
                return _rechargeCommand ?? (_rechargeCommand = new RelayCommand(Recharge, CanRecharge));
            }
        }

        private RelayCommand<EditInvoiceDetailViewModel> _openRechargeRecoveryCommand;

        /// <summary>
        /// Opened for one specific grid line; the handler chooses recharge or recovery from what
        /// that line already has.
        /// </summary>
        public RelayCommand<EditInvoiceDetailViewModel> OpenRechargeRecoveryCommand
        {
            get
            {
                return _openRechargeRecoveryCommand ?? (_openRechargeRecoveryCommand = new RelayCommand<EditInvoiceDetailViewModel>(RechargeRecovery));
            }
        }

        private RelayCommand _recoveryCommand;

        /// <summary>
        /// Acts on the single selected line; CanRecovery keeps it off lines that already carry a
        /// recharge.
        /// </summary>
        public RelayCommand RecoveryCommand
        {
            get
            {
                return _recoveryCommand ?? (_recoveryCommand = new RelayCommand(Recovery, CanRecovery));
            }
        }

        private RelayCommand _lineDuplicationCommand;

        public RelayCommand LineDuplicationCommand
        {
            get { return _lineDuplicationCommand ?? (_lineDuplicationCommand = new RelayCommand(DuplicateLines, CanDuplicateLine)); }
        }

        private RelayCommand _replaceAccountCommand;

        public RelayCommand ReplaceAccountCommand
        {
            get
            {
                return _replaceAccountCommand ?? (_replaceAccountCommand = new RelayCommand(ReplaceAccount, CanReplaceAccount));
            }
        }

        private RelayCommand _replaceAccountForSelectedLinesCommand;

        public RelayCommand ReplaceAccountForSelectedLinesCommand
        {
            get
            {
                return _replaceAccountForSelectedLinesCommand ?? (_replaceAccountForSelectedLinesCommand = new RelayCommand(ReplaceAccountForSelectedLines, CanReplaceAccountForSelectedLines));
            }
        }

        private RelayCommand<object> _exportCommand;


        /// <summary>
        /// The parameter is the view control that hosts the grid; Export chooses the export routine
        /// from the control's type.
        /// </summary>
        public RelayCommand<object> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<object>(Export, CanExport));
            }

        }

        #endregion

        /// <summary>
        /// Wraps each loaded entity in a line view model and subscribes to the header's company and
        /// currency events, which Cleanup unsubscribes. The header's Acccompany is read for both
        /// currencies, so it must already be set. An empty item list leaves _maxRecordNumber at 0,
        /// so the first new line gets 1.
        /// </summary>
        public LineDetailsCollectionViewModel(INavigationContext context, List<InvoiceDetailEntityDetail> items, EditInvoiceHeaderViewModel invoiceParent, Action<CurrencyValues> onDetailAmountChanged, Action raiseDialogCommandChanges, string chartHeaderId, bool isQuickAccountAllocation, AccountingCompanyType coyType, bool isCopyCreditNote, bool isMultiInvoiceNonPo, EvraTo.Framework.Common.Helpers.AccCompanyCurrencyRateHelper accCmpCurrRateHelper) : base(context)
        {
            _coyType = coyType;
            _isQuickAccountAllocation = isQuickAccountAllocation;
            _invoiceHeader = invoiceParent;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            // These subscriptions let HeaderCurrencyId, BaseCurrencyId and CanUserAddNewRows
            // follow the header's selections.
            _invoiceHeader.OnAccountingCompanySelection += InvoiceHeader_OnAccountingCompanySelection;
            _invoiceHeader.OnCurrencySelection += InvoiceHeader_OnCurrencySelection;
            _isMultiInvoiceNonPo = isMultiInvoiceNonPo;

            _onDetailAmountChanged = onDetailAmountChanged;
            _chartHeaderId = chartHeaderId;
            _accCmpCurrRateHelper = accCmpCurrRateHelper;
            // Every loaded line gets the same amount callback, so edits on loaded lines report to
            // the same handler as new ones.
            this.AddRange(new SpecialisedObservableCollection<EditInvoiceDetailViewModel>(items.Select(vm => new EditInvoiceDetailViewModel(vm, NavigationContext, onDetailAmountChanged, chartHeaderId, invoiceParent.Acccompany.CoyCurr, invoiceParent.Acccompany.CoyLocalCurr, coyType, isCopyCreditNote, isQuickAccountAllocation, _isMultiInvoiceNonPo, _accCmpCurrRateHelper)).ToList()));

            if (items.Any())
            {
                // Seeds numbering from the largest IndRecNo rather than the count: lines numbered
                // 1, 2 and 5 give 5, not 3.
                _maxRecordNumber = items.Max(i => i.IndRecNo);
            }
        }

        /// <summary>
        /// Same as the first constructor, but also sets the VCA flag, which stops rows from being
        /// added.
        /// </summary>
        public LineDetailsCollectionViewModel(INavigationContext context, List<InvoiceDetailEntityDetail> items, EditInvoiceHeaderViewModel invoiceParent, Action<CurrencyValues> onDetailAmountChanged, Action raiseDialogCommandChanges, string chartHeaderId, bool isQuickAccountAllocation, AccountingCompanyType coyType, bool isCopyCreditNote, bool isForVca, bool isMultiInvoiceNonPo, EvraTo.Framework.Common.Helpers.AccCompanyCurrencyRateHelper accCmpCurrRateHelper) : base(context)
        {
            _coyType = coyType;
            _isQuickAccountAllocation = isQuickAccountAllocation;
            _invoiceHeader = invoiceParent;
            _raiseDialogCommandChanges = raiseDialogCommandChanges;
            _invoiceHeader.OnAccountingCompanySelection += InvoiceHeader_OnAccountingCompanySelection;
            _invoiceHeader.OnCurrencySelection += InvoiceHeader_OnCurrencySelection;
            _isMultiInvoiceNonPo = isMultiInvoiceNonPo;

            _onDetailAmountChanged = onDetailAmountChanged;
            _chartHeaderId = chartHeaderId;
            _isForVca = isForVca;
            _accCmpCurrRateHelper = accCmpCurrRateHelper;
            this.AddRange(new SpecialisedObservableCollection<EditInvoiceDetailViewModel>(items.Select(vm => new EditInvoiceDetailViewModel(vm, NavigationContext, onDetailAmountChanged, chartHeaderId, invoiceParent.Acccompany.CoyCurr, invoiceParent.Acccompany.CoyLocalCurr, coyType, isCopyCreditNote, isQuickAccountAllocation, _isMultiInvoiceNonPo, _accCmpCurrRateHelper)).ToList()));

            if (items.Any())
            {
                _maxRecordNumber = items.Max(i => i.IndRecNo);
            }
        }

        /// <summary>
        /// Design-time instance that holds only the rate helper. The header is null, so the
        /// header-backed properties fall back to null or false.
        /// </summary>
        public LineDetailsCollectionViewModel(EvraTo.Framework.Common.Helpers.AccCompanyCurrencyRateHelper accCmpCurrRateHelper) : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            _accCmpCurrRateHelper = accCmpCurrRateHelper;
        }

        /// <summary>
        /// There is nothing to reload here. Lines come from the constructor and from the add,
        /// duplicate, import and delete methods.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Commits a row the grid has finished editing. A new row takes the header currency. Only
        /// when the row has no record number yet does it get the next number and have its entity
        /// added to the header's InvoiceDetails. Duplicated and imported lines already carry a
        /// number and were added to the header when they were created, so they are not added twice.
        /// With _maxRecordNumber at 5, a new row gets 6.
        /// </summary>
        protected override void UpdateItem(EditInvoiceDetailViewModel item)
        {
            if (item.IsNew)
            {
                _isNewBeingAdded = false;
                item.CurId = _invoiceHeader.CurId;
                if (item.IndRecNo == 0)
                {
                    _maxRecordNumber++;
                    item.IndRecNo = _maxRecordNumber;
                    _invoiceHeader.Entity.InvoiceDetails.Add(item.Entity);
                }
            }
            // OnCommit runs for new and existing rows alike.
            item.OnCommit();
        }

        protected override bool ValidateItem(EditInvoiceDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // A null row fails validation; otherwise the line validates itself.
            return item != null && item.Validate();
        }

        /// <summary>
        /// Builds the row the grid inserts. Setting _isNewBeingAdded and raising IsVesselReadOnly
        /// locks the vessel while the row is open. The line takes the header's company, currencies
        /// and rates, starts without recovery lines, and keeps record number 0 until UpdateItem
        /// numbers it.
        /// </summary>
        public override object Create()
        {
            _isNewBeingAdded = true;

            //for a new item, we take the chart header from account selected
            //else used when copying referenceDocument (credit notes)
            var chartHdrId = _invoiceHeader.Acccompany.ChhId ?? _chartHeaderId;

            var newInvoiceDetailLine = new EditInvoiceDetailViewModel(NavigationContext, _invoiceHeader.OnInvoiceDetailAmountChanged,
                chartHdrId, _invoiceHeader.CoyId, _invoiceHeader.Acccompany.CoyCurr, _invoiceHeader.Acccompany.CoyLocalCurr, _coyType, _invoiceHeader.CurId, null, false, false, _isMultiInvoiceNonPo, _accCmpCurrRateHelper);
            newInvoiceDetailLine.SetCurrencyRates(_invoiceHeader.CurrencyRates);
            newInvoiceDetailLine.IndHasRecoveryLines = false;

            if (Items != null && Items.Any())
            {
                var maxRecNo = Items.Max(x => x.IndRecNo);
                var oldViewModel = Items.Where(x => x.IndRecNo == maxRecNo).FirstOrDefault();
                newInvoiceDetailLine.IndText1 = oldViewModel.IndText1;
            }

            RaisePropertyChanged(() => IsVesselReadOnly);
            return newInvoiceDetailLine;
        }

        /// <summary>
        /// Removes every selected line. Amounts are summed first; then each entity leaves the
        /// header's InvoiceDetails and is added to its removal tracker. The callback gets old =
        /// deleted sum and new = 0 in each currency, so deleting two lines of 100 and 50 reports
        /// 150 going to 0.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                var deletedAmountInCurr = SelectedItems.Sum(dl => dl.IndAmountCurr);
                var deletedAmountInCoyCurr = SelectedItems.Sum(dl => dl.IndAmountBase);
                var deletedAmountInUSD = SelectedItems.Sum(dl => dl.IndAmountUsd);
                var deletedAmountInEuro = SelectedItems.Sum(dl => dl.IndAmountEuro);
                var deletedAmountInLocal = SelectedItems.Sum(dl => dl.IndAmountLocal);
                var deletedAmountInGrpCurr = SelectedItems.Sum(dl => dl.IndAmountGrpCurr);

                foreach (var item in SelectedItems)
                {
                    _invoiceHeader.Entity.InvoiceDetails.Remove(item.Entity);
                    _invoiceHeader.Entity.InvoiceDetailsRemovedEntitiesTracker.Add(item.Entity);
                }

                // Line dirty flags are cleared before the rows leave the collection, and
                // AddIsDirty below then marks the collection itself as changed.
                SelectedItems.ToList().ForEach(x => x.ClearIsDirty());
                this.RemoveRange(SelectedItems);

                var newValues = new CurrencyValues
                {
                    OldOriginalAmount = deletedAmountInCurr,
                    NewOriginalAmount = 0,
                    OldBaseAmount = deletedAmountInCoyCurr,
                    NewBaseAmount = 0,
                    OldUsdAmount = deletedAmountInUSD,
                    NewUsdAmount = 0,
                    OldEuroAmount = deletedAmountInEuro,
                    NewEuroAmount = 0,
                    OldLocalAmount = deletedAmountInLocal,
                    NewLocalAmount = 0,
                    NewGrpCurrAmount = 0,
                    OldGrpCurrAmount = deletedAmountInGrpCurr
                };

                if (_onDetailAmountChanged != null)
                {
                    _onDetailAmountChanged(newValues);
                }

                // Removing the last lines of a new header unlocks the vessel again.
                RaisePropertyChanged(() => IsVesselReadOnly);
                this.AddIsDirty();

                if (_raiseDialogCommandChanges != null)
                {
                    _raiseDialogCommandChanges();
                }
            }
        }

        /// <summary>
        /// Lines with an AdvanceVoucherNo cannot be deleted; UpdateEntity sets that number on lines
        /// imported from another header. Being busy, being in edit mode or having an empty
        /// selection also disables delete.
        /// </summary>
        protected override bool CanDelete()
        {
            return !IsBusy && !IsInEditMode && SelectedItemCount > 0 && !SelectedItems.Any(x => !String.IsNullOrWhiteSpace(x.AdvanceVoucherNo));
        }

        /// <summary>
        /// Rolls back an edit. The callback receives the current amounts as old and the
        /// before-commit amounts as new, so a line edited from 100 to 120 and then cancelled
        /// reports 120 going to 100. The account and auxiliaries are then reverted from oldValues,
        /// and the base cancel runs last.
        /// </summary>
        protected override void Cancel(EditInvoiceDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Ends the add state, so IsVesselReadOnly, raised below, falls back to the header
            // rule.
            _isNewBeingAdded = false;
            if (_onDetailAmountChanged != null)
            {
                CurrencyValues newValues = null;
                newValues = new CurrencyValues
                {
                    OldOriginalAmount = item.IndAmountCurr,
                    NewOriginalAmount = item.IndAmountCurrBeforeCommit,
                    OldBaseAmount = item.IndAmountBase,
                    NewBaseAmount = item.IndAmountBaseCurrBeforeCommit,
                    OldUsdAmount = item.IndAmountUsd,
                    NewUsdAmount = item.IndAmountUsdBeforeCommit,
                    OldEuroAmount = item.IndAmountEuro,
                    NewEuroAmount = item.IndAmountEuroBeforeCommit,
                    OldLocalAmount = item.IndAmountLocal,
                    NewLocalAmount = item.IndAmountLocalBeforeCommit,
                    OldGrpCurrAmount = item.IndAmountGrpCurr,
                    NewGrpCurrAmount = item.IndAmountGrpCurrBeforeCommit
                };
                _onDetailAmountChanged(newValues);
            }
            RevertAccount(item, oldValues);
            // Cleared after the revert so the restored values do not leave the line marked as
            // changed.
            item.ClearIsDirty();

            //setting account selectedvalue to the old account received in oldvalues
            if (item.AccId != null)
            {
                // Rebuilds the lookup selection from the reverted AccId against the accounting
                // company's chart header; a line left without an account is cleaned up instead.
                item.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                (
                    new ChartAccountDetailResponse()
                    {
                        AccountId = item.AccId,
                        ChartHeaderId = _invoiceHeader.Acccompany.ChhId
                        
                    },
                    NavigationContext
                );
            }
            else
            {
                item.Cleanup();
            }


            RaisePropertyChanged(() => IsVesselReadOnly);
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Line Duplication and Remove are always listed. Recharge and Recovery are added only when
        /// the Invoicing security key grants permission. Each command's CanExecute still decides
        /// whether its item is enabled.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menu = new List<MenuItem>();

            menu.Add(new MenuItem(NavigationContext, "Line Duplication", null, new ResourceIcon("CopyGeometry"), this.LineDuplicationCommand));

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission)
            {
                menu.Add(new MenuItem(NavigationContext, "Recharge", null, new ResourceIcon("RechargeGeometry"), this.RechargeCommand));
                menu.Add(new MenuItem(NavigationContext, "Recovery", null, new ResourceIcon("RecoveryGeometry"), this.RecoveryCommand));
            }

            menu.Add(new MenuItem(NavigationContext, "Remove", null, new ResourceIcon("RemoveGeometry"), this.DeleteCommand));

            return menu;
        }

        /// <summary>
        /// Re-evaluates the enabled state of the commands. Commands not yet created are skipped,
        /// except the two replace-account commands, whose property reads create them. It also
        /// notifies the owning dialog and re-raises CanChangeSupplier and ShowAddButton, which both
        /// depend on edit mode.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }

            if (_lineDuplicationCommand != null)
            {
                _lineDuplicationCommand.RaiseCanExecuteChanged();
            }

            if (_rechargeCommand != null)
            {
                _rechargeCommand.RaiseCanExecuteChanged();
            }

            if (_openRechargeRecoveryCommand != null)
            {
                _openRechargeRecoveryCommand.RaiseCanExecuteChanged();
            }

            if (_recoveryCommand != null)
            {
                _recoveryCommand.RaiseCanExecuteChanged();
            }

            if (_raiseDialogCommandChanges != null)
            {
                _raiseDialogCommandChanges();
            }

            if (ReplaceAccountCommand != null)
            {
                ReplaceAccountCommand.RaiseCanExecuteChanged();
            }

            if (ReplaceAccountForSelectedLinesCommand != null)
            {
                ReplaceAccountForSelectedLinesCommand.RaiseCanExecuteChanged();
            }
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
            RaisePropertyChanged(() => CanChangeSupplier);
            RaiseCustomProperties();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item(s)?";
        }

        /// <summary>
        /// Raises ShowAddButton, which depends on CanUserAddNewRows and edit mode.
        /// </summary>
        public void RaiseCustomProperties()
        {
            RaisePropertyChanged(() => ShowAddButton);
        }

        /// <summary>
        /// A currency choice on the header changes HeaderCurrencyId and whether rows may be added.
        /// </summary>
        private void InvoiceHeader_OnCurrencySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => HeaderCurrencyId);
            RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// A company choice on the header changes BaseCurrencyId and whether rows may be added.
        /// </summary>
        private void InvoiceHeader_OnAccountingCompanySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => BaseCurrencyId);
            RaisePropertyChanged(() => CanUserAddNewRows);
        }

        /// <summary>
        /// Runs as async void from the command, so the command returns before the auxiliary lookups
        /// finish loading. A null line does nothing.
        /// </summary>
        private async void GetDebitAuxiliaryDescriptions(EditInvoiceDetailViewModel detailLevelViewModel)
        {
            if (detailLevelViewModel != null)
            {
                await detailLevelViewModel.AuxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Restores the account recorded in oldValues under the key AccId. When that value is
        /// non-blank, the auxiliary lookups are restored and their IDs are copied back onto the
        /// line so the two agree. Null oldValues, a missing key or a blank value clears AccId
        /// instead.
        /// </summary>
        private void RevertAccount(EditInvoiceDetailViewModel item, IDictionary<string, object> oldValues)
        {
            string accountId = null;
            if (oldValues != null)
            {
                if (oldValues.ContainsKey("AccId"))
                {
                    accountId = (string)oldValues["AccId"];
                }
            }

            if (!String.IsNullOrWhiteSpace(accountId))
            {
                item.AccId = accountId;

                if (item.AuxiliaryLookups != null)
                {
                    item.AuxiliaryLookups.RestoreAuxiliary();

                    var invoiceAux = item.AuxiliaryLookups.Entity.Auxiliary;
                    item.IndClaims = invoiceAux.ClaimsId;
                    item.IndAuxVessel = invoiceAux.VesselManagementId;
                    item.IndAuxGen1 = invoiceAux.General1Id;
                    item.IndAuxgen3 = invoiceAux.General3Id;                    
                    item.IndNationality = invoiceAux.NationalityId;
                    item.IndRank = invoiceAux.CrewRankId;
                    item.IndSeasonal = invoiceAux.SeasonalId;
                }
            }
            else
            {
                item.AccId = null;
            }
        }

        /// <summary>
        /// Opens a dialog for the line clicked in the grid and remembers that line, so the reply
        /// handler updates it instead of the selection. A line with a recharge code opens the
        /// recharge dialog. Otherwise, a line flagged with recovery lines opens the recovery
        /// dialog. A line with neither opens nothing. Each handler is registered on the context ID
        /// before its dialog opens.
        /// </summary>
        private void RechargeRecovery(EditInvoiceDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                _rechargeRecoverySelectedItem = selectedItem;
                if (!String.IsNullOrEmpty(selectedItem.IndRechargeCode))
                {
                    Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

                    // Edit rights passed to the dialog follow the same Invoicing security key as
                    // the context menu.
                    VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, selectedItem.IndRechargeCode, selectedItem.IndRechargeType, VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission, _invoiceHeader.Acccompany.Company.CmpId);
                }
                else if (selectedItem.IndHasRecoveryLines.HasValue && selectedItem.IndHasRecoveryLines.Value)
                {
                    Messenger.Default.Register<InvoiceDetailRechargeEntity>(this, NavigationContext.ID, SetRecoveryParameters);

                    // The entity's existing recovery lines are passed in. Unlike Recovery, this
                    // call leaves the description and amount arguments blank.
                    VMService.ModuleNavigationService.Invoicing.AddEditRecoveryLinesDialogView(NavigationContext, selectedItem.IndId, selectedItem.Entity.InvoiceDetailRecharges,
                        _invoiceHeader.Acccompany.ChhId, _invoiceHeader.CoyId, _invoiceHeader.CurId, string.Empty, null, _invoiceHeader.Acccompany.Company.CmpId);
                }
            }
        }

        /// <summary>
        /// Requires exactly one selected line, not busy and not editing, whose IndHasRecoveryLines
        /// is null or false. Together with CanRecovery, this keeps recharge and recovery exclusive
        /// on a line.
        /// </summary>
        private bool CanRecharge()
        {
            return !IsBusy && !IsInEditMode && SelectedItemCount == 1 && SelectedItems.Any() && (SelectedItems.FirstOrDefault().IndHasRecoveryLines == null || (SelectedItems.FirstOrDefault().IndHasRecoveryLines != null && !SelectedItems.FirstOrDefault().IndHasRecoveryLines.Value));
        }

        /// <summary>
        /// Opens the recharge dialog for the first selected line, with its current code and type
        /// prefilled and edit rights set to true. Because _rechargeRecoverySelectedItem is null on
        /// this path, SetRechargeParameters applies the reply to the selection.
        /// </summary>
        private void Recharge()
        {
            if (SelectedItems != null && SelectedItems.FirstOrDefault() != null)
            {
                Messenger.Default.Register<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);

                VMService.ModuleNavigationService.Common.AddEditRechargeLinesDialogView(NavigationContext, SelectedItems.FirstOrDefault().IndRechargeCode, SelectedItems.FirstOrDefault().IndRechargeType, true, _invoiceHeader.Acccompany.Company.CmpId);
            }
        }

        /// <summary>
        /// Enabled for any non-empty selection when not busy or editing.
        /// </summary>
        private bool CanReplaceAccountForSelectedLines()
        {
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Opens the replace-account dialog with the company, base and local currencies, company
        /// type, invoice currency and chart header. ReplaceSelectedAccountCodes is passed under
        /// ActionForReplaceAccount so the dialog can hand back the chosen line.
        /// </summary>
        private void ReplaceAccountForSelectedLines()
        {
            Action<object> action = ReplaceSelectedAccountCodes;

            var param = new Dictionary<string, object>
            {
                {"ActionForReplaceAccount",  action},
                {"CoyId", _invoiceHeader.CoyId},
                {"BaseCurr", _invoiceHeader.Acccompany.CoyCurr},
                {"LocalCurr", _invoiceHeader.Acccompany.CoyLocalCurr},
                {"CoyType", _coyType},
                {"CurrencyId", _invoiceHeader.CurId},
                {"ChartId", _chartHeaderId}
            };

            VMService.ModuleNavigationService.Invoicing.ReplaceAccountCodesDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Receives the template line from the dialog and copies its account and auxiliary codes
        /// onto every selected line. The enable check is repeated because the selection or edit
        /// state may have changed while the dialog was open. A parameter that is not a line view
        /// model is ignored.
        /// </summary>
        private void ReplaceSelectedAccountCodes(object parameter)
        {
            var item = parameter as EditInvoiceDetailViewModel;

            if (item != null && CanReplaceAccountForSelectedLines())
            {
                AddIsBusy();

                foreach (var invoiceDetailsCollectionItem in SelectedItems)
                {
                    invoiceDetailsCollectionItem.AccId = item.AccId;
                    invoiceDetailsCollectionItem.AccountLookup.SelectedItem = item.AccountLookup.SelectedItem;
                    invoiceDetailsCollectionItem.IndAuxGen1 = item.IndAuxGen1;
                    invoiceDetailsCollectionItem.IndAuxgen2 = item.IndAuxgen2;
                    invoiceDetailsCollectionItem.IndAuxgen3 = item.IndAuxgen3;
                    invoiceDetailsCollectionItem.IndAuxVessel = item.IndAuxVessel;

                    invoiceDetailsCollectionItem.IndClaims = item.IndClaims;
                    invoiceDetailsCollectionItem.IndNationality = item.IndNationality;
                    invoiceDetailsCollectionItem.IndRank = item.IndRank;
                    invoiceDetailsCollectionItem.IndSeasonal = item.IndSeasonal;
                    invoiceDetailsCollectionItem.AuoShortCode = item.AuoShortCode;
                    invoiceDetailsCollectionItem.IndVessel = item.IndVessel;

                    // A new AuxiliaryDetail is built from the template's codes so AccountAuxFlags
                    // can be rebuilt for the new account. Several values fill two fields each,
                    // such as the vessel auxiliary in GroupId and VesselManagementId, and
                    // nationality in Aux7Id and NationalityId.
                    AuxiliaryDetailViewModel vm = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                    {
                        Aux7Id = item.IndNationality,
                        Aux8Id = item.IndRank,
                        Aux9Id = item.AuoShortCode,
                        ExpenseId = item.IndSeasonal,
                        GroupId = item.IndAuxVessel,
                        ProjectId = item.IndAuxgen3,
                        EmployeeId = item.IndAuxgen2,
                        DepartmentId = item.IndAuxGen1,
                        VesselManagementId = item.IndAuxVessel,
                        ClaimsId = item.IndClaims,
                        SeasonalId = item.IndSeasonal,
                        NationalityId = item.IndNationality,
                        CrewRankId = item.IndRank,
                        EntityVesselId = item.IndVessel,
                        General1Id=item.IndAuxGen1,
                        General3Id=item.IndAuxgen3,
                    }, NavigationContext);
                    invoiceDetailsCollectionItem.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(vm, NavigationContext, _coyType);
                }
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Needs exactly one selected line as the source and at least two lines in total, so there
        /// is another line to overwrite.
        /// </summary>
        private bool CanReplaceAccount()
        {
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1 && Items != null && Items.Any() && Items.Count > 1;
        }

        /// <summary>
        /// Asks for confirmation and runs ReplaceAccountExecute only when the dialog closes with
        /// true; any other result changes nothing. The dialog is not shown when the command is not
        /// allowed.
        /// </summary>
        private void ReplaceAccount()
        {
            DialogParameters parameters = new DialogParameters
            {
                Content = "Are you sure you want to replace selected account code to all other lines?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    if (Equals(returnValue, true))
                    {
                        ReplaceAccountExecute();
                    }
                }

            };

            if (CanReplaceAccount())
            {
                VMService.DialogService.Confirm(parameters);
            }
        }

        /// <summary>
        /// Copies the selected line's account and auxiliaries onto every line, the source included.
        /// The check is repeated because the state may have changed while the confirmation was
        /// open. AccountMaster is cleared on each line before the new lookup selection is set.
        /// </summary>
        private void ReplaceAccountExecute()
        {
            if (this.CanReplaceAccount())
            {
                AddIsBusy();

                var item = SelectedItems.FirstOrDefault();

                foreach (var invoiceDetailsCollectionItem in Items)
                {
                    invoiceDetailsCollectionItem.AccId = item.AccId;
                    invoiceDetailsCollectionItem.AccountMaster = null;
                    invoiceDetailsCollectionItem.AccountLookup.SelectedItem = item.AccountLookup.SelectedItem;
                    invoiceDetailsCollectionItem.IndAuxGen1 = item.IndAuxGen1;
                    invoiceDetailsCollectionItem.IndAuxgen2 = item.IndAuxgen2;
                    invoiceDetailsCollectionItem.IndAuxgen3 = item.IndAuxgen3;
                    invoiceDetailsCollectionItem.IndAuxVessel = item.IndAuxVessel;
                    invoiceDetailsCollectionItem.IndClaims = item.IndClaims;
                    invoiceDetailsCollectionItem.IndNationality = item.IndNationality;
                    invoiceDetailsCollectionItem.IndRank = item.IndRank;
                    invoiceDetailsCollectionItem.IndSeasonal = item.IndSeasonal;
                    invoiceDetailsCollectionItem.AuoShortCode = item.AuoShortCode;
                    invoiceDetailsCollectionItem.IndVessel = item.IndVessel;

                    AuxiliaryDetailViewModel vm = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
                    {
                        Aux7Id = item.IndNationality,
                        Aux8Id = item.IndRank,
                        Aux9Id = item.AuoShortCode,
                        ExpenseId = item.IndSeasonal,
                        GroupId = item.IndAuxVessel,
                        ProjectId = item.IndAuxgen3,
                        EmployeeId = item.IndAuxgen2,
                        DepartmentId = item.IndAuxGen1,
                        VesselManagementId = item.IndAuxVessel,
                        ClaimsId = item.IndClaims,
                        SeasonalId = item.IndSeasonal,
                        NationalityId = item.IndNationality,
                        CrewRankId = item.IndRank,
                        EntityVesselId = item.IndVessel,
                        General1Id = item.IndAuxGen1,
                        General3Id = item.IndAuxgen3,
                    },NavigationContext);
                    invoiceDetailsCollectionItem.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(vm, NavigationContext, _coyType);


                }

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handles the recharge dialog's reply, a dictionary with RechargeCompanyType,
        /// RechargeCompanyCode and CustomerId entries. The handler unregisters itself first, so one
        /// reply is handled per opening. It then sets the recharge code, type and account on either
        /// the selection or the remembered grid line. A null reply only refreshes the commands.
        /// </summary>
        private async void SetRechargeParameters(Dictionary<string, object> recharge)
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, NavigationContext.ID, SetRechargeParameters);
            if (recharge != null)
            {
                if (_rechargeDetailsFromChartHdr == null)
                {
                    // The result is cached. If the call is cancelled the cache stays null, the
                    // company-type checks below all fail, and the missing-recharge alert is shown.
                    await GetRechargeDetailsFromChartHeader(_invoiceHeader.Acccompany.ChhId);
                }

                // Selection path, used by Recharge. The first selected line gets the code, the
                // type code from the company type's metadata, and the customer.
                if (recharge != null && SelectedItems != null && SelectedItems.Any() && _rechargeRecoverySelectedItem == null)
                {
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];
                    SelectedItems.FirstOrDefault().IndRechargeCode = (string)recharge["RechargeCompanyCode"];
                    SelectedItems.FirstOrDefault().IndRechargeType = companyType != null ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode : null;
                    SelectedItems.FirstOrDefault().CustomerId = (string)recharge["CustomerId"];
                    // Each company type maps to its own recharge account on the chart header. A
                    // Vessel reply, for example, selects the vessel recharge account with its
                    // currency type and currency. A type with no configured account falls through
                    // to the else branch.
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                                },
                                NavigationContext
                            );
                    }
                    else if (companyType == CompanyTypeEnum.InterCoVesselCompany && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                                },
                                NavigationContext
                            );
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        SelectedItems.FirstOrDefault().AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                                },
                                NavigationContext
                            );
                    }
                    else
                    {
                        // Undoes the code, type and customer and shows an alert naming the company
                        // type. The early return skips the total and the command refresh.
                        SelectedItems.FirstOrDefault().IndRechargeCode = null;
                        SelectedItems.FirstOrDefault().IndRechargeType = null;
                        SelectedItems.FirstOrDefault().CustomerId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} recharge missing in chart header.", companyType.Value.GetDescription()));
                        return;
                    }
                }
                else if (_rechargeRecoverySelectedItem != null)
                {
                    CompanyTypeEnum? companyType = (CompanyTypeEnum)recharge["RechargeCompanyType"];
                    if (companyType == CompanyTypeEnum.Vessel && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)recharge["RechargeCompanyCode"];
                            x.IndRechargeType = companyType != null ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode : null;
                            x.CustomerId = (string)recharge["CustomerId"];
                            x.AccountLookup.SelectedItem = null;
                            x.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderVesselRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartVesselRechargeCurrencyId
                                },
                                NavigationContext
                            );
                        });
                    }
                    else if (companyType == CompanyTypeEnum.InterCoVesselCompany && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)recharge["RechargeCompanyCode"];
                            x.IndRechargeType = companyType != null ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode : null;
                            x.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderInterCoGroupRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartInterCoGroupRechargeCurrencyId
                                },
                                NavigationContext
                            );
                        });
                    }
                    else if (companyType == CompanyTypeEnum.Client && _rechargeDetailsFromChartHdr != null && !string.IsNullOrEmpty(_rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId))
                    {
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = (string)recharge["RechargeCompanyCode"];
                            x.IndRechargeType = companyType != null ? companyType.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode : null;
                            x.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel
                            (
                                new ChartAccountDetailResponse()
                                {
                                    AccountId = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountId,
                                    ChartDescription = _rechargeDetailsFromChartHdr.ChartHeaderClientRechargeAccountName,
                                    ChartHeaderId = _invoiceHeader.Acccompany.ChhId,
                                    ChartCurrencyType = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyType.Value,
                                    ChartCurrencyId = _rechargeDetailsFromChartHdr.ChartClientRechargeCurrencyId
                                },
                                NavigationContext
                            );
                        });
                    }
                    else
                    {
                        // Only the code and type are cleared here. The alert then names the
                        // company type, and the method returns before the total is recomputed.
                        Items.Where(x => x.ID == _rechargeRecoverySelectedItem.ID).ToList().ForEach(x =>
                        {
                            x.IndRechargeCode = null;
                            x.IndRechargeType = null;
                        });
                        _rechargeRecoverySelectedItem = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} recharge missing in chart header.", companyType.Value.GetDescription()));
                        return;
                    }
                    _rechargeRecoverySelectedItem = null;
                }
                // Setting zero first forces two change notifications, so the bound total refreshes
                // even when the new sum equals a non-zero old one. For example, recharged lines of
                // 100 and 60 plus a line of 40 without a recharge give 160.
                RechargeTotal = 0.00M;
                RechargeTotal = Items.Where(x => x.IndRechargeCode != null).Sum(y => y.IndAmountCurr);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Cancels the earlier request on the current token, then fetches the recharge accounts for
        /// the chart header while busy is raised. A cancellation is swallowed and leaves the cached
        /// details as they were; a non-null response replaces the cache.
        /// </summary>
        private async Task GetRechargeDetailsFromChartHeader(string chhId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            RechargeDetailsFromChartHeaderResponse _rechargeDetailsFromChartHeader = null;

            try
            {
                _rechargeDetailsFromChartHeader = await VMService.DataService.AccountsServiceCoreAPI.GetRechargeDetailsFromChartHdr(chhId, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore the cancelation exceptions since they are expected
            }

            if (_rechargeDetailsFromChartHeader != null)
            {
                _rechargeDetailsFromChartHdr = new RechargeDetailsFromChartHeaderResponseViewModel(_rechargeDetailsFromChartHeader, NavigationContext);
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Requires exactly one line that has neither a recharge code nor a recharge type, the
        /// counterpart of CanRecharge's recovery check.
        /// </summary>
        private bool CanRecovery()
        {
            return !IsBusy && !IsInEditMode && SelectedItemCount == 1 && SelectedItems.Any() && string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeCode) && string.IsNullOrEmpty(SelectedItems.FirstOrDefault().IndRechargeType);
        }

        /// <summary>
        /// Opens the recovery dialog for the first selected line with its existing recovery lines,
        /// description and amount. The amount is read with Value, so the line must have an
        /// invoice-currency amount.
        /// </summary>
        private void Recovery()
        {
            if (SelectedItems != null && SelectedItems.FirstOrDefault() != null)
            {
                Messenger.Default.Register<InvoiceDetailRechargeEntity>(this, NavigationContext.ID, SetRecoveryParameters);
                VMService.ModuleNavigationService.Invoicing.AddEditRecoveryLinesDialogView(NavigationContext, SelectedItems.FirstOrDefault().IndId, SelectedItems.FirstOrDefault().Entity.InvoiceDetailRecharges,
                    _invoiceHeader.Acccompany.ChhId, _invoiceHeader.CoyId, _invoiceHeader.CurId, SelectedItems.FirstOrDefault().IndText1, SelectedItems.FirstOrDefault().IndAmountCurr.Value, _invoiceHeader.Acccompany.Company.CmpId);
            }
        }

        /// <summary>
        /// Handles the recovery dialog's reply and unregisters itself first. On the selection path,
        /// the line's recovery flag follows whether the entity now has any InvoiceDetailRecharges,
        /// and RecoveryTotal becomes their summed IndAmountCurr. On the grid-line path, only
        /// RecoveryTotal is recalculated. RecoveryTotalAmount then sums RecoveryTotal across all
        /// lines, so totals of 30 and 45 give 75.
        /// </summary>
        private void SetRecoveryParameters(InvoiceDetailRechargeEntity recoveryLines)
        {
            Messenger.Default.Unregister<InvoiceDetailRechargeEntity>(this, NavigationContext.ID, SetRecoveryParameters);
            // Marks the collection as changed whichever path runs below.
            AddIsDirty();
            if (SelectedItems != null && SelectedItems.Any() && _rechargeRecoverySelectedItem == null)
            {
                SelectedItems.First().IndHasRecoveryLines = SelectedItems.First().Entity.InvoiceDetailRecharges.Any();
                if (SelectedItems.First().Entity.InvoiceDetailRecharges.Any())
                {
                    SelectedItems.First().RecoveryTotal = SelectedItems.First().Entity.InvoiceDetailRecharges.Select(x => x.IndAmountCurr).Sum();
                }
            }
            else if (_rechargeRecoverySelectedItem != null)
            {
                if(_rechargeRecoverySelectedItem != null)
                {
                    _rechargeRecoverySelectedItem.RecoveryTotal = _rechargeRecoverySelectedItem.Entity.InvoiceDetailRecharges.Select(x => x.IndAmountCurr).Sum();
                }
            }
            if (Items != null && Items.Any())
            {
                RecoveryTotalAmount = Items.Select(x => x.RecoveryTotal).Sum();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Credit lines, as flagged by UpdateEntity, cannot be duplicated; any other non-empty
        /// selection can, when not busy or editing.
        /// </summary>
        private bool CanDuplicateLine()
        {
            return !IsBusy && !IsInEditMode && SelectedItemCount > 0 && !SelectedItems.Any(x => x.IsCreditLine);
        }

        /// <summary>
        /// Adds one copy of each selected line. Each copy gets a new entity with the account,
        /// auxiliaries, company and voucher fields, a record number after the current maximum, and
        /// the source's text, account type, amounts and currency, but no recharge code and no
        /// recovery lines. With _maxRecordNumber at 5 and two lines selected, the copies get 6 and
        /// 7.
        /// </summary>
        private void DuplicateLines()
        {
            // Factor for the reported totals: after duplication the selection's amounts appear
            // twice, once in the originals and once in the copies.
            var _noOfDuplicateTimes = 2;
            var entity2 = SelectedItems.Select(e => e.Entity).ToList();
            var entity = new InvoiceDetailEntityDetail[entity2.Count];
            entity2.CopyTo(entity);
            var detailLines = new List<EditInvoiceDetailViewModel>(entity.Length);


            // Each slot of the array is replaced with a new entity, so no copy shares an entity
            // with its source.
            for (int i = 0; i < entity.Length; i++)
            {
                entity[i] = new InvoiceDetailEntityDetail();
                entity[i].AccountMaster = entity2[i].AccountMaster;
                entity[i].AccId = entity2[i].AccId;
                entity[i].IndAuxGen1 = entity2[i].IndAuxGen1;
                entity[i].IndAuxgen2 = entity2[i].IndAuxgen2;
                entity[i].IndAuxgen3 = entity2[i].IndAuxgen3;
                entity[i].IndAuxVessel = entity2[i].IndAuxVessel;
                entity[i].IndClaims = entity2[i].IndClaims;
                entity[i].IndNationality = entity2[i].IndNationality;
                entity[i].IndRank = entity2[i].IndRank;
                entity[i].IndSeasonal = entity2[i].IndSeasonal;
                entity[i].AuoShortCode = entity2[i].AuoShortCode;
                entity[i].IndVessel = entity2[i].IndVessel;
                entity[i].CoyId = entity2[i].CoyId;
                // Pre-increment, so the first copy takes max + 1 and the field ends on the last
                // number used.
                entity[i].IndRecNo = ++_maxRecordNumber;
                entity[i].InhVoucher = entity2[i].InhVoucher;
                entity[i].IndLineCoyId = entity2[i].IndLineCoyId;
                EditInvoiceDetailViewModel item = new EditInvoiceDetailViewModel(entity[i], NavigationContext, _onDetailAmountChanged, _invoiceHeader.Acccompany.ChhId, _invoiceHeader.Acccompany.CoyCurr, _invoiceHeader.Acccompany.CoyLocalCurr, _coyType, false, false, _isMultiInvoiceNonPo, _accCmpCurrRateHelper);
                item.IndText1 = entity2[i].IndText1;
                item.IndPoaccType = entity2[i].IndPoaccType;

                // Amounts and currency are assigned on the view model after it is constructed.
                item.IndAmountBase = entity2[i].IndAmountBase;
                item.IndAmountCurr = entity2[i].IndAmountCurr;
                item.IndAmountEuro = entity2[i].IndAmountEuro;
                item.IndAmountUsd = entity2[i].IndAmountUsd;
                item.IndAmountLocal = entity2[i].IndAmountLocal;
                item.CurId = entity2[i].CurId;
                item.IndHasRecoveryLines = false;
                item.IndAmountGrpCurr = entity2[i].IndAmountGrpCurr;
                item.SetCurrencyRates(_invoiceHeader.CurrencyRates);
                detailLines.Add(item);
            }
            var deletedAmountInCurr = entity2.Sum(dl => dl.IndAmountCurr);
            var deletedAmountInCoyCurr = entity2.Sum(dl => dl.IndAmountBase);
            var deletedAmountInUSD = entity2.Sum(dl => dl.IndAmountUsd);
            var deletedAmountInEuro = entity2.Sum(dl => dl.IndAmountEuro);
            var deletedAmountInLocal = entity2.Sum(dl => dl.IndAmountLocal);
            var deletedAmountInGrpCurr = entity2.Sum(dl => dl.IndAmountGrpCurr);
            // Copies go into the grid and into the header entity together. Their record numbers
            // are non-zero, so UpdateItem does not add them again.
            this.AddRange(detailLines);
            _invoiceHeader.Entity.InvoiceDetails.AddRange(entity);

            // Old is the selection's sum and new is twice that sum, so 150 across the selected
            // lines is reported as 150 going to 300, the copies' share.
            var newValues = new CurrencyValues
            {
                OldOriginalAmount = deletedAmountInCurr,
                NewOriginalAmount = deletedAmountInCurr * _noOfDuplicateTimes,
                OldBaseAmount = deletedAmountInCoyCurr,
                NewBaseAmount = deletedAmountInCoyCurr * _noOfDuplicateTimes,
                OldUsdAmount = deletedAmountInUSD,
                NewUsdAmount = deletedAmountInUSD * _noOfDuplicateTimes,
                OldEuroAmount = deletedAmountInEuro,
                NewEuroAmount = deletedAmountInEuro * _noOfDuplicateTimes,
                OldLocalAmount = deletedAmountInLocal,
                NewLocalAmount = deletedAmountInLocal * _noOfDuplicateTimes,
                OldGrpCurrAmount = deletedAmountInGrpCurr,
                NewGrpCurrAmount = deletedAmountInGrpCurr * _noOfDuplicateTimes
            };

            if (_onDetailAmountChanged != null)
            {
                _onDetailAmountChanged(newValues);
            }
        }

        /// <summary>
        /// Imports every detail line of another invoice header as new lines. Each line is rebuilt
        /// by UpdateEntity, as a negated credit line when requested, numbered after the current
        /// maximum, and added to both the grid and the header entity. With _maxRecordNumber at 4
        /// and three source lines, they get 5, 6 and 7 and the field ends at 7. _isNewBeingAdded
        /// keeps the vessel locked.
        /// </summary>
        public void UpdateInvoiceDetails(InvoiceHeaderEntityDetail entity, bool isCreditLine)
        {
            _isNewBeingAdded = true;
            var maxRecNo = _maxRecordNumber;

            var oldEntity = entity.InvoiceDetails;
            var newEntity = new InvoiceDetailEntityDetail[entity.InvoiceDetails.Count];

            var invoiceDetailList = new List<EditInvoiceDetailViewModel>(newEntity.Length);
            for (int i = 0; i < newEntity.Length; i++)
            {
                newEntity[i] = UpdateEntity(oldEntity[i], isCreditLine, ++maxRecNo);
                // The source header's company supplies the chart header and currencies. The
                // company type is fixed to Vessel here, and the line's own amount and the current
                // header rates are passed in.
                var invoiceDetailLine = new EditInvoiceDetailViewModel(newEntity[i], NavigationContext, _invoiceHeader.OnInvoiceDetailAmountChanged, entity.Acccompany.ChhId, entity.Acccompany.CoyCurr, entity.Acccompany.CoyLocalCurr, AccountingCompanyType.Vessel, false, newEntity[i].IndAmountCurr, _invoiceHeader.CurrencyRates, _accCmpCurrRateHelper);
                invoiceDetailList.Add(invoiceDetailLine);
            }

            this.AddRange(invoiceDetailList);
            _invoiceHeader.Entity.InvoiceDetails.AddRange(newEntity);

            RaisePropertyChanged(() => IsVesselReadOnly);
            _maxRecordNumber = maxRecNo;
        }

        /// <summary>
        /// Removes the given lines from the grid only and ends the import state;
        /// UpdateInvoiceDetailEntity removes their entities from the header.
        /// </summary>
        public void UpdateInvoiceDetails(List<EditInvoiceDetailViewModel> detailLines)
        {
            RemoveRange(detailLines);
            _isNewBeingAdded = false;
            RaisePropertyChanged(() => IsVesselReadOnly);
        }

        /// <summary>
        /// Removes the given lines' entities from the header and records them in the removal
        /// tracker, like ExecuteDelete but without touching the grid or the totals. Null or empty
        /// input does nothing.
        /// </summary>
        public void UpdateInvoiceDetailEntity(List<EditInvoiceDetailViewModel> detailLines)
        {
            if (detailLines != null && detailLines.Any())
            {
                foreach (var invoicedetail in detailLines.Select(x => x.Entity))
                {
                    _invoiceHeader.Entity.InvoiceDetails.Remove(invoicedetail);
                    _invoiceHeader.Entity.InvoiceDetailsRemovedEntitiesTracker.Add(invoicedetail);
                }
            }
        }

        /// <summary>
        /// Builds a new unsaved entity from a source line. For a credit line, every amount is
        /// negated. The invoice-currency amount is rounded to two decimals with banker's rounding,
        /// so 12.345 becomes -12.34 as a credit line, and a null amount becomes 0. The source's
        /// IndId and voucher move to AdvanceIndId and AdvanceVoucherNo, and IndId and InhVoucher
        /// are cleared. A non-blank voucher there makes CanDelete refuse the line.
        /// </summary>
        private InvoiceDetailEntityDetail UpdateEntity(InvoiceDetailEntityDetail entity, bool isCreditLine, int counterLineNo)
        {
            var newEntity = new InvoiceDetailEntityDetail()
            {
                AccId = entity.AccId,
                AccountMaster = entity.AccountMaster,
                AuoShortCode = entity.AuoShortCode,
                CoyId = entity.CoyId,
                CurId = entity.CurId,
                Currency = entity.Currency,
                FahId = entity.FahId,
                FarId = entity.FarId,
                IndAmountBase = isCreditLine ? -1 * entity.IndAmountBase : entity.IndAmountBase,
                IndAmountCurr = Decimal.Round(Convert.ToDecimal(isCreditLine ? -1 * entity.IndAmountCurr : entity.IndAmountCurr), 2),
                IndAmountEuro = isCreditLine ? -1 * entity.IndAmountEuro : entity.IndAmountEuro,
                IndAmountLocal = isCreditLine ? -1 * entity.IndAmountLocal : entity.IndAmountLocal,
                IndAmountUsd = isCreditLine ? -1 * entity.IndAmountUsd : entity.IndAmountUsd,
                IndAmountGrpCurr = isCreditLine ? -1 * entity.IndAmountGrpCurr : entity.IndAmountGrpCurr,
                IndAuxGen1 = entity.IndAuxGen1,
                IndAuxgen2 = entity.IndAuxgen2,
                IndAuxgen3 = entity.IndAuxgen3,
                IndAuxVessel = entity.IndAuxVessel,
                IndClaims = entity.IndClaims,
                IndGoodsOrServicesIndicator = entity.IndGoodsOrServicesIndicator,
                IndHasRecoveryLines = entity.IndHasRecoveryLines,
                IndNationality = entity.IndNationality,
                IndPoaccType = entity.IndPoaccType,
                IndRank = entity.IndRank,
                IndRechargeCode = entity.IndRechargeCode,
                IndRechargeType = entity.IndRechargeType,
                IndRef = entity.IndRef,
                IndSeasonal = entity.IndSeasonal,
                IndTaxAmount = entity.IndTaxAmount,
                IndTaxCode = entity.IndTaxCode,
                IndText1 = entity.IndText1,
                IndText2 = entity.IndText2,
                IndVatable = entity.IndVatable,
                IndVessel = entity.IndVessel,
                IndVoyCode = entity.IndVoyCode,
                AdvanceIndId = entity.IndId,
                AdvanceVoucherNo = entity.InhVoucher,
                IsNew = true,
                IsCreditLine = isCreditLine,
                IndRecNo = counterLineNo,
                IndId = null,
                InhVoucher = null
            };
            return newEntity;
        }

        #region Export to excel

        /// <summary>
        /// Export needs at least one line with both an account and IndText1.
        /// </summary>
        private bool CanExport(object gridView)
        {
            return NavigationContext != null && Items != null && Items.Any(x => !String.IsNullOrWhiteSpace(x.Entity.AccId) && !String.IsNullOrWhiteSpace(x.Entity.IndText1));
        }

        /// <summary>
        /// Dispatches on the view control passed as the parameter. The invoice details control uses
        /// the shared grid export, and the agent advance control uses the sectioned export below.
        /// Any other control, or a busy collection, does nothing.
        /// </summary>
        private async void Export(object gridView)
        {
            InvoiceDetailsControl invoiceDetailsControl = gridView as InvoiceDetailsControl;
            AgentAdvanceInvoiceDetailsControl agentInvoiceDetailsControl = gridView as AgentAdvanceInvoiceDetailsControl;

            if (invoiceDetailsControl != null && !IsBusy)
            {
                await ExportAsync(invoiceDetailsControl.GridViewLineDetails);
                
            }
            else if (agentInvoiceDetailsControl != null && !IsBusy)
            {
                await ExportAgentInvoiceAsync(agentInvoiceDetailsControl.GridViewLineDetails);
            }
        }

        /// <summary>
        /// Builds the workbook with ExportGridHelper under a title carrying the supplier invoice
        /// number. It writes the workbook as XLSX into memory and rewinds the stream so the
        /// download reads from the start. The file name gets the provider's first supported
        /// extension. When the saved path is non-blank, it reports success and opens the file with
        /// the shell's default program.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            string header = _invoiceHeader != null ? String.Format("Invoice line Details: {0}", _invoiceHeader.InhSupInv) : "Invoice line Details";
            string fileName = "Invoice line Details Report";
            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            System.IO.Stream stream = new System.IO.MemoryStream();
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, true, false);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,new ProgressIndicator(),new CustomQueueRequest() {HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            if (!String.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Same download flow as ExportAsync, but the workbook comes from CreateWorkbook with the
        /// first and last grid columns dropped. The thread culture is switched to the grid's
        /// language for the export and restored after the download.
        /// </summary>
        private async Task ExportAgentInvoiceAsync(VGridView dataGrid)
        {
            // Switched before the workbook is built so date and number text follow the grid's
            // language.
            SetCulture(dataGrid);

            string fileName = "Invoice line Details Report";
            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            System.IO.Stream stream = new System.IO.MemoryStream();
            Workbook workbook = CreateWorkbook(dataGrid, true, true);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new EvraTo.Framework.Common.ViewModel.ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            RestoreCulture();
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data Exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Lays out a single sheet: bound columns in display order, optionally without the first
        /// and last, then widths and formats, the header row when the grid shows headers, and the
        /// sectioned data rows. History is disabled so these edits are not recorded for undo. When
        /// headers are shown, the data start offset becomes 1.
        /// </summary>
        public Workbook CreateWorkbook(RadGridView grid, bool removeFirstCol, bool removeLastCol)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            if (columns != null && columns.Any() && removeFirstCol)
            {
                columns.Remove(columns.First());
            }
            
            if (columns != null && columns.Any() && removeLastCol)
            {
                columns.Remove(columns.LastOrDefault());
            }

            // Base widths come from the helper; SetFormatForColumn then overrides some of them by
            // position.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            SetFormatForColumn(worksheet, columns);

            var currentRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                currentRowIndex = 1;
            }
         
            AddDataRows(workbook, worksheet, currentRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Applies Arial at 8 points (about 10.67 pixels) with wrapping to each exported column,
        /// hides columns that are hidden in the grid, and copies each column's text alignment,
        /// turning anything other than left or right into centred. Widths go by position: with five
        /// columns, column 0 keeps the helper width, column 1 gets 50, columns 2 and 3 get 130, and
        /// the last gets 310 because its check runs after the 130 one.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var themableFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int col = 0; col < columns.Count; col++)
            {
                worksheet.Columns[col].SetFontFamily(themableFontFamily);
                worksheet.Columns[col].SetIsWrapped(true);
                worksheet.Columns[col].SetFontSize(PointToPixelConverter(8));
                if (col == 1)
                {
                    worksheet.Columns[col].SetWidth(new ColumnWidth(50, false));
                }
                if (col >= 2 && col < columns.Count)
                {
                    worksheet.Columns[col].SetWidth(new ColumnWidth(130, false));
                }
                if (col == columns.Count - 1)
                {
                    worksheet.Columns[col].SetWidth(new ColumnWidth(310, false));
                }
                worksheet.Columns[col].SetHidden(!(columns[col].IsVisible));
               
                var textAlignment = columns[col].TextAlignment;
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[col].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[col].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[col].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Writes the column titles on sheet row 3, below the title merged over rows 0 to 2, with a
        /// height of 60 points (80 pixels). The group descriptor count is overwritten with zero, so
        /// titles start at column 0. A TextBlock header gives its text, a DockPanel header gives
        /// the text of its first TextBlock child, and any other non-null header gives its ToString.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            int headerRow = numberOfGroupDescriptors;
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var gridHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderStyle);
            for (var i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[3, headerRow + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is DockPanel)
                {
                    if (columns[i].Header != null)
                    {
                        var childrenColl = (columns[i].Header as DockPanel).Children;
                        if (childrenColl != null && childrenColl.Count > 0)
                        {
                            foreach (var item in childrenColl)
                            {
                                if (item is TextBlock)
                                {
                                    worksheet.Cells[3, headerRow + i].SetValue((item as TextBlock).Text);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[3, headerRow + i].SetValue(columns[i].Header.ToString());
                    }
                }
                worksheet.Cells[3, headerRow + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the title block, then splits the items into invoice lines (DrCrValue of Invoice
        /// Lines) and all others, which are shown as Credit Lines of Advance. Each section has a
        /// merged caption row followed by one row per line.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            string header = _invoiceHeader != null ? String.Format("Invoice line Details: {0}", _invoiceHeader.InhSupInv) : "Invoice line Details"; 
            var gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            // The title occupies rows 0 to 2, merged across every exported column, which leaves
            // row 3 for the header row.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(2, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(header);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            PatternFill fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White,
                System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);




            List<EditInvoiceDetailViewModel> invoiceLinesList = new List<EditInvoiceDetailViewModel>();
            int firstLine = 0;
            List<EditInvoiceDetailViewModel> creditLinesList = new List<EditInvoiceDetailViewModel>();
            int secondLine = 1;

            // Only the first item decides the section order; for example, a credit line in first
            // place puts the credit section on top.
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                var dataItem = items[rowIndex] as EditInvoiceDetailViewModel;

                if (dataItem.DrCrValue == "Invoice Lines")
                {
                    invoiceLinesList.Add(dataItem);
                    if (rowIndex == 0)
                    {
                        firstLine = 0;
                        secondLine = 1;
                    }
                }
                else
                {
                    creditLinesList.Add(dataItem);
                    if (rowIndex == 0)
                    {
                        firstLine = 1;
                        secondLine = 0;
                    }
                }
            }

            List<EditInvoiceDetailViewModel> firstItemsList = new List<EditInvoiceDetailViewModel>();
            List<EditInvoiceDetailViewModel> secondItemsList = new List<EditInvoiceDetailViewModel>();

            string firstType = "Invoice Lines";
            string secondType = "Credit Lines of Advance";
            if (firstLine == 0)
            {
                firstItemsList = invoiceLinesList;
                secondItemsList = creditLinesList;

                firstType = "Invoice Lines";
                secondType = "Credit Lines of Advance";
            }
            else
            {
                firstItemsList = creditLinesList;
                secondItemsList = invoiceLinesList;

                firstType = "Credit Lines of Advance";
                secondType = "Invoice Lines";
            }
            
            // The first section's caption sits on row 4, and its data start at startRowIndex + 4,
            // so with headers shown (start 1) the first line lands on row 5.
            if (firstItemsList != null && firstItemsList.Any())
            {
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 1)].Merge();
                worksheet.Cells[4, 0].SetValue(firstType);
                worksheet.Cells[4, 0].SetForeColor(new ThemableColor(System.Windows.Media.Color.FromArgb(0, 0, 0, 0)));
                worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(25), true));

                for (int rowIndex = 0; rowIndex < firstItemsList.Count; rowIndex++)
                {
                    if (rowIndex == 3)
                    {
                        worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                    }
                    else
                    {
                        worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    }
                    for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                    {
                        var cellValue = columns[columnIndex].GetValueForItem(firstItemsList[rowIndex]);
                        int rowCount = startRowIndex + rowIndex + 4;
                        int columnCount = startColumnIndex + columnIndex;
                        // Dates become short-date text. Decimals become numbers rounded to two
                        // places with a thousands format, so 1234.567 shows as 1,234.57.
                        // Everything else is written as text.
                        if (cellValue != null && cellValue is DateTime)
                        {
                            string cellStringValue = Convert.ToDateTime(cellValue).Date.ToShortDateString();
                            worksheet.Cells[rowCount, columnCount].SetValue(cellStringValue);
                        }
                        else if (cellValue != null && cellValue is decimal)
                        {
                            double doubleValue = 0.0;
                            doubleValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[rowCount, columnCount].SetFormat(new CellValueFormat("#,##0.00"));                            
                            worksheet.Cells[rowCount, columnCount].SetValue(doubleValue);
                        }
                        else
                        {
                            worksheet.Cells[rowCount, columnCount].SetFormat(new CellValueFormat("@"));
                            string _preprocessedText = @"";
                            worksheet.Cells[rowCount, columnCount].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), _preprocessedText, "", RegexOptions.Compiled) : null);
                        }
                        worksheet.Cells[rowCount, columnCount].SetStyleName("GridDataRowStyle");
                    }
                }
            }

            if (secondItemsList != null && secondItemsList.Any())
            {
                // Second caption row. With three lines in the first section it sits at 3 + 6 = 9,
                // and with start 1 its data begin at row 10, leaving row 8 blank after the first
                // section's rows 5 to 7. With an empty first section it takes row 4.
                int beginIndex = firstItemsList != null && firstItemsList.Any() ? firstItemsList.Count + 6 : 4;
                worksheet.Cells[new CellIndex(beginIndex, 0), new CellIndex(beginIndex, columns.Count - 1)].Merge();
                worksheet.Cells[beginIndex, 0].SetValue(secondType);
                worksheet.Rows[beginIndex].SetHeight(new RowHeight(PointToPixelConverter(25), true));

                for (int rowIndex = 0; rowIndex < secondItemsList.Count; rowIndex++)
                {
                    if (rowIndex == 3)
                    {
                        worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                    }
                    else
                    {
                        worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    }
                    for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                    {
                        var cellValue = columns[columnIndex].GetValueForItem(secondItemsList[rowIndex]);
                        int rowCount = startRowIndex + rowIndex + beginIndex;
                        int columnCount = startColumnIndex + columnIndex;
                        if (cellValue != null && cellValue is DateTime)
                        {
                            string cellStringValue = Convert.ToDateTime(cellValue).Date.ToShortDateString();
                            worksheet.Cells[rowCount, columnCount].SetValue(cellStringValue);
                        }
                        else if (cellValue != null && cellValue is decimal)
                        {
                            double doubleValue = 0.0;
                            doubleValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[rowCount, columnCount].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowCount, columnCount].SetValue(doubleValue);
                        }
                        else
                        {
                            worksheet.Cells[rowCount, columnCount].SetFormat(new CellValueFormat("@"));
                            string _preprocessedText = @"";
                            worksheet.Cells[rowCount, columnCount].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), _preprocessedText, "", RegexOptions.Compiled) : null);
                        }
                        worksheet.Cells[rowCount, columnCount].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Switches the thread culture to the grid's language only when the grid respects its
        /// localization language and the cultures differ, and saves the old culture for
        /// RestoreCulture. Otherwise nothing is saved and RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid != null)
            {
                if (dataGrid.IsLocalizationLanguageRespected)
                {
                    CultureInfo culture = null;

                    culture = dataGrid.Language.GetSpecificCulture();
                   
                    // Compared by name, ignoring case, so an equal culture is not swapped and
                    // nothing needs restoring.
                    if(!String.Equals(Thread.CurrentThread.CurrentCulture.Name,culture.Name,StringComparison.OrdinalIgnoreCase))
                    {
                        _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                        Thread.CurrentThread.CurrentCulture = culture;
                    }
                }
            }
        }

        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                // Clearing the field afterwards makes a second call do nothing.
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }
        /// <summary>
        /// Converts points to pixels at 96 DPI: 8 points become about 10.67 pixels, 25 become about
        /// 33.33, and 60 become 80.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return (double)(point) / .75;
        }

        #endregion

        /// <summary>
        /// Drops the callbacks, cached commands and cached recharge details, and unsubscribes from
        /// the header's company and currency events added in the constructor, so the header no
        /// longer holds this collection's handlers. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _onDetailAmountChanged = null;
            _getAuxiliariesCommand = null;
            _rechargeCommand = null;
            _openRechargeRecoveryCommand = null;
            _recoveryCommand = null;
            _lineDuplicationCommand = null;
            _raiseDialogCommandChanges = null;
            _replaceAccountCommand = null;
            _replaceAccountForSelectedLinesCommand = null;
            if (_rechargeDetailsFromChartHdr != null)
            {
                _rechargeDetailsFromChartHdr.Cleanup();
                _rechargeDetailsFromChartHdr = null;
            }
            _invoiceHeader.OnAccountingCompanySelection -= InvoiceHeader_OnAccountingCompanySelection;
            _invoiceHeader.OnCurrencySelection -= InvoiceHeader_OnCurrencySelection;

            _raiseDialogCommandChanges = null;
            _exportCommand = null;

            base.Cleanup();
        }
    }
}
