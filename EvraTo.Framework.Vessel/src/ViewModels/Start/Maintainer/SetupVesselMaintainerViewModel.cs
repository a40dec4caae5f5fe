/*
 * Hosts a vessel maintainer screen and takes its navigation parameter as the vessel id. Refresh
 * builds a new tab collection with the RENTEVIA details tab, selected, first and an audit-log tab
 * second. It then awaits a refresh of a vessel header that is created once and reused afterwards.
 * Cleanup tears down the tabs and the header and nulls both.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Maintainer
{
    /// <summary>
    /// Screen that hosts the RENTEVIA details tab, an audit-log tab and a vessel header for one vessel.
    /// </summary>
    public class SetupVesselMaintainerViewModel : BaseNavigationViewModel
    {
        #region Fields
        
        /// <summary>
        /// Holds the string form of the last non-null Refresh parameter.
        /// </summary>
        private string vesselId = null;
        private TabCollectionViewModel _tabItemCollection;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Tab Item Collection.
        /// </summary>
        public TabCollectionViewModel TabItemCollection
        {
            get
            {
                return _tabItemCollection;
            }

            set
            {
                Set(() => TabItemCollection, ref _tabItemCollection, value);
            }
        }

        /// <summary>
        /// Gets or sets Vessel Header Detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="SetupVesselMaintainerViewModel" /> class.
        /// </summary> 
        
        public SetupVesselMaintainerViewModel() : base("Maintainer", "Vessel", new ResourceIcon("VesselGeometry"))
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// A null parameter leaves the existing tabs and header unchanged. Tabs are built before
        /// the header is awaited, so the details tab starts its own load without waiting for the
        /// header.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                vesselId = parameter.ToString();
                InitialiseTabs(vesselId);
                await GetVesselHeaderDetail(vesselId);
            }
        }
        private void InitialiseTabs(string VesselId)
        {
            // Each call constructs a new details tab, which starts loading records for VesselId as
            // soon as it is created.
            TabItemCollection = new TabCollectionViewModel(NavigationContext,
                new SetupVesselMaintainerTabViewModel(NavigationContext, VesselId)
                {
                    IsSelected = true
                },
                new SetupVesselMaintainerAuditLogTabViewModel(NavigationContext));

        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created on the first refresh with this screen's ID; later refreshes only change its
            // VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // The busy count is raised only around the header load.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        public override void Cleanup()
        {
            // Each part is cleaned up before being nulled, and a part that is already null is
            // skipped.
            if (TabItemCollection != null)
            {
                TabItemCollection.Cleanup();
                TabItemCollection = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
           
        }
        #endregion
    }
}
