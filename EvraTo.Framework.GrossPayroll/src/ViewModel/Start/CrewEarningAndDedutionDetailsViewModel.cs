/*
 * Shows one vessel's earning and deduction transactions for a payroll period and lets the user
 * open adjustment dialogs and approve the period. Navigation calls Refresh with a dictionary
 * carrying the period dates and a PayrollSummaryResponseViewModel. Refresh copies the vessel,
 * client and pay ids into fields, builds a PayrollSummaryRequest and creates a new
 * CrewTransactionCollectionViewModel that loads the rows. Selection changes in that list
 * re-evaluate the Add, View and Edit commands through RaiseCommandChanges. A messenger
 * registration on the "Add Adjustment" token reruns Refresh with the last stored parameters, and
 * Cleanup undoes that registration and releases the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class CrewEarningAndDedutionDetailsViewModel : BaseNavigationViewModel
    {
        #region Private Member

        private string _vesselName;
        private string _vesselId;
        /// <summary>
        /// Replaced by a new instance on every Refresh. It is null before the first Refresh and
        /// again after Cleanup, and while it is null CanOpenTransaction disables the row commands.
        /// </summary>
        private CrewTransactionCollectionViewModel _earningDeductionList;
        private DateTime? _stratDate;
        private DateTime? _endDate;
        private int _imo;
        private string _type;
        private string _vesselBuiltDate;
        private string _vesselAge;
        private string _status;
        /// <summary>
        /// _clientId, _payId and _vesselId are set only from the EarningDeductionItem, so they keep
        /// their earlier values when Refresh gets a null parameter or a null item.
        /// </summary>
        private string _clientId;
        private string _crewFullName;
        private string _payId;
        /// <summary>
        /// Its CrwInvalidContractCount decides whether ApproveTransactions may call the approval
        /// service.
        /// </summary>
        private PayrollSummaryResponseViewModel _earningDeductionItem;
        /// <summary>
        /// Last parameter dictionary received from navigation, reused by RefreshList so a
        /// message-triggered reload asks for the same period and pay id.
        /// </summary>
        private Dictionary<string, object> _inputParameter;


        private RelayCommand _addBulkAdjustmentCommand;
        private RelayCommand _addTransactionCommand;
        private RelayCommand _viewTransactionCommand;
        private RelayCommand _editTransactionCommand;
        private RelayCommand _actionCommand;

        #endregion

        #region Constructor

        public CrewEarningAndDedutionDetailsViewModel()
            : base("View Transaction", string.Empty, new ResourceIcon("ViewGeometry"))
      
        {
            // Period shown before Refresh runs; Refresh replaces both dates from the parameter
            // dictionary, and an entry that is not a DateTime becomes null.
            StartDate = new DateTime(2019, 5, 1);
            EndDate = new DateTime(2019, 5, 31).Date;
            // Any string message sent with the "Add Adjustment" token triggers RefreshList, which
            // ignores the message text; Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<string>(this, "Add Adjustment", RefreshList);


            // Refresh never sets IMO, Type, VesselBuiltDate or VesselAge, so these constructor
            // values stay displayed; only VesselName is overwritten from the summary item.
            IMO = 9488023;
            VesselBuiltDate = "8 Jan 2019";
            Type = "Container > 3500 TEU ";
            VesselName = "Champion Princess";
            VesselAge = "10 years";
        }

        #endregion

        #region Properties

        public string VesselName
        {
            get { return _vesselName; }
            // MVVM Light's Set raises PropertyChanged only when the value differs, so bindings on
            // these properties update without extra calls.
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public CrewTransactionCollectionViewModel EarningDeductionList
        {
            get { return _earningDeductionList; }
            set { Set(() => EarningDeductionList, ref _earningDeductionList, value); }
        }

        public DateTime? StartDate
        {
            get { return _stratDate; }
            set { Set(() => StartDate, ref _stratDate, value); }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        public int IMO
        {
            get { return _imo; }
            set { Set(() => IMO, ref _imo, value); }
        }

        public string Type
        {
            get { return _type; }
            set { Set(() => Type, ref _type, value); }
        }

        public string VesselBuiltDate
        {
            get { return _vesselBuiltDate; }
            set { Set(() => VesselBuiltDate, ref _vesselBuiltDate, value); }
        }

        public string VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        public string Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }
        #endregion

        #region Command
        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(() => CrewFullName, ref _crewFullName, value); }
        }

        /// <summary>
        /// Gets the add bulk adjustment command.
        /// </summary>
        public RelayCommand AddBulkAdjustmentCommand
        {
            get
            {
                // Created lazily on first access and cached; Cleanup nulls the field, so a later
                // access builds a fresh command.
                return _addBulkAdjustmentCommand ?? (_addBulkAdjustmentCommand = new RelayCommand(AddBulkAdjustment));
            }
        }

        /// <summary>
        /// Gets the addition transaction command.
        /// </summary>
        public RelayCommand AddTransactionCommand
        {
            get
            {
                // Add, View and Edit share CanOpenTransaction, so they are enabled only while the
                // list has a selected row; RaiseCommandChanges must run after a selection change
                // for bound controls to notice.
                return _addTransactionCommand ?? (_addTransactionCommand = new RelayCommand(AddCrewAdjustment, CanOpenTransaction));
            }
        }

        /// <summary>
        /// Gets the view transaction command.
        /// </summary>
        public RelayCommand ViewTransactionCommand
        {
            get
            {
                return _viewTransactionCommand ?? (_viewTransactionCommand = new RelayCommand(ViewCrewTransaction, CanOpenTransaction));
            }
        }

        /// <summary>
        /// Gets the edit transaction command.
        /// </summary>
        public RelayCommand EditTransactionCommand
        {
            get
            {
                return _editTransactionCommand ?? (_editTransactionCommand = new RelayCommand(EditCrewTransaction, CanOpenTransaction));
            }
        }
        /// <summary>
        /// Gets the action command.
        /// </summary>
        /// <value>
        /// The action command.
        /// </value>
        public RelayCommand ActionCommand
        {
            get
            {
                // Unlike the row commands this has no CanExecute, so approval can always be
                // invoked and ApproveTransactions does its own checks.
                return _actionCommand ?? (_actionCommand = new RelayCommand(ApproveTransactions));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The dictionary reads run before the try. A parameter that is not a Dictionary leaves
        /// _inputParameter null and the indexer throws, and a missing key throws
        /// KeyNotFoundException. A null parameter skips these reads and reloads with the stored
        /// dates and ids.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                _inputParameter = parameter as Dictionary<string, object>;
                StartDate = _inputParameter["PayRollPeriodStartDate"] as DateTime?;
                EndDate = _inputParameter["PayRollPeriodEndDate"] as DateTime?;
                _earningDeductionItem = _inputParameter["EarningDeductionItem"] as PayrollSummaryResponseViewModel;
                if (_earningDeductionItem != null)
                {
                    VesselName = _earningDeductionItem.VesselName;
                    _clientId = _earningDeductionItem.ClientId;
                    _payId = _earningDeductionItem.PayId;
                    _vesselId = _earningDeductionItem.VesId;
                }
            }
            try
            {
                // GetValueOrDefault turns a null date into DateTime.MinValue, so a missing period
                // is sent as that value rather than rejected here.
                PayrollSummaryRequest request = new PayrollSummaryRequest()
                {
                    FromDate = StartDate.GetValueOrDefault(),
                    ToDate = EndDate.GetValueOrDefault(),
                    PayId = this._payId,
                    VesselId = _vesselId
                };
                // Balanced by RemoveIsBusy in the finally block, so the busy indicator clears on
                // success, cancellation or error.
                AddIsBusy();

              

                // Uses the current token rather than creating one; if it is cancelled, the
                // OperationCanceledException is swallowed by the catch below.
                var cancellationToken = GetCurrentCancellationToken();
                await VMService.DataService.VesselOnboardCrewService.GetEarningDeductionHeader(new OBColumnHeaderRequest { VesselId = request.VesselId }, cancellationToken);

                EarningDeductionList = new CrewTransactionCollectionViewModel(NavigationContext, request, false, "USD", false, string.Empty);

                EarningDeductionList = new CrewTransactionCollectionViewModel(NavigationContext, request, false, null, false, string.Empty);
                EarningDeductionList.Refresh();
                // Each Refresh builds a new list and subscribes once to it, so any single list
                // carries one handler.
                EarningDeductionList.OnSelectedItemsChanged += new Action(RaiseCommandChanges);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading each property creates the command if needed, and RaiseCanExecuteChanged then
            // makes bound controls call CanOpenTransaction again.
            if (ViewTransactionCommand != null)
            {
                ViewTransactionCommand.RaiseCanExecuteChanged();
            }
            if (AddTransactionCommand != null)
            {
                AddTransactionCommand.RaiseCanExecuteChanged();
            }
            if (EditTransactionCommand != null)
            {
                EditTransactionCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void RefreshList(string input)
        {
            // Reuses the stored dictionary; if none was stored, Refresh receives null and reloads
            // with the fields already held.
            Refresh(this._inputParameter);
        }

        private void AddBulkAdjustment()
        {
            // Passes ids and dates rather than a selected row, so the bulk dialog covers the whole
            // vessel period; StartDate and EndDate may be null here.
            Dictionary<string, object> addInputParameter = new Dictionary<string, object>
            {
                {"VesselId", _vesselId },
                {"ClientId", _clientId },
                {"PayId", _payId },
                {"PayRollPeriodStartDate", StartDate},
                {"PayRollPeriodEndDate", EndDate },
            };

            this.VMService.ModuleNavigationService.GrossPayroll.BulkAdjustmentNavigateDialog(this.NavigationContext, addInputParameter);
        }

        private void AddCrewAdjustment()
        {
            // Same condition as CanOpenTransaction; with no selected row the method returns
            // without opening a dialog.
            if (EarningDeductionList != null && EarningDeductionList.SelectedItem != null)
            {
                Dictionary<string, object> addInputParameter = new Dictionary<string, object>
            {
                {"ClientId", _clientId },
                {"CrewDetail", this.EarningDeductionList.SelectedItem },
                {"PayId", _payId },
                {"IsCrewOffsigner", false }
            };

                this.VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog(this.NavigationContext, addInputParameter);
            }
        }

        private void EditCrewTransaction()
        {

        }

        /// <summary>
        /// Approves the transactions.
        /// </summary>
        private async void ApproveTransactions()
        {
            // Approval goes ahead only when the summary item reports exactly zero invalid crew
            // contracts; a null item, a null count or any positive count falls to the warning in
            // the else branch. A blank pay id inside this branch does nothing and shows no
            // message.
            if (this._earningDeductionItem != null && this._earningDeductionItem.CrwInvalidContractCount.HasValue && this._earningDeductionItem.CrwInvalidContractCount.Value == 0)
            {
                if (!string.IsNullOrWhiteSpace(this._payId))
                {
                    // The previous token is released and a new one created, so this approval call
                    // runs with its own token.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    var isApprovalSuccessfull = false;
                    var requestedPayIds = new List<string>();
                    requestedPayIds.Add(this._payId);

                    if (requestedPayIds != null && requestedPayIds.Any())
                    {
                        this.AddIsBusy();

                        try
                        {
                            // A cancelled call leaves isApprovalSuccessfull false, so the failure
                            // warning below is also shown after a cancellation.
                            isApprovalSuccessfull = await VMService.DataService.GrossPayrollServiceCoreAPI.ApprovePeriodTransaction(requestedPayIds, token);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            this.RemoveIsBusy();
                        }

                        if (isApprovalSuccessfull)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Info, "Client transaction(s) approved successfully.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Client transaction(s) approval falied.");
                        }
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Approve cannot be perform, as client has missing crew contract detail(s).");
            }
        }

        private void ViewCrewTransaction()
        {
            // Navigates with only the client id, not the selected row, so the detail view is the
            // same whichever row is selected; a blank id opens nothing.
            if (!string.IsNullOrWhiteSpace(this._clientId))
            {
                VMService.ModuleNavigationService.GrossPayroll.CrewTransactionDetails(this.NavigationContext, this._clientId);
            }
        }

        private bool CanOpenTransaction()
        {
            // Gate for the Add, View and Edit commands, checked again each time
            // RaiseCommandChanges runs.
            return this.EarningDeductionList != null && this.EarningDeductionList.SelectedItem != null;
        }
        #endregion

        public override void Cleanup()
        {
            // The list is cleaned, emptied and dropped before base.Cleanup; a later
            // RaiseCommandChanges then sees a null list and disables the row commands.
            if (_earningDeductionList != null)
            {
                _earningDeductionList.Cleanup();
                _earningDeductionList.Clear();
                _earningDeductionList = null;
            }


            if (this._inputParameter != null)
            {
                // Emptied rather than set to null; a Refresh given this empty dictionary would
                // throw on its first key lookup, and the unregister below keeps RefreshList from
                // calling it.
                this._inputParameter.Clear();
            }
            // Must match the token and handler used in the constructor, or "Add Adjustment"
            // messages would keep reaching this instance.
            Messenger.Default.Unregister<string>(this, "Add Adjustment", RefreshList);
            // Nulling the cached commands makes their getters build new ones if they are accessed
            // again.
            this._addBulkAdjustmentCommand = null;
            this._addTransactionCommand = null;
            this._viewTransactionCommand = null;
            this._editTransactionCommand = null;


            base.Cleanup();

        }
    }
}
