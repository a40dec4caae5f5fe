/*
 * Backs the further control measures tab of a hazard detail. It keeps a HazardsDetailViewModel,
 * looks up the current user's display name and stores it as the ReportedBy value of that object's
 * further control measures list, creating the list when there is none. SetSaveData replaces the
 * entity's AdditionalControlMeasureDetails with the entities currently in that list. Cleanup
 * releases the shared object before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    class FCMTabViewModel : TabItemViewModel
    {
        private string _reportedBy;
        private HazardsDetailViewModel _sharedObject;

        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public FCMTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject)
            : base(context, "FURTHER CONTROL MEASURES", true, false)
        {
            SharedObject = sharedObject;
            // The user lookup is started without being awaited, so the constructor returns at once
            // and the list is only created or updated when GetCurrentUser completes; with no
            // shared object or no entity, no list is set up.
            if (SharedObject != null && SharedObject.Entity != null)
            {
                var x = GetLoggedInUser();
            }
        }

        public FCMTabViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), "FURTHER CONTROL MEASURES", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Methods
        private void InitialiseData()
        {
            // An existing list is kept and only its ReportedBy is refreshed, so its entries stay;
            // otherwise a new list is created with the name as its reporter.
            if (SharedObject.FurtherControlMeasuresList == null)
            {
                SharedObject.FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(NavigationContext, _reportedBy);
            }
            else
            {
                SharedObject.FurtherControlMeasuresList.ReportedBy = _reportedBy;
            }
        }

        private async Task GetLoggedInUser()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.Common.User reportedBy = null;

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released even
            // if the call throws; a cancellation is swallowed and leaves reportedBy null.
            AddIsBusy();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A missing user or a blank display name leaves the list untouched, so InitialiseData
            // only runs with a non-blank name.
            if (reportedBy != null && !String.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                _reportedBy = reportedBy.UserDisplayName;
                InitialiseData();
            }
        }

        public void SetSaveData()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.FurtherControlMeasuresList != null)
            {
                // Clearing keeps the same list instance on the entity; either way it ends up
                // holding exactly the list's current entities, e.g. three measures in the list
                // give three details whatever was there before.
                if (SharedObject.Entity != null && SharedObject.Entity.AdditionalControlMeasureDetails == null)
                {
                    SharedObject.Entity.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                }
                else 
                {
                    SharedObject.Entity.AdditionalControlMeasureDetails.Clear();
                }
                SharedObject.Entity.AdditionalControlMeasureDetails.AddRange( SharedObject.FurtherControlMeasuresList.Select(x => x.Entity).ToList()) ; 
            }
        }

        public override void Cleanup()
        {
            // The shared object is cleaned, its dirty flag reset and the reference dropped; with
            // no shared object only the base cleanup runs.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject.ClearIsDirty();
                SharedObject = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}
