/*
 * Shows in a dialog the coys assigned to the current vessel user for crew expenses. Initialise
 * titles the dialog with the user's display name. Refresh fetches the assignments using the view's
 * current cancellation token and wraps each one in a child view model that shares this dialog's
 * navigation context. Cleanup tears down each child before it drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Crew.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels
{
    public class CrewExpenseUserAssignedCoysDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members
        List<UserAssignedCoyDetailsViewModel> _crewExpenseUserAssignedCoysList;
        #endregion

        #region Initialization

        public CrewExpenseUserAssignedCoysDialogViewModel() : base("Assigned Coys", "Assigned Coys")
        {
        }

        protected override void Initialise()
        {
            Title = "Assigned coys for " + VMService.ModuleService.VesselUserDetail.UserDisplayName;
        }

        protected async override void Refresh(object parameter)
        {
            List<UserAssignedCoyDetails> result = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.GetCrewExpensesUserAssignedCoyDetails(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A cancelled, null or empty result keeps the current list, so Refresh never assigns
            // an empty list here.
            if (result != null && result.Any())
            {
                CrewExpenseUserAssignedCoysList = result.Select(x => new UserAssignedCoyDetailsViewModel(x, NavigationContext, false)).ToList();
            }
        }
        #endregion

        #region Public Properties
        public List<UserAssignedCoyDetailsViewModel> CrewExpenseUserAssignedCoysList
        {
            get
            {
                return _crewExpenseUserAssignedCoysList;
            }

            set
            {
                Set(() => CrewExpenseUserAssignedCoysList, ref _crewExpenseUserAssignedCoysList, value);
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Each wrapper is cleaned up before the list is cleared, because each one was created
            // here with this dialog's navigation context.
            if(CrewExpenseUserAssignedCoysList != null)
            {
                CrewExpenseUserAssignedCoysList.ForEach(x => x.Cleanup());
                CrewExpenseUserAssignedCoysList.Clear();
                CrewExpenseUserAssignedCoysList = null;
            }
            base.Cleanup();
        }
    }
}
