/*
 * Loads the open maintainer e-permits for this dialog and wraps each one in a selectable row view
 * model. The load method marks the view model busy, replaces the cancellation token and awaits the
 * marine API list call. It clears the busy flag before rebuilding MaintainerEPermits, and then
 * recomputes which permits are enabled. A cancelled call ends with an empty collection, while
 * other exceptions propagate after the busy flag is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkMaintainerEPermitsDialogViewModel : BaseNavigationViewModel
    {

        #region Declare members
        #endregion Declare members
        #region Properties

        #endregion Properties


        public LinkMaintainerEPermitsDialogViewModel() : base("Add E-Permit", "Add E-Permit")
        {
        }

        #region Methods

        /// <summary>
        /// E-Permit list
        /// </summary>
        /// <returns></returns>
        private async Task GetMaintainerEPermitListAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Only permits in the Open status are requested.
            var request = new EPermitMaintainerRequest()
            {
                StatusIds = new List<string>() { EnumsHelper.GetKeyValue(EPermitMaintainerStatus.Open) }
            };
            // Starts as an empty list so that a cancelled request falls through to the
            // empty-collection branch below.
            var response = new List<EPermitMaintainerResponse>();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetEPermitsMaintainerList(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, undoing the AddIsBusy call
                // above.
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each row starts enabled and calls RaiseCommandChanges when its selection
                // changes, so the dialog's commands are re-evaluated.
                MaintainerEPermits = new SpecialisedObservableCollection<EPermitMaintainerResponseViewModel>(NavigationContext, response.Select(x => new EPermitMaintainerResponseViewModel(x, NavigationContext) { IsEnable = true, IsSelectedChanged = RaiseCommandChanges }));
            }
            else
                MaintainerEPermits = new SpecialisedObservableCollection<EPermitMaintainerResponseViewModel>(NavigationContext);

            SetPermitsEnability();
        }
        #endregion Methods
    }
}
