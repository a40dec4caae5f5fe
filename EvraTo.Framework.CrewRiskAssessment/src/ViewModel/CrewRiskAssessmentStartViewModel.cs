/*
 * Hosts the job list and its detail pane. Refresh turns the incoming navigation value, either a
 * TorvalixNavigationParameter or a dictionary of named entries, into a new
 * CrewRiskAssessmentStartParameter. It fills in a default status filter, gives the vessel to the
 * detail view model, and passes the start parameter, not the raw value, to the base refresh.
 * CreateDetail and CreateSideList supply the detail and side list that the base list-detail
 * pattern works with. Cleanup disposes the start parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    public class CrewRiskAssessmentStartViewModel : ListDetailViewModel<EvraTo.Framework.Common.Module.ViewModelBase.TorvalixJobDetailResponseViewModel>
    {

        /// <summary>
        /// Built fresh on each Refresh; the previous instance is replaced, not cleaned up, at that
        /// point.
        /// </summary>
        private CrewRiskAssessmentStartParameter _startParameter;
        /// <summary>
        /// This field and _vesselName are set only on the dictionary path.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        public CrewRiskAssessmentStartViewModel()
            : base("Crew Risk Assessment", "Crew Risk Assessment", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
            if (IsInDesignMode)
            {
                // Gives the designer a navigation context, since no real one is hooked in at
                // design time.
                this.HookContext(Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        /// <summary>
        /// Accepts either an TorvalixNavigationParameter or a dictionary; any other value gives a start
        /// parameter with an empty vessel.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
            var navigationParameter = parameter as TorvalixNavigationParameter;
            // The vessel is always created, so later code can assign its fields without null
            // checks.
            _startParameter = new CrewRiskAssessmentStartParameter();
            _startParameter.SelectedVessel = new UserMenuItem();

            if (navigationParameter != null)
            {
                _startParameter.SelectedJobId = navigationParameter.JobId;
                _startParameter.SelectedVessel.Identifier = navigationParameter.VesselId;
                _startParameter.SelectedVessel.DisplayText = navigationParameter.VesselName;
                _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
            }

            // VesselId, VesselName and IsVesselClickedKey are read by indexer with no key check,
            // so callers must always supply them; the other keys are optional and default to false
            // or null. The casts are direct, so each value must be of the exact type cast to.
            if (parameterDictionary != null)
            {
                // Convert.ToString turns a null entry into an empty string, so the identifier is
                // never null on this path.
                this._vesselId = this._startParameter.SelectedVessel.Identifier = System.Convert.ToString(parameterDictionary["VesselId"]);
                this._vesselName = this._startParameter.SelectedVessel.DisplayText = System.Convert.ToString(parameterDictionary["VesselName"]);
                _startParameter.SelectedVessel.UserMenuItemType = UserMenuItemType.Vessel;
                this._startParameter.IsFromVesselDashboard = parameterDictionary.ContainsKey("IsFromVesselDashboard") ? (bool)parameterDictionary["IsFromVesselDashboard"] : false;
                if (parameterDictionary.ContainsKey("JSAStatus"))
                {
                    this._startParameter.SelectedJSAStatus = (TorvalixJobStatus)parameterDictionary["JSAStatus"];
                }
                else
                {
                    this._startParameter.SelectedJSAStatus = null;
                }
                if (parameterDictionary.ContainsKey("SelectedRiskAssessment"))
                {
                    this._startParameter.RiskAssessmentType = (RiskAssessment)parameterDictionary["SelectedRiskAssessment"];
                }
                else
                {
                    this._startParameter.RiskAssessmentType = null;
                }
                if (parameterDictionary.ContainsKey("JSAStatusList"))
                {
                    this._startParameter.SelectedJSAStatusList = (List<TorvalixJobStatus>)parameterDictionary["JSAStatusList"];
                }
                else
                {
                    this._startParameter.SelectedJSAStatusList = null;
                }
                if (parameterDictionary.ContainsKey("JobId"))
                {
                    // A JobId that is not a string becomes null instead of failing the cast.
                    this._startParameter.SelectedJobId = parameterDictionary["JobId"] as string;
                }
                else
                {
                    this._startParameter.SelectedJobId = null;
                }
                this._startParameter.IsVesselclicked = (bool)parameterDictionary["IsVesselClickedKey"];
            }
            // Without an explicit list, the filter covers every job status except CancelByOffice
            // and Closed, e.g. when the parameter was a TorvalixNavigationParameter or the
            // dictionary had no JSAStatusList.
            if (_startParameter.SelectedJSAStatusList == null)
            {
                var ignoreTorvalixJobStatusList = new List<TorvalixJobStatus>() { TorvalixJobStatus.CancelByOffice, TorvalixJobStatus.Closed };
                _startParameter.SelectedJSAStatusList = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<TorvalixJobStatus>().Where(status => !ignoreTorvalixJobStatusList.Contains(status)).ToList();
            }
            ((CrewRiskAssessmentStartItemViewModel)Detail).SelectedVessel = _startParameter.SelectedVessel;
            base.Refresh(_startParameter);
        }
        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            return new CrewRiskAssessmentStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new CrewRiskAssessmentStartItemsViewModel(NavigationContext);
        }
        public override void Cleanup()
        {
            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }
            base.Cleanup();
        }
    }
}
