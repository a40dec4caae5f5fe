/*
 * Keeps a report-work-done wizard step's present counter readings and symptom selection in step
 * with what the user edits. UpdateReading takes an edited present reading and works out how far it
 * moved from its previous reading. It applies that difference to the matching hours, revolutions
 * or events lists for the component and for its parent, then copies the resulting present values
 * into SharedData. SetNumberOfSymptomsSelected rebuilds the selected symptoms and their count from
 * each symptom's IsSelected flag, and shows or clears the free-text other symptoms. The reading
 * and symptom updates end with RaiseCommandChanges, and edit mode disables office job description
 * navigation and symptom removal.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using NavigationHelper = EvraTo.Framework.Common.Module.Helper.NavigationHelper;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System;
using EvraTo.Framework.Common.Module.Helper;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Private Methods
        /// <summary>
        /// Rewrites the present readings of one interval type from the edited item's movement. For
        /// example, a present MeterReading of 1250 against a previous detail of 1200 gives a
        /// difference of 50. A HoursList previous entry with MeterReading 1200 and Reading 3400
        /// then sets the present entry to 1250 and 3450.
        /// </summary>
        private void UpdateReading(ComponentReadingViewModel parentPresentReadingItem)
        {
            ComponentReadingViewModel presentReadingItem;
            if (parentPresentReadingItem != null && !string.IsNullOrWhiteSpace(parentPresentReadingItem.IntervalTypeId))
            {
                // Only an item whose Category is exactly "Present" drives the update, and nothing
                // is written when SharedData is null.
                if (SharedData != null && !string.IsNullOrWhiteSpace(parentPresentReadingItem.Category) && parentPresentReadingItem.Category.Equals("Present"))
                {
                    // When there is no previous reading detail, the subtraction uses 0, so the
                    // difference equals the whole present meter reading.
                    var differnceBetweenCounter = parentPresentReadingItem.MeterReading - (parentPresentReadingItem.PreviousReadingDetail != null ? parentPresentReadingItem.PreviousReadingDetail.MeterReading : 0);
                    // The interval type chooses which pair of lists and which SharedData fields
                    // are updated. Any other type changes nothing, though command changes are
                    // still raised below.
                    if (parentPresentReadingItem.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Hours)))
                    {
                        presentReadingItem = null;
                        // Starts as the argument itself, so the SharedData copy below still has a
                        // source when ParentHoursList is null or empty.
                        var parentPresentReadingHItem = parentPresentReadingItem;

                        if (HoursList != null && HoursList.Any())
                        {
                            // Each list is expected to hold one "Present" and one "Previous"
                            // entry. The first match of each is used, and the present entry is
                            // left untouched unless both are found.
                            presentReadingItem = HoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var previousReadingItem = HoursList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (presentReadingItem != null && previousReadingItem != null)
                            {
                                presentReadingItem.MeterReading = previousReadingItem.MeterReading + differnceBetweenCounter;
                                presentReadingItem.Reading = previousReadingItem.Reading + differnceBetweenCounter;
                            }
                        }

                        if (ParentHoursList != null && ParentHoursList.Any())
                        {
                            parentPresentReadingHItem = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var parentPreviousReadingHItem = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (parentPresentReadingHItem != null && parentPreviousReadingHItem != null)
                            {
                                // On the parent side only Reading is shifted. Its MeterReading is
                                // not recalculated here.
                                parentPresentReadingHItem.Reading = parentPreviousReadingHItem.Reading + differnceBetweenCounter;
                            }
                        }

                        // The component's own present entry takes priority. Otherwise the parent
                        // present entry, or the original argument, supplies the values stored in
                        // SharedData.
                        if (presentReadingItem != null)
                        {
                            SharedData.CounterReading = presentReadingItem.Reading;
                            SharedData.RunningHoursMeterReading = presentReadingItem.MeterReading;
                        }
                        else
                        {
                            SharedData.CounterReading = parentPresentReadingHItem.Reading;
                            SharedData.RunningHoursMeterReading = parentPresentReadingHItem.MeterReading;
                        }
                    }
                    else if (parentPresentReadingItem.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)))
                    {
                        presentReadingItem = null;
                        // Same fallback as the hours branch, applied to the revolutions lists and
                        // SharedData's revolutions fields.
                        var parentPresentReadingRItem = parentPresentReadingItem;

                        if (RevolutionList != null && RevolutionList.Any())
                        {
                            presentReadingItem = RevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var previousReadingItem = RevolutionList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (presentReadingItem != null && previousReadingItem != null)
                            {
                                presentReadingItem.MeterReading = previousReadingItem.MeterReading + differnceBetweenCounter;
                                presentReadingItem.Reading = previousReadingItem.Reading + differnceBetweenCounter;
                            }
                        }

                        if (ParentRevolutionList != null && ParentRevolutionList.Any())
                        {
                            parentPresentReadingRItem = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var parentPreviousReadingHItem = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (parentPresentReadingRItem != null && parentPreviousReadingHItem != null)
                            {
                                // As in the hours branch, only the parent Reading moves by the
                                // difference.
                                parentPresentReadingRItem.Reading = parentPreviousReadingHItem.Reading + differnceBetweenCounter;
                            }
                        }

                        if (presentReadingItem != null)
                        {
                            SharedData.CounterRevolutionsReading = presentReadingItem.Reading;
                            SharedData.RevolutionsMeterReading = presentReadingItem.MeterReading;
                        }
                        else
                        {
                            SharedData.CounterRevolutionsReading = parentPresentReadingRItem.Reading;
                            SharedData.RevolutionsMeterReading = parentPresentReadingRItem.MeterReading;
                        }
                    }
                    else if (parentPresentReadingItem.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Events)))
                    {
                        presentReadingItem = null;
                        // Same pattern again for the events lists, ending in SharedData's events
                        // counter and meter reading.
                        var parentPresentReadingEItem = parentPresentReadingItem;

                        if (EventsList != null && EventsList.Any())
                        {
                            presentReadingItem = EventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var previousReadingItem = EventsList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (presentReadingItem != null && previousReadingItem != null)
                            {
                                presentReadingItem.MeterReading = previousReadingItem.MeterReading + differnceBetweenCounter;
                                presentReadingItem.Reading = previousReadingItem.Reading + differnceBetweenCounter;
                            }
                        }

                        if (ParentEventsList != null && ParentEventsList.Any())
                        {
                            parentPresentReadingEItem = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                            var parentPreviousReadingHItem = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Previous"));

                            if (parentPresentReadingEItem != null && parentPreviousReadingHItem != null)
                            {
                                parentPresentReadingEItem.Reading = parentPreviousReadingHItem.Reading + differnceBetweenCounter;
                            }
                        }

                        if (presentReadingItem != null)
                        {
                            SharedData.CounterEventsReading = presentReadingItem.Reading;
                            SharedData.EventsMeterReading = presentReadingItem.MeterReading;
                        }
                        else
                        {
                            SharedData.CounterEventsReading = parentPresentReadingEItem.Reading;
                            SharedData.EventsMeterReading = parentPresentReadingEItem.MeterReading;
                        }
                    }
                }
            }
            // Runs whether or not any reading changed, including for a null argument, so command
            // states are refreshed after every call.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Derives every symptom-related value from the IsSelected flags, so it can be called after
        /// any toggle to bring the rest of the state into line.
        /// </summary>
        private void SetNumberOfSymptomsSelected()
        {
            if (Symptoms != null)
            {
                // Reset first so the count is rebuilt from scratch rather than adjusted.
                Symptoms.SelectedItemCount = 0;

                // The other-symptoms field is shown only while the symptom whose Identifier
                // matches WorkOrderSymptom.Other is selected.
                if (Symptoms.Any(x => x.IsSelected && x.Symptom.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other)))
                {
                    ShowOtherSymptoms = true;
                }
                else
                {
                    ShowOtherSymptoms = false;
                    // Clearing the text when Other is unselected means earlier free text is not
                    // kept once the field is hidden.
                    OtherSymptoms = null;
                }
                if (SelectedSymptoms != null)
                {
                    // Clear and AddRange keep the same collection instance, refilled in the order
                    // of Symptoms.
                    SelectedSymptoms.Clear();

                    SelectedSymptoms.AddRange(Symptoms.Where(x => x.IsSelected).Select(x => x.Symptom));
                }
                // For example, two of five symptoms selected gives a count of 2.
                Symptoms.SelectedItemCount = Symptoms.Where(x => x.IsSelected).Count();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Finds the symptom by Identifier, skipping entries with no Symptom, and only unsets its
        /// flag. The selected list and count are not rebuilt here.
        /// </summary>
        private void RemoveSelectedSymptom(string symptomId)
        {
            if (Symptoms != null)
            {
                var symptom = Symptoms.Where(x => x.Symptom != null && x.Symptom.Identifier == symptomId).FirstOrDefault();

                symptom.IsSelected = false;
            }
        }

        /// <summary>
        /// Navigation to the office job description is available only outside edit mode.
        /// </summary>
        private bool CanNavigateUpdateOfficeJobDescription()
        {
            return !IsEdit;
        }

        /// <summary>
        /// Removal is likewise allowed only when not editing, whatever symptom id is passed.
        /// </summary>
        private bool CanRemoveSelectedSymptom(string symptomId)
        {
            return !IsEdit;
        }

        private void NavigateUpdateOfficeJobDescription()
        {
            // Hands the current navigation context and office job description to the planned
            // maintenance navigation, tagged with "Office".
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateJobDescription(NavigationContext, OfficeJobDescription, "Office");
        }
        #endregion

        #region Comamnds
        /// <summary>
        /// Starts the async work-done date handler and returns straight away without waiting for it
        /// to finish.
        /// </summary>
        private void OnWorkDoneDateChange()
        {
            var task = OnWorkDoneDateChangedAsync();
        }
        #endregion

    }
}
