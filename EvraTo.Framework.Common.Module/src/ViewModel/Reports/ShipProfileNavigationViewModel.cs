/*
 * Lets the user pick an office and queue the Ship Profile report for it as an Excel export.
 * GetOfficeList fills OfficeList with an "AllOffice" entry followed by the fleets the vessel
 * service returns, each wrapped as a LookupViewModel. Choosing an office enables PrintCommand,
 * whose Print starts PrintReportAsync without awaiting it. That method fetches the report
 * definition, fills the office parameter and initiates the request; once an id comes back it posts
 * a CustomQueueRequest on the default messenger. Both loaders share the base class's busy count
 * and current cancellation token.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Contracts.DtoClasses.ReportLightTypes;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ShipProfileNavigationViewModel : BaseNavigationViewModel
    {
        private string _reportRequestId;
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        private RelayCommand _printCommand;

        public List<LookupViewModel> OfficeList
        {
            get
            {
                return this._officeList;
            }

            set
            {
                this.Set(() => this.OfficeList, ref this._officeList, value);
            }
        }
        public LookupViewModel SelectedOffice
        {
            get
            {
                return this._selectedOffice;
            }

            set
            {
                // Set returns true only when the value actually changed, and only then is the
                // command asked to re-query CanPrint, so the Print button enables as soon as an
                // office is chosen. The null check covers the case where PrintCommand has not been
                // read yet.
                if (this.Set(() => this.SelectedOffice, ref this._selectedOffice, value))
                {
                    this._printCommand?.RaiseCanExecuteChanged();
                }
            }
        }
        /// <summary>
        /// Created on first read and then cached; CanPrint keeps it disabled until an office is
        /// selected.
        /// </summary>
        public RelayCommand PrintCommand => this._printCommand ?? (this._printCommand = new RelayCommand(this.Print, this.CanPrint));

        #region Data Load
        private async Task GetOfficeList()
        {
            this.AddIsBusy();

            // Drops the shared token of any earlier call and takes a new one, which is passed to
            // the fleet request below.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            var officeList = new List<Lookup>();
            // The placeholder entry comes first and carries only a Description. If three fleets
            // are returned the list ends with four items; after a cancellation it holds this entry
            // alone.
            officeList.Add(new Lookup() { Description = "AllOffice" });

            try
            {
                // Asks for fleets of type "O" in department "TECH" and appends them after the
                // placeholder.
                officeList.AddRange(await this.VMService.DataService.VesselServiceCoreAPI.GetFleetsByTypeAndDept(new Common.Model.VesselSharedService.GetFleetsByTypeAndDeptRequest()
                {
                    FleetTypeId = "O",
                    DepartmentId= "TECH"
                }, token));
            }
            catch (OperationCanceledException)
            {
                //Its ok to ignore this, it happens when our Async operation is cancelled due to rapid navigation.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (officeList != null)
            {
                // Each Lookup is wrapped with this page's navigation context; assigning the new
                // list replaces the old one and raises the change through Set.
                this.OfficeList = officeList.Select(x => new LookupViewModel(x, this.NavigationContext)).ToList();
            }
        }

        #endregion

        #region Printing

        private bool CanPrint()
        {
            return this.SelectedOffice != null;
        }

        /// <summary>
        /// Requests the report for the selected office; the result arrives through the report queue.
        /// </summary>
        private void Print()
        {
            var task = PrintReportAsync();
        }

        /// <summary>
        /// Gets the report request from the service.
        /// </summary>
        public async Task PrintReportAsync()
        {
            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            this._reportRequestId = null;

            try
            {
                // The report definition is looked up by the file name the enum helper gives for
                // the ship profile entry; null means no definition was found.
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.Purch_ShipProfileExlReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matched with Contains, so every parameter whose name includes this text
                        // gets the selected office's identifier as a one-item list.
                        if (reportParameter.ParameterName.Contains("@sOfficeId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { this.SelectedOffice.Identifier };
                        }
                    }

                    // The returned id is what the finally block tests and what
                    // SendRequestMessenger sends; an exception other than a cancellation leaves
                    // the method after finally has shown the error.
                    this._reportRequestId = await this.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Report details not found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();

                // _reportRequestId is cleared when each print starts, so a missing report or a
                // cancellation shows the error and sends no messenger notice.
                if (string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Normal, "Report print request has been queued for processing.");
                    this.SendRequestMessenger();
                }
            }
        }

        /// <summary>
        /// Sends the request messenger.
        /// </summary>
        private void SendRequestMessenger()
        {
            // Packs the request id with the messages to show when the queued report finishes, then
            // broadcasts it as an Add change tagged with this page's navigation context id.
            var queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = this._reportRequestId;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "The Ship Profile Report report has been downloaded successfully.";
            queueRequest.FailureMessage = "The Ship Profile Report report has failed.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Framework.Common.Messaging.EntityChangedMessage<CustomQueueRequest>(queueRequest, Messaging.ChangeTypes.Add, this.NavigationContext.ID));
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Each office wrapper is cleaned up before the list is dropped. Clearing SelectedOffice
        /// still raises CanExecuteChanged, because the command is released only afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OfficeList != null)
            {
                this.OfficeList.ForEach(x => x.Cleanup());
                this.OfficeList.Clear();
                this.OfficeList = null;
            }
            if (this.SelectedOffice != null)
            {
                this.SelectedOffice.Cleanup();
                this.SelectedOffice = null;
            }
            this._printCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
