/*
 * Wraps one invoice-detail recharge entity and adds two derived display values: the company type
 * whose recharge type code matches the entity, and a count of the auxiliary indicators that are
 * set. The constructor fills the company type list before BindLookControls searches it, then
 * counts the auxiliaries. Setting AccountAuxFlags counts them again.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class RechargeRecoveryDetailsWrapperViewModel : InvoiceDetailRechargeEntityViewModel
    {
        /// <summary>
        /// Fixed search order for BindLookControls: Owner, then Charterer, then RegisteredOwner.
        /// </summary>
        private readonly List<CompanyTypeEnum> _companyTypeList;
        private string _selectedCompanyType;
        /// <summary>
        /// Written directly by CheckAuxCount, which then raises the change notification itself.
        /// </summary>
        int _auxiliaryCount;
        ApplicableAccountAuxiliariesViewModel _accountAuxFlags;

        #region Public Properties

        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set { Set(() => SelectedCompanyType, ref _selectedCompanyType, value); }
        }
        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set { Set(() => AuxiliaryCount, ref _auxiliaryCount, value); }
        }

        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            // No change notification is raised for the flags themselves; only the recount follows.
            set
            {
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }
        
        #endregion

        #region Constructors

        public RechargeRecoveryDetailsWrapperViewModel(InvoiceDetailRechargeEntity items, Services.INavigationContext context) : base(items, context, false)
        {
            // Must be filled before BindLookControls runs, since that method loops over it.
            _companyTypeList = new List<CompanyTypeEnum>(){CompanyTypeEnum.Owner, CompanyTypeEnum.Charterer, CompanyTypeEnum.RegisteredOwner};
            BindLookControls();
            // Unless AccountAuxFlags has already been set, this leaves the count at zero.
            CheckAuxCount();
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Nothing changes when there is no entity, no recharge type or no match, so
        /// SelectedCompanyType then keeps its previous value.
        /// </summary>
        public void BindLookControls()
        {
            
            if (Entity != null)
            {
                if (IdrRechargeType != null)
                {
                    foreach (var type in _companyTypeList)
                    {
                        var enumMetaData = EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(type);
                        // The first company type whose RechargeRecoveryType metadata has a
                        // TypeCode exactly equal to IdrRechargeType wins, and its description
                        // becomes the selection.
                        if (enumMetaData != null && string.Equals(enumMetaData.TypeCode, IdrRechargeType))
                        {
                            SelectedCompanyType = EnumsHelper.GetDescription(type);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts how many of the ten indicator properties are non-null, but only while
        /// AccountAuxFlags is set; otherwise the count is reset to zero without a change
        /// notification. Example: if only IndClaims, IndRank and IndVessel are set, the count is 3.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;
            if(AccountAuxFlags != null)
            {
                if (IndClaims != null ) { _auxiliaryCount++; }
                if (IndAuxGen1 != null) { _auxiliaryCount++; }
                if (IndAuxgen3 != null) { _auxiliaryCount++; }
                if (IndNationality != null) { _auxiliaryCount++; }
                if (IndRank != null) { _auxiliaryCount++; }
                if (IndSeasonal != null) { _auxiliaryCount++; }
                if (IndVessel != null) { _auxiliaryCount++; }
                if (IndAuxgen2 != null) { _auxiliaryCount++; }
                if (IndVatable != null) { _auxiliaryCount++; }
                if (IndAuxVessel != null) { _auxiliaryCount++; }

                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        #endregion
    }
}
