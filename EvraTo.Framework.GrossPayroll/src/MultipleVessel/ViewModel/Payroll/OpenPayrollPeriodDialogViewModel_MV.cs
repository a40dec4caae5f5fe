/*
 * Drives a dialog that opens the next payroll period for a client. RefreshAsync reads the client
 * and vessel names, the client id and two flags from a dictionary, fetches the current open-period
 * data from the gross payroll service and proposes a start date and pay name. Save validates the
 * request and sends it to OpenPayrollPeriod_MV. On success it broadcasts the returned request to
 * the parent navigation context and shows a message that depends on whether crew data sync was
 * started. Both service calls use a cancellation token and the busy counter, and CanClose keeps
 * the dialog open while either call is running.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class OpenPayrollPeriodDialogViewModel_MV : BaseNavigationViewModel
    {

        #region Private Properties

        private string _clientId;
        private bool _isDirectEmploymentClient;
        private bool _isEditEnable;
        private OpenPayrollRequestViewModel _openPayroll;
        private RelayCommand _saveCommand;
        private string _vesselName;
        private string _clientName;
        private DateTime? _selectableStartDate;
        #endregion

        #region Public Properties
       
        public bool IsEditEnable
        {
            get { return _isEditEnable; }
            set { Set(() => IsEditEnable, ref _isEditEnable, value); }
        }

        public OpenPayrollRequestViewModel OpenPayroll
        {
            get
            {
                return _openPayroll;
            }
            set
            {
                Set<OpenPayrollRequestViewModel>(() => OpenPayroll, ref _openPayroll, value);
            }
        }

        public string ClientName
        {
            get
            {
                return _clientName;
            }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

            }
        }

        #endregion

        #region Constructor
        public OpenPayrollPeriodDialogViewModel_MV()
            : base("Open Payroll Period", "Open Payroll Period", null)
        {

            // Hooks a design context so the view model can be built without a real navigation
            // context. In design mode, it also shows fixed sample values.
            HookContext(Common.Services.Default.NavigationContext.DesignContext());
            if (IsInDesignMode)
            {
                OpenPayroll = new OpenPayrollRequestViewModel(new OpenPayrollRequest()
                {
                    Currency = "USD",
                    PayFrequency = "Monthly (1/30)",
                    PeriodStartDate = DateTime.Now,
                    PayName = "Test Pay name"
                }, NavigationContext);
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                // All five keys are read with the indexer and cast directly, so each must be
                // present with a value of the right type.
                ClientName = (string)input["ClientName"];
                VesselName = (string)input["VesselName"];
                _clientId = (string)input["ClientId"];
                IsEditEnable = (bool)input["IsEnableEdit"];
                _isDirectEmploymentClient = (bool)input["IsDirectEmploymentClient"];
                // If the fetch is cancelled, the exception is swallowed and openPayrollResult
                // stays null. The dialog then keeps its previous OpenPayroll.
                var token = CreateCurrentCancelationToken();
                OpenPayrollRequest openPayrollResult = null;

                AddIsBusy();
                try
                {
                    openPayrollResult = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOpenPayrollPeriod(_clientId, token);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (openPayrollResult != null)
                {
                    OpenPayroll = new OpenPayrollRequestViewModel(openPayrollResult, NavigationContext);
                    // Proposes the next period by moving the returned start forward one calendar
                    // month with the time stripped. For example, the 15th becomes the 15th of the
                    // following month. AddMonths clamps to month length, so the 31st becomes the
                    // last day of a shorter month.
                    OpenPayroll.PeriodStartDate = OpenPayroll.PeriodStartDate?.Date.AddMonths(1);
                    // Builds the pay name as null when there is no start, as the start alone when
                    // there is no end, or as "start - end" otherwise. It uses current-culture
                    // short dates. The end date is not shifted here, so the name pairs the new
                    // start with the end date as returned.
                    OpenPayroll.PayName = OpenPayroll.PeriodStartDate == null ? null : OpenPayroll.PeriodEndDate == null ? OpenPayroll.PeriodStartDate?.Date.ToShortDateString() : Convert.ToString(OpenPayroll.PeriodStartDate?.Date.ToShortDateString()) + " - " + Convert.ToString(OpenPayroll.PeriodEndDate?.Date.ToShortDateString());
                    OpenPayroll.IsDirectEmploymentClient = _isDirectEmploymentClient;
                    // This fallback applies when the service gave no start date and bases the
                    // start on the client start date. A client start on the 1st is used as is,
                    // while one on the 10th gives the 1st of the next month. A null client start
                    // becomes DateTime.MinValue through GetValueOrDefault, which gives the 1st of
                    // February in year 1.
                    if (OpenPayroll.PeriodStartDate == null)
                    {
                        if (OpenPayroll.ClientStartDate != null
                            && OpenPayroll.ClientStartDate.GetValueOrDefault().Day == 1)
                        {
                            OpenPayroll.PeriodStartDate = OpenPayroll.ClientStartDate.GetValueOrDefault();
                        }
                        else
                        {
                            var nextMonth = OpenPayroll.ClientStartDate.GetValueOrDefault().AddMonths(1);
                            OpenPayroll.PeriodStartDate = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                        }
                    }
                    // Prefers the computed period start and falls back to the client start date.
                    SelectableStartDate = OpenPayroll.PeriodStartDate == null ? OpenPayroll.ClientStartDate : OpenPayroll.PeriodStartDate;

                    // Called only after every computed value has been assigned.
                    OpenPayroll.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy keep IsBusy true while a service call runs, so the dialog
        /// refuses to close until the call ends.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private async void Save()
        {
            // If validation fails, nothing is sent and no message is shown from this method.
            if (OpenPayroll != null && OpenPayroll.Validate())
            {
                // Releases any earlier token before creating the one for this save.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                OpenPayrollRequest result = null;
                AddIsBusy();

                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.OpenPayrollPeriod_MV(OpenPayroll.Entity, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // There are four outcomes. PayId and batch id together mean success with sync
                // started. PayId without a batch id means success with a manual-sync warning. No
                // PayId shows the service's ErrorMessage. A null result shows a generic failure,
                // and cancellation also ends there because result stays null.
                if (result != null)
                {
                    if (!string.IsNullOrEmpty(result.PayId) && !string.IsNullOrWhiteSpace(result.OpenPayrollBatchId))
                    {
                        // The parent context ID is the message token, so only recipients
                        // registered with that ID receive the result. If either context is
                        // missing, the token is null.
                        Messenger.Default.Send(result, NavigationContext?.ParentNavigationContext?.ID);
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Payroll period has been opened successfully and crew data sync is initiated.");
                        CloseAfterSave();
                    }
                    else if (!string.IsNullOrEmpty(result.PayId) && string.IsNullOrWhiteSpace(result.OpenPayrollBatchId))
                    {
                        Messenger.Default.Send(result, NavigationContext?.ParentNavigationContext?.ID);
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Payroll period has been opened successfully but failed to initaite crew data sync. Please perform the crew data sync manually.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, result.ErrorMessage);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Pay period opening failed.");
                }
            }
        }

        /// <summary>
        /// Always returns true, so the command is always enabled. The checks happen inside Save
        /// instead.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the command and releases the request model before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (OpenPayroll != null)
            {
                OpenPayroll.Cleanup();
                OpenPayroll = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
