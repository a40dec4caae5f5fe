/*
 * Moves crew members selected in an unassigned list into an assigned list and records hazard
 * answers for them. Refresh takes both lists and a wizard step from a TorvalixNavigationParameter
 * and keeps the same collection instances, so changes made here show in whoever passed them.
 * Refresh also hooks selection changes so that AddCommand's enabled state is checked again. Add
 * moves the selected crew, re-sorts both lists, creates or revives an answer for each moved crew
 * on every crew-applicable hazard of the step's work activities, and then closes. Cleanup detaches
 * the selection callback and drops the list references.
 */
#region Library
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Helper;
#endregion Library

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// ViewModel responsible for handling functionality of assigning unassigning crews
    /// to hazards.
    /// </summary>
    public class UnassignedCrewDetailsNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Destination list for moved crew, taken from the navigation parameter's
        /// SharedObjectTarget; while it is null, Add moves nothing.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _assignedCrewDetailsList;
        
        /// <summary>
        /// Source list whose SelectedItems drive both CanAdd and Add; it is set only through
        /// Refresh.
        /// </summary>
        private SpecialisedObservableCollection<TorvalixCrewDetailViewModel> _unassignedCrewDetailsList;

        /// <summary>
        /// Created lazily on the first read of AddCommand, so RaiseCommandChanges has nothing to
        /// notify before then.
        /// </summary>
        private RelayCommand _addCommand;
        #endregion

        #region Properties

        public SpecialisedObservableCollection<TorvalixCrewDetailViewModel> UnassignedCrewDetailsList
        {
            get
            {
                return _unassignedCrewDetailsList;
            }

            set
            {
                // Set raises the property-changed notification, so bindings follow a new list.
                Set(() => UnassignedCrewDetailsList, ref _unassignedCrewDetailsList, value);
            }
        }

        #endregion Properties

        #region Commands

        public RelayCommand AddCommand
        {
            get
            {
                // CanAdd is given as the predicate, so the command stays disabled until crew are
                // selected.
                return _addCommand ?? (_addCommand =
                      new RelayCommand(Add, CanAdd));
            }
        }
        #endregion

        /// <summary>
        /// Wizard step whose work activities receive hazard answers for moved crew; while it is
        /// null, the answer step is skipped.
        /// </summary>
        private TORVALIXRiskAssessmentWizardStepViewModel _riskAssessmentDetailStep = null;

        /// <summary>
        /// Initializes a new instance of the UnassignedCrewDetailsNavigationViewModel class.
        /// </summary>
        public UnassignedCrewDetailsNavigationViewModel()
            : base("Unassign Crew", "Unassign Crew",
                        new ResourceIcon("DefaultGeometry"))
        {           
            // Only in the designer is a design-time context hooked; at run time the lists stay
            // null until Refresh supplies them.
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                HookContext(NavigationContext.DesignContext());
            }
        }
     
        /// <summary>
        /// Method that refreshes navigation.
        /// </summary>
        /// <param name="parameter">Parameters to be sent to a particular method, as input.</param>
        protected override void Refresh(object parameter)
        {
            var navigationParameter = parameter as TorvalixNavigationParameter;
            if (navigationParameter != null)
            {
                UnassignedCrewDetailsList = navigationParameter.SharedObject as SpecialisedObservableCollection<TorvalixCrewDetailViewModel>;
                // Each selection change calls back here so the Add button's enabled state follows
                // the selection.
                UnassignedCrewDetailsList.OnSelectedItemsChanged = OnUnassignedCrewDetailsListSelectedItemsChanged;
                _assignedCrewDetailsList = navigationParameter.SharedObjectTarget as SpecialisedObservableCollection<TorvalixCrewDetailViewModel>;
                // SharedObject2 carries the wizard step used by AddCrewHazardAnswerDetails.
                _riskAssessmentDetailStep = navigationParameter.SharedObject2 as TORVALIXRiskAssessmentWizardStepViewModel;
            }
        }

        /// <summary>
        /// Raise change to add command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The null check covers the case where the command has not been created yet.
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Triggered when the selected items of the unassigned crew list change.
        /// </summary>
        private void OnUnassignedCrewDetailsListSelectedItemsChanged()
        {
            // Re-evaluates CanAdd whenever the user selects or deselects crew.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can execute Add command based on conditions specified.
        /// </summary>
        /// <returns>True if Add Command can be executed,else False.</returns>
        private bool CanAdd()
        {
            // False before Refresh has run, when there is no selection set, or when the selection
            // is empty.
            return _unassignedCrewDetailsList != null && _unassignedCrewDetailsList.SelectedItems != null && _unassignedCrewDetailsList.SelectedItems.Any();
        }

        /// <summary>
        /// Executes the custom logic for add command.
        /// </summary>
        private void Add()
        {
            if (_assignedCrewDetailsList != null)
            {
                // The selection is copied first so the set of moved crew stays fixed while both
                // lists are edited below.
                var itemsToBeAdd = _unassignedCrewDetailsList.SelectedItems.ToList();
                // Clears the deleted flag so crew that were unassigned before count as active
                // again once assigned.
                itemsToBeAdd.ForEach(x => x.IsDeleted = false);

                _assignedCrewDetailsList.AddRange(itemsToBeAdd.ToList());
                _unassignedCrewDetailsList.RemoveRange(itemsToBeAdd.ToList());

                if (_assignedCrewDetailsList != null && _assignedCrewDetailsList.Any())
                {                    
                    // Descending on the officer flag puts officers first, then lower rank sequence
                    // numbers first; for example officer rank 3, non-officer rank 1 and officer
                    // rank 1 end up ordered as officer 1, officer 3, non-officer 1.
                    var assignedList = _assignedCrewDetailsList.OrderByDescending(x => x.Cca_IsOfficer).ThenBy(x => x.RankSequenceNumber).ToList();

                    // The collection is cleared and refilled in sorted order rather than replaced,
                    // so bindings and the caller keep the same instance.
                    _assignedCrewDetailsList.Clear();

                    _assignedCrewDetailsList.AddRange(assignedList);
                }

                if (_unassignedCrewDetailsList != null && _unassignedCrewDetailsList.Any())
                {
                    // The remaining unassigned crew are put in the same officer-then-rank order.
                    var unassignedList = _unassignedCrewDetailsList.OrderByDescending(x => x.Cca_IsOfficer).ThenBy(x => x.RankSequenceNumber).ToList();

                    _unassignedCrewDetailsList.Clear();

                    _unassignedCrewDetailsList.AddRange(unassignedList);

                }
                // Runs after both lists are updated and only when an assigned list exists.
                AddCrewHazardAnswerDetails(itemsToBeAdd);
            }

            // Closes even when no assigned list was present and nothing was moved.
            CloseAfterSave();
        }

        /// <summary>
        /// Hazards without crew applicability are skipped, and a hazard with no answer list gets an
        /// empty one before crew answers are added.
        /// </summary>
        private void AddCrewHazardAnswerDetails(List<TorvalixCrewDetailViewModel> itemsToBeAdd)
        {
            //add crew answers
            if (_riskAssessmentDetailStep != null &&
                _riskAssessmentDetailStep.WorkActivityList != null)
            {
                foreach (var item in _riskAssessmentDetailStep.WorkActivityList)
                {
                    //Setting the hazard answer details
                    if (item.ActiveHazards != null && item.ActiveHazards.Any())
                    {
                        
                        foreach (var hazard in item.ActiveHazards)
                        {
                            if (hazard.Entity != null && hazard.Entity.HazardAnswerDetails == null)
                            {
                                // An empty list is created so answers can be attached to hazards
                                // that have none yet.
                                hazard.Entity.HazardAnswerDetails = new List<EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixHazardAnswerDetail>();
                            }

                            //Manage Crew Answers here
                            if (hazard.Entity != null && hazard.IsApplicableForCrew &&
                              hazard.Entity.HazardAnswerDetails != null)
                            {
                                foreach (var crew in itemsToBeAdd)
                                {
                                    // Finds an answer that has a non-blank SetId equal to the
                                    // crew's SetId, or a non-blank JclId equal to the crew's
                                    // JclId; blank ids never match.
                                    var existingAnswer = hazard.Entity.HazardAnswerDetails.FirstOrDefault(answer => (!(string.IsNullOrWhiteSpace(answer.SetId) || !Equals(answer.SetId, crew.SetId))
                                || !string.IsNullOrWhiteSpace(answer.JclId) && Equals(answer.JclId, crew.JclId)));

                                    if (existingAnswer == null)
                                    {
                                        //Create a new hazard answer
                                        var hazardAnswer = new EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixHazardAnswerDetail();

                                        //Update Set Values
                                        hazardAnswer.SetId = crew.SetId;
                                        // Answer details are filled from the first answer type's
                                        // RhtType only when the hazard has answer types; otherwise
                                        // the new answer carries only the SetId.
                                        if (hazard.AnswerTypes != null && hazard.AnswerTypes.Any())
                                        {
                                            //Update the type value as well based on Answer 
                                            var rhtType = hazard.AnswerTypes.First().RhtType;
                                            hazardAnswer.UpdateAnswerDetails(hazard,
                                            crew, rhtType);
                                        }

                                        hazard.Entity.HazardAnswerDetails.Add(hazardAnswer);
                                    }
                                    else if (existingAnswer != null)
                                    {
                                        // A crew member who already has an answer is revived by
                                        // clearing its deleted flag instead of getting a duplicate
                                        // answer.
                                        existingAnswer.JchIsDeleted = false;
                                    }
                                }
                                //updating is answer type valid on Add Unassigned icon 
                                hazard.UpdateIsAnswerTypeValid();
                            }
                        }
                    }
                }
            }
        }
        #region Cleanup
        /// <summary>
        /// Clean up necessary properties.
        /// </summary>
        public override void Cleanup()
        {
            if (_unassignedCrewDetailsList != null)
            {
                // Unhooks the callback so the shared collection stops calling into this view model
                // after cleanup.
                _unassignedCrewDetailsList.OnSelectedItemsChanged = null;
            }

            _unassignedCrewDetailsList = null;
            _assignedCrewDetailsList = null;

            // The base cleanup runs last, after this view model's own references are released.
            base.Cleanup();
        }
        #endregion
    }
}
