/*
 * Hosts a risk assessment as an "HSE" tab. Refresh copies the navigation parameter into fields and
 * turns its SharedObject into a MappedRiskAssessmentDetail. It then starts, without awaiting, the
 * one-time creation and loading of a child RiskAssessmentViewModel. The child's ExternalChanges
 * are relayed through this tab's ExternalChanges. SaveAsync acts only when the child reports
 * updates. It then either hands a copy of the save request to the OnRiskAssessmentSave callback,
 * or saves through the child, shows an alert and runs SaveAction on success. Cleanup disposes of
 * the child and drops all callbacks.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using System;
using System.Threading.Tasks;
using RiskAssessment = EvraTo.DataServices.Shared.Enumerations.Vessel.RiskAssessment;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{

    public class LinkHseAssessmentTabViewModel : TabItemViewModel<PMSNavigationParameter>
    {
        /// <summary>
        /// Raised whenever the child raises its ExternalChanges. Null is allowed.
        /// </summary>
        public Action ExternalChanges;
        private Action<object> _onRiskAssessmentSave;
        private Action _onSaveAction;
        private string _vesselId;
        private string _sourceId;
        private string _mlaSourceId;
        private bool _isViewMode;
        private bool _skipDefault;
        private bool _isFromBreakInPassage;
        private string _mlaIdSource;
        /// <summary>
        /// Captured in Refresh and applied to the child only when the child is first created.
        /// </summary>
        private MappedRiskAssessmentDetail _mappedRisk;
        private RiskAssessmentViewModel _riskAssessment;

        public RiskAssessmentViewModel RiskAssessment
        {
            get
            {
                return _riskAssessment;
            }
            set
            {
                Set(() => this.RiskAssessment, ref _riskAssessment, value);
            }
        }

        public LinkHseAssessmentTabViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters = null)
            : base(navigationContext, "HSE", true, true)
        {
            // Stores the parameter, but the fields are read from whatever parameter Refresh later
            // receives.
            Parameter = parameters;
        }
        /// <summary>
        /// Uses a design-time navigation context.
        /// </summary>
        public LinkHseAssessmentTabViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), "HSE", true, true)
        {
        }
        public override void Refresh(PMSNavigationParameter parameter)
        {
            // A null parameter keeps the earlier field values but still goes on to initialise the
            // child.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _sourceId = parameter.SourceId;
                _mlaIdSource = parameter.SourceTypeId;
                _onRiskAssessmentSave = parameter.OnRiskAssessmentSave;
                _isViewMode = parameter.IsInViewMode;
                _skipDefault = parameter.SkipDefault;
                _onSaveAction = parameter.SaveAction;
                _isFromBreakInPassage = parameter.IsFromBreakInPassage;
                _mappedRisk = GetRiskAssessment(parameter.SharedObject);
            }
            // The task is not awaited, so Refresh returns before the child finishes loading. The
            // busy count set inside covers that gap.
            var task = InitialiseRiskAssessment();
            base.Refresh(parameter);
        }
        private async Task InitialiseRiskAssessment()
        {

            // The child is built only once. Later refreshes with different vessel or source values
            // leave the existing child unchanged.
            if (RiskAssessment == null)
            {
                RiskAssessment = new RiskAssessmentViewModel(NavigationContext, _vesselId, _sourceId, _mlaIdSource, false, _skipDefault);
                RiskAssessment.IsViewMode = _isViewMode;
                // Subscribed before the child's Refresh, so changes made while it loads are
                // relayed too.
                RiskAssessment.ExternalChanges += RaiseCommandChanges;
                RiskAssessment.MappedRiskAssessmentDetailEntity = _mappedRisk;
                RiskAssessment.IsFromBreakInPassage = _isFromBreakInPassage;
                AddIsBusy();
                try
                {
                    await RiskAssessment.Refresh();
                }
                finally
                {
                    // In finally, so the busy count is released even if the child's Refresh
                    // throws.
                    RemoveIsBusy();
                }
            }
        }
        private MappedRiskAssessmentDetail GetRiskAssessment(object sharedObject)
        {
            // Exact type match only, so a subclass of the request yields null. The JSON round trip
            // below produces a separate copy of the lists.
            if (sharedObject != null && sharedObject.GetType() == typeof(SaveRiskAssessmentDetailRequest))
            {
                var sharedData = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveRiskAssessmentDetailRequest>(Newtonsoft.Json.JsonConvert.SerializeObject(sharedObject));
                return new MappedRiskAssessmentDetail
                {
                    AdditionalHazardList = sharedData.AdditionalHazardDetailList,
                    RiskAssessments = sharedData.RiskAssessmentDetailList,
                };
            }
            return null;
        }
        private void RaiseCommandChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        public async Task SaveAsync()
        {
            // Without a child, or without updates, the method does nothing: no alert and no
            // callback.
            if (RiskAssessment != null && RiskAssessment.IsRiskAsessmentUpdated())
            {
                // When a callback is present, persistence is left to the caller, with no busy
                // indicator and no alert.
                if (_onRiskAssessmentSave != null)
                {
                    RaiseOnRiskAssessmentSave(RiskAssessment.GetSaveRequest());
                }
                else
                {
                    AddIsBusy();
                    UpdateResponse<bool> response;
                    try
                    {
                        response = await RiskAssessment.SaveRiskAssessmentDetail();
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A null response and a false result are both reported as failure.
                    if (response != null && response.Result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Infomation, "Risk assessment details saved successfully.");
                        // SaveAction runs only after a successful save.
                        if (_onSaveAction != null)
                        {
                            _onSaveAction();
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save risk assessment details.");

                    }
                }
            }
        }
        private void RaiseOnRiskAssessmentSave(SaveRiskAssessmentDetailRequest request)
        {
            if (request != null && _onRiskAssessmentSave != null)
            {
                // The callback receives a JSON-cloned copy, so later edits in the child do not
                // change the request it holds.
                _onRiskAssessmentSave(Newtonsoft.Json.JsonConvert.DeserializeObject<SaveRiskAssessmentDetailRequest>(Newtonsoft.Json.JsonConvert.SerializeObject(request)));
            }
        }
        /// <summary>
        /// Must be called only after Refresh has created RiskAssessment. The source type goes to
        /// _mlaSourceId, not the _mlaIdSource used when the child is built.
        /// </summary>
        public void SetSourceAndSourceTypeIdForRA(string sourceId, string mlaIdSource)
        {
            _sourceId = sourceId;
            _mlaSourceId = mlaIdSource;
            RiskAssessment.SetSourceAndSourceTypeId(sourceId, _mlaSourceId);
        }
        public override void Cleanup()
        {
            if (_riskAssessment != null)
            {
                _riskAssessment.Cleanup();
                // Clearing the field lets a later InitialiseRiskAssessment build a fresh child.
                _riskAssessment = null;
            }

            _onSaveAction = null;
            _onRiskAssessmentSave = null;
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
