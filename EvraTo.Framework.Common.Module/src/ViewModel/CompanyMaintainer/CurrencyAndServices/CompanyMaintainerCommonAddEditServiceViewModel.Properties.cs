/*
 * Holds the bindable state of a view model that adds or edits company services: an optional expiry
 * date, the services available to pick, the services already mapped, and the current selection in
 * each list. Public setters go through Set, so bound views are told of changes. Saving is allowed
 * only while the view model is dirty. A predicate flags a service when its CmtId matches the name
 * of a duplicate-email attribute.
 */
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
    public partial class CompanyMaintainerCommonAddEditServiceViewModel : BaseNavigationViewModel
    {

        private List<CompanyServiceType> AllCompanyTypes { get; set; }

        #region Properties
        #region Common Properties
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            // Set stores the value and raises PropertyChanged only when it differs from the
            // current one, so assigning the same date again causes no refresh.
            set { Set(() => ExpiryDate, ref _expiryDate, value); }
        }

        private List<VettingCategoryDetails> _categoryList { get; set; }
        private List<VettingCategoryServiceResult> _categoryServiceMappingList { get; set; }

        #endregion
        #region Available Service List properties
        public SpecialisedObservableCollection<CompanyServiceType> AvailableServiceList
        {
            get { return _availableServiceList; }
            set { Set(() => AvailableServiceList, ref _availableServiceList, value); }
        }
        public CompanyServiceType SelectedAvailableService
        {
            get { return _selectedAvailableService; }
            set { Set(() => SelectedAvailableService, ref _selectedAvailableService, value); }
        }

        #endregion

        #region Mapped Service List properties

        private List<CommonServiceDetailsWrapper> _mappedServices { get; set; }
        public ServiceCollectionViewModel MappedServiceList
        {
            get { return _mappedServiceList; }
            set { Set(() => MappedServiceList, ref _mappedServiceList, value); }
        }
        public ServiceCollectionViewModel SelectedMappedService
        {
            get { return _selectedMappedService; }
            set { Set(() => SelectedMappedService, ref _selectedMappedService, value); }
        }

        #endregion
        #endregion
        #region Constructors
        #endregion

        
        /// <summary>
        /// Save guard that returns IsDirty, so saving stays disabled until a change has marked the
        /// view model dirty.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        /// <summary>
        /// Attributes whose AttributeName values are compared with service CmtIds. This list must
        /// be assigned before IsDuplicateEmailService runs.
        /// </summary>
        List<TableAttribute> compservDuplicateEmail { get; set; }
        /// <summary>
        /// Returns true when any attribute name equals the service's CmtId, and false for an empty
        /// list. For example, attributes named A and B with a CmtId of B give true.
        /// </summary>
        bool IsDuplicateEmailService(CompanyServiceType x) => compservDuplicateEmail.Any(y => string.Equals(y.AttributeName, x.CmtId));
    }
}
