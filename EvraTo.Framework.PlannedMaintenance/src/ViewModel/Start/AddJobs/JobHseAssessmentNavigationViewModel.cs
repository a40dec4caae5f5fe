/*
 * Lets a user add or edit one HSE assessment. Picking an impact and a likelihood, each from a
 * fixed three-entry list, recomputes the assessment's risk type, level and colour, shows the risk
 * area, and re-checks whether Save may run. The constructor builds both lists and a blank
 * assessment. Refresh then either swaps in the assessment passed by the caller (edit) or stamps
 * the blank one with the current time and the logged-in user (add). Initialise creates the crew
 * rank lookup, and Cleanup tears down the lists, selections and lookup before the base cleanup.
 */
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Windows;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobHseAssessmentNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Options for the impact axis, filled once by GetImpactData with risk values 1 to 3.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityViewModel> _impactList;
        public SpecialisedObservableCollection<DummyEntityViewModel> ImpactList
        {
            get { return _impactList; }
            set { Set(() => ImpactList, ref _impactList, value); }
        }

        private DummyEntityViewModel _selectedImpact;
        public DummyEntityViewModel SelectedImpact
        {
            get { return _selectedImpact; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // impact neither recalculates the risk nor re-queries CanSave.
                if (Set(() => SelectedImpact, ref _selectedImpact, value))
                {
                    SetRiskLevel();
                    OnSelectionChanged();
                }
            }
        }

        private SpecialisedObservableCollection<DummyEntityViewModel> _likelihoodList;
        public SpecialisedObservableCollection<DummyEntityViewModel> LikelihoodList
        {
            get { return _likelihoodList; }
            set { Set(() => LikelihoodList, ref _likelihoodList, value); }
        }

        private DummyEntityViewModel _selectedLikelihood;
        public DummyEntityViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                if (Set(() => SelectedLikelihood, ref _selectedLikelihood, value))
                {
                    SetRiskLevel();
                    OnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Null until Initialise runs, and null again after Cleanup.
        /// </summary>
        private MarineRankLookupControlViewModel _rankLookup;
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Target of every SetRiskLevel write, so it must be non-null before either selection
        /// changes; that is why the constructor assigns it before the design-time selections.
        /// </summary>
        private DummyEntityViewModel _hseAsssessment;
        public DummyEntityViewModel HseAsssessment
        {
            get { return _hseAsssessment; }
            set { Set(() => HseAsssessment, ref _hseAsssessment, value); }
        }

        /// <summary>
        /// Stays false until both an impact and a likelihood are chosen; SetRiskLevel switches it
        /// back off when either is cleared.
        /// </summary>
        private bool _isRiskLevelVisible = false;
        public bool IsRiskLevelVisible
        {
            get { return _isRiskLevelVisible; }
            set { Set(() => IsRiskLevelVisible, ref _isRiskLevelVisible, value); }
        }

        public JobHseAssessmentNavigationViewModel() :
            base("Add/Edit HSE Assessment", "Add/Edit HSE Assessment", null)
        {
            // Both loaders build their list only while it is still null, so the repeated calls in
            // the design-mode branch below add nothing.
            GetImpactData();
            GetLikelihoodData();
            HseAsssessment = new DummyEntityViewModel();

            if (IsInDesignMode)
            {
                GetImpactData();
                GetLikelihoodData();
                // These selections run SetRiskLevel against the blank assessment created above.
                // The sample assessment then replaces it, so the sample keeps its own preset risk
                // fields.
                SelectedImpact = ImpactList.FirstOrDefault();
                SelectedLikelihood = LikelihoodList.FirstOrDefault();
                HseAsssessment = new DummyEntityViewModel
                {
                    SerialNumber = 1,
                    HseAssessmentDate = DateTime.Now,
                    HseHazard = "Accidental start of main engine.",
                    ImpactDescription = "Low",
                    LikelihoddIdentifier = "",
                    LikelihoodDescription = "Low",
                    ControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                    ResponsibilityIdentifier = "",
                    ResponsibilityDescription = "2ND ENG",
                    IsRequired = false,
                    ReportedBy = VMService.SecurityService.LoggedInUser,
                    RiskType = "Low to Medium : Acceptable - Action should be considered",
                    RiskLevel = 2
                };
            }
        }

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and then cached, so RaiseCanExecuteChanged reaches the
                // same instance the view is bound to.
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                    (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs after either selection changes, so the view asks CanSave again and enables or
        /// disables Save.
        /// </summary>
        private void OnSelectionChanged()
        {
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Maps the impact and likelihood pair to one of five risk bands written onto
        /// HseAsssessment. When either is missing, the risk area is only hidden, and the
        /// assessment's earlier risk fields stay as they were.
        /// </summary>
        private void SetRiskLevel()
        {
            if (SelectedImpact != null &&
                SelectedLikelihood != null)
            {
                IsRiskLevelVisible = true;
                // Each RiskValue in the shown lists is 1 to 3, so the total runs from 1 to 5. For
                // example, Medium impact (2) plus High likelihood (3) minus 1 gives 4, which is
                // "Medium to High", level 4, yellow.
                var riskTotal = SelectedImpact.RiskValue + SelectedLikelihood.RiskValue - 1;
                // A total outside 1 to 5 matches no case, so the risk fields stay unchanged while
                // the risk area still shows.
                switch (riskTotal)
                {
                    case 1:
                        {
                            HseAsssessment.RiskType = "Low Risk : Acceptable";
                            HseAsssessment.RiskLevel = 1;
                            HseAsssessment.RiskColor = KPI.Green;
                            break;
                        }

                    case 2:
                        {
                            HseAsssessment.RiskType = "Low to Medium : Acceptable - Action should be considered";
                            HseAsssessment.RiskLevel = 2;
                            HseAsssessment.RiskColor = KPI.Green;
                            break;
                        }

                    case 3:
                        {
                            HseAsssessment.RiskType = "Medium Risk : Action required";
                            HseAsssessment.RiskLevel = 3;
                            HseAsssessment.RiskColor = KPI.Yellow;
                            break;
                        }

                    case 4:
                        {
                            HseAsssessment.RiskType = "Medium to High : Action required";
                            HseAsssessment.RiskLevel = 4;
                            HseAsssessment.RiskColor = KPI.Yellow;
                            break;
                        }

                    case 5:
                        {
                            HseAsssessment.RiskType = "High Risk : Unacceptable";
                            HseAsssessment.RiskLevel = 5;
                            HseAsssessment.RiskColor = KPI.Red;
                            break;
                        }
                }
            }
            else
            {
                IsRiskLevelVisible = false;
            }
        }

        /// <summary>
        /// Save is enabled only when both axes have a selection; nothing else about the assessment
        /// is checked.
        /// </summary>
        private bool CanSave()
        {
            return SelectedImpact != null &&
                SelectedLikelihood != null;
        }

        private void GetImpactData()
        {
            if (ImpactList == null)
            {
                ImpactList = new SpecialisedObservableCollection<DummyEntityViewModel>();
                ImpactList.Add(new DummyEntityViewModel { RiskIdentifier = "Impact01", RiskValue = 1, RiskName = "Low" });
                ImpactList.Add(new DummyEntityViewModel { RiskIdentifier = "Impact02", RiskValue = 2, RiskName = "Medium" });
                ImpactList.Add(new DummyEntityViewModel { RiskIdentifier = "Impact03", RiskValue = 3, RiskName = "High" });
            }
        }

        private void GetLikelihoodData()
        {
            if (LikelihoodList == null)
            {
                LikelihoodList = new SpecialisedObservableCollection<DummyEntityViewModel>();
                LikelihoodList.Add(new DummyEntityViewModel { RiskIdentifier = "Likelihood01", RiskValue = 1, RiskName = "Low" });
                LikelihoodList.Add(new DummyEntityViewModel { RiskIdentifier = "Likelihood02", RiskValue = 2, RiskName = "Medium" });
                LikelihoodList.Add(new DummyEntityViewModel { RiskIdentifier = "Likelihood03", RiskValue = 3, RiskName = "High" });
            }
        }

        void Cancel()
        {
            this.Close();
        }

        void Save()
        {
        }

        #endregion

        #region Lookups

        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt;. Any other parameter, including null, skips
        /// the add/edit setup and only reaches the base refresh.
        /// </summary>
        protected override void Refresh(Object parameter)
        {
            var parameters = parameter as System.Collections.Generic.Dictionary<string, object>;
            if (parameters != null)
            {
                // The indexer throws if the dictionary lacks "HseAssessmentKey", and the cast
                // throws if the value is not a DummyEntityViewModel. A null value means add mode.
                var key = (DummyEntityViewModel)parameters["HseAssessmentKey"];

                if (key != null)
                {
                    Title = "Edit HSE Assessment";
                    // The caller's instance is used directly, so later risk recalculations write
                    // onto that same object.
                    HseAsssessment = key;
                }
                else
                {
                    // Add mode keeps the blank instance from the constructor and only stamps it
                    // with the current time and the logged-in user.
                    Title = "Add HSE Assessment";
                    HseAsssessment.HseAssessmentDate = DateTime.Now;
                    HseAsssessment.ReportedBy = VMService.SecurityService.LoggedInUser;
                }
            }

            base.Refresh(parameter);
        }

        protected override void Initialise()
        {
            // The lookup reports each pick through OnSelectedRankChanged.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            base.Initialise();
        }

        /// <summary>
        /// Each list has its items cleaned up, is emptied, is cleaned up itself and is then
        /// dropped, all before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ImpactList != null)
            {
                ImpactList.CleanupItems();
                ImpactList.Clear();
                ImpactList.Cleanup();
                ImpactList = null;
            }
            if (SelectedImpact != null)
            {
                // Clearing a selection goes through the setter, so SetRiskLevel hides the risk
                // area and Save's enabled state is re-queried.
                SelectedImpact = null;
            }
            if (LikelihoodList != null)
            {
                LikelihoodList.CleanupItems();
                LikelihoodList.Clear();
                LikelihoodList.Cleanup();
                LikelihoodList = null;
            }
            if (SelectedLikelihood != null)
            {
                SelectedLikelihood = null;
            }
            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
