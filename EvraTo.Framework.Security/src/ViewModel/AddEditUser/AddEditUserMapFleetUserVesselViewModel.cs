/*
 * Shows the vessels mapped to one fleet while a user is being added or edited. Refresh takes the
 * fleet from its navigation parameter, points the vessel list at that fleet's identifier and
 * reloads it. When loading finishes, MappedVesselListOnComplete fills the fleet's own vessel
 * collection from the loaded list, but only if that collection is empty. Cleanup releases the
 * fleet, every vessel item and the list, and detaches the completion handler.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetUserVesselViewModel : BaseNavigationViewModel
    {
        #region Fields

        private UserFleetDetailViewModel _fleetDetails;
        /// <summary>
        /// Holds the vessels loaded for the current fleet; the fleet's own vessel collection is
        /// seeded from it once loading completes.
        /// </summary>
        private MappedUserVesselCollectionViewModel _mappedVesselList;

        #endregion

        #region Properties

        public UserFleetDetailViewModel FleetDetails
        {
            get { return _fleetDetails; }
            set { Set(() => FleetDetails, ref _fleetDetails, value); }
        }

        public MappedUserVesselCollectionViewModel MappedVesselList
        {
            get { return _mappedVesselList; }
            set { Set(() => MappedVesselList, ref _mappedVesselList, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The default list is bound to the runtime navigation context; in design mode it is
        /// replaced by one list holding a single sample vessel, so the designer has a row to
        /// render.
        /// </summary>
        public AddEditUserMapFleetUserVesselViewModel()
            : base("View",  "View", null)
        {
            MappedVesselList = new MappedUserVesselCollectionViewModel(NavigationContext);

            if (IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                MappedVesselList = new MappedUserVesselCollectionViewModel(designContext);
                MappedVesselList.Add(new ScrollableVesselDetailsViewModel(new VesselManagementDetailForUserFleetViewModel(
                        new EvraTo.DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet()
                        {
                            AccountingCompanyId = "1234",
                            VesselName = "SAMPLE VESSEL"
                        }, designContext), designContext));
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with a "FleetDetails" entry. The vessel list
        /// is only pointed at the fleet and reloaded when that fleet has a non-blank identifier.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> mappedParameter = parameter as Dictionary<string, object>;

                FleetDetails = (UserFleetDetailViewModel)mappedParameter["FleetDetails"];

                if (FleetDetails != null && !string.IsNullOrWhiteSpace(FleetDetails.FleetIdentifier))
                {                    
                    MappedVesselList.SetFleetId(FleetDetails.FleetIdentifier);
                    // The handler is attached before Refresh is called, so a load that finishes
                    // straight away still reaches MappedVesselListOnComplete.
                    MappedVesselList.OnRefreshComplete += MappedVesselListOnComplete;
                    MappedVesselList.Refresh();
                    
                }
            }
        }

        /// <summary>
        /// Runs when the vessel list finishes loading and decides whether the fleet's vessel
        /// collection is seeded from it.
        /// </summary>
        public void MappedVesselListOnComplete()
        {
            if (MappedVesselList != null)
            {
                if (FleetDetails.MappedVesselList == null)
                {
                    FleetDetails.MappedVesselList = new SpecialisedObservableCollection<VesselManagementDetailForUserFleetViewModel>(NavigationContext);
                }

                // Vessels already on the fleet take precedence: a non-empty collection is kept as
                // it is, and the loaded list is only used to fill an empty one.
                if (FleetDetails.MappedVesselList.Any())
                {
                    FleetDetails.MappedVesselList = FleetDetails.MappedVesselList;
                }
                else
                {
                    // Each loaded vessel becomes a new view model over a new entity with its ids,
                    // names and office fields copied, so the fleet's entries do not share entities
                    // with the loaded list.
                    FleetDetails.MappedVesselList.AddRange(MappedVesselList.Select(x =>
                        new VesselManagementDetailForUserFleetViewModel(new EvraTo.DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet()
                        {
                            AccountingCompanyId = x.Entity.AccountingCompanyId,
                            PurchasingOfficeId = x.Entity.PurchasingOfficeId,
                            PurchasingOfficeName = x.Entity.PurchasingOfficeName,
                            TechnicalOfficeId = x.Entity.TechnicalOfficeId,
                            TechnicalOfficeName = x.Entity.TechnicalOfficeName,
                            VesselId = x.Entity.VesselId,
                            VesselManagementId = x.Entity.VesselManagementId,
                            VesselName = x.Entity.VesselName,
                            FleetVesselId = x.Entity.FleetVesselId
                        }, NavigationContext)));
                }
            }
}

        public override void Cleanup()
        {
            if (FleetDetails != null)
            {
                FleetDetails.Cleanup();
                FleetDetails = null;
            }

            if (MappedVesselList != null)
            {
                // Each vessel item is cleaned before the list itself, and the handler is detached
                // so the list no longer calls back into this view model.
                MappedVesselList.ToList().ForEach(x => x.Cleanup());
                MappedVesselList.OnRefreshComplete -= MappedVesselListOnComplete;
                MappedVesselList.Cleanup();
                MappedVesselList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
