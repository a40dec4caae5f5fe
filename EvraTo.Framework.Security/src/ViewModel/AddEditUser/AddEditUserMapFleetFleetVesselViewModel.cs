/*
 * Shows the vessels mapped to one fleet together with that fleet's name, office and active flag.
 * Initialise creates the empty vessel collection. RefreshAsync takes the navigation parameter
 * dictionary, sets the header properties, and then loads vessels for the fleet id from the vessel
 * service under a new cancellation token, counting itself busy while the call runs. Cleanup
 * releases the collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetFleetVesselViewModel : BaseNavigationViewModel
    {
        #region Members
        /// <summary>
        /// Fleet id read from the navigation parameter; it decides whether a load runs and which
        /// fleet's vessels are requested.
        /// </summary>
        private string _selectedFleetId;
        private string _officeName;
        private string _fleetName;
        private bool _isActive;
        private SpecialisedObservableCollection<ManagementVesselDetailViewModel> _mappedVesselList;
        #endregion

        #region Properties
        public string OfficeName
        {
            get
            {
                return _officeName;
            }
            set
            {
                Set(() => OfficeName, ref _officeName, value);
            }
        }
        public string FleetName
        {
            get
            {
                return _fleetName;
            }
            set
            {
                Set(() => FleetName, ref _fleetName, value);
            }
        }
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                Set(() => IsActive, ref _isActive, value);
            }
        }

        public SpecialisedObservableCollection<ManagementVesselDetailViewModel> MappedVesselList
        {
            get
            {
                return _mappedVesselList;
            }
            set
            {
                Set(() => MappedVesselList, ref _mappedVesselList, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Design-time constructor that fills sample header values and one sample vessel only when
        /// IsInDesignMode.
        /// </summary>
        public AddEditUserMapFleetFleetVesselViewModel()
            : base("View", "View")
        {
            if (IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                FleetName = "Fleet Name";
                OfficeName = "Office Name";
                IsActive = true;
                List<ManagementVesselDetail> mappedVesselData = new List<ManagementVesselDetail>();
                mappedVesselData.Add(new ManagementVesselDetail { AccountingCompanyId = "1234", VesselName = "OCEAN PIONEER" });
                MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
                MappedVesselList.AddRange(mappedVesselData.Select(x => new ManagementVesselDetailViewModel(x, navigationContext)));
            }
        }
        #endregion

        #region Initialiser
        /// <summary>
        /// RefreshAsync clears and fills this collection without a null check, so it depends on
        /// this having run first.
        /// </summary>
        protected override void Initialise()
        {
            MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, Object&gt; with keys FleetIdentifier, FleetName,
        /// OfficeName and IsActive, the last holding a bool; a null parameter does nothing, while
        /// another type or a missing key throws before any load starts.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, Object>;
                _selectedFleetId = input["FleetIdentifier"].ToString();
                FleetName = input["FleetName"].ToString();
                OfficeName = input["OfficeName"].ToString();
                IsActive = (bool)input["IsActive"];

                // A blank fleet id updates the header fields only and leaves the current vessel
                // rows as they are.
                if (!string.IsNullOrWhiteSpace(_selectedFleetId))
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    // Each refresh gets its own token; a cancelled load surfaces as
                    // OperationCanceledException, which is swallowed below and leaves
                    // mappedVesselList null.
                    CancellationToken cancellationToken = CreateCurrentCancelationToken();

                    List<ManagementVesselDetail> mappedVesselList = null;
                    try
                    {
                        mappedVesselList = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsByFleetId(_selectedFleetId, cancellationToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // The busy count is decremented whether the call finished, was cancelled
                        // or threw, keeping AddIsBusy and RemoveIsBusy paired.
                        RemoveIsBusy();
                    }
                    // The existing rows are cleared after a completed load, so a repeated refresh
                    // replaces them rather than adding the vessels a second time.
                    if (mappedVesselList != null)
                    {
                        MappedVesselList.Clear();
                    }

                    // An empty result still clears the rows, so the view shows no vessels, while a
                    // null result from a cancelled load keeps the previous rows.
                    if (mappedVesselList != null && mappedVesselList.Any())
                    {
                        MappedVesselList.AddRange(mappedVesselList.Select(x => new ManagementVesselDetailViewModel(x, NavigationContext)));
                    }
                }
            }
        }
        #endregion


        #region Cleanup
        /// <summary>
        /// Releases the vessel collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (MappedVesselList != null)
            {
                MappedVesselList.Cleanup();
                MappedVesselList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
