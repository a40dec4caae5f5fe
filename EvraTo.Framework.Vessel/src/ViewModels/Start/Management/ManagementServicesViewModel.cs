/*
 * A tab view model that lets the user move office services from an available list into an editable
 * list of mapped services for a vessel management record, with each mapped row holding its own
 * company choice. The constructor builds the available list from the contract setup, hooks each
 * item's selection callback and loads the services already mapped. Adding, removing and select-all
 * keep the items' IsSelected flags, IsSelectAll and AddServiceCommand's enabled state in step. Any
 * change to the detail record or a mapped row calls the owner's callback. Primary services leave
 * the available list once mapped and come back on removal; other services stay and can be added
 * again.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementServicesViewModel : TabItemViewModel<VesselManagementAddEditViewModel>
    {
        /// <summary>
        /// Callback supplied by the owner; RaiseOnPropertyChanged invokes it after any change so
        /// the owner can refresh its own commands.
        /// </summary>
        private Action _raise;
        private VesselManagementAddEditViewModel _vesselManagementDetail;
        private VesselOfficeServiceDetailsViewModel _selectedMappedService;
        /// <summary>
        /// Built from the same source as AvailableServices but as a separate collection;
        /// RemoveServices looks services up here by VotId to restore primary ones that were mapped
        /// away.
        /// </summary>
        private SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel> _availableServicesStored;
        private SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel> _availableServices;
        private VesselOfficeServiceEditableCollectionViewModel _mappedServices;
        private bool _isSelectAll;

        public VesselManagementAddEditViewModel VesselManagementDetail
        {
            get { return _vesselManagementDetail; }
            set { Set(() => VesselManagementDetail, ref _vesselManagementDetail, value); }
        }
        public VesselOfficeServiceDetailsViewModel SelectedMappedService
        {
            get { return _selectedMappedService; }
            set
            {
                // Set returns true only when the value actually changes, so the mapped list's
                // commands are refreshed only on a real change of selection.
                if (Set(() => SelectedMappedService, ref _selectedMappedService, value))
                {
                    if (MappedServices != null)
                    {
                        MappedServices.RefreshCommands();
                    }
                }
            }
        }
        public SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel> AvailableServices { get { return _availableServices;} set { Set(() => AvailableServices, ref _availableServices, value); } }
        public VesselOfficeServiceEditableCollectionViewModel MappedServices { get { return _mappedServices; } set { Set(() => MappedServices, ref _mappedServices, value); } }
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                // SelectAllAction runs only on a real change, which stops the repeat assignment
                // inside SelectAllAction from looping. SelectionChangeAction writes the backing
                // field directly so that ticking one item never selects or clears all.
                if(Set(() => IsSelectAll, ref _isSelectAll, value))
                    SelectAllAction();
            }
        }

        private RelayCommand<IEnumerable<object>> _addServiceCommand;
        /// <summary>
        /// Created lazily; other methods test the field rather than this property so that raising
        /// CanExecuteChanged never creates the command.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddServiceCommand { get { return _addServiceCommand
                ?? (_addServiceCommand = new RelayCommand<IEnumerable<object>>(AddServices, CanAdd)); } }

        public ManagementServicesViewModel(INavigationContext context, VesselManagementAddEditViewModel managementDetails, VesselManagementContractDetailsResponseViewModel vesselManagementContractSetup, Action raiseCommandChanges) : base(context, "SERVICES", true)
        {
            _raise = raiseCommandChanges;
            // A missing setup, entity or service list, or an empty one, falls to the else branch
            // and gives an empty available list.
            if (vesselManagementContractSetup != null && vesselManagementContractSetup.Entity != null && vesselManagementContractSetup.Entity.AvailableServices != null && vesselManagementContractSetup.Entity.AvailableServices.Any())
            {
                // Select is lazy, so each ToList below creates new view model instances. The
                // stored copy and the working list therefore hold different objects with the same
                // data.
                var availableServicesList = vesselManagementContractSetup.Entity.AvailableServices.Select(x => new VesselOfficeTypeEntityDetailsViewModel(x, NavigationContext));

                _availableServicesStored = new SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel>(availableServicesList.ToList());
                AvailableServices = new SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel>(availableServicesList.ToList());
                // Only the working list's items get the selection callback here. The stored copy's
                // items are hooked in RemoveServices when they are restored.
                AvailableServices.ToList().ForEach(obj => obj.RaiseSelectionChange += SelectionChangeAction);
            }
            else
            {
                AvailableServices = new SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel>(NavigationContext);
            }

            VesselManagementDetail = managementDetails;
            // Edits to the management detail are forwarded to the owner through _raise.
            VesselManagementDetail.PropertyChanged += RaiseOnPropertyChanged;

            MappedServices = new VesselOfficeServiceEditableCollectionViewModel(NavigationContext);
            // Deleting the selected mapped rows routes them to RemoveServices, which may return
            // them to the available list.
            MappedServices.OnSelectedItemsMarksDeleted = new Action<IEnumerable<VesselOfficeServiceDetailsViewModel>>(RemoveServices);

            // Existing services are loaded only when an office type is already set.
            if (managementDetails.VesselManagementOfficeType != null)
            {
                // Map Existing Officetypes
                if (VesselManagementDetail != null && VesselManagementDetail.Entity != null && VesselManagementDetail.Entity.VesselOfficeServices != null)
                {
                    foreach (var item in VesselManagementDetail.Entity.VesselOfficeServices)
                    {
                        // Existing rows are matched to available services by description, while
                        // add and remove match by VotId.
                        var availableService = AvailableServices.Where(obj => obj.VotDesc == item.VesselOfficeType.VotDesc).FirstOrDefault();

                        var vModel = new VesselOfficeServiceDetailsViewModel(item, NavigationContext);
                        vModel.PropertyChanged += RaiseOnPropertyChanged;
                        // Each row uses IsServiceDuplicate to check itself against the other
                        // mapped rows.
                        vModel.OnChangeCheckServiceValue = IsServiceDuplicate;

                        MappedServices.Add(vModel);

                        // Convert.ToBoolean treats a null primary flag as false, so only services
                        // flagged primary are taken out of the available list.
                        if (availableService != null && Convert.ToBoolean(availableService.VotPrimary))
                            AvailableServices.Remove(availableService);
                    }
                }
            }
            
        }

        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only when
        /// IsInDesignMode is true.
        /// </summary>
        public ManagementServicesViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SERVICES", true)
        {
            if (IsInDesignMode)
            {
                AvailableServices = new SpecialisedObservableCollection<VesselOfficeTypeEntityDetailsViewModel>
                {
                    new VesselOfficeTypeEntityDetailsViewModel{ VotDesc = "Purchasing Office"}
                };
                var companyLookupParameter = new CompanyLookupParameters { SelectedItem = new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse() { CompanyName = "Northwind Ship Services" }, CompanyTypes = new System.Collections.Generic.List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum> { DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SHIP_OPERATOR, DataServices.Shared.Enumerations.Common.CompanyTypeEnum.MANAGEMENT_OFFICE } };
                MappedServices = new VesselOfficeServiceEditableCollectionViewModel
                {
                    new VesselOfficeServiceDetailsViewModel(NavigationContext) {ServiceName = "Purchasing Office", CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameter)},
                };
            }
        }

        /// <summary>
        /// Rejects the list if any row not marked deleted lacks a company, or if two such rows
        /// share both VotId and CmpId. For example, two live rows with VotId 5 and CmpId 12 fail
        /// the second check. A null VosDeleted counts as not deleted. The non-short-circuit &amp;
        /// still runs base.Validate when this check fails.
        /// </summary>
        public override bool Validate()
        {
            var result = true;
            if (MappedServices != null)
            {
                if (MappedServices.Any(obj => obj.VosDeleted != true && obj.CmpId == null))
                {
                    base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Company cannot be blank.");
                    result = false;
                }
                else
                {
                    foreach (var service in MappedServices.Where(obj => obj.VosDeleted != true))
                    {
                        if (MappedServices.Any(obj => !object.Equals(obj, service) && obj.VotId == service.VotId && obj.VosDeleted != true && obj.CmpId == service.CmpId))
                        {
                            base.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Service and company combination already exists.");
                            result = false;
                            break;
                        }
                    }
                }
            }

            return base.Validate() & result;
        }
        /// <summary>
        /// Both parameters are optional so the method can serve as a PropertyChanged handler and
        /// can also be called directly.
        /// </summary>
        private void RaiseOnPropertyChanged(object sender = null, System.ComponentModel.PropertyChangedEventArgs eventArgs = null)
        {
            if (_raise != null)
            {
                _raise();
            }
        }

        

        /// <summary>
        /// Builds a company lookup preselected with a response that carries only the given name,
        /// limited to ship operators and management offices.
        /// </summary>
        private CompanyLookupControlViewModel BindLookup(string serviceValue)
        {
            CompanyLookupControlViewModel _companyLookup = null;
            EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse _existingCompany = null;

            _existingCompany = new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse()
            { CompanyName = serviceValue };
            var companyLookupParameter = new CompanyLookupParameters { SelectedItem = _existingCompany, CompanyTypes = new System.Collections.Generic.List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum> { DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SHIP_OPERATOR, DataServices.Shared.Enumerations.Common.CompanyTypeEnum.MANAGEMENT_OFFICE } };
            return _companyLookup = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameter);
        }

        /// <summary>
        /// The command parameter is ignored; adding is allowed when at least one available item is
        /// ticked.
        /// </summary>
        private bool CanAdd(IEnumerable<object> selectedItems)
        {
            return AvailableServices != null && AvailableServices.Any(obj => obj.IsSelected);
        }

        /// <summary>
        /// Works from the IsSelected flags, not the parameter. Each new row copies the service's
        /// id, description, primary flag and deleted flag but has no company, so Validate fails
        /// until one is chosen.
        /// </summary>
        private void AddServices(IEnumerable<object> selectedItems)
        {
            if (AvailableServices != null && AvailableServices.Any())
            {
                // The ToList snapshot lets the loop remove items from AvailableServices, and
                // clearing the flags below does not drop services still to be added.
                var services = AvailableServices.Where(obj => obj.IsSelected).ToList();
                foreach (var service in services)
                {
                    var vModel = new VesselOfficeServiceDetailsViewModel(NavigationContext)
                    {
                        VosDeleted = service.VotDeleted,
                        VotId = service.VotId,
                        ServiceName = service.VotDesc,
                        IsPrimary = service.VotPrimary
                    };

                    vModel.PropertyChanged += RaiseOnPropertyChanged;
                    vModel.OnChangeCheckServiceValue = IsServiceDuplicate;
                    MappedServices.Add(vModel);

                    if (service.VotPrimary == true)
                    {
                        AvailableServices.Remove(service);
                    }

                    AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
                }
            }
            
            if (_addServiceCommand != null)
            {
                AddServiceCommand.RaiseCanExecuteChanged();
            }

            // Tells the owner that the mapped list changed.
            RaiseOnPropertyChanged();
        }

        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableServices.ToList().ForEach(obj => obj.IsSelected = true);
                // The value is already true, so Set returns false here and SelectAllAction is not
                // called again.
                IsSelectAll = true;
            }
            else
            {
                AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
            }

            RaisePropertyChanged(() => IsSelectAll);
            if (_addServiceCommand != null)
            {
                AddServiceCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Invoked by an item when its selection changes. All returns true for an empty list, so
        /// IsSelectAll then reads as checked.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = AvailableServices.All(obj => obj.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);

            if (_addServiceCommand != null)
            {
                AddServiceCommand.RaiseCanExecuteChanged();
            }
        }

        private bool IsServiceDuplicate(VesselOfficeServiceDetailsViewModel serviceEntity)
        {
            // Applies the same service-and-company rule as Validate, ignoring the row itself and
            // deleted rows.
            return MappedServices.Any(obj => !object.Equals(obj, serviceEntity) && obj.VosDeleted != true && obj.VotId == serviceEntity.VotId && obj.CmpId == serviceEntity.CmpId);
        }

        /// <summary>
        /// Only primary services go back, because non-primary ones never left the available list.
        /// SingleOrDefault throws if the stored copy holds two services with the same VotId.
        /// </summary>
        private void RemoveServices(IEnumerable<VesselOfficeServiceDetailsViewModel> selectedItems)
        {
            if (selectedItems != null)
            {
                foreach (var item in selectedItems)
                {
                    var availableService = _availableServicesStored?.SingleOrDefault(obj => obj.VotId == item.VotId);
                    if (availableService?.VotPrimary == true)
                    {
                        availableService.IsSelected = false;
                        AvailableServices.Add(availableService);

                        // Plain assignment replaces any earlier handler instead of adding one, so
                        // the restored stored-copy item is hooked and the others are not hooked
                        // twice.
                        AvailableServices.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                    }
                }
            }

            if (_addServiceCommand != null)
            {
                AddServiceCommand.RaiseCanExecuteChanged();
            }

            // Clears every tick so that nothing stays selected after a removal.
            AvailableServices.ToList().ForEach(obj => obj.IsSelected = false);
        }
        /// <summary>
        /// Releases the detail record, both lists, the stored copy and the callbacks, and calls the
        /// base Cleanup last. Unhooking the owner callback stops late item events from reaching the
        /// owner.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementDetail != null)
            {
                VesselManagementDetail.Cleanup();
                VesselManagementDetail = null;
            }
            if (AvailableServices != null)
            {
                AvailableServices.CleanupItems();
                AvailableServices.Clear();
                AvailableServices.Cleanup();
                AvailableServices = null;
            }
            if (MappedServices != null)
            {
                MappedServices.CleanupItems();
                MappedServices.Clear();
                MappedServices.Cleanup();
                MappedServices = null;
            }
            if (_raise != null)
            {
                _raise = null;
            }
            if (_addServiceCommand != null)
            {
                _addServiceCommand = null;
            }
            if(_availableServicesStored!=null)
            {
                _availableServicesStored.Cleanup();
                _availableServicesStored = null;
            }

            base.Cleanup();
        }
    }
}
