/*
 * Extends the crew transaction summary view model with data for one grid row: a serial number, a
 * collection of deduction columns, a final balance and a warning list that is loaded on demand.
 * CrewLogsCommand starts GetCrewLogsAsync. That method looks up the audit log for the row's PECId,
 * filtered by the current crew status, and wraps each entry it gets back in a view model.
 * IsValidationError is worked out from CrewStatus each time it is read.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.GrossPayroll;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class ExtraCrewTransactionSummaryResponseViewModelWrapper : ExtraCrewTransactionSummaryResponseViewModel
    {
        public ExtraCrewTransactionSummaryResponseViewModelWrapper() { }

        public ExtraCrewTransactionSummaryResponseViewModelWrapper(ExtraCrewTransactionSummaryResponse entity, INavigationContext navigationContext)
            : base(entity, navigationContext, false)
        {
        }

        private int _serialNumber;
        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        /// <summary>
        /// Compares CrewStatus with the key value of PayrollStatus.Error. It raises no change
        /// notification of its own, so bindings update only when something else refreshes them.
        /// </summary>
        public bool IsValidationError => CrewStatus == EnumsHelper.GetKeyValue(PayrollStatus.Error);

        private List<EvraTo.Framework.Common.Module.ViewModelBase.PayrollAuditLogResponseViewModel> _warningList;
        public List<EvraTo.Framework.Common.Module.ViewModelBase.PayrollAuditLogResponseViewModel> WarningList
        {
            get { return _warningList; }
            set
            {
                Set(() => WarningList, ref _warningList, value);
            }
        }

        private SpecialisedObservableCollection<DeductionGenericColumn> _columns;

        public SpecialisedObservableCollection<DeductionGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }

        private RelayCommand _crewLogsCommand;
        public RelayCommand CrewLogsCommand
        {
            // Created on first access and cached after that.
            get { return _crewLogsCommand ?? (_crewLogsCommand = new RelayCommand(GetCrewLogs)); }

        }

        private void GetCrewLogs()
        {
            // The task is discarded, so the command returns at once while the logs load in the
            // background.
            _ = GetCrewLogsAsync();
        }
        private async Task GetCrewLogsAsync()
        {
            // Stays null when PECId is blank or the request is cancelled, and in either case
            // WarningList keeps its previous value.
            List <EvraTo.Contracts.Custom.GrossPayroll.PayrollAuditLogResponse> warningList = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(PECId))
                {
                    // To build Status, the CrewStatus key is looked up as a PayrollStatus item. If
                    // no item matches, Status is null; otherwise the item is parsed back into the
                    // enum.
                    PayrollAuditLogByIdRequest request = new PayrollAuditLogByIdRequest
                    {
                        SourceId = PECId,
                        TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollCrewDetail),
                        Status = EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus) == null ? null : (PayrollStatus?)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus))
                    };

                    // Reuses the current cancellation token instead of creating a new one for this
                    // call.
                    warningList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(request, GetCurrentCancellationToken());
                }
            }catch (System.OperationCanceledException)
            {

            }finally
            {
                RemoveIsBusy();
            }

            // An empty or null result does not clear an existing WarningList.
            if (warningList != null && warningList.Any())
            {


                // Each entry is wrapped in a view model that shares this row's NavigationContext.
                WarningList = new List<EvraTo.Framework.Common.Module.ViewModelBase.PayrollAuditLogResponseViewModel>(warningList.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.PayrollAuditLogResponseViewModel(x, NavigationContext, false)));
                
            }
        }
        private decimal? _finalBalance;
        public decimal? FinalBalance
        {
            get { return _finalBalance; }
            set
            {
                // Unlike the properties that use Set, this setter raises a change notification on
                // every assignment, even when the value stays the same.
                _finalBalance = value;
                RaisePropertyChanged(() => FinalBalance);
            }
        }
    }
}
