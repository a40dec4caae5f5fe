/*
 * Lists a crew member's objective reviews and handles adding, editing and deleting objectives from
 * that list. Add and edit both open the add-objective view in the crewing module, and edit also
 * passes the selected review's entity and id. Edit and delete are allowed only for reviews whose
 * status equals the to-do key and that have no objective history; delete also needs a module
 * security permission. Deletion asks for confirmation through a dialog, and the removal, dirty
 * marking and change callback all run inside the dialog's result callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem
{
    public class CrewObjectiveReviewCollection : BaseEntityCollection<CrewObjectiveReviewViewModel>
    {
        /// <summary>
        /// Optional callback run after a confirmed delete; the null-conditional call means nothing
        /// happens when it is unset.
        /// </summary>
        private Action RaiseExternalChanges;
        public CrewObjectiveReviewCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            // The sample review is added only for the designer, so the view has a row to render.
            if (IsInDesignMode)
            {
                Add(new CrewObjectiveReviewViewModel(new CrewObjectiveReview()
                {
                    ObjectiveDescription = "One should have an ability to adopt key safety behaviors in work and tasks. Also ability to exercise risk management in work.",
                    ReviewDate = DateTime.Now.AddDays(-7),
                    ReviewedByDescription = "John Doe",
                    StatusDescription = "Pending",
                    ObjectiveNextDueDate = DateTime.Now.AddDays(30),
                    ReviewNotes = "Test"
                }, NavigationContext.DesignContext()));
            }
        }

        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToAddObjective(NavigationContext, null, null, "AddEditAppraisal");
        }
        protected override bool CanEdit()
        {
            return SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ObjectiveReviewStatus.Todo) &&
                !SelectedItem.IsObjectiveHistoryPresent; //Cannot edit when old history is present
        }
        protected override void ExecuteEdit(CrewObjectiveReviewViewModel item)
        {
            // Uses SelectedItem, not the item argument, for the entity and id handed to the
            // add-objective view.
            VMService.ModuleNavigationService.OnboardCrewing.NavigateToAddObjective(NavigationContext, SelectedItem.Entity, SelectedItem.Id, "AddEditAppraisal");
        }
        protected override bool CanDelete()
        {
            // The permission check comes last, so the security lookup runs only after status and
            // history both allow deletion.
            return SelectedItem != null && SelectedItem.StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ObjectiveReviewStatus.Todo) &&
                !SelectedItem.IsObjectiveHistoryPresent /*Cannot delete when old history is present*/ && VMService.ModuleService.GetSecurityKey("OnboardCrewing", "53927E67-C6E1-4C7A-82AB-7DAEA0278091").Permission;
        }

        protected override Task ExecuteDelete(CrewObjectiveReviewViewModel item)
        {
            // The confirm call does not block, so the task returned below is already complete
            // before the user answers.
            VMService.DialogService.Confirm("Do you want to delete the objective?",
                result =>
                {
                    if (result.Value)
                    {
                        Remove(item);
                        // Marks the context dirty only when it is not dirty yet, so a second
                        // delete does not mark it again.
                        if (NavigationContext != null && !NavigationContext.IsDirty)
                        {
                            AddIsDirty();
                        }
                        RaiseExternalChanges?.Invoke();
                    }
                });
            return Task.FromResult((CrewObjectiveDetailViewModel)null);
        }
    }
}
