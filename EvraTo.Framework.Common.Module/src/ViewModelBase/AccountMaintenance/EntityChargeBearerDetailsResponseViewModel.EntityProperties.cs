/*
 * Edits which charge bearer applies to one supplier company. The entity-backed properties read
 * through to an EntityChargeBearerDetailsResponse, and a write is stored only when an entity is
 * attached and the value differs. The two constructors that take or create an entity then call
 * OnInitialised in the other part of this class. OnInitialised builds the company lookup seeded
 * with cmpId and cmpName, loads the charge bearer choices, matches the current one and adds
 * validation for both. When a company is picked in the lookup, its callback writes cmpId and
 * cmpName back through these setters, so that change flows into the entity and marks it dirty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// Edits the charge bearer chosen for one supplier company. It holds the company lookup, the
    /// charge bearer choices and the validation for both.
    /// </summary>
    public partial class EntityChargeBearerDetailsResponseViewModel : BaseEntityWrapper<EntityChargeBearerDetailsResponse>
    {

        #region private fields
        #endregion private fields

        #region Entity Properties
        public int ccId
        {
            // Reads 0 when no entity is attached, because int has no null.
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
            // OnInitialised matches this text against each lookup's Description, so it must hold
            // the display text exactly, including case.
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
            // Reads false with no entity, the same result as a record that is not deleted.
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
            // The company lookup callback writes cmpId and cmpName, not coyId, so a company choice
            // leaves coyId unchanged.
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
            // Seeds the company lookup's preselected item, is set by its selection callback, and
            // must be non-blank to pass validation.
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
        /// <summary>
        /// OnInitialised assigns an empty list here and then fills it with Add, which raises no
        /// notice of its own; the explicit RaisePropertyChanged after loading makes bindings
        /// refresh.
        /// </summary>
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
            // Setting the selection through Set does not write entChargeBearer on the entity.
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
            // Set from OnInitialised when cmpId and entChargeBearer are both non-null.
            set
            {
                Set(() => IsCommitted, ref _isCommitted, value);
            }
        }

        #region Constructor
        public EntityChargeBearerDetailsResponseViewModel(EntityChargeBearerDetailsResponse entity, INavigationContext context)
          : this(entity, context, true)
        { }
        /// <summary>
        /// OnInitialised runs after the base constructor has attached the entity, because it reads
        /// cmpId, cmpName and entChargeBearer. It returns at its first await, so the constructor
        /// finishes before the charge bearer list is filled.
        /// </summary>
        public EntityChargeBearerDetailsResponseViewModel(EntityChargeBearerDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Both entity constructors run the same loading. The parameterless constructor does
            // not, so it has no lookups or validation rules.
            OnInitialised();
        }

        public EntityChargeBearerDetailsResponseViewModel(INavigationContext context)
         : this(context, true)
        { }

        public EntityChargeBearerDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new EntityChargeBearerDetailsResponse(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs the same initialisation on a freshly created entity, so the lookup starts from
            // whatever cmpId and cmpName that new entity holds.
            OnInitialised();
        }
        /// <summary>
        /// OnInitialised is not called here, so CompanyLookup, ChargeBearerLookup and
        /// SelectedChargeBearer stay null and IsCommitted stays false.
        /// </summary>
        public EntityChargeBearerDetailsResponseViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor
    }
}
