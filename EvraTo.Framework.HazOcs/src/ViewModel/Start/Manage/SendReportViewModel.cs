/*
 * Dialog marked Obsolete for sending a hazardous-occurrence incident for review. The constructor
 * starts loading the incident by its identifier without awaiting it, then builds a user lookup
 * over Office and Ship departments. SendCommand stays disabled until the loaded incident is
 * neither closed nor deleted. Choosing an MSQ manager copies its identifier into the incident, and
 * Cleanup releases the incident and both lookups.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    [Obsolete]
    public class SendReportViewModel : BaseDialogViewModel
    {
        private IncidentViewModel _incident;

        /// <summary>
        /// Returns false while Incident is still null, for example before the load in Refresh
        /// completes.
        /// </summary>
        protected virtual bool CanSend()
        {
            if (Incident != null)
            {
                return Incident.IncidentCommon.IsClosed == false && Incident.Deleted == false;
            }
            else
                return false;
        }

        public IncidentViewModel Incident
        {
            get { return _incident; }
            set { Set(() => Incident, ref _incident, value); }
        }

        #region UI configuration

        #region Ctor
        public SendReportViewModel()
        {
        }
        private UserLookupControlViewModel _userLookupControl;
        public UserLookupControlViewModel UserLookupControl
        {
            get { return _userLookupControl; }
            set
            {
                Set(() => UserLookupControl, ref _userLookupControl, value);
            }
        }
        private List<Lookup> _msqManagerLookup;
        public List<Lookup> MsqManagerLookup
        {
            get { return _msqManagerLookup; }
            set { Set(() => MsqManagerLookup, ref _msqManagerLookup, value); }
        }
        public SendReportViewModel(INavigationContext navigationContext, IncidentPreviewViewModel incident) : base(navigationContext, "Send Report For Review")
        {
            // Refresh runs in the background, so Incident is still null when the constructor
            // continues.
            Refresh(incident.Identifier);

            // Passes a list of department view models plus a separate Office one as further
            // arguments, with null as the last argument.
            UserLookupControl = new UserLookupControlViewModel(NavigationContext, new List<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel>()
            {
                    new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Office,NavigationContext),
                            new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Ship,NavigationContext),
                                    new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Ship,NavigationContext)
                                            }, new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.UserDepartmentViewModel(DataServices.Shared.Enumerations.Common.Departments.Office,NavigationContext), null);
        }
        private Lookup _selectedMsqManager;
        public Lookup SelectedMsqManager
        {
            get { return _selectedMsqManager; }
            set
            {
                // Runs only on an actual change; a cleared selection writes an empty string rather
                // than null.
                if (Set(() => SelectedMsqManager, ref _selectedMsqManager, value))
                {
                    Incident.AccidentCause = value != null ? value.Identifier : string.Empty;
                }
            }
        }
        #endregion

        private RelayCommand _sendCommand;
        public RelayCommand SendCommand
        {
            // Created lazily with CanSend as its enable check.
            get { return _sendCommand ?? (_sendCommand = new RelayCommand(SendReport, CanSend)); }
        }

        private async void Refresh(string reportId)
        {
            AddIsBusy();
            try
            {
                // A new token replaces any earlier one before the incident is fetched.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var entity = await VMService.DataService.VesselHazoccService.GetIncidentById(reportId, token);
                // The old incident is cleaned up only after the fetch returns, so a cancelled
                // fetch keeps the previous one.
                CleanUpIncident();
                Incident = new IncidentViewModel(entity, NavigationContext);

            }
            catch (OperationCanceledException)
            { }
            RemoveIsBusy();
        }
        private void SendReport()
        {
            // SaveSendReport is handed to Confirm as its callback; the information alert is issued
            // directly after the Confirm call.
            this.VMService.DialogService.Confirm("Are you sure you want to submit this Report for review?", SaveSendReport);
            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Report Sent For review.");
        }
        private void SaveSendReport(bool? issued)
        {
            issued = true;
        }
        private void CleanUpIncident()
        {
            if (Incident != null)
            {
                Incident.Cleanup();
                Incident = null;
            }
        }


        /// <summary>
        /// Releases the incident first, then drops both lookups before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpIncident();
            MsqManagerLookup = null;
            UserLookupControl = null;
            base.Cleanup();
        }
        #endregion // UI configuration
    }
}
