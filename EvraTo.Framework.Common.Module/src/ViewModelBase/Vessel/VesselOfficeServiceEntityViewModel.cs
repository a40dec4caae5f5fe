/*
 * Wraps a VesselOfficeServiceEntity for editing and attaches a company lookup that writes the
 * chosen company back to the entity. OnInitialised must be called once Entity and
 * NavigationContext are set: it copies the company id, service description and primary flag, then
 * builds the lookup. Picking a company sets CmpId and, if the owner assigned
 * OnChangeCheckServiceValue, asks it whether that service and company pair already exists. A true
 * answer shows an error alert and clears both the lookup selection and CmpId. Cleanup tears down
 * the lookup and the callback before the base.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for VesselOfficeServiceEntity with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class VesselOfficeServiceEntityViewModel : BaseEntityWrapper<VesselOfficeServiceEntity>
    {
        /// <summary>
        /// Assigned by the owner to compare this row with others; returning true rejects the
        /// company just picked as a duplicate.
        /// </summary>
        public Func<VesselOfficeServiceEntityViewModel, bool> OnChangeCheckServiceValue;

        #region Property Fields

        private string _serviceName;
        private bool? _isPrimary;
        /// <summary>
        /// Created by OnInitialised and cleaned up and cleared by Cleanup.
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// Holds the company id as loaded; the selection handler writes CmpId and leaves this field
        /// unchanged.
        /// </summary>
        private string _selectedCompanyId;

        #endregion



        #region Accessible Properties

        /// <summary>
        /// Represents the Rowguid property of the entity.
        /// </summary>       
        public Guid Rowguid
        {
            // With no entity the getter yields Guid.Empty rather than throwing.
            get => Entity?.Rowguid ?? new Guid();
            set
            {
                if (Entity == null) return;
                // The Changing hook can rewrite value by ref before the comparison, so the
                // rewritten value is the one compared and stored.
                OnRowguidChanging(ref value);
                // Dirty marking and the Changed hook run only on a real change; the notification
                // below is raised either way.
                if (!Equals(Entity.Rowguid, value))
                {
                    Entity.Rowguid = value;
                    AddIsDirty();
                    OnRowguidChanged();
                }
                RaisePropertyChanged(() => Rowguid);
            }
        }

        /// <summary>
        /// Represents the VosDeleted property of the entity.
        /// </summary>       
        public bool? VosDeleted
        {
            // Null both when no entity is wrapped and when the entity holds null.
            get => Entity?.VosDeleted;
            set
            {
                if (Entity == null) return;
                OnVosDeletedChanging(ref value);
                if (!Equals(Entity.VosDeleted, value))
                {
                    Entity.VosDeleted = value;
                    AddIsDirty();
                    OnVosDeletedChanged();
                }
                RaisePropertyChanged(() => VosDeleted);
            }
        }

        /// <summary>
        /// Represents the VosPrimary property of the entity.
        /// </summary>       
        public int? VosPrimary
        {
            get => Entity?.VosPrimary;
            set
            {
                if (Entity == null) return;
                OnVosPrimaryChanging(ref value);
                if (!Equals(Entity.VosPrimary, value))
                {
                    Entity.VosPrimary = value;
                    AddIsDirty();
                    OnVosPrimaryChanged();
                }
                RaisePropertyChanged(() => VosPrimary);
            }
        }

        /// <summary>
        /// Represents the VosUpdatedOn property of the entity.
        /// </summary>       
        public DateTime VosUpdatedOn
        {
            // With no entity this reads as DateTime.MinValue, the default DateTime.
            get => Entity?.VosUpdatedOn ?? new DateTime();
            set
            {
                if (Entity == null) return;
                OnVosUpdatedOnChanging(ref value);
                if (!Equals(Entity.VosUpdatedOn, value))
                {
                    Entity.VosUpdatedOn = value;
                    AddIsDirty();
                    OnVosUpdatedOnChanged();
                }
                RaisePropertyChanged(() => VosUpdatedOn);
            }
        }

        #endregion

        /// <summary>
        /// Entity is dereferenced without a check here, so it must be non-null when this is called.
        /// </summary>
        public void OnInitialised()
        {
            _selectedCompanyId = Entity.CmpId;
            // The null-conditional leaves ServiceName and IsPrimary null when the entity has no
            // office type.
            ServiceName = Entity.VesselOfficeType?.VotDesc;
            IsPrimary = Entity.VesselOfficeType?.VotPrimary;
            // The lookup is seeded from Entity.Company, so it must be built after the entity is in
            // place.
            CompanyLookup = BindCompanyLookup();
        }

        #region Load Company
        private CompanyLookupControlViewModel BindCompanyLookup()
        {
            CompanySearchResponse selectedItem = null;

            // Without a loaded Company the lookup starts with no selection.
            if (Entity != null && Entity.Company != null)
            {
                selectedItem = new CompanySearchResponse
                {
                    CompanyId = Entity.Company.CmpId,
                    CompanyName = Entity.Company.CmpName
                };
            }

            // Limits the search to audit and inspection companies and classification societies,
            // using full-text search.
            CompanyLookupParameters parameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>
                {
                    CompanyTypeEnum.AuditAndInspection,
                    CompanyTypeEnum.ClassificationSociety
                },
                SelectedItem = selectedItem,
                IsFullTextSearch = true,
            };

            // CompanyLookupSelectionChanged is passed in as the handler that receives each
            // selection.
            CompanyLookupControlViewModel viewModel = new CompanyLookupControlViewModel(this.NavigationContext, parameters, CompanyLookupSelectionChanged, false);

            return viewModel;
        }

        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A selection counts only if it has an entity with a non-blank company id; a null
            // item, a missing entity, or a blank or whitespace id falls to the else branch and
            // clears CmpId.
            if (selectedItem != null && selectedItem.Entity != null && !String.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                CmpId = selectedItem.Entity.CompanyId;
                if (OnChangeCheckServiceValue != null)
                {
                    // CmpId is assigned first, so the owner's check sees this row holding the
                    // candidate company.
                    var datafound = OnChangeCheckServiceValue(this);
                    if (datafound)
                    {
                        this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Service and company combination is already exists.");
                        // Both the lookup's displayed selection and CmpId are reset, so the
                        // rejected company is not kept.
                        CompanyLookup.SelectedItem = null;
                        CmpId = null;
                    }
                }

            }
            else
            {
                CmpId = null;
            }
        }

        #endregion
        #region Cleanup

        public override void Cleanup()
        {
            if (CompanyLookup != null)
            {
                // The lookup is cleaned up before the reference is dropped.
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            if (OnChangeCheckServiceValue != null)
            {
                // Releasing the owner's check stops it from being called after teardown.
                OnChangeCheckServiceValue = null;
            }
            base.Cleanup();
        }
        #endregion    
    }
}
