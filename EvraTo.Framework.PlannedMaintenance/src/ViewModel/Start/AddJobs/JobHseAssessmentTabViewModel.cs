/*
 * Backs the HSE assessment tab of a job. It holds the tab's list of assessments, tracks the
 * selected one and exposes add and edit commands; edit is enabled only while something is
 * selected. The runtime constructor creates the list and seeds it with one hard-coded sample
 * assessment, and the parameterless constructor does so only in design mode. Cleanup tears down
 * the list, the selection and both cached commands before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobHseAssessmentTabViewModel : TabItemViewModel
    {
        private SpecialisedObservableCollection<DummyEntityViewModel> _hseAssessmentList;
        public SpecialisedObservableCollection<DummyEntityViewModel> HseAssessmentList
        {
            get { return _hseAssessmentList; }
            set { Set(() => HseAssessmentList, ref _hseAssessmentList, value); }
        }

        private DummyEntityViewModel _selectedHseAssessment;
        public DummyEntityViewModel SelectedHseAssessment
        {
            get { return _selectedHseAssessment; }
            set
            {
                // Only a real change of selection re-queries whether Edit can run.
                if (Set(() => SelectedHseAssessment, ref _selectedHseAssessment, value))
                {
                    OnSelectedHseAssessmentChanged();
                }
            }
        }

        /// <summary>
        /// Creates the list before GetHseAssessmentDetails, which adds nothing to a null list.
        /// </summary>
        public JobHseAssessmentTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty)
            : base(navigtionContext, "HSE ASSESSMENT", canChangeTabOnDirty, true)
        {
            HseAssessmentList = new SpecialisedObservableCollection<DummyEntityViewModel>();
            GetHseAssessmentDetails();
        }

        /// <summary>
        /// Outside design mode, this constructor leaves HseAssessmentList null.
        /// </summary>
        public JobHseAssessmentTabViewModel()
            : base(NavigationContext.DesignContext(), "HSE ASSESSMENT", true)
        {
            if (IsInDesignMode)
            {
                HseAssessmentList = new SpecialisedObservableCollection<DummyEntityViewModel>();
                GetHseAssessmentDetails();
            }
        }

        #region Commands

        private RelayCommand _addHseAssessmentCommand;
        public RelayCommand AddHseAssessmentCommand
        {
            get
            {
                // Add has no CanExecute check, so it is always enabled.
                return _addHseAssessmentCommand ??
                    (_addHseAssessmentCommand = new RelayCommand(AddHseAssessment));
            }
        }

        private RelayCommand _editHseAssessmentCommand;
        public RelayCommand EditHseAssessmentCommand
        {
            get
            {
                // Created once and cached, so OnSelectedHseAssessmentChanged raises
                // CanExecuteChanged on the instance the view holds.
                return _editHseAssessmentCommand ??
                    (_editHseAssessmentCommand = new RelayCommand(EditHseAssessment, CanEditHseAssessment));
            }
        }

        #endregion

        #region Methods

        private void OnSelectedHseAssessmentChanged()
        {
            EditHseAssessmentCommand.RaiseCanExecuteChanged();
        }

        private void AddHseAssessment()
        {
        }

        private bool CanEditHseAssessment()
        {
            return SelectedHseAssessment != null;
        }

        private void EditHseAssessment()
        {
        }

        #endregion

        /// <summary>
        /// Appends one fixed sample entry; calling it again adds a duplicate.
        /// </summary>
        private void GetHseAssessmentDetails()
        {
            if (HseAssessmentList != null)
            {
                HseAssessmentList.Add(new DummyEntityViewModel
                {
                    SerialNumber = 1,
                    HseAssessmentDate = DateTime.Now,
                    HseHazard = "Accidental start of main engine.",
                    ImpactIdentifier = "",
                    ImpactDescription = "Low",
                    LikelihoddIdentifier = "",
                    LikelihoodDescription = "Low",
                    RiskType = "Low to Medium : Acceptable - Action should be considered",
                    RiskLevel = 2,
                    ControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                    ResponsibilityIdentifier = "",
                    ResponsibilityDescription = "2ND ENG",
                    IsRequired = false,
                    RiskColor = KPI.Yellow
                });
            }
        }

        public override void Cleanup()
        {
            if (HseAssessmentList != null)
            {
                HseAssessmentList.CleanupItems();
                HseAssessmentList.Clear();
                HseAssessmentList.Cleanup();
                HseAssessmentList = null;
            }
            // The selection is cleared before the command fields are nulled. The setter raises
            // CanExecuteChanged through EditHseAssessmentCommand, whose getter would otherwise
            // build a new command.
            if (SelectedHseAssessment != null)
            {
                SelectedHseAssessment.Cleanup();
                SelectedHseAssessment = null;
            }
            // With these fields nulled, the next access to either command property builds a fresh
            // command.
            if (_addHseAssessmentCommand != null)
            {
                _addHseAssessmentCommand = null;
            }
            if (_editHseAssessmentCommand != null)
            {
                _editHseAssessmentCommand = null;
            }

            base.Cleanup();
        }
    }
}
