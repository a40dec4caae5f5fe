/*
 * Loads and holds the child components, with their fuel-type details, of one component on one
 * vessel for an assigned-components dialog. RefreshAsync takes the vessel and component ids from a
 * PMSNavigationParameter and then awaits the vessel PMS service call, so the ids are in place
 * before the request is made. ComponentsList ends up as the returned list or as an empty list, and
 * Cleanup clears and drops it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Event;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class AssignedComponentsDialogViewModel : BaseNavigationViewModel
    {
        #region properties

        private string _componentId;
        private string _vesselId;
        private System.Collections.Generic.List<ChildComponentFuelTypeDetail> _componentsList;

        public System.Collections.Generic.List<ChildComponentFuelTypeDetail> ComponentsList
        {
            get { return _componentsList; }
            set
            {
                Set(() => ComponentsList, ref _componentsList, value);
            }
        }
        #endregion

        #region constructor

        /// <summary>
        /// The same text is passed for both base-constructor titles.
        /// </summary>
        public AssignedComponentsDialogViewModel() : base("Assigned Components", "Assigned Components")
        {
        }

        #endregion

        #region methods

        public async override Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameter(parameter);
            await GetComponentListAsync();
        }

        /// <summary>
        /// Extracts the navigation parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractNavigationParameter(object parameter)
        {
            // Any other parameter type, or null, leaves the ids from the previous refresh in
            // place.
            if (parameter is PMSNavigationParameter component)
            {
                _componentId = component.ComponentId;
                _vesselId = component.VesselId;
            }
        }

        private async Task GetComponentListAsync()
        {
            // Without both ids nothing is requested, and ComponentsList keeps its current value,
            // which may be null.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                System.Collections.Generic.List<ChildComponentFuelTypeDetail> result = null;

                try
                {
                    result = await VMService.DataService.VesselPMSService.GetChildComponentsWithFuelType(_vesselId, _componentId, token);
                }
                catch (OperationCanceledException)
                {
                 
                }
                finally
                {
                    // The busy count is released on every path; a cancelled call leaves result
                    // null.
                    RemoveIsBusy();
                }
                // A null, empty or cancelled result gives an empty list rather than null, so once
                // both ids are set the dialog always has a list to bind to.
                if (result != null && result.Any())
                {
                    ComponentsList = result;                  
                }
                else
                {
                    ComponentsList = new System.Collections.Generic.List<ChildComponentFuelTypeDetail>();
                }
            }
        }
        public override void Cleanup()
        {
            if (_componentsList != null)
            {
                _componentsList.Clear();
                _componentsList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
