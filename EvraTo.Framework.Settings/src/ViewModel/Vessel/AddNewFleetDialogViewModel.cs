/*
 * Backs the Add New Fleet dialog. The constructor starts loading the site, fleet type and
 * department lookup lists, each into a bindable property. The user's choices go into the Selected*
 * string properties. SaveCommand builds an active Fleet from those choices and the description,
 * sends it to the vessel service, shows the outcome and closes the dialog. Loading and saving each
 * release the current cancellation token and create a new one, so they share one token slot.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Settings.ViewModel.Vessel
{
    public class AddNewFleetDialogViewModel : BaseDialogViewModel
    {
        private string _fleetDescription;
        private List<Lookup> _site;
        /// <summary>
        /// The selected values are plain strings that go straight into the Fleet's SitId, FltType
        /// and DepId on save.
        /// </summary>
        private string _selectedSite;
        private List<Lookup> _type;
        private string _selectedType;
        private List<Lookup> _department;
        private string _selectedDepartment;
        
        public string FleetDescription
        {
            get => _fleetDescription;
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the old one.
            set => Set(() => FleetDescription, ref _fleetDescription, value);
        }

        public List<Lookup> Site
        {
            get => _site;
            set => Set(() => Site, ref _site, value);
        }

        public string SelectedSite
        {
            get => _selectedSite;
            set => Set(() => SelectedSite, ref _selectedSite, value);
        }

        public List<Lookup> Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }

        public string SelectedType
        {
            get => _selectedType;
            set => Set(() => SelectedType, ref _selectedType, value);
        }

        public List<Lookup> Department
        {
            get => _department;
            set => Set(() => Department, ref _department, value);
        }

        public string SelectedDepartment
        {
            get => _selectedDepartment;
            set => Set(() => SelectedDepartment, ref _selectedDepartment, value);
        }

        /// <summary>
        /// Returns true, so RelayCommand reports SaveCommand as executable in every state.
        /// </summary>
        private bool CanSave() => true;



        public virtual bool CanClose() => true;

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command with CanSave as
        /// its guard.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));


        public AddNewFleetDialogViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Add New Fleet")
        {
            // Discarding the task lets the constructor return at once, while the lists fill in as
            // each request completes.
            _ = FillDropdownsAsync();
        }

        private async Task FillDropdownsAsync()
        {
            // A fresh token is created for this run after the previous one is released; all three
            // requests below share it.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Marks the dialog busy; RemoveIsBusy in the finally keeps the count balanced whatever
            // the outcome.
            AddIsBusy();

            try
            {
                // The requests run one after another, not in parallel. If cancellation comes
                // during GetFleetTypes, Site is already filled, while Type and Department stay
                // null.
                Site = await VMService.DataService.SSSharedAPI.GetAllOfficeSites(cancelToken);
                Type = await VMService.DataService.VesselServiceCoreAPI.GetFleetTypes(cancelToken);
                Department = await VMService.DataService.SSSharedAPI.GetAllOfficeDepartments(cancelToken);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        
        /// <summary>
        /// async void fits RelayCommand's Action signature; SaveFleet reports its own errors
        /// through alerts.
        /// </summary>
        private async void Save()
        {
            if (CanSave())
            {
                var result = await SaveFleet();
                
            }
        }

        /// <summary>
        /// Returns the service response. It returns null if the call threw, and a null response
        /// from the service is also treated as a failure.
        /// </summary>
        private async Task<UpdateResponse<Fleet>> SaveFleet()
        {
            UpdateResponse<Fleet> newFleet = null;

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // The new fleet is sent with FltActive set to true, and Refetch is set on the
                // request.
                newFleet = await VMService.DataService.VesselServiceCoreAPI.SaveFleetMaintenance( new SaveFleetMaintenanceRequest
                {
                    Item = new Fleet
                    {
                        FltType = SelectedType,
                        FltDesc = FleetDescription,
                        FltActive = true,
                        DepId = SelectedDepartment,
                        SitId = SelectedSite                             
                    },
                    Refetch = true
                }, 
                cancelToken);

                if (newFleet != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Fleet Added Successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Saving the new Fleet failed");
                }

                // The dialog closes after either alert, but only when the call returned; if it
                // threw, the catch alerts and the dialog stays open.
                Close();
            }
            catch
            {
                // Every exception lands here, cancellation included, and each shows the same
                // failure warning.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Saving the new Fleet failed");
            }
            return newFleet;
        }
        public override void Cleanup()
        {
            // Adds no cleanup of its own.
            base.Cleanup();
        }
    }
}
