/*
 * Edits crew opening balances at crew level for one pay period and saves the changed rows to the
 * payroll service. RefreshAsync reads a GrossPayrollNavParameter, copies the period dates, pay id,
 * vessel name and client name, and builds the crew collection. It hands that collection
 * RaiseCommandChanges so edits can re-evaluate SaveCommand. SaveCommand is enabled only while the
 * navigation context is dirty. Save collects the dirty rows into CrewOpeningBalanceDetail records
 * and starts SaveAsync, which on success sends the saved PPC ids to the parent view and closes
 * this one.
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
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class EditCrewOpeningBalanceByCrewIdNavigationViewModel_MV : BaseNavigationViewModel
    {
        /// <summary>
        /// Copied in RefreshAsync and stamped on every saved record; stays null if the shared
        /// object was not a PayrollSummaryRequest.
        /// </summary>
        private string _payPeriodId;
        private GrossPayroll.MultipleVessel.ViewModel.Data.CrewOpeningBalanceByCrewIdCollectionViewModel_MV _crewList;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _clientName;
        public GrossPayroll.MultipleVessel.ViewModel.Data.CrewOpeningBalanceByCrewIdCollectionViewModel_MV CrewList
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
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                Set(() => this.ClientName, ref _clientName, value);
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


        public EditCrewOpeningBalanceByCrewIdNavigationViewModel_MV()
            : base("Edit Opening Balance", "Edit Opening Balance", null)
        {
            if (IsInDesignMode)
            {
                this.HookContext(NavigationContext.DesignContext());
            }
        }

        #endregion

        /// <summary>
        /// Does nothing unless the parameter is a GrossPayrollNavParameter. The same shared object
        /// is passed to the collection as a PayrollSummaryRequest, so a shared object of another
        /// type reaches it as null.
        /// </summary>
        public async override System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            if (parameter is GrossPayrollNavParameter)
            {
                var navigationParameters = parameter as GrossPayrollNavParameter;
                this.VesselName = navigationParameters.VesselName;
                this.ClientName = navigationParameters.ClientName;
                var PayId = navigationParameters.SharedObject as PayrollSummaryRequest;
                if (PayId != null)
                {
                    this.FromDate = PayId.FromDate;
                    this.ToDate = PayId.ToDate;
                    this._payPeriodId = PayId.PayId;
                }
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // RaiseCommandChanges is passed as a callback so the collection can make this view
                // re-query CanSave when its rows change.
                this.CrewList = new GrossPayroll.MultipleVessel.ViewModel.Data.CrewOpeningBalanceByCrewIdCollectionViewModel_MV(this.NavigationContext, navigationParameters.SharedObject as PayrollSummaryRequest, RaiseCommandChanges, navigationParameters.PpcId);

                this.CrewList.HasCrewListAccess = navigationParameters != null ? navigationParameters.HasCrewListAccess : false;
                navigationParameters = null;
                PayId = null;
                token = default(System.Threading.CancellationToken);
            }
        }

        /// <summary>
        /// Reading SaveCommand builds the command if needed, and RaiseCanExecuteChanged makes bound
        /// controls call CanSave again.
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
        /// Starts SaveAsync without awaiting it, so Save returns at once and SaveAsync reports the
        /// outcome itself. Nothing is sent when no row is dirty, even if the command was enabled.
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
        /// Maps each dirty row to one record: RolloverBalance becomes OpeningBalance and Comments
        /// becomes Remark. All records share the pay id taken in RefreshAsync.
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
                    Remark = crewAllotment.Comments,
                    PPHId = crewAllotment.PPHId,
                    CrewId = crewAllotment.CrewId

                });
            }
            return result;
        }
        /// <summary>
        /// Sends the records with a fresh cancellation token and shows a success or error alert. A
        /// cancelled request leaves result null, so cancellation also shows the failure alert. On
        /// success the PPC ids are sent with the parent context ID as the messenger token, so only
        /// recipients registered under that token receive them. The message goes out before the
        /// view closes.
        /// </summary>
        private async System.Threading.Tasks.Task SaveAsync(List<CrewOpeningBalanceDetail> crewList)
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewOpeningBalanceAtCrewLevel(crewList, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (result != null && result.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Opening Balance updated successfully.");
                Messenger.Default.Send<List<string>>(crewList.Select(x => x.PPCId).ToList(), this.NavigationContext.ParentNavigationContext.ID);
                base.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Opening Balance update failed.");
            }
        }
        /// <summary>
        /// Nulls the command, then cleans up the crew collection and clears it through the property
        /// setter before the base cleanup.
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
