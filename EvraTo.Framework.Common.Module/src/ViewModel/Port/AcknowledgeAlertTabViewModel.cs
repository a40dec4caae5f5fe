/*
 * Serves an "ALERTS" tab that lists alerts for a vessel and collects the user's confirmation tick.
 * Callers read its state through CanAcknowledge and GetRequest and are notified through the
 * ExternalChanges callback. The alert collection is built from the tab's string Parameter and the
 * vessel id. When a refresh completes, OnRefreshComplete recomputes whether unacknowledged alerts
 * remain, auto-ticks HasAcknowledge when none do, and then invokes ExternalChanges. Cleanup
 * detaches the callback and releases the collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Encoding;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class AcknowledgeAlertTabViewModel : TabItemViewModel<string>
    {
        #region Variables
        private string _vesselId;
        private PortAlertCollection _alertsList;
        private bool _hasAcknowledge;
        /// <summary>
        /// Set by the caller and invoked after every refresh completion; cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        private bool _hasUnAcknowledgeAlert;
        #endregion Variables

        #region Properties

        #region Public


        public PortAlertCollection AlertsList
        {
            get { return _alertsList; }
            set { Set(() => AlertsList, ref _alertsList, value); }
        }
        public bool HasAcknowledge
        {
            get { return _hasAcknowledge; }
            set
            {
                // Set returns true only on a real change, so the partial hook runs once per actual
                // toggle.
                if (Set(() => HasAcknowledge, ref _hasAcknowledge, value))
                {
                    OnHasAcknowledgeChanged();
                }
            }
        }
        public string UserName { get { return VMService.ModuleService.VesselUserDetail.UserDisplayName; } }
        public string UserRank { get { return VMService.ModuleService.VesselUserDetail.RoleName; } }
        public DateTime? Date { get { return DateTime.Now.Date; } }
        public bool HasUnAcknowledgeAlert
        {
            get { return _hasUnAcknowledgeAlert; }
            set
            {
                Set(() => HasUnAcknowledgeAlert, ref _hasUnAcknowledgeAlert, value);
               
            }
        }
        #endregion Public

        #endregion Properties


        #region Constructor
        public AcknowledgeAlertTabViewModel(INavigationContext context, string vesselId)
           : base(context, "ALERTS", false)
        {
            // Stored first so the alert collection receives it when it is created.
            _vesselId = vesselId;
            if (IsInDesignMode)
            {
                // Gives the designer an empty collection to bind to.
                AlertsList = new PortAlertCollection();
            }
        }

        #endregion Constructor

        #region Public Methods
        public bool CanAcknowledge()
        {
            // True only when the tick is set and the last refresh found an unacknowledged alert.
            // Example: with nothing left, the auto-tick makes HasAcknowledge true, but the result
            // is still false.
            return HasAcknowledge && _hasUnAcknowledgeAlert;
        }


        /// <summary>
        /// Collects every unacknowledged alert, ticked or not. Example: three alerts with two
        /// unacknowledged gives AlertIds holding those two PatIds. Returns null when the list is
        /// null or none qualify.
        /// </summary>
        public AcknowledgeAlertDetails GetRequest()
        {
            if (_alertsList !=null && _alertsList.Any(alert => !alert.IsAcknowledged))
            {
                var alertIds = _alertsList.Where(alert => !alert.IsAcknowledged).Select(alert => alert.PatId).ToList();
                return new AcknowledgeAlertDetails()
                {
                    AlertIds = alertIds,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        #endregion Public Methods

        #region Private Methods
        private void InitialiseAlertsList()
        {
            if (_alertsList == null)
            {
                // Passes the tab's Parameter in the position where the dialog passes its port id;
                // creation happens only once.
                AlertsList = new PortAlertCollection(NavigationContext, Parameter, _vesselId)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }

       
        }

        private void OnRefreshComplete()
        {
            // No permission check here, unlike the dialog.
            HasUnAcknowledgeAlert = _alertsList != null && _alertsList.Any(alert => !alert.IsAcknowledged);

            if (!_hasUnAcknowledgeAlert)
            {
                // Written through the field so OnHasAcknowledgeChanged is skipped; the
                // notification is raised by hand.
                _hasAcknowledge = true;
                RaisePropertyChanged(() => HasAcknowledge);
            }

           // Callers are notified after every refresh, whether or not the flags changed.
           RaiseExternalChanges();
        }
        private void RefreshAlertsList()
        {
            if (_alertsList != null)
            {
                // Completion is reported back through OnRefreshComplete.
                AlertsList.Refresh();
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        public override void Cleanup()
        {
            // Detaches the caller's callback, then cleans up and drops the collection before base
            // cleanup.
            ExternalChanges = null;
            if(_alertsList != null)
            {
                _alertsList.Cleanup();
                _alertsList = null;
            }


            base.Cleanup();
        }
        #endregion Private Methods   
        partial void OnHasAcknowledgeChanged();

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Raises a notification on every assignment; an already built collection keeps its
                // original vessel id.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
