/*
 * Tab titled "ASSIGNED & EXCLUDED" that shows which vessels a compliance template is assigned to
 * and which are excluded. It fetches nothing itself: a caller stores raw lists through
 * `SetAssignedExcludedDetails`, and `Refresh` wraps them into the two observable collections.
 * `Initialise` must run before `Refresh` so that those collections exist for `AddRange`. The
 * single `IsAssignedDetailsVisible` flag switches the view between the two lists.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Assigned
{
    public class NewComplianceTemplateMaintainerAssignedViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields
        /// <summary>
        /// Raw lists kept exactly as the caller passed them. They are read only on the next
        /// `Refresh`.
        /// </summary>
        List<ComplianceTemplateVesselDetails> _assignedVesselDetails;
        List<ComplianceTemplateExcludedVesselDetails> _excludedVesselDetails;
		private SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel> _assignedDetails;
		private SpecialisedObservableCollection< ComplianceTemplateExcludedVesselDetailsViewModel> _excludedDetails;
		/// <summary>
		/// True shows the assigned list and false shows the excluded list; every `Refresh` sets it
		/// back to true.
		/// </summary>
		private bool _isAssignedDetailsVisible;
        private RelayCommand _showAssignedDetailsCommand;
        private RelayCommand _showExcludedDetailsCommand;
        #endregion Fields

        #region Properties
        public SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel> AssignedDetails
        {
			get
			{
				return _assignedDetails;
			}

			set
			{
				Set(() => AssignedDetails, ref _assignedDetails, value);
			}
		}

        public SpecialisedObservableCollection<ComplianceTemplateExcludedVesselDetailsViewModel> ExcludedDetails
        {
			get
			{
				return _excludedDetails;
			}

			set
			{
				Set(() => ExcludedDetails, ref _excludedDetails, value);
			}
		}

        public bool IsAssignedDetailsVisible
        {
			get
			{
				return _isAssignedDetailsVisible;
			}

			set
			{
				Set(() => IsAssignedDetailsVisible, ref _isAssignedDetailsVisible, value);
			}
		}


        public RelayCommand ShowAssignedDetailsCommand
        {
            get
            {
                // Created without a can-execute check, so the command is always enabled.
                return _showAssignedDetailsCommand ?? (_showAssignedDetailsCommand = new RelayCommand(ShowAssignedDetailsSettings));
            }
        }
		
		public RelayCommand ShowExcludedDetailsCommand
        {
            get
            {
                return _showExcludedDetailsCommand ?? (_showExcludedDetailsCommand = new RelayCommand(ShowExcludedDetailsSettings));
            }
        }
        #endregion Properties


        #region Constructor	
        public NewComplianceTemplateMaintainerAssignedViewModel(INavigationContext navigationContext) : base(navigationContext, "ASSIGNED & EXCLUDED")
        {

        }

        #endregion Constructor

        #region Tabs Methods
        public override void Initialise()
        {
            // Both collections are replaced with empty instances, which discards anything shown
            // before.
            AssignedDetails = new SpecialisedObservableCollection<ComplianceTemplateVesselDetailsViewModel>();
            ExcludedDetails = new SpecialisedObservableCollection<ComplianceTemplateExcludedVesselDetailsViewModel>();
        }

        /// <summary>
        /// Skips the rebuild when the summary is null or its `TemplateId` is blank, and the
        /// previous contents stay on screen. The view still switches to the assigned list in every
        /// case. For example, a user viewing the excluded list who triggers a refresh is returned
        /// to the assigned list.
        /// </summary>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if(parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                GetAssignedDetailsAsync(GetCurrentCancellationToken());
                GetExcludedDetailsAsync(GetCurrentCancellationToken());
            }
            ShowAssignedDetailsSettings();
        }
        #endregion Tabs Methods

        /// <summary>
        /// Only stores the lists, so call it before `Refresh` for them to appear. Null is accepted
        /// and results in an empty list.
        /// </summary>
        public void SetAssignedExcludedDetails(List<ComplianceTemplateVesselDetails> assignedDetails, List<ComplianceTemplateExcludedVesselDetails> excludedDetails)
        {
            _assignedVesselDetails = assignedDetails;
            _excludedVesselDetails = excludedDetails;
        }

        #region Methods	
        /// <summary>
        /// Clears the collection, then refills it with one wrapper per raw entry. A null or empty
        /// raw list leaves the collection empty.
        /// </summary>
        private void GetAssignedDetailsAsync(CancellationToken token)
        {
            if(AssignedDetails != null)
            {
                AssignedDetails.Clear();
            }

            if (_assignedVesselDetails != null && _assignedVesselDetails.Any())
            {
                AssignedDetails.AddRange(
                                    _assignedVesselDetails.Select(x => new ComplianceTemplateVesselDetailsViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Works the same way as the assigned-list rebuild, but uses the excluded vessel entries.
        /// </summary>
        private void GetExcludedDetailsAsync(CancellationToken token)
        {
            if (ExcludedDetails != null)
            {
                ExcludedDetails.Clear();
            }

            if(_excludedVesselDetails != null && _excludedVesselDetails.Any())
            {
                ExcludedDetails.AddRange(
                                    _excludedVesselDetails.Select(x => new ComplianceTemplateExcludedVesselDetailsViewModel(x, NavigationContext)).ToList());
            }
        }

		private void ShowAssignedDetailsSettings()
        {
            IsAssignedDetailsVisible = true;
        }

		private void ShowExcludedDetailsSettings()
        {
            IsAssignedDetailsVisible = false;
        }

        public override void Cleanup()
        {
            // Each item is cleaned up before the collection is cleared and set to null.
            if (ExcludedDetails != null)
            {
                ExcludedDetails.CleanupItems();
                ExcludedDetails.Clear();
                ExcludedDetails = null;
            }
            if (AssignedDetails != null)
            {
                AssignedDetails.CleanupItems();
                AssignedDetails.Clear();
                AssignedDetails = null;
            }

            // The commands are dropped, so any later access recreates them.
            _showAssignedDetailsCommand = null;
            _showExcludedDetailsCommand = null;

            base.Cleanup();
        }
        #endregion Methods
    }
}
