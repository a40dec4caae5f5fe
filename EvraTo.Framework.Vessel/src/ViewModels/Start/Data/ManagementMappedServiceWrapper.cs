/*
 * Wraps one vessel office service record so that a management or ship-manager company can be
 * chosen for it through a company lookup. The constructor copies the service description and
 * primary flag, sets up full-text company search and preselects the record's current company. Each
 * pick is checked through the owner's IsCombinationExists delegate. An accepted pick writes its
 * company id to Entity.CmpId, while a clashing pick warns and clears both the lookup and CmpId,
 * and the companySelected callback follows either way. UpdateIsMandatory sets IsMandatory, which
 * Validate uses; Cleanup drops the delegates and the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ManagementMappedServiceWrapper : BaseWrapper<VesselOfficeServiceEntityDetails>
    {
        #region Fields

        /// <summary>
        /// Returning true means the wrapper's new company would repeat an existing service and
        /// company pair, and the pick is undone.
        /// </summary>
        public delegate bool CheckCombinationExists(ManagementMappedServiceWrapper currentService);

        private Action _companySelected;
        /// <summary>
        /// The owner sets this; while it is null, the selection handler writes nothing to
        /// Entity.CmpId and only calls the callback.
        /// </summary>
        public CheckCombinationExists IsCombinationExists;

        #endregion

        #region Public properties

        #region Private Fields

        private CompanyLookupControlViewModel _companyLookupData;
        /// <summary>
        /// UpdateIsMandatory computes this rather than reading it from the record, and Validate
        /// reads it.
        /// </summary>
        private bool _isMandatory;
        private string _description;
        private bool? _votPrimary;
        private string _managementTypeId;

        #endregion

        public CompanyLookupControlViewModel CompanyLookupData
        {
            get { return _companyLookupData; }
            set
            {
                Set(() => CompanyLookupData, ref _companyLookupData, value);
            }
        }
        public bool IsMandatory
        {
            get { return _isMandatory; }
            set
            {
                Set(() => IsMandatory, ref _isMandatory, value);
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                Set(() => Description, ref _description, value);
            }
        }
        public bool? VotPrimary
        {
            get { return _votPrimary; }
            set
            {
                Set(() => VotPrimary, ref _votPrimary, value);
            }
        }
        /// <summary>
        /// Set this before calling UpdateIsMandatory, which reads the backing field; setting it
        /// does not recompute IsMandatory by itself.
        /// </summary>
        public string ManagementTypeId
        {
            get { return _managementTypeId; }
            set
            {
                Set(() => ManagementTypeId, ref _managementTypeId, value);
            }
        }

        #endregion



        #region Ctor

        public ManagementMappedServiceWrapper(VesselOfficeServiceEntityDetails entity, INavigationContext context, Action companySelected = null) : base(entity, context)
        {
            _companySelected = companySelected;
            if (entity != null && entity.VesselOfficeType != null)
            {
                Description = entity.VesselOfficeType.VotDesc;
                VotPrimary = entity.VesselOfficeType.VotPrimary;
            }

            var parameters = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Management, CompanyTypeEnum.Shipmanager },
                IsFullTextSearch = true,
            };

            if (Entity != null && Entity.Company != null)
            {
                // Seeds the lookup with the record's current company id and name, so that company
                // shows without a search.
                parameters.SelectedItem = new CompanySearchResponse { CompanyId = Entity.Company.CmpId, CompanyName = Entity.Company.CmpName };
            }

            CompanyLookupData = new CompanyLookupControlViewModel(base.NavigationContext, parameters, CompanyLookupDataOnSelectedItemChanged);
        }
        #endregion

        #region Methods

        /// <summary>
        /// base.Validate() runs first on every call. The result is false when the base check fails,
        /// or when the service is mandatory, a lookup exists and nothing is selected; with no
        /// lookup, the mandatory check is skipped.
        /// </summary>
        public override bool Validate()
        {
            bool retVal = true;
            if (IsMandatory && _companyLookupData != null)
            {
                if (_companyLookupData.SelectedItem == null)
                {
                    retVal = false;
                }
            }

            return base.Validate() && retVal;
        }

        /// <summary>
        /// A null Entity leaves IsMandatory as it was. Otherwise it becomes true only when the
        /// office type's required list is non-empty and contains the current management type id.
        /// For example, the list {"1","3"} gives true with id "3" and false with id "2".
        /// </summary>
        public void UpdateIsMandatory()
        {
            if (Entity == null)
            {
                return;
            }

            if (Entity.VesselOfficeType != null && Entity.VesselOfficeType.RequiredForManagementType != null && Entity.VesselOfficeType.RequiredForManagementType.Any())
            {
                if (Entity.VesselOfficeType.RequiredForManagementType.Contains(_managementTypeId))
                {
                    IsMandatory = true;
                }
                else
                {
                    IsMandatory = false;
                }
            }
            else
            {
                IsMandatory = false;
            }
        }

        private void CompanyLookupDataOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (IsCombinationExists != null)
            {
                // The check runs before Entity.CmpId changes, so the checker sees the new choice
                // in the lookup while the record still holds the old company id.
                if (!IsCombinationExists(this))
                {
                    if (Entity != null)
                    {
                        // A missing or empty company id clears CmpId instead of keeping the old
                        // one.
                        if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
                        {
                            Entity.CmpId = CompanyLookupData.SelectedItem.Entity.CompanyId;
                        }
                        else
                        {
                            Entity.CmpId = null;
                        }
                    }
                }
                else
                {
                    // On a clash, both the lookup selection and CmpId are cleared, so the record
                    // ends with no company rather than the previous one.
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Service and company combination already exists.");
                    if (CompanyLookupData != null)
                    {
                        CompanyLookupData.SelectedItem = null;
                    }
                    selectedItem = null;
                    if (Entity != null)
                    {
                        Entity.CmpId = null;
                    }
                }
            }

            // Runs after both the accepted path and the rejected path.
            if (_companySelected != null)
            {
                _companySelected();
            }
        }


        public override void Cleanup()
        {
            if (IsCombinationExists != null)
            {
                IsCombinationExists = null;
            }
            if (_companySelected != null)
            {
                _companySelected = null;
            }
            if (CompanyLookupData != null)
            {
                CompanyLookupData.Cleanup();
                CompanyLookupData = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
