/*
 * Obsolete "MANAGE" tab that shows one incident and a port lookup for it. Refresh takes an
 * incident preview, loads the full incident from the HazOcc service and builds an
 * IncidentViewModel and a PortLookupControlViewModel from it. The lookup's selection callback
 * writes the chosen port id back into that incident, so the lookup must only exist while Incident
 * is set. Each Cleanup method calls Cleanup on its child view model and then drops it, and Cancel
 * simply reloads.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    [Obsolete]
    public class ManageViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Replaced on each load; the old instance is cleaned up first.
        /// </summary>
        private IncidentViewModel _incident;
        /// <summary>
        /// Built on each successful load, seeded with the incident's stored port.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;
        RelayCommand _cancelCommand;
        #endregion

        #region Properties
        public IncidentViewModel Incident
        {
            get { return _incident; }
            set { Set(() => Incident, ref _incident, value); }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }
        #endregion

        #region Commands
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
        #endregion

        #region Constructor
        public ManageViewModel(INavigationContext navigationContext) : base(navigationContext, "MANAGE", false)
        {
        }

        public ManageViewModel()
        {
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Discards edits by reloading the incident from the service with the stored parameter.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }
        #endregion

        #region Commands Methods
        /// <summary>
        /// Drops any port lookup left from an earlier use before the base initialisation runs;
        /// Refresh builds a new one.
        /// </summary>
        public override void Initialise()
        {
            CleanupPortLookupControl();

            base.Initialise();
        }

        /// <summary>
        /// Any parameter that is not an IncidentPreviewViewModel clears the incident and loads
        /// nothing. The busy counter is raised before the await and lowered afterwards on both
        /// paths, including a cancelled load.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            var incidentPreview = parameter as IncidentPreviewViewModel;

            AddIsBusy();

            if (incidentPreview != null)
            {
                try
                {
                    PortLookupWrapper port = null;
                    // Releases the token from any earlier load before a new one is created, so
                    // each load has its own token.
                    ReleaseCurrentCancelationToken();

                    var token = CreateCurrentCancelationToken();
                    var incident = await VMService.DataService.VesselHazoccService.GetIncidentById(incidentPreview.Identifier, token);

                    // The old incident is cleaned up only after the fetch returns, so a cancelled
                    // load leaves the previous incident in place.
                    CleanupIncident();
                    Incident = new IncidentViewModel(incident, NavigationContext);

                    if (Incident != null)
                        port = new PortLookupWrapper(new PortDetail { PortIdentifier = Incident.PortId, PortName = Incident.PortName });

                    // The callback goes to PortLookupControlOnSelectedItemChanged, which writes
                    // into Incident.
                    PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, null, PortLookupControlOnSelectedItemChanged);
                }
                catch (OperationCanceledException)
                {
                    
                }
            }
            else
            {
                CleanupIncident();
            }

            RemoveIsBusy();

            base.Refresh(parameter);
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// A selection without an identifier leaves PortId as it was. A null selection, or one
        /// without an entity, clears PortId. For example, choosing a port with identifier "X1" sets
        /// PortId to "X1".
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    Incident.PortId = port.Entity.PortIdentifier;
                }
            }
            else
            {
                Incident.PortId = null;
            }
        }

        public void CleanupIncident()
        {
            if (Incident != null)
            {
                Incident.Cleanup();
                Incident = null;
            }
        }

        public void CleanupPortLookupControl()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }
        }

        /// <summary>
        /// Releases the incident and the lookup before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanupIncident();
            CleanupPortLookupControl();

            base.Cleanup();
        }
        #endregion
    }
}
