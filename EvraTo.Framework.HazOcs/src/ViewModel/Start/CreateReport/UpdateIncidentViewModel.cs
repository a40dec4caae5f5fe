/*
 * Edit step for an IncidentLightViewModel owned by the host flow. It keeps a reference to the
 * incident, offers crew lookup fields that write UpdatedBy on the incident, and allows saving only
 * when required incident fields are set. The host passes the incident in through Refresh; Save
 * calls the host's save action only after CanSave passes, and the back command calls the host's
 * back action. Cleanup drops the callbacks, the lookup and the incident reference, but does not
 * clean up the incident itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.CreateReport
{
    [Obsolete]
    public class UpdateIncidentViewModel : BaseDialogViewModel
    {
        private Action _backAction;
        private Action _saveAction;
        private string _title;
        private string _severityTitle;
        private IncidentLightViewModel _incident;
        private List<Lookup> _crewLookup;
        private Lookup _selectedCrewReportedBy;
        private string _crewReportedTo;
        private RelayCommand _onsubtypeselectedCommand;
        private RelayCommand _backCommand;

        public string Title
        {
            get
            {
                string title = "New Report";
                if (_incident != null)
                {
                }
                return title;
            }
        }

        public string SeverityTitle
        {
            get
            {
                string title = "Severity";
                if (_incident != null)
                {
                }
                return title;
            }
        }

        public IncidentLightViewModel Incident
        {
            get { return _incident; }
            set { Set(() => Incident, ref _incident, value); }
        }

        public List<Lookup> CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public Lookup SelectedCrewReportedBy
        {
            get
            {
                return _selectedCrewReportedBy;
            }
            set
            {
                // Set returns true only on a real change; the incident then gets the lookup's
                // Identifier, or "" when Identifier is null. Setting the selection to null leaves
                // UpdatedBy unchanged.
                if (Set(() => SelectedCrewReportedBy, ref _selectedCrewReportedBy, value))
                {
                    if (_incident != null && _selectedCrewReportedBy != null) _incident.UpdatedBy = _selectedCrewReportedBy.Identifier ?? "";
                }
            }
        }

        public string CrewReportedTo
        {
            get { return _crewReportedTo; }
            set
            {
                // Any change here blanks UpdatedBy, so picking reported-by and then typing
                // reported-to erases the reported-by id.
                if (Set(() => CrewReportedTo, ref _crewReportedTo, value))
                {
                    if (_incident != null)
                    {
                        _incident.UpdatedBy = "";
                    }
                }
            }
        }

        public RelayCommand OnSubTypeSelectedCommand
        {
            get
            {
                return _onsubtypeselectedCommand
                    ?? (_onsubtypeselectedCommand = new RelayCommand(SelectReportSubType));
            }
        }

        public RelayCommand BackCommand
        {
            get
            {
                return _backCommand
                    ?? (_backCommand = new RelayCommand(_backAction));
            }
        }

        public UpdateIncidentViewModel(INavigationContext context, Action backAction, Action saveAction) : base(context)
        {
            _backAction = backAction;
            _saveAction = saveAction;
        }

        public UpdateIncidentViewModel()
        {

        }

        public void SelectReportSubType()
        {

        }

        public async void Refresh(IncidentLightViewModel vm)
        {
            // Assigned to the field directly, so no property-changed notification is raised for
            // Incident here.
            _incident = vm;
            if (Incident != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Needs VesselId, ClassificationId, SeverityId, ReportDate, IncidentDate and Description
        /// all non-null; one missing field, for example SeverityId, blocks saving.
        /// </summary>
        protected override bool CanSave()
        {
            if (Incident != null)
            {
                return Incident.VesselId != null && Incident.ClassificationId != null && Incident.SeverityId != null && Incident.ReportDate != null && Incident.IncidentDate != null && Incident.Description != null ;
            }
            // Without an incident this returns true, which leaves the decision to the host's own
            // null check on its incident.
            return true;
        }

        protected override void Save()
        {
            // The check is repeated here, so calling Save directly still cannot skip the
            // required-field rule.
            if (CanSave())
            {
                _saveAction.Invoke();
            }
        }

        public override void Cleanup()
        {
            _backAction = null;
            _saveAction = null;
            _crewLookup = null;
            // Only the reference is dropped, because the host view model owns the incident and
            // cleans it up.
            _incident = null;

            base.Cleanup();
        }
    }
}
