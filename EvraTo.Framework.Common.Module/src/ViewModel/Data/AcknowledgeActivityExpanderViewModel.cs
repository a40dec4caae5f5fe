using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// View Model for the Alert selection on the home page
    /// </summary>
    public class AcknowledgeActivityExpanderViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// This is invoked with this expander so a parent can tell which expander's alert was
        /// selected.
        /// </summary>
        public Action<AcknowledgeActivityExpanderViewModel> OnSelectedItemChanged;

        private string _activityId;
        /// <summary>
        /// Activity id
        /// </summary>
        public string ActivityId
        {
            get { return _activityId; }
            set { Set(() => ActivityId, ref _activityId, value); }
        }

        private PendingAlertCollection _alerts;

        /// <summary>
        /// Alert of the Activity
        /// </summary>
        public PendingAlertCollection Alerts
        {
            get { return _alerts; }
            set { Set(() => Alerts, ref _alerts, value); }
        }

        /// <summary>
        /// Expander name
        /// </summary>
        public string ExpanderName => ActivityName + " - " + (CountryId) + " - " +
                       (PortName) + " - " + ActivityDate?.ToString("dd MMM yyyy");

        private string _activityName;

        /// <summary>
        /// Activity name
        /// </summary>
        public string ActivityName
        {
            get { return _activityName; }
            set { Set(() => ActivityName, ref _activityName, value); }
        }

        private string _countryId;

        /// <summary>
        /// Country Id of port country
        /// </summary>
        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

        private string _portName;

        /// <summary>
        /// Port Name of port country
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { Set(() => PortName, ref _portName, value); }
        }

        private DateTime? _activityDate;

        /// <summary>
        /// Date of activity
        /// </summary>
        public DateTime? ActivityDate
        {
            get { return _activityDate; }
            set { Set(() => ActivityDate, ref _activityDate, value); }
        }

        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        #endregion
        #region Constructors

        public AcknowledgeActivityExpanderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcknowledgeActivityExpanderViewModel"/> class.
        /// </summary>
        public AcknowledgeActivityExpanderViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Sample values are for the designer only. At run time the expander title is built
            // from data that is set later.
            if (IsInDesignMode)
            {
                ActivityName = "Load Port";
                CountryId = "IND";
                PortName = "Goa";
                ActivityDate = DateTime.Now;
            }
        }

        #endregion

        /// <summary>
        /// Additional action once selection is changed.
        /// </summary>
        /// <param name="alert"></param>
        private void OnSelectedAlertChanged(PortCallwithPortAlertViewModel alert)
        {
            // A null alert means the selection was cleared, as UnselectAlerts does. In that case
            // listeners are not told, so clearing a selection never raises OnSelectedItemChanged.
            if (alert != null)
            {
                RaiseOnSelectedItemChanged();
            }
        }

        /// <summary>
        /// Add alert into collection
        /// </summary>
        /// <param name="alerts"></param>
        public void AddAlerts(List<PortCallwithPortAlert> alerts)
        {
            // A null or empty list leaves the existing Alerts untouched rather than clearing it.
            // Otherwise the whole collection is replaced, and alerts shown before are dropped
            // without Cleanup.
            if (alerts != null && alerts.Any())
            {
                // The selection callback is wired before AddRange, so selection changes raised
                // while filling the collection also reach OnSelectedAlertChanged.
                Alerts = new PendingAlertCollection(base.NavigationContext)
                {
                    OnSelectedAlertChanged = OnSelectedAlertChanged,
                };

                Alerts.AddRange(alerts.Select(alert => new PortCallwithPortAlertViewModel(alert, base.NavigationContext)
                {
                    VesselId = this.VesselId
                }));

                // ToList copies the alerts so the loop runs over a snapshot. This step hooks each
                // alert's acknowledge change to this view model and sets VesselId a second time.
                Alerts.ToList().ForEach(alert =>
                {
                    alert.OnAcknowledgeChanged = RaiseOnHasAcknowledgeChanged;
                    alert.VesselId = this.VesselId;
                });
            }
        }

        /// <summary>
        /// Get answer list
        /// </summary>
        /// <param name="alertId">Alert Id</param>
        /// <returns></returns>
        public List<QuestionDetailsResponse> GetAnswerList(string alertId)
        {
            // Returns null, not an empty list, when Alerts is null, no alert has this id, or the
            // matched alert has no QuestionsList. Callers must check for null.
            if (Alerts != null && Alerts.Any(x => x.AlertId == alertId))
            {
                var alert = Alerts.FirstOrDefault(x => x.AlertId == alertId);
                if (alert != null && alert.QuestionsList != null)
                {
                    // Only questions without an MqaId get a SourceId and an MqaParam1. Questions
                    // that already carry an MqaId keep their values. Every stamped question gets
                    // the same JSON built from this alert id.
                    alert.QuestionsList.Where(x => string.IsNullOrWhiteSpace(x.MqaId)).ForEach(x =>
                    {
                        x.SourceId = alert.ActivityId;
                        x.MqaParam1 = ConvertDataToJson(alertId);
                    });

                    // The projection is built after the stamping above, so the returned entities
                    // carry the new SourceId and MqaParam1.
                    return alert.QuestionsList.Select(x => x.Entity).ToList();
                }
            }

            return null;
        }

        /// <summary>
        /// Convert answer data to json 
        /// </summary>
        /// <param name="alertId">alert id</param>
        /// <returns>Alert Json</returns>
        private string ConvertDataToJson(string alertId)
        {
            // Stays null for a null, empty or whitespace alert id, so MqaParam1 is then set to
            // null.
            string alertJson = null;

            if (!string.IsNullOrWhiteSpace(alertId))
            {
                var alert = new AnswerAdditionalDetail
                {
                    AldId = alertId
                };

                alertJson = JsonConvert.SerializeObject(alert);
            }

            return alertJson;
        }

        /// <summary>
        /// Find any alert that are acknowledged
        /// </summary>
        /// <returns></returns>
        public bool HasAnyAcknowledged()
        {
            return Alerts != null && Alerts.Any(alert => alert.HasAcknowledge);
        }

        /// <summary>
        /// Verify if all alert are acknowledged
        /// </summary>
        /// <returns></returns>
        public bool HasAllAlertAcknowledged()
        {
            // Alerts already acknowledged are ignored. The result is true only if every alert
            // still pending is ticked. With no alerts, or none pending, the result is true.
            if (Alerts != null && Alerts.Any(alert => !alert.IsAlertAcknowledged))
            {
                return
                    Alerts
                        .Where(alert => !alert.IsAlertAcknowledged)
                        .All(alert => alert.HasAcknowledge);
            }

            return true;
        }

        /// <summary>
        /// Additional actions to be perform when acknowledged is changed.
        /// </summary>
        private void RaiseOnHasAcknowledgeChanged()
        {
            if (OnHasAcknowledgeChanged != null)
            {
                OnHasAcknowledgeChanged();
            }
        }

        /// <summary>
        /// To Be called when unselecting the alerts
        /// </summary>
        public void UnselectAlerts()
        {
            if (Alerts != null && Alerts.SelectedItem != null)
            {
                Alerts.SelectedItem = null;
            }
        }

        /// <summary>
        /// This is invoked with no arguments whenever any alert's acknowledge state changes.
        /// </summary>
        public Action OnHasAcknowledgeChanged;

        /// <summary>
        /// Raise on selected item changed
        /// </summary>
        private void RaiseOnSelectedItemChanged()
        {
            if (OnSelectedItemChanged != null)
            {
                OnSelectedItemChanged(this);
            }
        }

        /// <summary>
        /// Verify if there are any alert not acknowledged
        /// </summary>
        /// <returns></returns>
        public bool HasAnyPendingAlert()
        {
            return _alerts != null && _alerts.Any(alert => !alert.IsAlertAcknowledged);
        }

        /// <summary>
        /// Verify if there are any alert
        /// </summary>
        /// <returns></returns>
        public bool HasAnyAlert()
        {
            return _alerts != null && _alerts.Any();
        }

        /// <summary>
        /// get alert id to acknowledge
        /// </summary>
        /// <returns></returns>
        public List<String> GetAlertIds()
        {
            // With nothing ticked, this returns a new empty list, never null.
            if (_alerts != null && _alerts.Any(alert => alert.HasAcknowledge))
            {
                return _alerts.Where(alert => alert.HasAcknowledge)
                    .Select(alert => alert.AlertId).ToList();
            }

            return new List<String>();
        }

        /// <summary>
        /// Select default alert
        /// </summary>
        public void SelectDefaultAlert()
        {
            if (_alerts != null && _alerts.Any())
            {
                // The first alert in collection order becomes the selection. This raises
                // OnSelectedItemChanged through the collection callback.
                _alerts.SelectedItem = _alerts.FirstOrDefault();
            }
        }

        /// <summary>
        /// Clean up
        /// </summary>
        public override void Cleanup()
        {
            // Each alert is cleaned up first, then the collection itself, then the field is set to
            // null. The field is written directly, so no property change is raised. After Cleanup,
            // every Has* query returns its no-alerts result.
            if (_alerts != null)
            {
                _alerts.ForEach(x => x.Cleanup());
                _alerts.Cleanup();
                _alerts = null;
            }

            // OnSelectedItemChanged is not cleared here, so a subscriber to it stays referenced.
            OnHasAcknowledgeChanged = null;

            base.Cleanup();
        }

    }
}
