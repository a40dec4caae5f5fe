/*
 * Backs the job description step of the report-work-done wizard, where the user fills in the
 * work-done date, remarks, symptoms, condition, reason and man-hours. Every method reads or writes
 * the shared ReportWorkOrderViewModel held in SharedData. CanGoNext decides whether moving on is
 * allowed, Validate checks comment lengths, man-hours and any editable present counter readings,
 * and GoNext copies the step's values into SharedData and its entity. The private helpers show
 * error alerts, keep the man-hour total current, load drop-down and meter data, and open the
 * component or remark-history screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Constructors
        /// <summary>
        /// Outside design mode this constructor only runs the base call; the body fills sample data
        /// for the designer only when IsInDesignMode is true.
        /// </summary>
        public JobDescriptionWizardStepViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(),"Description & Details", null, null, 2)
        {
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                var _navigation = Common.Services.Default.NavigationContext.DesignContext();
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse
                    {
                        Name = "MAIN PROPULSION & MANVOURING SYSTEM"
                    }, _navigation),

                    new ComponentHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse
                    {
                        Name = "Main Propulsion Engine (Slow Speed)"
                    },_navigation),

                     new ComponentHierarchyResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse
                    {
                        Name = "Main Engine"
                    }, _navigation)
                };

                ComponentDetail = new ComponentSearchResponseViewModel(_navigation)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                ConditionsList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "Excellent",
                        Identifier = "E"
                    },
                    new Lookup
                    {
                        Description = "Good",
                        Identifier= "G"
                    }
                };

                SymptomsList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "Unstable Operation",
                        Identifier = "GLAS00000002"
                    },
                    new Lookup
                    {
                        Description = "Vibration",
                        Identifier = "GLAS00000003"
                    },
                    new Lookup
                    {
                        Description = "Other",
                        Identifier = "GLAS00000011"
                    }
                };

                ReasonsList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "Dry Dock",
                        Identifier= "D"
                    }
                };

                // The sample symptom PwsIds match identifiers in SymptomsList, so the selection
                // loop further down finds a wrapper for each of them.
                SharedData = new ReportWorkOrderViewModel(new Contracts.Custom.PlannedMaintenance.ReportWorkOrder
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    CommentForReason = "Test\nDry dock",
                    WorkDoneDate = DateTime.Now,
                    AfterConditionId = "E",
                    BeforeConditionId = "G",
                    ReasonId = "D",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    WorkOrderSymptoms = new List<Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail>
                    {
                        new Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail
                        {
                            PwsId = "GLAS00000002",
                            SymptomDescription = "Unstable Operation"
                        },
                        new Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail
                        {
                            PwsId = "GLAS00000003",
                            SymptomDescription = "Unstable Operation"
                        },
                         new Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail
                        {
                            PwsId = "GLAS00000011",
                            SymptomDescription = "Other",
                            SymptomComment = "other symptom"
                        }
                    }
                }, _navigation);

                WorkDoneDate = DateTime.Now;

                // The sample readings run 44000 previous, 45000 current and 46000 most recent, so
                // the current value sits between the two bounds that IsBetweenBounds checks.
                SharedData.CounterReading = 45000;
                SharedData.MostRecentDate = DateTime.Now.AddDays(10);
                SharedData.MostRecentReading = 46000;
                SharedData.PreviousDate = DateTime.Now.AddDays(-10);
                SharedData.PreviousReading = 44000;

                ShowChangeInTimeline = true;

                HoursDetailCollection = new JobHoursDetailCollectionViewModel();

                // The total is only summed when the collection has items; otherwise TotalManHours
                // keeps its value.
                if(HoursDetailCollection != null && HoursDetailCollection.Any())
                {
                    // Rows with a null Entity are skipped, so they count as zero man-hours.
                    SharedData.TotalManHours = HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours);
                }
                // Three copies of the same text are joined to give a long sample office
                // description.
                _officeJobDescription = "1. Completed the job by today." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                    _officeJobDescription +=  "1. Completed the job by today." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                     _officeJobDescription +=  "1. Completed the job by today." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting." +
                    "Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                if(SymptomsList != null)
                {
                    // Every lookup gets a wrapper that starts unselected and calls
                    // SetNumberOfSymptomsSelected when its selection changes.
                    Symptoms = new Common.ViewModel.SpecialisedObservableCollection<Common.Module.ViewModel.Data.SymptomsWrapper<Lookup>>(NavigationContext,
                        SymptomsList.Select(x =>
                        new Common.Module.ViewModel.Data.SymptomsWrapper<Lookup>
                        {
                            IsSelected = false,
                            Symptom = x,
                            OnSelected = SetNumberOfSymptomsSelected
                        }));
                }

                // Symptoms must already be set at this point, since it is used below without a
                // null check.
                if(SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderSymptoms != null && SharedData.Entity.WorkOrderSymptoms.Any())
                {
                    foreach (var symptom in SharedData.Entity.WorkOrderSymptoms)
                    {
                        // Each symptom on the work order needs a matching identifier in Symptoms,
                        // because the FirstOrDefault result is used directly.
                        Symptoms.Where(x => x.Symptom.Identifier == symptom.PwsId).FirstOrDefault().IsSelected = true;
                        // An Other symptom turns on the free-text box and loads its saved comment
                        // into it.
                        if (symptom.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other))
                        {
                            ShowOtherSymptoms = true;
                            OtherSymptoms = symptom.SymptomComment;
                        }
                    }
                }

                DetailsView = new JobDescriptionDetailViewModel();
            }
        }
        #endregion Constructors
        public override void GoNext()
        {
            if (SharedData != null)
            {
                // WorkDoneDate must have a value here; CanGoNext only returns true when it does.
                SharedData.WorkDoneDate = WorkDoneDate.Value;
                // A blank or whitespace-only remark is stored as null; any other remark is
                // trimmed.
                SharedData.Remark = !string.IsNullOrWhiteSpace(SharedData.Remark) ?
                    SharedData.Remark.Trim() : default;
                SharedData.CommentForReason = !string.IsNullOrWhiteSpace(SharedData.CommentForReason) ?
                    SharedData.CommentForReason.Trim() : default;

                if (SharedData.Entity.WorkOrderSymptoms != null)
                {
                    // Drops symptoms that are no longer selected; if SelectedSymptoms is null,
                    // every symptom is removed. For example, if the order holds Vibration and
                    // Other and the user deselects Vibration, only Other is left.
                    SharedData.Entity.WorkOrderSymptoms = SharedData.Entity.WorkOrderSymptoms
                        .Where(s => SelectedSymptoms != null && SelectedSymptoms.Any(x => x.Identifier == s.PwsId)).ToList();
                    // Rebuilt right after filtering so that the text is correct even when nothing
                    // is selected. In that case the list is empty and the text becomes an empty
                    // string.
                    SharedData.SymptomsObserved = string.Join(", ",
                        SharedData.Entity.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                }

                if (SelectedSymptoms != null && SelectedSymptoms.Any())
                {
                    // A work order that had no symptom list gets an empty one, so the Add calls
                    // below have a list to work on.
                    if (SharedData.Entity.WorkOrderSymptoms == null)
                    {
                        SharedData.Entity.WorkOrderSymptoms = new List<Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail>();
                    }

                    SharedData.ShowOtherSymptom = ShowOtherSymptoms;
                    SharedData.OtherSymptoms = OtherSymptoms;
                    foreach (var symptom in SelectedSymptoms)
                    {
                        // Symptoms that are already on the work order are not added again, so
                        // revisiting the step does not duplicate them; a kept Other entry takes the
                        // current text. Symptoms that have been deselected were removed above.
                        var myWorkOrderSymptom = SharedData.Entity.WorkOrderSymptoms.FirstOrDefault(s => s.PwsId == symptom.Identifier);

                        if (myWorkOrderSymptom == null)
                        {
                            // A new entry is linked to the work order through SharedData.PwhId;
                            // only the Other symptom carries the user's comment.
                            var newWorkOrderSymptom = new Contracts.Custom.PlannedMaintenance.WorkOrderSymptomDetail
                            {
                                PwhId = SharedData.PwhId,
                                PwsId = symptom.Identifier,
                                SymptomDescription = symptom.Description,
                                SymptomComment =
                                symptom.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other) ?
                                OtherSymptoms : null
                            };

                            SharedData.Entity.WorkOrderSymptoms.Add(newWorkOrderSymptom);
                        }
                        else if (symptom.Identifier == EnumsHelper.GetKeyValue(WorkOrderSymptom.Other))
                        {
                            myWorkOrderSymptom.SymptomComment = OtherSymptoms;
                        }
                    }

                    // Joined again so the summary text includes the symptoms just added, for
                    // example "Vibration, Other".
                    SharedData.SymptomsObserved = string.Join(", ",
                        SharedData.Entity.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                }

                if (HoursDetailCollection != null && HoursDetailCollection.Any())
                {
                    // Replaces the entity's rank rows with the current entities. If the collection
                    // is empty, the earlier ranks and RankHourDetails are left as they were.
                    SharedData.Entity.WorkOrderRanks = HoursDetailCollection.Select(x => x.Entity).ToList();
                    SharedData.RankHourDetails = new Common.ViewModel.SpecialisedObservableCollection<WorkOrderRankViewModel>(NavigationContext,
                        HoursDetailCollection.Select(x => x));
                }
            }
        }

        public override bool Validate()
        {
            // ValidateRankAndHours is placed before the && so that it runs even when the comments
            // fail, and the user sees every alert at once.
            bool valid = ValidateComments();
            valid = ValidateRankAndHours() && valid;

            // SharedData is used without a null check here. Counter readings are checked only for
            // planned work orders, and only for the counter types that are shown.
            if (SharedData.IsPlannedWorkOrder)
            {
                if (SharedData.ShowCounterRunningHours)
                {
                    // Only the row whose Category is "Present" is checked. The first such row is
                    // used, and only when it can be edited.
                    if (ParentHoursList != null && ParentHoursList.Any(x => x.Category.Equals("Present")))
                    {
                        var hourReading = ParentHoursList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (hourReading != null && hourReading.IsReadingEditable)
                        {
                            bool isValidRunningHours = hourReading.Validate();
                            if (!isValidRunningHours)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid running hours reading.");
                            }
                            // &= keeps any failure from the earlier checks; a valid reading cannot
                            // turn the result back to true.
                            valid &= isValidRunningHours;
                        }
                    }
                }

                if (SharedData.ShowCounterRevolutions)
                {
                    if (ParentRevolutionList != null && ParentRevolutionList.Any(x => x.Category.Equals("Present")))
                    {
                        var revolutionReading = ParentRevolutionList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (revolutionReading != null && revolutionReading.IsReadingEditable)
                        {
                            bool isValidRevolution = revolutionReading.Validate();
                            if (!isValidRevolution)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid revolution reading.");
                            }
                            valid &= isValidRevolution;
                        }
                    }
                }

                if (SharedData.ShowCounterEvents)
                {
                    if (ParentEventsList != null && ParentEventsList.Any(x => x.Category.Equals("Present")))
                    {
                        var eventReading = ParentEventsList.FirstOrDefault(x => x.Category.Equals("Present"));
                        if (eventReading != null && eventReading.IsReadingEditable)
                        {
                            bool isValidEvent = eventReading.Validate();
                            if (!isValidEvent)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid events reading.");
                            }
                            valid &= isValidEvent;
                        }
                    }
                }
            }

            // Both the base checks and this step's checks must pass.
            return base.Validate() && valid;
        }

        public override bool CanGoNext()
        {
            // When SharedData is null, nothing is checked and the result is true.
            bool val = true;
            if (SharedData != null)
            {
                // A work-done date and a non-blank remark are needed for every task type.
                val = val && WorkDoneDate.HasValue && !string.IsNullOrWhiteSpace(SharedData.Remark);

                // For CBM tasks the Other-symptom text and the change-in-timeline reason are not
                // required.
                if(!SharedData.IsCbmTask)
                {
                    if (ShowOtherSymptoms)
                    {
                        val = val && !string.IsNullOrWhiteSpace(OtherSymptoms);
                    }

                    // Once a change in timeline applies, the user must pick a reason and give a
                    // non-blank comment.
                    if(ShowChangeInTimeline && IsChangeInTimelineRequired)
                    {
                        val = val && SharedData.SelectedReason != null
                            && !string.IsNullOrWhiteSpace(SharedData.CommentForReason);
                    }
                }
            }
            return val;
        }

        #region Private Methods
        /// <summary>
        /// Returns true without any check when there is no previous reading, even if a most recent
        /// reading exists. With bounds 44000 and 46000, 45000 passes and 43000 fails with an alert.
        /// A null current reading fails any comparison, because lifted comparisons with null give
        /// false.
        /// </summary>
        private bool IsBetweenBounds(int? currentReading, int? previousReading, int? mostRecentReading)
        {
            bool n = true;
            if (previousReading.HasValue)
            {
                n = currentReading >= previousReading;

                if (mostRecentReading.HasValue)
                {
                    n = n && currentReading <= mostRecentReading;
                }

                if (!n)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid counter reading.");
                }
            }

            return n;
        }

        /// <summary>
        /// Limits the rise since the previous reading to 25 per whole elapsed day. For example, a
        /// previous reading of 44000 taken 10 days before the work-done date gives a limit of 250,
        /// so 45000, a rise of 1000, fails. Without a previous reading and date, the check passes.
        /// </summary>
        private bool IsValidHourReading()
        {
            if (SharedData.PreviousReading.HasValue && SharedData.PreviousDate.HasValue)
            {
                var number = SharedData.CounterReading - SharedData.PreviousReading;
                // TimeSpan.Days drops any part day. WorkDoneDate must have a value, or .Value
                // throws.
                var days = 25 * (WorkDoneDate - SharedData.PreviousDate).Value.Days;
                // A null CounterReading makes the difference null, so this comparison is false and
                // the reading is reported as invalid.
                var val = number <= days;
                if (!val)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid counter reading.");
                }

                return val;
            }

            return true;
        }

        private bool ValidateRankAndHours()
        {
            bool valid = true;

            // The man-hour check runs only when not editing; in edit mode it always passes.
            if (!_isEdit)
            {
                // At least one row is needed and the ManHours must add up to more than zero; rows
                // that sum to exactly zero fail.
                valid = HoursDetailCollection != null && HoursDetailCollection.Any()
                    && HoursDetailCollection.Select(x => x.ManHours).Sum() > 0;
            }
            if (!valid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Total man hours cannot be zero.");
            }
            return valid;
        }

        private bool ValidateComments()
        {
            bool valid = true;
            if (SharedData != null)
            {
                // Only a non-blank remark is checked for length here; a blank remark is caught by
                // CanGoNext instead. For example, "abc  " trims to 3 characters and fails.
                if (!string.IsNullOrWhiteSpace(SharedData.Remark)
                    && SharedData.Remark.Trim().Length < 4)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Remarks and findings should be of atleast 4 characters.");
                    valid = false;
                }

                // Both true and null pass this test, so the comment length is checked unless the
                // flag is explicitly false.
                if (SharedData.IsComponentActiveWhileRWD != false)
                {
                    // As with the remark, an empty comment passes this length check.
                    if (!string.IsNullOrWhiteSpace(SharedData.CommentForReason)
                    && SharedData.CommentForReason.Trim().Length < 4)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Comments for change in timeline should be of atleast 4 characters.");
                        valid = false;
                    }
                }
            }

            return valid;
        }

        private void NavigateComponentDetail()
        {
            if (ComponentDetail != null && SharedData != null)
            {
                // Opens the add or edit component screen in scheduler mode for the component's
                // system area and the work order's PtrId, passing the selected vessel. Nothing
                // happens unless ComponentDetail and SharedData are both set.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                    ComponentDetail.SystemAreaId, SharedData.PtrId, null,
                    selectedVessel: _selectedVessel, isSchedulerMode: true);
            }
        }

        private void ViewHistoryOfRemarksAndFindings()
        {
            if (ComponentDetail != null && SharedData != null)
            {
                // The history screen gets the work order id and this step's ID as named navigation
                // parameters.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewHistoryOfRemarksAndFindings(NavigationContext, new Dictionary<string, object>
                {
                    ["WorkOrderId"] = SharedData.Entity.PwoId,
                    ["UniqueId"] = ID
                });
            }
        }
        #endregion Private Methods

        private void RaiseValuesChanged()
        {
            // The total is recomputed before the command refresh, so that any state that depends
            // on it sees the current sum. With no rows, the old total is kept.
            if (HoursDetailCollection != null && HoursDetailCollection.Any())
            {
                SharedData.TotalManHours = HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours);
            }
            RaiseCommandChanges();
        }

        private async Task GetViewDataAsync()
        {
            // The drop-down values are loaded first, and the meter details wait until they are
            // done.
            await GetDropDownsValues();

            // Parent meter details are fetched only when at least one counter type is shown.
            if(SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions || SharedData.ShowCounterEvents)
            {
                await GetParentComponentMeterDetails();
            }
            
        }
    }
}
