/*
 * Holds the two free-text investigation findings of a causation tab, the analysis and the
 * evaluation/conclusion, and makes them required only when defect causation is mandatory. The
 * mandatory flag decides whether blank-text rules are registered, and whether IsValid and Validate
 * consult the base class at all. When the flag is false, both report success.
 */
#region using statements

using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Causation
{
    public partial class InvestigationFindingsSubTabViewModel : TabItemViewModel
    {
        public Action ExternalChanges;
        /// <summary>
        /// Set once in the constructor. Changing it later would not add or remove the rules that
        /// CreateValidation registered.
        /// </summary>
        private bool _isDefectCausationMandatory;
        private string _investigationAnalysis;
        private string _investigationConclusion;
        private bool _isViewMode;

        #region Constructor

        public override bool IsValid
        {
            get
            {
                // When causation is optional, the tab counts as valid even if base-class rules
                // would fail.
                if (_isDefectCausationMandatory)
                    return base.IsValid;
                else
                    return true;
            }
        }

        public InvestigationFindingsSubTabViewModel(INavigationContext context, bool isViewMode, bool isDefectCausationMandatory = false) 
                   : base(context, "INVESTIGATION  FINDING", true, false)
        {
            IsViewMode = isViewMode;
            // The flag must be stored before CreateValidation runs, because that method registers
            // rules only when the flag is true.
            _isDefectCausationMandatory = isDefectCausationMandatory;
            CreateValidation();
        }
        #endregion

        #region Initialization

        private void CreateValidation()
        {
            if (_isDefectCausationMandatory)
            {
                // Each rule returns an empty string for valid input and a message otherwise.
                // Whitespace-only text such as "  " counts as blank and yields "Analysis cannot be
                // blank."
                AddPropertyValidation<string>(() => InvestigationAnalysis, () =>
                      _isDefectCausationMandatory && string.IsNullOrWhiteSpace(InvestigationAnalysis)
                      ? string.Format("{0} cannot be blank.", "Analysis")
                      : string.Empty);

                AddPropertyValidation<string>(() => InvestigationConclusion, () =>
                      _isDefectCausationMandatory && string.IsNullOrWhiteSpace(InvestigationConclusion)
                      ? string.Format("{0} cannot be blank.", "Evaluation / Conclusion")
                      : string.Empty);
            }
        }

        public override bool Validate()
        {
            if (_isDefectCausationMandatory)
            {
                // IsTabValid is refreshed from the current IsValid result before the base
                // validation runs.
                IsTabValid = IsValid;
                return base.Validate();
            }
            else
                return true;
        }

        /// <summary>
        /// Writes both backing fields before raising either notification, so a listener reacting to
        /// the first already sees the new conclusion as well.
        /// </summary>
        public void InitialiseInvFindingsComments(string investigationAnalysis, string investigationConclusion)
        {
            _investigationAnalysis = investigationAnalysis;
            _investigationConclusion = investigationConclusion;

            RaisePropertyChanged(() => InvestigationAnalysis);
            RaisePropertyChanged(() => InvestigationConclusion);
        }

        #endregion

        private void RaiseCommandChanges()
        {
            AddIsDirty();
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        public string InvestigationAnalysis
        {
            get { return _investigationAnalysis; }
            set
            {
                _investigationAnalysis = value;
                RaisePropertyChanged(() => InvestigationAnalysis);
            }
        }

        public string InvestigationConclusion
        {
            get { return _investigationConclusion; }
            set
            {
                _investigationConclusion = value;
                RaisePropertyChanged(() => InvestigationConclusion);
            }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }
    }
}
