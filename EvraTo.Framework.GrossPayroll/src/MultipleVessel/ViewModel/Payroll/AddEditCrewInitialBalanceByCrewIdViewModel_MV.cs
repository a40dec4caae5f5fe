/*
 * Edits crew initial balances at crew level for one payroll summary request. Refresh reads that
 * request from the navigation parameter and builds a child collection of earning and deduction
 * rows for it. The child collection raises RaiseCommandChanged as rows change, and that re-checks
 * whether Save is enabled. Saving turns the dirty rows, each with only its dirty columns, into
 * requests sent to the payroll service in one call. On success the saved PPCIds are sent to the
 * parent screen and the view closes. Cleanup releases the collection, the request and the command.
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
    public class AddEditCrewInitialBalanceByCrewIdViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by Refresh from the navigation parameter's shared object and passed to the child
        /// collection; SaveAsync reads its ClientId for every request it builds.
        /// </summary>
        private PayrollSummaryRequest _requestParameter;
        private CrewInitialBalanceByCrewIdCollectionViewModel_MV _earningDeductionList;
        public CrewInitialBalanceByCrewIdCollectionViewModel_MV EarningDeductionList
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
        
        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and built again after Cleanup nulls the field; CanSave
                // is asked again each time RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddEditCrewInitialBalanceByCrewIdViewModel_MV() : base("Edit Initial Balance", "Edit Initial Balance", null)
        {
        }

        private bool CanSave()
        {
            // True only when at least one row is dirty: with three loaded rows and one edited this
            // is true, while an unbuilt (null) list or no edits give false.
            return EarningDeductionList != null && EarningDeductionList.Any(x => x.IsDirty);
        }

        private void Save()
        {
            // RelayCommand takes a synchronous action, so the save is started here without being
            // awaited; busy state and alerts are handled inside SaveAsync.
            Task task = SaveAsync();
        }

        private async Task SaveAsync()
        {
                if (EarningDeductionList != null && EarningDeductionList.Any())
                {
                    bool isSavedSuccess = false;
                    List<CrewInitialBalanceRequest> request = new List<CrewInitialBalanceRequest>();
                    // Each dirty row becomes one request carrying its crew, pay and payroll
                    // identifiers and rollover balance; with two edited rows out of ten, the list
                    // holds two requests.
                    foreach (var item in EarningDeductionList.Where(x => x.IsDirty))
                    {

                        CrewInitialBalanceRequest crewChanges = new CrewInitialBalanceRequest();
                        crewChanges.PPCId = item.PPCId;
                        crewChanges.RolloverBalance = item.RolloverBalance;
                        crewChanges.ClientId = _requestParameter.ClientId;
                        crewChanges.CrewId = item.CrewId;
                        crewChanges.PayId = item.PayId;
                        crewChanges.PPHId = item.PPHId;
                        crewChanges.CrewTransactionDetails = new List<CrewEarningDeductionColumnDetails>();

                        // Only edited columns are copied, each tagged with its row's PPCId; a
                        // dirty row with no dirty columns still sends an empty detail list with
                        // its rollover balance.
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
                    // The busy flag covers only the service call and is cleared in finally, so it
                    // is released whether the call succeeds, is cancelled or throws.
                    AddIsBusy();
                    try
                    {
                        isSavedSuccess= await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewInitialBalanceAtCrewLevelList(request, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // A cancelled call is caught and leaves isSavedSuccess false, so it reaches
                    // the failure alert.
                    if (isSavedSuccess)
                        {
                          VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success,
                              "Initial balance updated successfully.");
                          // The parent screen is addressed by its navigation context ID as the
                          // message token and gets the PPCIds of rows still flagged dirty at this
                          // point; this is sent before the view closes.
                          Messenger.Default.Send(EarningDeductionList.Where(x => x.IsDirty).Select(x => x.PPCId).ToList(),
                              NavigationContext.ParentNavigationContext.ID);
                         CloseAfterSave();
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
            // Any other parameter leaves the current state as it is; only the busy flag toggles
            // and the commands are checked again.
            if (parameter != null && parameter is GrossPayrollNavParameter)
            {
                GrossPayrollNavParameter para = parameter as GrossPayrollNavParameter;
                VesselName = para.VesselName;
                ClientName = para.ClientName;
                // A shared object of another type gives null here, so no list is built and Save
                // stays disabled.
                this._requestParameter = para.SharedObject as PayrollSummaryRequest;
                if (EarningDeductionList != null)
                {
                    // The old collection is cleaned up before it is replaced, so a repeated
                    // Refresh releases the previous rows before new ones load.
                    EarningDeductionList.Cleanup();
                    EarningDeductionList = null;
                }
                if (_requestParameter != null)
                {
                    FromDate = _requestParameter.FromDate;
                    ToDate = _requestParameter.ToDate;
                    EarningDeductionList = new CrewInitialBalanceByCrewIdCollectionViewModel_MV(NavigationContext, _requestParameter);
                    // Lets the child collection re-run this view's command check as rows are
                    // edited, which is what turns Save on.
                    EarningDeductionList.RaiseCommandChanged += this.RaiseCommandChanges;
                    // para cannot be null inside this branch, so this copies the parameter's crew
                    // list access flag to the collection.
                    EarningDeductionList.HasCrewListAccess = (para != null && para.HasCrewListAccess);
                    EarningDeductionList.Refresh();
                }
                
            }
            RemoveIsBusy();
            // Raised after loading so Save matches the new list, or stays disabled when no list
            // was built.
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

            // With the field nulled, the next SaveCommand access builds a new command.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
