/*
 * Wraps one vessel office type as a selectable item that also carries a company lookup limited to
 * yard companies, with currency shown. IsSelected raises SelectionChanged on each change that Set
 * reports. Cleanup cleans the lookup before the base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ManagementServiceWrapper : BaseWrapper<VesselOfficeTypeEntity>
    {
        /// <summary>
        /// A public copy of the constructor's entity, kept beside Entity; nothing here updates it
        /// after the constructor.
        /// </summary>
        public VesselOfficeTypeEntity _entity;
        public Action SelectionChanged;

        #region Private fields

        private bool _isSelected = false;
        private CompanyLookupControlViewModel _companyLookupData;

        #endregion

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Only a change reported by Set raises SelectionChanged; assigning an unchanged
                // value stays silent.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    RaiseSelectionChanged();
                }
            }
        }
        public CompanyLookupControlViewModel CompanyLookupData
        {
            get { return _companyLookupData; }
            set
            {
                Set(() => CompanyLookupData, ref _companyLookupData, value);
            }
        }

        public ManagementServiceWrapper( VesselOfficeTypeEntity entity, INavigationContext context) : base(entity, context)
        {
            _entity = entity;
            Entity = entity;
            // Both CompanyType and CompanyTypes name Yard. No SelectedItem is passed, so no
            // company is preselected.
            var parameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.Yard,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Yard },
                ShowCurrency = true,
            };

            CompanyLookupData = new CompanyLookupControlViewModel(base.NavigationContext, parameters, CompanyLookupDataOnSelectedItemChanged);
        }

        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        private void CompanyLookupDataOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {

        }

        /// <summary>
        /// Cleans the lookup before the base cleanup and leaves CompanyLookupData null.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyLookupData != null)
            {
                CompanyLookupData.Cleanup();
                CompanyLookupData = null;
            }
            base.Cleanup();
        }
    }
}
