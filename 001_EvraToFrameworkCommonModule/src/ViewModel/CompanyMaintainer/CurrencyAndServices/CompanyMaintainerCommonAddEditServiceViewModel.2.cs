using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using CompanyDetails = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Screen model for one company's services: types still available to assign on one side,
    /// assigned services on the other, with vetting categories and credit-control flags for the
    /// assigned ones.
    /// </summary>
    public class CompanyMaintainerCommonAddEditServiceViewModel : BaseNavigationViewModel
    {
        private Action<object> _closeAction;
        private string _companyId;
        private bool _isOneTimeSupplier;
        private User _user;

        /// <summary>
        /// Every loaded service type, assigned or not. RemoveMappingService looks removed services
        /// up here to put them back on the available list.
        /// </summary>
        private List<CompanyServiceType> AllCompanyTypes { get; set; }

        #region Properties

        #region Common Properties

        private DateTime? _expiryDate;
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(() => ExpiryDate, ref _expiryDate, value); }
        }

        private List<VettingCategoryDetails> _categoryList { get; set; }
        private List<VettingCategoryServiceResult> _categoryServiceMappingList { get; set; }

        #endregion

        #region Available Service List properties

        private SpecialisedObservableCollection<CompanyServiceType> _availableServiceList;
        public SpecialisedObservableCollection<CompanyServiceType> AvailableServiceList
        {
            get { return _availableServiceList; }
            set { Set(() => AvailableServiceList, ref _availableServiceList, value); }
        }

        private CompanyServiceType _selectedAvailableService;
        public CompanyServiceType SelectedAvailableService
        {
            get { return _selectedAvailableService; }
            set { Set(() => SelectedAvailableService, ref _selectedAvailableService, value); }
        }

        #endregion

        #region Mapped Service List properties

        private List<CommonServiceDetailsWrapper> _mappedServices { get; set; }

        private ServiceCollectionViewModel _mappedServiceList;
        public ServiceCollectionViewModel MappedServiceList
        {
            get { return _mappedServiceList; }
            set { Set(() => MappedServiceList, ref _mappedServiceList, value); }
        }

        private ServiceCollectionViewModel _selectedMappedService;
        public ServiceCollectionViewModel SelectedMappedService
        {
            get { return _selectedMappedService; }
            set { Set(() => SelectedMappedService, ref _selectedMappedService, value); }
        }
        #endregion

        #endregion

        #region Constructors
        public CompanyMaintainerCommonAddEditServiceViewModel()
            : base("Services", "Services", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
                List<CompanyType> mocks = new List<CompanyType>
                {
                   new CompanyType
                   {
                   CmtDesc = "description1"
                   },
                   new CompanyType
                   {
                   CmtDesc = "description2"
                   }
                };
            }
        }

        public CompanyMaintainerCommonAddEditServiceViewModel(CompanyMaintainerCommonServicesParameters companyMaintainerCommonServicesParameters)
            : this()
        {
            _closeAction = companyMaintainerCommonServicesParameters.CloseAction;
            _companyId = companyMaintainerCommonServicesParameters.CompanyId;

            Closed += ViewModel_Closed;
        }

        private RelayCommand<System.Collections.Generic.IEnumerable<object>> _addMappingServiceCommand;
        public RelayCommand<System.Collections.Generic.IEnumerable<object>> AddMappingServiceCommand => _addMappingServiceCommand ?? (_addMappingServiceCommand = new RelayCommand<System.Collections.Generic.IEnumerable<object>>(new Action<System.Collections.Generic.IEnumerable<object>>(AddMappingService)));

        private RelayCommand<System.Collections.Generic.IEnumerable<object>> _removeMappingServiceCommand;
        public RelayCommand<System.Collections.Generic.IEnumerable<object>> RemoveMappingServiceCommand => _removeMappingServiceCommand ?? (_removeMappingServiceCommand = new RelayCommand<System.Collections.Generic.IEnumerable<object>>(new Action<System.Collections.Generic.IEnumerable<object>>(RemoveMappingService)));

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion


        private void ViewModel_Closed(object sender, EventArgs eventArgs)
        {
            _closeAction?.Invoke(this);
        }

        public override bool Validate()
        {
            var result = true;

            // ValidateList runs only when services are mapped, so an empty list is left to base
            // validation alone.
            if (MappedServiceList != null && MappedServiceList.Any())
            {
                result = MappedServiceList.ValidateList();
            }

            return (result && base.Validate());
        }

        
        private bool CanSave()
        {
            // Save is enabled only after an add or remove has marked the screen dirty.
            // OnIsDirtyChanged re-queries this.
            return IsDirty;
        }

        private async void Save()
        {
            if (Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();

                bool saveCompleted = false;
                try
                {
                    // ItemsUnFiltered is used so services hidden by a view filter are still sent.
                    var coServiceDetails = ConvertIntoCompanyServices(MappedServiceList.ItemsUnFiltered.ToList());

                    foreach (CompanyServiceRequest cs in coServiceDetails)
                    {
                        if (cs.StartDate != null && cs.StartDate != null)
                        {
                            // Keeps only the calendar date and drops the DateTimeKind. For
                            // example, 14:30 on 5 March becomes midnight on 5 March with
                            // Unspecified kind.
                            cs.StartDate = (DateTime?)new DateTime(cs.StartDate.Value.Date.Ticks, DateTimeKind.Unspecified);
                        }
                        if (cs.EndDate != null && cs.EndDate != null)
                        {
                            cs.EndDate = (DateTime?)new DateTime(cs.EndDate.Value.Date.Ticks, DateTimeKind.Unspecified);
                        }
                    }

                    var result = await VMService.DataService.ShipsureMaintainerService.SaveCompanyServicesV2(new SaveCompanyServicesV2Request()
                    {
                        CompanyId = _companyId,
                        CompanyServices = coServiceDetails
                    }, token);

                    if (result)
                    {
                        // The save counts as done only when the service returns true. A
                        // cancellation falls through to the failure alert.
                        saveCompleted = result;
                    }
                }
                catch (OperationCanceledException)
                {
                    saveCompleted = false;
                }

                RemoveIsBusy();

                if (saveCompleted)
                {
                    RemoveIsDirty();
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Company Services saved successfully");

                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Company Services save failed");
                }
            }
        }

        private async Task GenerateServiceData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<CompanyType> allCompanyTypes = null;
            List<CompanyServiceResponse> companyServices = null;
            CompanyEntityDetails _companyEntities = null;

            AddIsBusy();

            try
            {
                _companyEntities = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(this._companyId, token);
                List<VettingCategoryDetails> categoryList = null;

                allCompanyTypes = await VMService.DataService.ShipsureMaintainerService.GetAvaiableCompTypesByCompanyId(_companyId, token);
                companyServices = await VMService.DataService.ShipsureMaintainerService.GetMDMCompanyServices(new ServicesRequest()
                {
                    CompanyId = _companyId
                });

                // Categories include deleted ones. ConvertMappedServiceList needs this list, so it
                // must load before the mapped services are built below.
                categoryList = await VMService.DataService.ShipsureMaintainerService.GetAllVettingCategoryWithDeleteFlag();
                _categoryList = categoryList;

                _categoryServiceMappingList = await VMService.DataService.ShipsureMaintainerService.GetAllVettingCategoryServiceMappings();

                // Service type ids that trigger the duplicate invoice e-mail check when added.
                compservDuplicateEmail = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("CompservDuplicateEmail", token);
            }
            catch (OperationCanceledException)
            {
                //ok
            }
            finally
            {
                RemoveIsBusy();
            }

            if (allCompanyTypes != null && allCompanyTypes.Any())
            {
                // Sorted before conversion, so AllCompanyTypes and the available list both come
                // out in description order.
                allCompanyTypes = allCompanyTypes.OrderBy(o => o.CmtDesc).ToList();
            }

            if (_companyEntities is not null)
            {
                _isOneTimeSupplier = _companyEntities.IsOneTimeSupplier.GetValueOrDefault();
                // Only a one-time supplier has an expiry date. It becomes the end date of every
                // service added later.
                ExpiryDate = _isOneTimeSupplier? _companyEntities.CmpDateExpiry : null;
            }

            // This must be filled before the RemoveAll below, so it keeps the types that are
            // already assigned.
            AllCompanyTypes = new List<CompanyServiceType>();
            var allCompanyDetails = ConvertAvaibableServiceList(allCompanyTypes);
            AllCompanyTypes.AddRange(allCompanyDetails);

            // If either load came back null, for example after a cancellation, both lists are left
            // as they were.
            if (companyServices != null && allCompanyTypes != null)
            {
                // Types already assigned to the company are taken off the available side.
                allCompanyTypes.RemoveAll(x => companyServices.Select(s => s.CmtId).Contains(x.CmtId));
                AvailableServiceList = new SpecialisedObservableCollection<CompanyServiceType>();

                var availableCompanyDetails = ConvertAvaibableServiceList(allCompanyTypes);
                AvailableServiceList.AddRange(availableCompanyDetails);

                // Created before ConvertMappedServiceList, which reads
                // MappedServiceList.IsMakeDirty.
                MappedServiceList = new ServiceCollectionViewModel(this.NavigationContext, RaiseCommandChanges);
                _mappedServices = ConvertMappedServiceList(companyServices);
                _mappedServices = _mappedServices.OrderBy(x => x.Description).ToList();

                MappedServiceList.AddRange(_mappedServices);
            }

            // Loaded last. The user id fills CmsUpdatedBy on save and stays null if no user is
            // loaded.
            await GetCurrentUser();
        }

        List<CompanyServiceRequest> ConvertIntoCompanyServices(List<CommonServiceDetailsWrapper> list)
        {
            List<CompanyServiceRequest> companyServices = new List<CompanyServiceRequest>();

            if (list != null && list.Any())
            {
                list.ForEach(x =>
            {
                companyServices.Add(new CompanyServiceRequest
                {
                    CmpId = x.CmpId,
                    CmtId = x.CmtId,
                    CmsId = x.CmsId,
                    CssId = x.CssId,
                    Category = (x.Category) != null ? x.Category.CategoryId : null,
                    IsVettingRequired = x.IsVettingRequired,

                    StartDate = (x.StartDate != null) ? x.StartDate.Value : (DateTime?)null,
                    EndDate = (x.EndDate != null) ? x.EndDate.Value : (DateTime?)null,

                    Remarks = x.RemarkNotes,
                    Status = x.Status,
                    CompType = x.Description,
                    CmsUpdatedBy= _user!=null? _user.UserId:null
                });
            });
            }

            return companyServices;
        }

        List<CommonServiceDetailsWrapper> ConvertMappedServiceList(List<CompanyServiceResponse> services)
        {
            List<CommonServiceDetailsWrapper> commonServiceType = new List<CommonServiceDetailsWrapper>();

            if (services != null && services.Any())
            {
                services.ForEach(x =>
                {
                    commonServiceType.Add(new CommonServiceDetailsWrapper(this.NavigationContext, RaiseCommandChanges, MappedServiceList.IsMakeDirty)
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
                        Category = (_categoryList == null || !_categoryList.Any()) ? new VettingCategoryDetails() : _categoryList.FirstOrDefault(y => y.CategoryId == x.Category),
                        Categories = !(x.IsVettingRequired) ? null : new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList),
                        IsCreditControl = (_categoryServiceMappingList == null || !_categoryServiceMappingList.Any(y => 
                        {
                            // Credit control is on when any mapping for this type and category has
                            // the flag set; a null flag counts as off. For example, with mappings
                            // (SUPP, C1, true) and (SUPP, C2, null), SUPP in C1 is on and SUPP in
                            // C2 is off.
                            if (y.CmtId == x.CmtId && y.VcId == x.Category && y.IsCreditControl.HasValue)
                                return y.IsCreditControl.Value;
                            else
                                return false;
                        })) ? false : true,
                    });
                });
            }
            
            // Runs after every property is assigned, since edit rights are derived from them.
            commonServiceType.ForEach(x => x.SetCanEditData());
            return commonServiceType;
        }

        List<CompanyServiceType> ConvertAvaibableServiceList(List<CompanyType> types)
        {
            List<CompanyServiceType> serviceTypes = new List<CompanyServiceType>();

            if (types != null && types.Any())
            {
                types.ForEach(x =>
                {
                    serviceTypes.Add(new CompanyServiceType
                    {
                        CmtId = x.CmtId,
                        CmtDesc = x.CmtDesc,
                        CmtUpdatedBy = x.CmtUpdatedBy,
                        CmtUpdatedOn = x.CmtUpdatedOn,
                        CmtDeleted = x.CmtDeleted,

                        IsVettingRequired = x.IsVettingRequired == null ? false : x.IsVettingRequired
                    });
                });
            }

            return serviceTypes;

        }

        private async void AddMappingService(IEnumerable<object> parameter)
        {
            bool result_Alert = false;


            // Nothing is added until the vetting categories are loaded and non-empty.
            if ((parameter != null && _categoryList!=null) && _categoryList.Any())
            {

                result_Alert = true;
                List<CompanyServiceType> itemsToAdd = parameter.OfType<CompanyServiceType>().ToList();

                // Adding PSUPP also adds SUPP when SUPP is not selected and is still available.
                // Because of the else-if, the duplicate e-mail check is skipped whenever PSUPP is
                // selected.
                if (itemsToAdd != null && itemsToAdd.Any(x=>x.CmtId == "PSUPP"))
                {
                    if (!itemsToAdd.Any(x => x.CmtId == "SUPP") && AvailableServiceList.Any(x => x.CmtId == "SUPP"))
                    {
                        itemsToAdd.Add(AvailableServiceList.FirstOrDefault( x=> x.CmtId == "SUPP"));
                    }
                }
                else if(itemsToAdd!=null && compservDuplicateEmail!=null && compservDuplicateEmail.Any() && itemsToAdd.Any(x => compservDuplicateEmail.Any(y => y.AttributeName == x.CmtId)))
                {

                    // Runs when any selected type is listed in the duplicate e-mail attributes.
                    CompanyDetails companyDetails = null;
                    
                    CompservDuplicateEmailRequest request = new CompservDuplicateEmailRequest() { cmp_id = _companyId, cmt_id = compservDuplicateEmail.FirstOrDefault().AttributeName };

                    try
                    {
                        companyDetails = await VMService.DataService.ShipsureMaintainerService.CheckCompanyInvEmail(request); ;
                    }
                    catch (Exception ex)
                    {

                        throw;
                    }

                    // The service returned a company, so nothing is added and that company's view
                    // is opened instead.
                    if (companyDetails != null)
                    {
                        result_Alert = false;
                        VMService.ModuleNavigationService.Common.CompanyMaintainerInvEmailCompanyView(NavigationContext, companyDetails);
                    }
                    companyDetails = null;
                    request = null;
                }
                
                if (result_Alert)
                {
                    AddIsDirty();

                    foreach (var item in itemsToAdd )
                    {
                        // Category ids mapped to this service type. Null when no mappings were
                        // loaded.
                        List<string> mappedServices = _categoryServiceMappingList!=null?_categoryServiceMappingList.Where(x => x.CmtId == item.CmtId).Select(x => x.VcId).ToList():null;

                        // Mapped categories that are not deleted are offered first. If none of
                        // them survive, or the type has no mappings, all non-deleted categories
                        // are offered. For example, a type mapped to C1 (deleted) and C2 offers
                        // only C2, and one mapped only to C1 offers every non-deleted category.
                        var serviceToAdd = new CommonServiceDetailsWrapper(this.NavigationContext, RaiseCommandChanges, (item.IsVettingRequired == null) ? false : (bool)item.IsVettingRequired)
                        {
                            CmtId = item.CmtId,
                            Description = item.CmtDesc,
                            CmpId = _companyId,
                            IsVettingRequired = (item.IsVettingRequired == null) ? false : (bool)item.IsVettingRequired,
                            IsCategorySelectionAvailable= (item.IsVettingRequired == null) ? false : (bool)item.IsVettingRequired,
                            ShortCode = item.CmtId,
                            Categories= (mappedServices!=null && mappedServices.Any())? (new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList.Where(x => !x.IsDeleted && mappedServices.Contains(x.CategoryId)).ToList())).Any()? new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList.Where(x => !x.IsDeleted && mappedServices.Contains(x.CategoryId)).ToList()) : new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList.Where( x => !x.IsDeleted).ToList()) : new SpecialisedObservableCollection<VettingCategoryDetails>(_categoryList.Where(x => !x.IsDeleted).ToList()),
                            EndDate = ExpiryDate
                        };
                        serviceToAdd.SetCanEditData();
                        // Recomputes the credit-control flag whenever the user picks a category
                        // for this added service.
                        serviceToAdd.PropertyChanged += CompanyService_PropertyChanged;

                        MappedServiceList.Add(serviceToAdd);
                        AvailableServiceList.Remove(item);
                    }
                    // The sorted copy is taken before CleanupItems and Clear empty the source
                    // collection.
                    var sortedAvailableList = AvailableServiceList.OrderBy(x => x.CmtDesc).ToList();
                    if (AvailableServiceList != null)
                    {
                        AvailableServiceList.CleanupItems();
                        AvailableServiceList.Clear();
                        AvailableServiceList.AddRange(sortedAvailableList);
                    }
                }

            }
        }

        void CompanyService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same rule as in ConvertMappedServiceList: on when a mapping for this type and the
            // chosen category has the flag set to true.
            if (e.PropertyName == "Category")
            {
                var commonServCat = sender as CommonServiceDetailsWrapper;
                if (commonServCat != null && commonServCat.Category != null)
                {
                    commonServCat.IsCreditControl = (_categoryServiceMappingList == null || !_categoryServiceMappingList.Any(x => 
                    {
                        if (x.CmtId == commonServCat.CmtId && commonServCat.Category.CategoryId == x.VcId && x.IsCreditControl.HasValue)
                            return x.IsCreditControl.Value;
                        else
                            return false;
                    }
                    )) ? false : true;
                }
            }
        }

        private void RemoveMappingService(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                List<CommonServiceDetailsWrapper> itemsFromMapped = parameter.OfType<CommonServiceDetailsWrapper>().ToList();

                if (CanRemoveService(itemsFromMapped))
                {
                    AddIsDirty();

                    foreach (var item in itemsFromMapped)
                    {
                        MappedServiceList.Remove(item);

                        // First throws if the type is missing from AllCompanyTypes.
                        var service = AllCompanyTypes.First(x => x.CmtId == item.CmtId);
                        AvailableServiceList.Add(service);
                    }

                    // Both sorted copies are taken before the collections are cleared. The mapped
                    // list is sorted by id, the available list by description.
                    var sortedMappedList = MappedServiceList.OrderBy(x => x.CmtId).ToList();
                    var sortedAvailableList = AvailableServiceList.OrderBy(x => x.CmtDesc).ToList();

                    if (MappedServiceList != null)
                    {
                        MappedServiceList.Clear();
                        MappedServiceList.AddRange(sortedMappedList);
                    }

                    if (AvailableServiceList != null)
                    {
                        AvailableServiceList.CleanupItems();
                        AvailableServiceList.Clear();
                        AvailableServiceList.AddRange(sortedAvailableList);
                    }
                }
            }
        }

        bool CanRemoveService(List<CommonServiceDetailsWrapper> list)
        {
            // A service with a CssId or CmsId is already saved. One such item in the selection
            // blocks the whole removal.
            if (list != null && list.All(x => string.IsNullOrWhiteSpace(x.CssId) && string.IsNullOrWhiteSpace(x.CmsId)))
            {
                return true;
            }

            VMService.DialogService.Alert("You can remove a saved service from the service list screen\r\nby clicking on the Close or Cancel buttons.");
            return false;
        }

        List<TableAttribute> compservDuplicateEmail { get; set; }
        bool IsDuplicateEmailService(CompanyServiceType x) => compservDuplicateEmail.Any(y => string.Equals(y.AttributeName, x.CmtId));
        
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            _user = await VMService.UserSessionData.GetCurrentUser();
            RemoveIsBusy();
        }

        /// <summary>
        /// SaveCommand's CanSave depends on IsDirty, so it must be re-queried whenever the flag
        /// changes.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            await GenerateServiceData();
        }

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

            // Undoes the subscription made in the parameter constructor.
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
    }
}
