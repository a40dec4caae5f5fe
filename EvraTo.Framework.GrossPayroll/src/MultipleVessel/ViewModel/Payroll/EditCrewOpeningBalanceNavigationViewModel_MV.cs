/*
 * Edits crew opening balances for one pay period, keyed by PPC id, and saves the changed rows to
 * the payroll service. RefreshAsync copies the vessel name, period dates and pay id from a
 * GrossPayrollNavParameter and builds the crew collection, with RaiseCommandChanges as its
 * callback. SaveCommand stays disabled until the navigation context is dirty. Save turns the dirty
 * rows into CrewOpeningBalanceDetail records and starts SaveAsync, which on success closes the
 * view and signals the parent with a true flag.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class EditCrewOpeningBalanceNavigationViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Set in RefreshAsync and copied to every saved record; null when no PayrollSummaryRequest
        /// was supplied.
        /// </summary>
        private string _payPeriodId;
        private CrewOpeningBalanceCollectionViewModel_MV _crewList;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        public CrewOpeningBalanceCollectionViewModel_MV CrewList
        {
            get
            {
                return _crewList;
            }
            set
            {
                Set(() => this.CrewList, ref _crewList, value);
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => this.VesselName, ref _vesselName, value);
            }
        }
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => this.FromDate, ref _fromDate, value);
            }
        }
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => this.ToDate, ref _toDate, value);
            }
        }
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }



        #region Constructor


        public EditCrewOpeningBalanceNavigationViewModel_MV()
            : base("Edit Opening Balance", "Edit Opening Balance", null)
        {
            if (IsInDesignMode)
            {
                this.HookContext(NavigationContext.DesignContext());
            }
        }

        #endregion

        /// <summary>
        /// Ignores any parameter that is not a GrossPayrollNavParameter. A shared object of another
        /// type leaves the dates and pay id unset and reaches the collection as null.
        /// </summary>
        public async override System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if (parameter is GrossPayrollNavParameter)
            {
                var navigationParameters = parameter as GrossPayrollNavParameter;
                this.VesselName = navigationParameters.VesselName;
                var PayId = navigationParameters.SharedObject as PayrollSummaryRequest;
                if (PayId != null)
                {
                    this.FromDate = PayId.FromDate;
                    this.ToDate = PayId.ToDate;
                    this._payPeriodId = PayId.PayId;
                }
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // RaiseCommandChanges is handed to the collection so that row edits can make this
                // view re-query CanSave.
                this.CrewList = new CrewOpeningBalanceCollectionViewModel_MV(this.NavigationContext, navigationParameters.SharedObject as PayrollSummaryRequest, RaiseCommandChanges, navigationParameters.PpcId);

                navigationParameters = null;
                PayId = null;
                token = default(System.Threading.CancellationToken);
            }
        }

        /// <summary>
        /// Reading SaveCommand creates the command if needed, and RaiseCanExecuteChanged makes
        /// bound controls call CanSave again.
        /// </summary>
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
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }
        /// <summary>
        /// SaveAsync is started but not awaited, so Save returns immediately and the alerts come
        /// from SaveAsync. When no row is dirty, nothing is sent.
        /// </summary>
        private void Save()
        {
            if (CrewList != null && CrewList.Any(x => x.IsDirty))
            {
                var crewList = this.SetSaveData();
                var saveTask = this.SaveAsync(crewList);
            }
        }
        /// <summary>
        /// Each dirty row gives one record holding only PPCId, RolloverBalance as OpeningBalance,
        /// the shared pay id and Remark.
        /// </summary>
        private List<CrewOpeningBalanceDetail> SetSaveData()
        {
            List<CrewOpeningBalanceDetail> result = new List<CrewOpeningBalanceDetail>();
            foreach (var crewAllotment in this.CrewList.Where(x => x.IsDirty))
            {
                result.Add(new CrewOpeningBalanceDetail
                {
                    PPCId = crewAllotment.PPCId,
                    OpeningBalance = crewAllotment.RolloverBalance,
                    PayId = _payPeriodId,
                    Remark = crewAllotment.Remark

                });
            }
            return result;
        }
        /// <summary>
        /// Sends the records with a fresh cancellation token. A cancelled request leaves result
        /// null and shows the failure alert. On success the view closes first, and then true is
        /// sent to recipients registered under the parent context ID. That flag does not say which
        /// rows changed.
        /// </summary>
        private async System.Threading.Tasks.Task SaveAsync(List<CrewOpeningBalanceDetail> crewList)
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewOpeningBalance(crewList, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (result != null && result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Opening Balance updated successfully.");
                base.CloseAfterSave();
                Messenger.Default.Send<bool>(true, this.NavigationContext.ParentNavigationContext.ID);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Opening Balance update failed.");
            }
        }
        /// <summary>
        /// Nulls the command, then cleans up and clears the crew collection through its setter
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            if (this.CrewList != null)
            {
                this.CrewList.Cleanup();
                this.CrewList = null;
            }
            base.Cleanup();
        }
    }
}
