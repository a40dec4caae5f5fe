/*
 * Builds the Job Safety Analysis list-and-detail screen and turns each incoming navigation
 * parameter into a JobSafetyAnalysisStartParameter before passing it to the base list-detail
 * refresh. Refresh first runs the raw parameter through ViewModelLocator.ParameterTransform to get
 * a keyed collection, then fills a fresh start parameter from it. In vessel view the vessel
 * identity comes from the module service's vessel details; otherwise it comes from the parameter's
 * "VesselId" entry and is also pushed into the detail view model. The side list and detail are
 * built by factory overrides over the same NavigationContext, and Cleanup releases the start
 * parameter before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Hosts the side list of start items and a single JobSafetyAnalysisStartItemViewModel detail,
    /// and forwards navigation filters to them.
    /// </summary>
    public class JobSafetyAnalysisListDetailViewModel : ListDetailViewModel<JsaJobDetailResponseViewModel>
    {
        #region Members

        /// <summary>
        /// Rebuilt on every Refresh and released in Cleanup, so it only ever holds the filters of
        /// the latest navigation.
        /// </summary>
        private JobSafetyAnalysisStartParameter _startParameter;
        /// <summary>
        /// Set only in the non-vessel-view branch of Refresh, from the same values that go into the
        /// selected vessel.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        #endregion

        /// <summary>
        /// Passes the same caption for both text arguments, plus a geometry resource icon, to the
        /// base list-detail view model.
        /// </summary>
        public JobSafetyAnalysisListDetailViewModel() :
            base("Job Safety Analysis", "Job Safety Analysis", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
        }

        #region Methods

        /// <summary>
        /// Being async void, callers cannot await it, and base.Refresh runs only once the parameter
        /// transform has finished. A value of the wrong type under a key that is cast, such as a
        /// bool flag, throws inside this method.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // The transform may yield null, and each branch checks for that before reading keys.
            var param = await ViewModelLocator.ParameterTransform.Transform(parameter);

            // A new instance each time keeps flags from an earlier navigation out of this one, and
            // each absent key below is also reset explicitly.
            _startParameter = new JobSafetyAnalysisStartParameter();
            _startParameter.SelectedVessel = new UserMenuItem();

            // In vessel view the vessel is fixed by the module's current vessel details, so no
            // "VesselId" key is read.
            if (IsVesselView)
            {
                // When no vessel details or only a blank id are present, the start parameter keeps
                // an empty SelectedVessel and no parameter keys are read at all.
                if(VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _startParameter.SelectedVessel.Identifier = VMService.ModuleService.VesselDetails.VesselId;
                    _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
                    if (param != null)
                    {
                        // Example: with no "IsFromVesselDashboard" key the flag is false; with a
                        // boxed true it is true.
                        _startParameter.IsFromVesselDashboard = param.ContainsKey("IsFromVesselDashboard")
                            ? (bool)param["IsFromVesselDashboard"]
                            : false;
                        // Convert.ToString turns whatever object is stored into text, and a
                        // missing key leaves the display text null.
                        _startParameter.SelectedVessel.DisplayText = param.ContainsKey("VesselName") ? Convert.ToString(param["VesselName"]) : null;
                        if (param.ContainsKey("JSAStatus"))
                        {
                            // A null status, rather than a default enum value, marks that no
                            // single status was passed.
                            _startParameter.SelectedJSAStatus = (JSAStatus)param["JSAStatus"];
                        }
                        else
                        {
                            _startParameter.SelectedJSAStatus = null;
                        }
                        if (param.ContainsKey("JSAStatusList"))
                        {
                            // The cast keeps the caller's list reference, so the start parameter
                            // and the caller share one list.
                            _startParameter.SelectedJSAStatusList = (List<JSAStatus>)param["JSAStatusList"];
                        }
                        else
                        {
                            _startParameter.SelectedJSAStatusList = null;
                        }
                        if (param.ContainsKey("SelectedRiskAssessment"))
                        {
                            _startParameter.RiskAssessmentType = (RiskAssessment)param["SelectedRiskAssessment"];
                        }
                        else
                        {
                            _startParameter.RiskAssessmentType = null;
                        }
                        
                        if (param.ContainsKey("JobId"))
                        {
                            // The as operator yields null for a non-string value instead of
                            // throwing, unlike the bool and enum casts around it.
                            _startParameter.SelectedJobId = param["JobId"] as string;
                        }
                        else
                        {
                            _startParameter.SelectedJobId = null;
                        }
                        if (param.ContainsKey("IsClosureClicked"))
                        {
                            _startParameter.IsClosureClicked = (bool)param["IsClosureClicked"];
                        }
                        else
                        {
                            _startParameter.IsClosureClicked = false;
                        }
                        if (param.ContainsKey("IsFromPendingActions"))
                        {
                            _startParameter.IsFromPendingActions = (bool)param["IsFromPendingActions"];
                        }
                        else
                        {
                            _startParameter.IsFromPendingActions = false;
                        }
                        if (param.ContainsKey("IsFromOpenTaskCount"))
                        {
                            _startParameter.IsFromOpenTaskCount = (bool)param["IsFromOpenTaskCount"];
                        }
                        else
                        {
                            _startParameter.IsFromOpenTaskCount = false;
                        }
                        if (param.ContainsKey("IsFromOverviewCompletedJobs"))
                        {
                            _startParameter.IsFromOverviewCompletedJobs = (bool)param["IsFromOverviewCompletedJobs"];
                        }
                        else
                        {
                            _startParameter.IsFromOverviewCompletedJobs = false;
                        }
                        // The key name "IsVesselClickedKey" differs from the property name, so
                        // both must stay in step with the sender.
                        _startParameter.IsVesselclicked = param.ContainsKey("IsVesselClickedKey") ? (bool)param["IsVesselClickedKey"] : false;
                        if (param.ContainsKey("IsSelectAllStatus"))
                        {
                            _startParameter.IsSelectAllStatus = (bool)param["IsSelectAllStatus"];
                        }
                        else
                        {
                            _startParameter.IsSelectAllStatus = false;
                        }
                        if (param.ContainsKey("SearchText"))
                        {
                            _startParameter.JsaSearchText = Convert.ToString(param["SearchText"]); 
                        }
                        else
                        {
                            _startParameter.JsaSearchText = null;
                        }
                        // Only the presence of the key matters: "RiskReduced" mapped to false
                        // still sets the flag to true.
                        if (param.ContainsKey("RiskReduced"))
                        {
                            _startParameter.IsRiskReducedClicked = true;
                        }
                        else
                        {
                            _startParameter.IsRiskReducedClicked = false;
                        }
                    }
                }
            }
            else
            {
                // With a null parameter nothing is filled here, yet the empty SelectedVessel is
                // still handed to the detail after this block.
                if (param != null)
                {
                    // The vessel id is read straight from the indexer without a presence check and
                    // is kept in both the selected vessel and _vesselId.
                    _startParameter.SelectedVessel.Identifier = _vesselId = Convert.ToString(param["VesselId"]);
                    _startParameter.SelectedVessel.DisplayText = _vesselName = param.ContainsKey("VesselName") ? Convert.ToString(param["VesselName"]) : null;
                    _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
                    // From here on the keys are handled as in the vessel-view branch, with status
                    // list and risk assessment read in a different order that does not change the
                    // result.
                    _startParameter.IsFromVesselDashboard = param.ContainsKey("IsFromVesselDashboard")
                                ? (bool)param["IsFromVesselDashboard"]
                                : false;
                    if(param.ContainsKey("JSAStatus"))
                    {
                        _startParameter.SelectedJSAStatus = (JSAStatus)param["JSAStatus"];
                    }
                    else
                    {
                        _startParameter.SelectedJSAStatus = null;
                    }
                    if (param.ContainsKey("SelectedRiskAssessment"))
                    {
                        _startParameter.RiskAssessmentType = (RiskAssessment)param["SelectedRiskAssessment"];
                    }
                    else
                    {
                        _startParameter.RiskAssessmentType = null;
                    }
                    if (param.ContainsKey("JSAStatusList"))
                    {
                        _startParameter.SelectedJSAStatusList = (List<JSAStatus>)param["JSAStatusList"];
                    }
                    else
                    {
                        _startParameter.SelectedJSAStatusList = null;
                    }
                    if (param.ContainsKey("JobId"))
                    {
                        _startParameter.SelectedJobId = param["JobId"] as string;
                    }
                    else
                    {
                        _startParameter.SelectedJobId = null;
                    }
                    if (param.ContainsKey("IsClosureClicked"))
                    {
                        _startParameter.IsClosureClicked = (bool)param["IsClosureClicked"];
                    }
                    else
                    {
                        _startParameter.IsClosureClicked = false;
                    }
                    if (param.ContainsKey("IsFromPendingActions"))
                    {
                        _startParameter.IsFromPendingActions = (bool)param["IsFromPendingActions"];
                    }
                    else
                    {
                        _startParameter.IsFromPendingActions = false;
                    }
                    if (param.ContainsKey("IsFromOpenTaskCount"))
                    {
                        _startParameter.IsFromOpenTaskCount = (bool)param["IsFromOpenTaskCount"];
                    }
                    else
                    {
                        _startParameter.IsFromOpenTaskCount = false;
                    }
                    if (param.ContainsKey("IsFromOverviewCompletedJobs"))
                    {
                        _startParameter.IsFromOverviewCompletedJobs = (bool)param["IsFromOverviewCompletedJobs"];
                    }
                    else
                    {
                        _startParameter.IsFromOverviewCompletedJobs = false;
                    }
                    _startParameter.IsVesselclicked = param.ContainsKey("IsVesselClickedKey") ? (bool)param["IsVesselClickedKey"] : false;
                    if (param.ContainsKey("IsSelectAllStatus"))
                    {
                        _startParameter.IsSelectAllStatus = (bool)param["IsSelectAllStatus"];
                    }
                    else
                    {
                        _startParameter.IsSelectAllStatus = false;
                    }
                    if (param.ContainsKey("SearchText"))
                    {
                        _startParameter.JsaSearchText = Convert.ToString(param["SearchText"]);
                    }
                    else
                    {
                        _startParameter.JsaSearchText = null;
                    }
                    if (param.ContainsKey("RiskReduced"))
                    {
                        _startParameter.IsRiskReducedClicked = true;
                    }
                    else
                    {
                        _startParameter.IsRiskReducedClicked = false;
                    }
                    // Date filters are read only outside vessel view, and when absent the values
                    // set by the fresh start parameter stay in place.
                    if (param.ContainsKey("FromDate"))
                    {
                        _startParameter.FromDate = Convert.ToDateTime(param["FromDate"]);
                    }
                    if (param.ContainsKey("ToDate"))
                    {
                        _startParameter.ToDate = Convert.ToDateTime(param["ToDate"]);
                    }
                }
                ((JobSafetyAnalysisStartItemViewModel)this.Detail).SelectedVessel = _startParameter.SelectedVessel;
            }
            // The base refresh receives the built start parameter, not the raw navigation
            // parameter.
            base.Refresh(_startParameter);
        }

        /// <summary>
        /// The side list shares this screen's NavigationContext with the detail created below.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            return new JobSafetyAnalysisStartItemsViewModel(NavigationContext);
        }

        /// <summary>
        /// Refresh casts Detail to JobSafetyAnalysisStartItemViewModel outside vessel view, so the
        /// detail created here must keep that type.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new JobSafetyAnalysisStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// The null check lets Cleanup run before any Refresh, or a second time, without touching a
        /// released start parameter.
        /// </summary>
        public override void Cleanup()
        {
            if(_startParameter != null)
            {
                _startParameter.Cleanup();
                // Clearing the field lets a later Refresh build a new start parameter instead of
                // reusing the cleaned one.
                _startParameter = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
