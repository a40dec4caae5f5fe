/*
 * Lets a user queue a default port report, either for every port or for one port picked in a
 * lookup, as PDF or Excel and with a primary or secondary port flag. Refresh resets the choices,
 * builds the lookup with a selection callback and registers the port validation rule. The
 * selection callback keeps PortId and the dirty mark in step with the lookup. PrintCommand checks
 * validation, then starts PrintDetailAsync without awaiting it. That method loads the report
 * definition by file name, fills its parameters from the fields, hands it to the report API and
 * stores the returned request id.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class DefaultPortNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        private int _portFlage = 0;
        /// <summary>
        /// Id returned by the report API for the last request. It is reset to null at the start of
        /// each print, so a run that fails or is cancelled shows no queued message.
        /// </summary>
        private string _reportRequestId;
        private string _portId;
        private PortLookupControlViewModel _portLookupControl;
        private bool _isAll;
        private bool _isPort;
        private bool _isPrimary = true;
        private bool _isSecondary;
        private bool _isPDF;
        private bool _isExcel;
        #endregion

        #region Setting Public Properties
        public string PortId
        {
            get { return _portId; }
            set
            {
                Set(() => PortId, ref _portId, value);
            }
        }
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }

            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }
        public bool IsAll
        {
            get { return _isAll; }

            set
            {
                Set(() => IsAll, ref _isAll, value);
                // Choosing all ports drops any earlier single-port pick, so @PortId goes out null
                // and the PortId rule cannot fail on a stale value.
                if (IsAll)
                {
                    PortId = null;
                }
            }
        }

        public bool IsPort
        {
            get { return _isPort; }

            set
            {
                Set(() => IsPort, ref _isPort, value);
            }
        }

        public bool IsPrimary
        {
            get { return _isPrimary; }
            set { Set(() => IsPrimary, ref _isPrimary, value); }
        }
        public bool IsSecondary
        {
            get { return _isSecondary; }

            set
            {
                Set(() => IsSecondary, ref _isSecondary, value);
            }
        }

        public bool IsPDF
        {
            get { return _isPDF; }

            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        public bool IsExcel
        {
            get { return _isExcel; }

            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first read without a can-execute check, so the gate before printing
                // is the Validate call inside PrintReport.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintReport));
            }
        }
        #endregion

        #region Constructor
        public DefaultPortNavigationViewModel()
            : base("Default Port Report", "Default Port Report", null)
        {
        }
        #endregion

        #region Private Methods
        protected override void Refresh(object parameter)
        {
            // Each refresh resets the screen to all ports, Excel and primary. The lookup is
            // rebuilt with PortLookupControl_SelectedItemChanged as its selection callback.
            IsAll = true;
            IsExcel = true;
            IsPrimary = true;
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, PortLookupControl_SelectedItemChanged);
            CreateValidationRules();
            base.Refresh(parameter);
        }

        public bool CanPrintReport()
        {
            // True for all ports, or for a single port once a lookup pick has marked the screen
            // dirty.
            return IsAll || (IsPort && base.IsDirty);
        }

        private void PrintReport()
        {
            // Recomputed here so the flag matches the radio choice at the moment of printing.
            _portFlage = IsPrimary ? 0 : 1; //0 for Primary 1 for Secondary
            // Validate runs the PortId rule; when that rule fails, nothing is requested.
            if (Validate())
            {
                // Started without await; PrintDetailAsync manages its own busy mark, cancellation
                // and alerts.
                var task = PrintDetailAsync();
            }
        }

        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                // GetFileName picks the Excel or PDF report key; a null result means no definition
                // was found under that key.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetFileName(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel : ReportExportTypes.Pdf;
                    if (!IsExcel)
                    {
                        // The friendly name is set only for PDF output; Excel keeps the name from
                        // the definition.
                        reportRequest.FriendlyFileName = "Default Port Report";
                    }
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Order matters here. "@PortId" also contains "@Port", so the id test must
                        // come first or the id parameter would receive the 0/1 flag.
                        if (reportParameter.ParameterName.Contains("@PortId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _portId };
                        }
                        else if (reportParameter.ParameterName.Contains("@Port"))
                        {
                            reportParameter.ValueToSet = new List<object> { _portFlage };
                        }
                        else if (reportParameter.ParameterName.Contains("PortName"))
                        {
                            // Empty when IsAll is set or no port entity is selected; otherwise it
                            // is the picked port's PortName.
                            string portName = (((PortLookupControl != null) && (PortLookupControl.SelectedItem != null) && (PortLookupControl.SelectedItem.Entity != null)) && !IsAll) ? PortLookupControl.SelectedItem.Entity.PortName : "";
                            reportParameter.ValueToSet = new List<object> { portName };
                        }
                    }
                    // A non-empty id here is what makes the finally block show the queued message.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found");
                }
            }
            catch (OperationCanceledException)
            {
                //DO Nothing Here...
            }
            finally
            {
                // Runs after success, a missing definition and cancellation alike, so the busy
                // mark added at the start is released.
                RemoveIsBusy();
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }

        private string GetFileName()
        {
            // Excel output and PDF output are separate report definitions, each looked up by its
            // own key.
            if (IsExcel)
            {
                return ReportMaster.PurchasingDefaultPortExcelReport.GetKeyValue();
            }
            return ReportMaster.PurchasingDefaultPortReport.GetKeyValue();
        }

        private void PortLookupControl_SelectedItemChanged(PortLookupWrapper SelectedItem)
        {
            if (SelectedItem != null)
            {
                // A pick stores its identifier and marks the screen dirty, which CanPrintReport
                // requires for single-port printing. Clearing the pick undoes both.
                PortId = SelectedItem.Entity.PortIdentifier;
                this.AddIsDirty();
            }
            else
            {
                PortId = null;
                this.RemoveIsDirty();
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => PortId, () =>
            {
                // Required only in single-port mode; with IsAll a null PortId is valid. IsPort is
                // read when validation runs, so the rule follows later changes to the mode.
                if (IsPort && string.IsNullOrWhiteSpace(PortId))
                {
                    return "Select port.";
                }
                return null;
            });
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The lookup is cleaned and released before base cleanup. The command is dropped so
            // its delegate to PrintReport is no longer held.
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (_printCommand != null)
            {
                _printCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
