/*
 * Shows the vessels mapped to a single fleet, alongside that fleet's name, office, department and
 * active flag. RefreshAsync takes those header values from a dictionary parameter. When the fleet
 * identifier is not blank, it loads the fleet's vessels from the vessel service and rebuilds
 * MappedVesselList with one row view model per vessel. Initialise creates the empty collection
 * that the refresh fills, and Cleanup releases it.
 */
#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

#endregion

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserMapFleetMappedVesselViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Fleet identifier taken from the last refresh parameter; it selects which fleet's vessels
        /// are requested from the service.
        /// </summary>
        private string _selectedFleetId;

        private string _departmentName;

        public string DepartmentName
        {
            get => _departmentName;
            set => Set(() => DepartmentName, ref _departmentName, value);
        }

        private string _officeName;

        public string OfficeName
        {
            get => _officeName;
            set => Set(() => OfficeName, ref _officeName, value);
        }

        private string _fleetName;

        public string FleetName
        {
            get => _fleetName;
            set => Set(() => FleetName, ref _fleetName, value);
        }

        private bool _isActive;

        public bool IsActive
        {
            get => _isActive;
            set => Set(() => IsActive, ref _isActive, value);
        }

        private SpecialisedObservableCollection<ManagementVesselDetailViewModel> _mappedVesselList;

        public SpecialisedObservableCollection<ManagementVesselDetailViewModel> MappedVesselList
        {
            get => _mappedVesselList;
            set => Set(() => MappedVesselList, ref _mappedVesselList, value);
        }

        /// <summary>
        /// Outside the designer the constructor does nothing beyond the base call; in design mode
        /// it fills the header fields and one sample vessel row so the view has data to show.
        /// </summary>
        public AddEditUserMapFleetMappedVesselViewModel() : base("View", "View", null)
        {
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.FleetName = "Fleet Name";
                this.OfficeName = "Office Name";
                this.DepartmentName = "Department Name";
                this.IsActive = true;

                var Test = new List<ManagementVesselDetail>();
                Test.Add(new ManagementVesselDetail { AccountingCompanyId = "1234", VesselName = "SAMPLE VESSEL" });
                this.MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
                this.MappedVesselList.AddRange(Test.Select(x => new ManagementVesselDetailViewModel(x, navigationContext)));
            }
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; holding the keys FleetIdentifier, FleetName,
        /// OfficeName, DepartmentName and IsActive, the last one a boxed bool; a null parameter
        /// leaves every field and row unchanged.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                this._selectedFleetId = input["FleetIdentifier"].ToString();
                this.FleetName = input["FleetName"].ToString();
                this.OfficeName = input["OfficeName"].ToString();
                this.DepartmentName = input["DepartmentName"].ToString();
                this.IsActive = (bool)input["IsActive"];

                // A blank identifier updates only the header fields and leaves the current vessel
                // rows as they were.
                if (!String.IsNullOrWhiteSpace(_selectedFleetId))
                {
                    // Mapped Vessel List
                    IEnumerable<ManagementVesselDetail> mappedVesselList = null;
                    this.AddIsBusy();
                    // The previous load's token is released before a new one is created, so each
                    // refresh awaits the service under its own token.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();
                    // A cancelled request is swallowed and leaves mappedVesselList null, which
                    // keeps the existing rows untouched below; RemoveIsBusy sits in finally so the
                    // busy state is undone whether the call completes, is cancelled or throws.
                    try
                    {
                        mappedVesselList = await this.VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsByFleetId(this._selectedFleetId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // The existing rows are cleared after a completed load, so a repeated refresh
                    // replaces them rather than adding them again.
                    if (mappedVesselList != null)
                    {
                        this.MappedVesselList.Clear();
                    }

                    // An empty result still clears the list above, so a fleet with no vessels
                    // shows no rows; two old rows and an empty reply leave zero rows.
                    if (mappedVesselList != null && mappedVesselList.Any())
                    {
                        this.MappedVesselList.AddRange(mappedVesselList.Select(x => new ManagementVesselDetailViewModel(x, base.NavigationContext)));
                    }
                }
            }
        }

        protected override void Initialise()
        {
            // The collection starts empty so RefreshAsync can clear and add to it.
            this.MappedVesselList = new SpecialisedObservableCollection<ManagementVesselDetailViewModel>();
        }

        public override void Cleanup()
        {
            // The collection gets its own Cleanup before the reference is dropped, and the base
            // class cleans up last.
            if (MappedVesselList != null)
            {
                MappedVesselList.Cleanup();
                MappedVesselList = null;
            }
            base.Cleanup();
        }
    }
}
