/*
 * Drives the dialog that opens a payroll period for one client. RefreshAsync reads the client,
 * vessel and edit flag from a dictionary parameter and fetches the client's open-payroll data from
 * the gross payroll service. From that data it derives a proposed period start date and pay name.
 * Save validates the request, sends it to the service and, on success, broadcasts the result to
 * the parent navigation context and closes. The dialog refuses to close while either call holds
 * the busy count.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class OpenPayrollPeriodDialogViewModel : BaseNavigationViewModel
    {

        #region Fields

        /// <summary>
        /// Client identifier read from the refresh parameter and used for the fetch.
        /// </summary>
        private string _clientId;
        private bool _isEditEnable;
        private OpenPayrollRequestViewModel _openPayroll;
        private string _clientName;
        private string _vesselName;
        /// <summary>
        /// Set from the period start date computed in each refresh.
        /// </summary>
        private DateTime? _selectableStartDate;

        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public bool IsEditEnable
        {
            get { return _isEditEnable; }
            set { Set(() => IsEditEnable, ref _isEditEnable, value); }
        }
        public OpenPayrollRequestViewModel OpenPayroll
        {
            get { return _openPayroll; }
            set { Set(() => OpenPayroll, ref _openPayroll, value); }
        }
        public string ClientName
        {
            get { return _clientName; }
            set { Set(() => ClientName, ref _clientName, value); }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        public DateTime? SelectableStartDate
        {
            get { return _selectableStartDate; }
            set { Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created on first access. CanSave always returns true, so the command is always
            // enabled and every check happens inside Save.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Ctor

        public OpenPayrollPeriodDialogViewModel() : base("Open Payroll Period", "Open Payroll Period", null)
        {
            // A design-time context is hooked first; in design mode the dialog shows fixed sample
            // data.
            HookContext(NavigationContext.DesignContext());

            if (IsInDesignMode)
            {
                OpenPayroll = new OpenPayrollRequestViewModel(new OpenPayrollRequest
                {
                    Currency = "USD",
                    PayFrequency = "Monthly (1/30)",
                    PeriodStartDate = DateTime.Now,
                    PayName = "Test Pay name"
                }, NavigationContext);
            }
        }

        #endregion

        #region Initialise

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Expects a Dictionary<string, object> with string entries ClientName, VesselName
                // and ClientId and a bool entry IsEnableEdit. Another parameter type, a missing
                // key or a mismatched value type throws here.
                var input = parameter as Dictionary<string, object>;
                ClientName = (string)input["ClientName"];
                VesselName = (string)input["VesselName"];
                _clientId = (string)input["ClientId"];
                IsEditEnable = (bool)input["IsEnableEdit"];
               
                OpenPayrollRequest result = null;
                // A cancelled fetch is swallowed below and leaves result null, so the dialog gets
                // no request to edit.
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {                  
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOpenPayrollPeriod(_clientId, token);                     
                }
                catch (OperationCanceledException)
                {}
                finally
                {
                    RemoveIsBusy();
                }

                
                if (result != null)
                {
                    OpenPayroll = new OpenPayrollRequestViewModel(result, NavigationContext);
                    // The returned start date is moved one month forward and stripped of its time;
                    // a null start stays null.
                    OpenPayroll.PeriodStartDate = OpenPayroll.PeriodStartDate == null ? null : OpenPayroll.PeriodStartDate.Value.Date.AddMonths(1);
                    // PayName is the short start date alone when there is no end date, otherwise
                    // "start - end". It is built before the fallback below, so a missing start
                    // date leaves PayName null.
                    OpenPayroll.PayName = OpenPayroll.PeriodStartDate == null
                                            ? null
                                            : OpenPayroll.PeriodEndDate == null
                                                ? OpenPayroll.PeriodStartDate.Value.Date.ToShortDateString()
                                                : (System.Convert.ToString(OpenPayroll.PeriodStartDate.Value.Date.ToShortDateString()) + " - " + System.Convert.ToString(OpenPayroll.PeriodEndDate.Value.Date.ToShortDateString()));
                    // Fallback when no start date came back. A client start on the 1st of a month
                    // is used as is; otherwise the period starts on the 1st of the following
                    // month, so a client start on the 15th gives the 1st of the next month. A
                    // missing client start date takes the second branch, starting from
                    // DateTime.MinValue.
                    if (OpenPayroll.PeriodStartDate == null)
                    {
                        if (OpenPayroll.ClientStartDate != null && OpenPayroll.ClientStartDate.GetValueOrDefault().Day == 1)
                            OpenPayroll.PeriodStartDate = OpenPayroll.ClientStartDate.GetValueOrDefault();
                        else
                        {
                            var nextMonth = OpenPayroll.ClientStartDate.GetValueOrDefault().AddMonths(1);
                            OpenPayroll.PeriodStartDate = new DateTime(nextMonth.Year, nextMonth.Month, 1);
                        }
                    }
                    SelectableStartDate = OpenPayroll.PeriodStartDate == null ? OpenPayroll.ClientStartDate : OpenPayroll.PeriodStartDate;
                    // Called only after all of the programmatic changes to the request above.
                    OpenPayroll.SetStartMarkDirty();
                }

            }
        }

        public override bool CanClose()
        {
            // Blocks closing while a fetch or save holds the busy count.
            return !IsBusy;
        }

        #endregion

        #region Commands

        private async void Save()
        {
            // Nothing is sent unless a request is loaded and passes its own Validate.
            if (OpenPayroll != null && OpenPayroll.Validate())
            {
                // The token from the refresh is released before a fresh one is created for the
                // save.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                OpenPayrollRequest result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.OpenPayrollPeriod(OpenPayroll.Entity, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result, including one from a cancelled call, shows only the generic
                // failure alert.
                if (result != null)
                {
                    // A non-empty PayId means the period opened. The result is sent through the
                    // default Messenger with the parent context's ID as the token, and the dialog
                    // closes. Otherwise the service's ErrorMessage is shown and the dialog stays
                    // open.
                    if (!string.IsNullOrEmpty(result.PayId))
                    {
                        Messenger.Default.Send(result, NavigationContext?.ParentNavigationContext?.ID);
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Pay period opened successfully.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, result.ErrorMessage);
                    }
                    // Checked independently of PayId, so a sync alert follows either outcome.
                    if (!string.IsNullOrWhiteSpace(result.OpenPayrollBatchId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Crew data sync initiated.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Crew data sync initiation failed.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Pay period opening failed.");
                }
             }
        }

        private bool CanSave()
        {
            return true;
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            _saveCommand = null;
            // The request view model is cleaned up before its reference is released.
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
