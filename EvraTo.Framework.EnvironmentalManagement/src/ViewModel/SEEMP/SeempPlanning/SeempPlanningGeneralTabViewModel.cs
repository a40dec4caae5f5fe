/*
 * Loads and shows one vessel's SEEMP planning general details inside a tab. Refresh starts an
 * asynchronous load that calls the marine API with the stored vessel id and keeps the tab marked
 * busy while it waits. It then wraps the result in a details view model exposed through
 * VesselDetails. Cleanup releases that child before the base tab cleans up.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.SEEMP;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Seemp;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SeempPlanning
{
    /// <summary>
    /// Vessel General Tab 
    /// </summary>
    public class SeempPlanningGeneralTabViewModel : TabItemViewModel
    {
        #region Page Variables
        private string _vesselId;
        #endregion

        #region Page Properties
        private SeempPlanningVesselDetailsViewModel _vesselDetails;
        public SeempPlanningVesselDetailsViewModel VesselDetails
        {
            get { return _vesselDetails; }
            set { Set(() => VesselDetails, ref _vesselDetails, value); }
        }
        #endregion

        /// <summary>
        /// The constructor only stores the vessel id; nothing is fetched until Refresh runs.
        /// </summary>
        public SeempPlanningGeneralTabViewModel(INavigationContext context, string vesId) : base(context, "General", true, true)
        {
            _vesselId = vesId;
        }


        public override void Refresh(object parameter)
        {
            // The load is started but not awaited, so Refresh returns before VesselDetails is
            // assigned.
            Task task = GetVesselDetailsAsync();
        }


        /// <summary>
        ///  retrieving the data  from database 
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselDetailsAsync()
        {
            AddIsBusy();
            SeempPlanningVesselDetails response = null;
            try
            {
                // A null, empty or whitespace id skips the API call, so response stays null and an
                // empty details view model is built below.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {


                    response = await VMService.DataService.SSMarineAPI.GetSeempPlanningGeneralDetails(_vesselId, CreateCurrentCancelationToken());
                   
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or error, so the busy marker added above is always
                // removed.
                RemoveIsBusy();
            }

            // A null response here comes from a missing id, a cancellation or an API that returned
            // nothing; each of these still gives a non-null VesselDetails built with the context
            // only.
            if (response != null)
            {
                VesselDetails = new SeempPlanningVesselDetailsViewModel(response, NavigationContext);
            }
            else
            {
                VesselDetails = new SeempPlanningVesselDetailsViewModel(NavigationContext);
            }
            

        }


        public void Save()
        {


        }

        public override void Cleanup()
        {
            // The child is cleaned up and then cleared, so a second Cleanup call skips it.
            if (VesselDetails != null)
            {
                VesselDetails.Cleanup();
                VesselDetails = null;
            }
            
            base.Cleanup();
            
        }
    }
}
