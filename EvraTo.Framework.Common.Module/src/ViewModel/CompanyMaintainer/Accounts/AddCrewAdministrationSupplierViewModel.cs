/*
 * Dialog view model for adding or editing one crew administration supplier entry of a company.
 * Refresh reads the navigation dictionary and builds a details view model that either wraps the
 * entity being edited or creates a new one stamped with the company id. It then loads the
 * company's existing entries and the service-type lookups, hiding service types that other entries
 * already use. Save is enabled only once the details are dirty; it validates, sends the entity to
 * the maintainer service, and on success closes the dialog and runs the caller's callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class AddCrewAdministrationSupplierViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Callback taken from the "SaveAction" key and run after a successful save, so the caller
        /// can reload its list.
        /// </summary>
        private Action _onSave;
        private string _companyId;
        /// <summary>
        /// Entity being edited; null means the dialog adds a new entry. It also keeps its own
        /// service type selectable in GetData.
        /// </summary>
        private CrewAdministrationSupplierDetails _editParam;
        /// <summary>
        /// The company's existing entries; they are used only to work out which service types are
        /// already taken.
        /// </summary>
        private List<CrewAdministrationSupplierDetails> _supplierDetails;
        private CrewAdministrationSupplierDetailsViewModel _administrationDetails;
        private List<Lookup> _serviceTypes;
        private RelayCommand _saveCommand;
        #endregion
        #region Public Properties
        public RelayCommand SaveCommand
        {
            get
            {
                // Built lazily on first access; Cleanup clears the field, so a later access
                // creates a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion
        #region Protected Methods     
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // Each key is optional; a missing key or a value of another type leaves the
                    // field null.
                    _onSave = parameters.ContainsKey("SaveAction") ? parameters["SaveAction"] as Action : null;
                    _companyId = parameters.ContainsKey("CompanyId") ? parameters["CompanyId"] as string : null;
                    _editParam = parameters.ContainsKey("Parameters") ? parameters["Parameters"] as CrewAdministrationSupplierDetails : null;
                }
                if (_editParam != null)
                {
                    AdministrationDetails = new CrewAdministrationSupplierDetailsViewModel(_editParam, NavigationContext);
                }
                else
                {
                    AdministrationDetails = new CrewAdministrationSupplierDetailsViewModel(NavigationContext);
                    // A new entity takes the company id from the parameters so the save is tied to
                    // that company.
                    AdministrationDetails.Entity.CompanyId = _companyId;
                }

                // The load is not awaited, so base.Refresh runs at once and the ServiceTypes
                // setter tells the view when the lookups arrive.
                Task.WhenAll(GetData());
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        private async Task GetData()
        {
            // Starts empty, so a failed first call leaves an empty list and the filtering below is
            // skipped.
            _supplierDetails = new List<CrewAdministrationSupplierDetails>();
            try
            {
                _supplierDetails = await VMService.DataService.ShipsureMaintainerService.GetCrewAdministrationListByCompanyId(_companyId);
                ServiceTypes = await VMService.DataService.ShipsureMaintainerService.GetFNCrewTypes();
            }
            catch (Exception)
            {
            }
            // Filtering runs only when both lists have items; otherwise ServiceTypes stays as
            // loaded.
            if (ServiceTypes != null && ServiceTypes.Any() &&
                _supplierDetails != null && _supplierDetails.Any())
            {
                // When editing, the edited entry is dropped here. For example, with entries of
                // types A and B, editing the A entry leaves only B, so B is hidden and A stays
                // selectable; when adding, both A and B are hidden.
                _supplierDetails = (_editParam != null) ? _supplierDetails.Where(x => x.SericeTypeId != _editParam.SericeTypeId).ToList() : _supplierDetails;
                ServiceTypes = ServiceTypes.Where(s => !_supplierDetails.Select(x => x.SericeTypeId).Contains(s.Identifier)).ToList();
            }
        }

        private bool CanSave()
        {
            // Save stays disabled until the user changes the details.
            return (AdministrationDetails != null && AdministrationDetails.IsDirty);
        }

        private async void Save()
        {
            // Invalid details end the method without calling the service or showing any alert
            // here.
            if (AdministrationDetails.Validate())
            {
                AddIsBusy();
                UpdateResponse<CrewAdministrationSupplierDetails> response = null;
                try
                {
                    response = await VMService.DataService.ShipsureMaintainerService.SaveCrewAdministrationDetails(AdministrationDetails.Entity);
                }
                catch (Exception)
                {
                }
                // The busy state is cleared on both paths; an exception leaves response null,
                // which takes the error branch.
                RemoveIsBusy();
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Company crew administration details saved successfully.");
                    // The dialog closes before the callback runs.
                    CloseAfterSave();
                    _onSave?.Invoke();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Company crew administration details saved failed.");
                }
            }
        }

        #endregion

        #region IDisposable implementation
        public override void Cleanup()
        {
            if (AdministrationDetails != null)
            {
                AdministrationDetails.Cleanup();
                AdministrationDetails = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion

        public CrewAdministrationSupplierDetailsViewModel AdministrationDetails
        {
            get { return _administrationDetails; }
            set
            {
                _administrationDetails = value;
                RaisePropertyChanged(() => AdministrationDetails);
            }
        }

        public List<Lookup> ServiceTypes
        {
            get { return _serviceTypes; }
            set
            {
                _serviceTypes = value;
                RaisePropertyChanged(() => ServiceTypes);
            }
        }
    }
}
