/*
 * Edits crew initial balances per payroll row. Refresh reads a payroll summary request from the
 * navigation parameter and builds a child collection of earning and deduction rows for it, wired
 * so that row edits re-check Save. Saving turns each dirty row, with only its dirty columns, into
 * a request and sends the whole list in one service call. On success the view closes and then
 * sends true to the parent screen. On failure or cancellation an error alert is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class AddEditCrewInitialBalanceViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Filled by Refresh from the navigation parameter's shared object; its ClientId goes into
        /// every request and its date range fills FromDate and ToDate.
        /// </summary>
        private PayrollSummaryRequest _requestParameter;
        private CrewInitialBalanceCollectionViewModel_MV _earningDeductionList;
        public CrewInitialBalanceCollectionViewModel_MV EarningDeductionList
        {
            get { return _earningDeductionList; }
            set { Set(() => EarningDeductionList, ref _earningDeductionList, value); }
        }

        
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }
        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and rebuilt after Cleanup clears the field.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddEditCrewInitialBalanceViewModel_MV() : base("Edit Initial Balance", "Edit Initial Balance", null)
        {
        }

        private bool CanSave()
        {
            // Save is allowed only when at least one row is dirty; a null list, an empty list or a
            // list with no edits disables it.
            return EarningDeductionList != null && EarningDeductionList.Any(x => x.IsDirty);
        }

        private void Save()
        {
            // The asynchronous save starts without being awaited, because the command needs a
            // synchronous action.
            Task task = SaveAsync();
        }

        private async Task SaveAsync()
        {
                if (EarningDeductionList != null && EarningDeductionList.Any())
                {
                    bool isSavedSuccess = false;
                    List<CrewInitialBalanceRequest> request = new List<CrewInitialBalanceRequest>();
                    // Only edited rows are sent; each request carries just the PPCId, the rollover
                    // balance and the client ID from the stored request.
                    foreach (var item in EarningDeductionList.Where(x => x.IsDirty))
                    {

                        CrewInitialBalanceRequest crewChanges = new CrewInitialBalanceRequest();
                        crewChanges.PPCId = item.PPCId;
                        crewChanges.RolloverBalance = item.RolloverBalance;
                        crewChanges.ClientId = _requestParameter.ClientId;
                        crewChanges.CrewTransactionDetails = new List<CrewEarningDeductionColumnDetails>();

                        // Unedited columns are left out; a dirty row whose columns are all clean
                        // still sends an empty detail list so its rollover balance is saved.
                        if (item.Columns != null && item.Columns.Any(x => x.IsDirty))
                        {
                            foreach (var column in item.Columns.Where(x => x.IsDirty))
                            {

                                crewChanges.CrewTransactionDetails.Add(new CrewEarningDeductionColumnDetails
                                {
                                    HeaderId = column.HeaderId,
                                    Amount = column.Amount,
                                    CrewId = column.Identifier,
                                    PpcId = item.PPCId
                                });
                            }
                        }
                        request.Add(crewChanges);
                    }
                    // Busy is held only for the service call, and finally clears it on success,
                    // cancellation or any exception.
                    AddIsBusy();
                    try
                    {
                        isSavedSuccess= await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewInitialBalanceList(request, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // isSavedSuccess stays false when the call is cancelled, so a cancelled save
                    // shows the failure alert.
                    if (isSavedSuccess)
                        {
                          VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success,
                              "Initial balance updated successfully.");
                            CloseAfterSave();
                            // The payload is only true, so a recipient listening on the parent's
                            // navigation context ID learns that a save happened but not which
                            // rows; this is sent after CloseAfterSave.
                            Messenger.Default.Send(true,
                             NavigationContext.ParentNavigationContext.ID);
                    }
                    else
                     {
                         VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error,
                             "Initial balance update failed.");
                     }

                }
            
        }

        protected override void Refresh(object parameter)
        {
            AddIsBusy();
            // Other parameter types change nothing here; only the busy flag toggles and the
            // commands are checked again.
            if (parameter != null && parameter is GrossPayrollNavParameter)
            {
                GrossPayrollNavParameter para = parameter as GrossPayrollNavParameter;
                VesselName = para.VesselName;
                // If the shared object is not a PayrollSummaryRequest this is null, no list is
                // built and Save stays disabled.
                this._requestParameter = para.SharedObject as PayrollSummaryRequest;
                if (EarningDeductionList != null)
                {
                    // Releases the previous rows before a new collection takes their place, so a
                    // repeated Refresh does not keep two lists.
                    EarningDeductionList.Cleanup();
                    EarningDeductionList = null;
                }
                if (_requestParameter != null)
                {
                    FromDate = _requestParameter.FromDate;
                    ToDate = _requestParameter.ToDate;
                    EarningDeductionList = new CrewInitialBalanceCollectionViewModel_MV(NavigationContext, _requestParameter);
                    // The collection calls back here as rows change, so Save turns on or off as
                    // edits happen.
                    EarningDeductionList.RaiseCommandChanged += this.RaiseCommandChanges; 
                    EarningDeductionList.Refresh();
                }
                
            }
            RemoveIsBusy();
            // Re-checks Save after loading, since the list it depends on has just been replaced or
            // cleared.
            RaiseCommandChanges();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            if (_earningDeductionList != null)
            {
                _earningDeductionList.Cleanup();
                _earningDeductionList = null;
            }
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }

            // Clearing the command means the next access to SaveCommand builds a new one.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
