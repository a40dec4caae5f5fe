/*
 * A navigation page for managing replication sync profiles. It creates a
 * VesselProfileCollectionViewModel when initialised and starts loading it. Cleanup cleans up the
 * collection, drops it and then cleans up the base.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.DatabaseReplication.Data;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile
{
    public class VesselProfileListViewModel : BaseNavigationViewModel
    {
        private VesselProfileCollectionViewModel _vesselProfileList;

        public VesselProfileCollectionViewModel VesselProfileList
        {
            get
            {
                return _vesselProfileList;
            }
            set
            {
                Set(() => VesselProfileList, ref _vesselProfileList, value);
            }
        }

        /// <summary>
        /// The title, description and icon are fixed here; all list behaviour lives in the
        /// collection.
        /// </summary>
        public VesselProfileListViewModel() : base("Manage Replication Sync Profile", "Manage Replication Sync Profile", new ResourceIcon("ManageSyncProfileGeometry"))
        {
            
        }

        protected override void Initialise()
        {
            // Created in Initialise rather than the constructor, so the collection gets the page's
            // NavigationContext.
            VesselProfileList = new VesselProfileCollectionViewModel(NavigationContext);
            VesselProfileList.Refresh();
        }

        public override void Cleanup()
        {
            if (VesselProfileList != null)
            {
                // The collection is cleaned up before the reference is cleared, and both happen
                // before the base cleanup runs.
                VesselProfileList.Cleanup();
                VesselProfileList = null;
            }
            base.Cleanup();
        }
    }
}
