using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel.ServiceListAtt;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ServiceInterface;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Edits the charge bearer chosen for one supplier company. It holds the company lookup, the
    /// charge bearer choices and the validation for both.
    /// </summary>
    public class EntityChargeBearerDetailsResponseViewModel : BaseEntityWrapper<EntityChargeBearerDetailsResponse>
    {
        #region private fields

        private ViewModel.Lookups.CompanyLookupControlViewModel _companyLookup;
        private List<Lookup> _chargeBearerLookup;
        private Lookup _selectedChargeBearer;
        private bool _isCommitted;
        #endregion private fields

        #region Entity Properties
        public int ccId
        {
            get => Entity != null ? Entity.ccId : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ccId, value))
                    {
                        Entity.ccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ccId);
                }
            }
        }

        public string entChargeBearer
        {
            get => Entity?.entChargeBearer;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.entChargeBearer, value))
                    {
                        Entity.entChargeBearer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => entChargeBearer);
                }
            }
        }

        public DateTime createdOnUTC
        {
            get => Entity != null ? Entity.createdOnUTC : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.createdOnUTC, value))
                    {
                        Entity.createdOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdOnUTC);
                }
            }
        }

        public string createdBy
        {
            get => Entity?.createdBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.createdBy, value))
                    {
                        Entity.createdBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => createdBy);
                }
            }
        }

        public DateTime updatedOnUTC
        {
            get => Entity != null ? Entity.updatedOnUTC : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.updatedOnUTC, value))
                    {
                        Entity.updatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => updatedOnUTC);
                }
            }
        }

        public string updatedBy
        {
            get => Entity?.updatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.updatedBy, value))
                    {
                        Entity.updatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => updatedBy);
                }
            }
        }

        public bool isDeleted
        {
            get => Entity != null ? Entity.isDeleted : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.isDeleted, value))
                    {
                        Entity.isDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isDeleted);
                }
            }
        }
        public string coyId
        {
            get => Entity?.coyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.coyId, value))
                    {
                        Entity.coyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => coyId);
                }
            }
        }
        public string cmpId
        {
            get => Entity?.cmpId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.cmpId, value))
                    {
                        Entity.cmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => cmpId);
                }
            }
        }
        public string cmpName
        {
            get => Entity?.cmpName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.cmpName, value))
                    {
                        Entity.cmpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => cmpName);
                }
            }
        }

        #endregion Entity Properties
        /// <summary>
        /// Built in OnInitialised. Before that it is null.
        /// </summary>
        public ViewModel.Lookups.CompanyLookupControlViewModel CompanyLookup { get => _companyLookup; set => Set(() => CompanyLookup, ref _companyLookup, value); }
        public List<Lookup> ChargeBearerLookup
        {
            get
            {
                return _chargeBearerLookup;
            }
            set
            {
                Set(() => ChargeBearerLookup, ref _chargeBearerLookup, value);
            }
        }
        /// <summary>
        /// Matched against the entity by description, not by identifier.
        /// </summary>
        public Lookup SelectedChargeBearer
        {
            get
            {
                return _selectedChargeBearer;
            }
            set
            {
                Set(() => SelectedChargeBearer, ref _selectedChargeBearer, value);
            }
        }
        /// <summary>
        /// Set to true only when an existing record already has both a company and a charge bearer.
        /// </summary>
        public bool IsCommitted
        {
            get
            {
                return _isCommitted;
            }
            set
            {
                Set(() => IsCommitted, ref _isCommitted, value);
            }
        }

        #region Constructor
        public EntityChargeBearerDetailsResponseViewModel(EntityChargeBearerDetailsResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        public EntityChargeBearerDetailsResponseViewModel(EntityChargeBearerDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNewItem: false, isStartMarkingDirty: isStartMarkingDirty, isCommented: true)
        {
            // Both entity constructors run the same loading. The parameterless constructor does
            // not, so it has no lookups or validation rules.
            OnInitialised();
        }

        public EntityChargeBearerDetailsResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        public EntityChargeBearerDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new EntityChargeBearerDetailsResponse(), context: context, isNewItem: true, isStartMarkingDirty: isStartMarkingDirty, isCommented: true)
        {
            OnInitialised();
        }
        public EntityChargeBearerDetailsResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }

        /// <summary>
        /// Loads the lookups and then the rules. The validation rules are added only after the
        /// charge bearer list has arrived.
        /// </summary>
        protected async void OnInitialised()
        {
            // Seeds the lookup with the current company and limits it to suppliers from activated
            // accounting companies.
            CompanyLookup = new ViewModel.Lookups.CompanyLookupControlViewModel(NavigationContext, new ViewModel.Lookups.Data.CompanyLookupParameters
            {
                SelectedItem = new CompanySearchResponse { CompanyId = this.cmpId, CompanyName = this.cmpName },
                CompanyTypes = new List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum>()
                {
                    DataServices.Shared.Enumerations.Common.CompanyTypeEnum.Supplier,
                },
                FetchOnlyActivatedAccountingCompanies = true,
                ShowCredit = true,
            }, CompanyLookup_SelectedItemChanged, false);
            // A fresh list replaces any previous one. Its items are added in place, which is why
            // ChargeBearerLookup is notified explicitly below.
            ChargeBearerLookup = new List<Lookup>();
            List<ChargeBearerEnumResponse> chargeBearerEnumResponses = new List<ChargeBearerEnumResponse>();
            // Each returned key becomes the Identifier and each value the Description. An empty
            // response leaves no choices.
            chargeBearerEnumResponses = await VMService.DataService.AccountServiceOMNI.GetEntityChargeBearerTypeEnum(GetCurrentCancellationToken());
            foreach (ChargeBearerEnumResponse item in chargeBearerEnumResponses)
            {
                Lookup chargebearertype = new Lookup();
                chargebearertype.Identifier = item.key;
                chargebearertype.Description = item.value;
                ChargeBearerLookup.Add(chargebearertype);
            }
            // The backing field is written directly, so loading does not go through Set. The
            // entity stores the description text, so a description with no match leaves the
            // selection null.
            _selectedChargeBearer = ChargeBearerLookup.FirstOrDefault(x => x.Description == entChargeBearer);

            // Both values are present only on a loaded record. A new entity leaves IsCommitted
            // false.
            if (cmpId != null && entChargeBearer != null)
            {
                IsCommitted = true;
            }
            RaisePropertyChanged(() => SelectedChargeBearer);
            RaisePropertyChanged(() => ChargeBearerLookup);
            AddValidationRules();
        }



        /// <summary>
        /// Called by the company lookup when its selection changes.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A missing item, missing entity or blank company id all count as clearing the
            // company.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.CompanyId))
            {
                cmpId = selectedItem.Entity.CompanyId;
                cmpName = selectedItem.Entity.CompanyName;
            }
            else
            {
                cmpId = null;
                cmpName = null;
            }

            // Marks the record dirty even when the same company is picked again. The property
            // setters only mark it when the values change.
            AddIsDirty();
            // Refreshes command availability after the company changes.
            RaiseCommandChanges();
        }

        private void AddValidationRules()
        {
            // Rejects a null, empty or whitespace company id.
            AddPropertyValidation(() => cmpId, () =>
            {
                return (string.IsNullOrWhiteSpace(cmpId) ? "Supplier company cannot be blank." : null);
            });
            // The selection must exist and carry a non-blank Identifier. A matching description
            // alone does not pass.
            AddPropertyValidation(() => SelectedChargeBearer, () =>
            {
                return ((SelectedChargeBearer == null || string.IsNullOrWhiteSpace(SelectedChargeBearer.Identifier)) ? "Charge Bearer cannot be blank." : null);
            });
        }
        #endregion Constructor
    }
}
