/*
 * Lets the user edit crew opening balances for one pay period and saves the changed rows.
 * RefreshAsync takes the navigation parameter, copies the vessel name, period dates and pay id,
 * and builds the crew collection. It passes RaiseCommandChanges to that collection so edits can
 * make the Save command re-check. Save is enabled only while the navigation context is dirty. It
 * gathers the dirty rows into service records, sends them, reports the result, and on success
 * closes and notifies the parent context.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{

    public class EditCrewOpeningBalanceNavigationViewModel : BaseNavigationViewModel
    {

        #region Member
        /// <summary>
        /// Pay id from the summary request; it stays null when RefreshAsync gets no summary, and it
        /// is copied into every saved record.
        /// </summary>
        string _payPeriodId = null;
        #endregion

        #region Property 
        private CrewOpeningBalanceCollectionViewModel _crewList;
        public CrewOpeningBalanceCollectionViewModel CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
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
            // Built once with CanSave as its guard; RaiseCommandChanges asks it to re-check.
            get { return _saveCommand = _saveCommand ?? new RelayCommand(Save, CanSave); }
        }
        #endregion

        public EditCrewOpeningBalanceNavigationViewModel() : base("Edit Opening Balance", "Edit Opening Balance")
        {
            // Only in the designer is a design-time navigation context hooked instead of a real
            // one.
            if (IsInDesignMode)
            {
                HookContext(NavigationContext.DesignContext());
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the view unchanged. When SharedObject is not a
            // PayrollSummaryRequest, the dates and pay id keep their previous values and the
            // collection receives null for the request.
            if (parameter is EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter)
            {
                var parameters = parameter as EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter;
                VesselName = parameters.VesselName;
                var payrollSummaryDetails = parameters.SharedObject as PayrollSummaryRequest;
                if (payrollSummaryDetails != null)
                {
                    FromDate = payrollSummaryDetails.FromDate;
                    ToDate = payrollSummaryDetails.ToDate;  
                   _payPeriodId = payrollSummaryDetails.PayId;
                }
                // Releases the previous cancellation token and creates a new one before the crew
                // collection is built.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                CrewList = new CrewOpeningBalanceCollectionViewModel(NavigationContext, parameters.SharedObject as PayrollSummaryRequest, RaiseCommandChanges, parameters.PpcId);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save Crew Detail Operation
        /// </summary>
        private void Save()
        {
            // Does nothing unless at least one row is dirty. SaveAsync is started but not awaited,
            // so Save returns while the request is still running.
            if (CrewList != null && CrewList.Any(x => x.IsDirty))
            {
                var crewDetailList = SetSaveData();
                var updateTask = SaveAsync(crewDetailList);
            }
        }


        private System.Collections.Generic.List<CrewOpeningBalanceDetail> SetSaveData()
        {
            List<CrewOpeningBalanceDetail> crewOpeningBalanceDetailList = new List<CrewOpeningBalanceDetail>();
            foreach (var crew in CrewList.Where(x => x.IsDirty))
            {
                // The RolloverBalance of each dirty row is sent as its OpeningBalance, along with
                // the shared pay id.
                crewOpeningBalanceDetailList.Add(new CrewOpeningBalanceDetail()
                {
                    PPCId = crew.PPCId,
                    OpeningBalance = crew.RolloverBalance,
                    PayId = _payPeriodId,
                    Remark = crew.Remark
                });
            }
            return crewOpeningBalanceDetailList;
        }

        /// <summary>
        /// Save CrewDetail
        /// </summary>
        private async Task SaveAsync(System.Collections.Generic.List<CrewOpeningBalanceDetail> crewList)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewOpeningBalance(crewList, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled request leaves result null, so cancellation also shows the failure
            // alert.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Opening Balance updated successfully.");
                CloseAfterSave();
                // Sends a null message of this type after closing, with the parent context id as
                // token, so only recipients registered with that token receive it.
                Messenger.Default.Send<CrewDetailsOffsignersDetailViewModel>(null, NavigationContext.ParentNavigationContext.ID);
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Opening Balance update failed.");
            }
        }
        /// <summary>
        /// Clears the cached command, then cleans up and drops the crew collection before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (CrewList != null)
            {
                CrewList.Cleanup();
                CrewList = null;
            }
            base.Cleanup();
        }
    }
}
