/*
 * Lets a user move company service types between an available list and the company's mapped list,
 * then saves the mapped list. RefreshAsync loads the company's saved services, its primary
 * details, all service types, the vetting categories and the category-to-service mappings, then
 * leaves in the available list only the types not already mapped. The add and remove commands move
 * items between the two collections and then re-sort both, the mapped list by CmtId and the
 * available list by CmtDesc. Save validates, turns the mapped wrappers into date-only requests,
 * sends them in one call, and closes only on success.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonAddEditServiceViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback from the parameters object, called with this view model when Closed fires;
        /// Cleanup sets it to null.
        /// </summary>
        private Action<object> _closeAction;
        /// <summary>
        /// Company whose services are loaded and saved; it is also stamped as CmpId on each newly
        /// added mapping.
        /// </summary>
        private string _companyId;
        /// <summary>
        /// Set during loading from CmmTypeOStd in the company's primary details.
        /// </summary>
        private bool _isOneTimeSupplier;
        /// <summary>
        /// Filled by GetCurrentUser; its UserId becomes CmsUpdatedBy on every saved request, and
        /// stays null if no user was loaded.
        /// </summary>
        private User _user;
        /// <summary>
        /// Set during loading to yesterday's UTC date at midnight.
        /// </summary>
        private DateTime? _expiryDate;

        /// <summary>
        /// Service types that are not mapped to the company, so the user can still add them.
        /// </summary>
        private SpecialisedObservableCollection<CompanyServiceType> _availableServiceList;
        private CompanyServiceType _selectedAvailableService;

        /// <summary>
        /// Wrappers for the company's mapped services; this list is what Save sends.
        /// </summary>
        private ServiceCollectionViewModel _mappedServiceList;
        private ServiceCollectionViewModel _selectedMappedService;

        private RelayCommand<IEnumerable<object>> _addMappingServiceCommand;
        private RelayCommand<IEnumerable<object>> _removeMappingServiceCommand;
        private RelayCommand _saveCommand;

        public CompanyMaintainerCommonAddEditServiceViewModel() : base("Services", "Services")
        {
            if (IsInDesignMode)
            {
                List<CompanyType> allCompanyTypes = new List<CompanyType>()
                {
                    new CompanyType(){ CmtDesc = "description1" },
                    new CompanyType(){ CmtDesc = "description2" },
                };
            }
        }

        /// <summary>
        /// Runs the parameterless constructor first, then takes the close callback and company id;
        /// the Closed subscription made here is removed in Cleanup.
        /// </summary>
        public CompanyMaintainerCommonAddEditServiceViewModel(CompanyMaintainerCommonServicesParameters companyMaintainerCommonServicesParameters) : this()
        {
            _closeAction = companyMaintainerCommonServicesParameters.CloseAction;
            _companyId = companyMaintainerCommonServicesParameters.CompanyId;

            Closed += ViewModel_Closed;
        }

        /// <summary>
        /// Created on first get and cached; Cleanup sets the field to null, so a later get builds a
        /// new command.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddMappingServiceCommand
        {
            get
            {
                if (_addMappingServiceCommand == null)
                    _addMappingServiceCommand = new RelayCommand<IEnumerable<object>>(AddMappingService);
                return _addMappingServiceCommand;
            }
        }

        public RelayCommand<IEnumerable<object>> RemoveMappingServiceCommand
        {
            get
            {
                if (_removeMappingServiceCommand == null)
                    _removeMappingServiceCommand = new RelayCommand<IEnumerable<object>>(RemoveMappingService);
                return _removeMappingServiceCommand;
            }
        }

        /// <summary>
        /// Enabled through CanSave; OnIsDirtyChanged raises CanExecuteChanged only once this getter
        /// has created the command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }
        private void ViewModel_Closed(object sender, EventArgs eventArgs)
        {
            _closeAction?.Invoke(this);
        }

        /// <summary>
        /// An empty or null mapped list counts as valid. Because of the short-circuit,
        /// base.Validate is skipped when the list validation fails.
        /// </summary>
        public override bool Validate()
        {
            bool svcResult = true;

            if (MappedServiceList != null && MappedServiceList.Any())
            {
                svcResult = MappedServiceList.ValidateList();
            }

            return svcResult && base.Validate();
        }

        private async void Save()
        {
            if (Validate())
            {
                // Releases any earlier token so that this save runs with a fresh one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();

                var saveCompleted = false;

                try
                {
                    // Converts every wrapper taken from ItemsUnFiltered, not only the visible
                    // ones.
                    var companyServices = ConvertIntoCompanyServices(MappedServiceList.ItemsUnFiltered.ToList());
                    
                    // Each date is cut to its date part with Kind Unspecified, so a start date of
                    // 14:30 local becomes midnight of the same day with no UTC or local marking.
                    foreach (var item in companyServices)
                    {
                        if (item.StartDate.HasValue)
                        {
                            item.StartDate = new DateTime(item.StartDate.Value.Date.Ticks, DateTimeKind.Unspecified);
                        }
                        if (item.EndDate.HasValue)
                        {
                            item.EndDate = new DateTime(item.EndDate.Value.Date.Ticks, DateTimeKind.Unspecified);
                        }
                    }

                    // A single request carries the whole mapped list for the company.
                    var result = await VMService.DataService.ShipsureMaintainerService.SaveCompanyServicesV2(new SaveCompanyServicesV2Request()
                    {
                        CompanyId = _companyId,
                        CompanyServices = companyServices
                    }, token);

                    // A false result leaves saveCompleted false, so the user gets the failure
                    // warning below.
                    if (result)
                    {
                        saveCompleted = result;
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation and every other exception are caught here, not rethrown, and
                    // reported as a failed save.
                    saveCompleted = false;
                }
                catch (Exception)
                {
                    saveCompleted = false;
                }

                // Busy is cleared after success, cancellation and any other failed save.
                RemoveIsBusy();

                if (saveCompleted)
                {
                    // Clears dirty before closing, so the close runs on a view model with no
                    // pending changes.
                    RemoveIsDirty();
                    VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("{0} saved successfully", "Company Services"));

                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("{0} save failed", "Company Services"));
                }
            }
        }

        private async Task GenerateServiceData()
        {
            // Each load is awaited in turn, so any failure stops the rest of the loading.
            var companyServices = (await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(_companyId)).ToList();
            _expiryDate = DateTime.UtcNow.AddDays(-1).Date;

            var currentComple = (await VMService.DataService.ShipsureMaintainerService.GetCompanyPrimaryDetails(_companyId)).Data;
            _isOneTimeSupplier = currentComple.CmmTypeOStd.ToSafeBool();

            /* Get Service Types and Vetting Category */
            var types = await VMService.DataService.ShipsureMaintainerService.GetCompanyTypes();
            // Kept in a field because wrappers built later, in AddMappingService, also take their
            // category choices from it.
            _categoryList = (await VMService.DataService.ShipsureMaintainerService.GetVettingCategories()).ToList();
            // Kept in a field so that CompanyService_PropertyChanged can recompute credit control
            // after a category changes.
            _categoryServiceMappingList = (await VMService.DataService.ShipsureMaintainerService.GetVettingCategoryServices()).ToList();

            // A MappedServiceList must already exist here, because both the wrapper constructors
            // and the new collection read IsMakeDirty from it.
            var mappedServices = ConvertMappedServiceList(companyServices);
            // Replaces the collection; the PropertyChanged handler is attached to the new
            // instance.
            MappedServiceList = new ServiceCollectionViewModel(NavigationContext, RaiseCommandChanges, MappedServiceList.IsMakeDirty);
            MappedServiceList.AddRange(mappedServices);
            ((INotifyPropertyChanged)MappedServiceList).PropertyChanged += CompanyService_PropertyChanged;

            AllCompanyTypes = ConvertAvaibableServiceList(types.ToList());
            // Removes every type whose CmtId appears among the saved services; with types A, B and
            // C and saved service B, A and C stay available.
            var availableServices = AllCompanyTypes.Where(x => !companyServices.Select(s => s.CmtId).Contains(x.CmtId)).ToList();
            AvailableServiceList = new SpecialisedObservableCollection<CompanyServiceType>();
            AvailableServiceList.AddRange(availableServices);
        }
                
        /// <summary>
        /// Null or empty input gives an empty list; Category is null when a wrapper has no
        /// category.
        /// </summary>
        private List<CompanyServiceRequest> ConvertIntoCompanyServices(List<CommonServiceDetailsWrapper> mappedServices)
        {
            var companyServices = new List<CompanyServiceRequest>();

            if (mappedServices != null && mappedServices.Any())
            {
                mappedServices.ForEach(x =>
                {
                    companyServices.Add(new CompanyServiceRequest()
                    {
                        CmpId = x.CmpId,
                        CmtId = x.CmtId,
                        CmsId = x.CmsId,
                        CssId = x.CssId,
                        Category = x.Category?.CategoryId,
                        IsVettingRequired = x.IsVettingRequired,
                        StartDate = x.StartDate != null ? x.StartDate : null,
                        EndDate = x.EndDate != null ? x.EndDate : null,
                        Remarks = x.RemarkNotes,
                        Status = x.Status,
                        CompType = x.Description,
                        CmsUpdatedBy = _user?.UserId,
                    });
                });
            }

            return companyServices;
        }

        /// <summary>
        /// Builds one wrapper per saved service and then calls SetCanEditData on every wrapper;
        /// null or empty input gives an empty list.
        /// </summary>
        private List<CommonServiceDetailsWrapper> ConvertMappedServiceList(List<CompanyService> services)
        {
            var serviceList = new List<CommonServiceDetailsWrapper>();

            if (services != null && services.Any())
            {
                services.ForEach(x =>
                {
                    serviceList.Add(new CommonServiceDetailsWrapper(NavigationContext, RaiseCommandChanges, MappedServiceList.IsMakeDirty)
                    {
                        CmpId = x.CmpId,
                        CmsId = x.CmsId,
                        CssId = x.CssId,
                        CmtId = x.CmtId,
                        IsVettingRequired = x.IsVettingRequired,
                        ShortCode = x.CmtId,
                        StartDate = x.StartDate,
                        EndDate = x.EndDate,
                        Description = x.CompType,
                        RemarkNotes = x.Remarks,
                        Status = x.Status,
                        Category = _categoryList != null && _categoryList.Any() ? _categoryList.FirstOrDefault(y => y.CategoryId == x.Category) : new VettingCategoryDetails(),
                        Categories = x.IsVettingRequired ? new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList) : null,
                        IsCreditControl = _categoryServiceMappingList != null && _categoryServiceMappingList.Any(y => y.CmtId == x.CmtId && y.VcId == x.Category && y.IsCreditControl.HasValue ? y.IsCreditControl.Value : false)
                    });
                });
            }

            serviceList.ForEach(x => x.SetCanEditData());
            return serviceList;
        }

        /// <summary>
        /// A null IsVettingRequired becomes false; any other field is copied as it is.
        /// </summary>
        private List<CompanyServiceType> ConvertAvaibableServiceList(List<CompanyType> types)
        {
            var serviceTypes = new List<CompanyServiceType>();

            if (types != null && types.Any())
            {
                types.ForEach(x =>
                {
                    serviceTypes.Add(new CompanyServiceType()
                    {
                        CmtId = x.CmtId,
                        CmtDesc = x.CmtDesc,
                        CmtUpdatedBy = x.CmtUpdatedBy,
                        CmtUpdatedOn = x.CmtUpdatedOn,
                        CmtDeleted = x.CmtDeleted,
                        IsVettingRequired = x.IsVettingRequired ?? false
                    });
                });
            }

            return serviceTypes;
        }

        /// <summary>
        /// ToList takes a snapshot of the selection before items are removed from the available
        /// list.
        /// </summary>
        private async void AddMappingService(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                foreach (var item in parameter.OfType<CompanyServiceType>().ToList())
                {
                    AvailableServiceList.Remove(item);

                    // Copy of the chosen type, set as CompanyTypeReadOnly on the new wrapper.
                    CompanyServiceType readOnlyTypeToLoadInWindow = new CompanyServiceType()
                    {
                        CmtId = item.CmtId,
                        CmtDesc = item.CmtDesc,
                        CmtDeleted = item.CmtDeleted,
                        CmtUpdatedBy = item.CmtUpdatedBy,
                        IsVettingRequired = item.IsVettingRequired
                    };

                    var newCompanyService = new CommonServiceDetailsWrapper(NavigationContext, RaiseCommandChanges, MappedServiceList.IsMakeDirty)
                    {
                        CompanyTypeReadOnly = readOnlyTypeToLoadInWindow,
                        Companyservice = new CompanyServiceResponse()
                        {
                            CompType = item.CmtDesc,
                            CmtId = item.CmtId,
                            CmpId = _companyId,
                            IsVettingRequired = item.IsVettingRequired ?? false
                        },                        
                        CmtId = item.CmtId,
                        ShortCode = item.CmtId,
                        IsVettingRequired = item.IsVettingRequired ?? false,
                        Categories = item.IsVettingRequired.ToSafeBool() ? new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList) : null
                    };

                    // Defaults are set before the wrapper enters the mapped list.
                    newCompanyService.SetDefaultMasters();
                    MappedServiceList.Add(newCompanyService);
                }

                // Both lists are re-sorted by clearing them and adding the sorted copies back.
                var defaultedSortedList = MappedServiceList.OrderBy(x => x.CmtId).ToList();
                var availableSortedList = AvailableServiceList.OrderBy(x => x.CmtDesc).ToList();

                if (MappedServiceList != null) { MappedServiceList.Clear(); MappedServiceList.AddRange(defaultedSortedList); }
                if (AvailableServiceList != null) { AvailableServiceList.Clear(); AvailableServiceList.AddRange(availableSortedList); }
            }
        }

        /// <summary>
        /// Handles PropertyChanged raised through the mapped collection; only a Category change
        /// with a wrapper as sender and a non-null category triggers work.
        /// </summary>
        private void CompanyService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CommonServiceDetailsWrapper.Category))
            {
                var wrapper = sender as CommonServiceDetailsWrapper;
                if(wrapper != null && wrapper.Category != null)
                {
                    // Same credit-control rule as in ConvertMappedServiceList, applied to the
                    // newly chosen category.
                    wrapper.IsCreditControl = _categoryServiceMappingList != null && _categoryServiceMappingList.Any(x => x.CmtId == wrapper.CmtId && wrapper.Category.CategoryId == x.VcId && x.IsCreditControl.HasValue ? x.IsCreditControl.Value : false);
                }
            }
        }

        /// <summary>
        /// Removes the selection only when every selected wrapper is unsaved; it marks the view
        /// dirty and returns each removed type to the available list.
        /// </summary>
        private void RemoveMappingService(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                var selectedServices = parameter.OfType<CommonServiceDetailsWrapper>().ToList();
                if (CanRemoveService(selectedServices))
                {
                    AddIsDirty();
                    foreach (var item in selectedServices)
                    {
                        MappedServiceList.Remove(item);
                        //Add back another item in Available List
                        var service = AllCompanyTypes.First(x => x.CmtId == item.CmtId);
                        AvailableServiceList.Add(service);
                    }

                    var defaultedSortedList = MappedServiceList.OrderBy(x => x.CmtId).ToList();
                    var availableSortedList = AvailableServiceList.OrderBy(x => x.CmtDesc).ToList();

                    if (MappedServiceList != null) { MappedServiceList.Clear(); MappedServiceList.AddRange(defaultedSortedList); }
                    if (AvailableServiceList != null) { AvailableServiceList.CleanupItems(); AvailableServiceList.Clear(); AvailableServiceList.AddRange(availableSortedList); }
                }
            }
        }

        /// <summary>
        /// A wrapper counts as unsaved only when both CssId and CmsId are blank. An empty list
        /// passes, because All is true on no items, while a null list fails and shows the alert.
        /// </summary>
        private bool CanRemoveService(List<CommonServiceDetailsWrapper> services)
        {
            if (services != null && services.All(x => string.IsNullOrWhiteSpace(x.CssId) && string.IsNullOrWhiteSpace(x.CmsId)))
            {
                return true;
            }

            // Shown whenever any selected wrapper has a CssId or a CmsId, or when the list is
            // null.
            VMService.DialogService.Alert("You can remove a saved service from the service list screen\r\nby clicking on the Close or Cancel buttons.");
            return false;
        }

        /// <summary>
        /// Shows busy state around fetching the session user, which Save later uses for
        /// CmsUpdatedBy.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            _user = await VMService.UserSessionData.GetCurrentUser();
            RemoveIsBusy();
        }

        /// <summary>
        /// Refreshes the save command's enabled state and the other commands each time the dirty
        /// flag changes.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if(_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Ignores the parameter and reloads all of the service data.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            await GenerateServiceData();
        }

        /// <summary>
        /// Clears dirty and cleans up both collections before setting them to null, detaches
        /// Closed, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            RemoveIsDirty();

            if (AvailableServiceList != null)
            {
                AvailableServiceList.Cleanup();
                AvailableServiceList = null;
            }

            if (MappedServiceList != null)
            {
                MappedServiceList.Cleanup();
                MappedServiceList = null;
            }

            Closed -= ViewModel_Closed;

            AllCompanyTypes = null;
            SelectedAvailableService = null;
            SelectedMappedService = null;

            _addMappingServiceCommand = null;
            _removeMappingServiceCommand = null;

            _categoryServiceMappingList = null;
            _categoryList = null;
            _saveCommand = null;
            _companyId = null;
            _closeAction = null;
            _user = null;

            base.Cleanup();
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }
    }
}
