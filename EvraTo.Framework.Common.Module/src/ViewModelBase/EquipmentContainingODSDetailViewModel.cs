/*
 * Wraps an EquipmentContainingODSDetail entity for editing. Each model property reads from and
 * writes through to that entity, calls AddConditionalIsDirty when the stored value changes, and
 * raises a change notification. Every constructor ends in one of two that hand the entity, or a
 * newly created one, to the base wrapper and then register validation rules for SubstanceName,
 * RefrigerantTypeId and Mass. While no entity is set, getters return null and setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EquipmentContainingODSDetailViewModel: BaseEntityWrapper<EquipmentContainingODSDetail>
    {
        /// <summary>
        /// Runs at the end of the two constructors that call the base directly, so the rules are
        /// registered once per instance, after the entity is in place.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            // Each rule returns an empty string when the value is valid and a message when it is
            // not.
            AddPropertyValidation(() => SubstanceName,
                () =>
                {
                    // The substance name is required only when the refrigerant type is "other",
                    // compared in lower case. For example, type "Other" with name "  " fails,
                    // while type "R-22" with a blank name passes.
                    if (!string.IsNullOrWhiteSpace(RefrigerantType) && RefrigerantType.ToLower() == "other" && string.IsNullOrWhiteSpace(SubstanceName))
                        return "Substance name cannot be blank";
                    return string.Empty;
                });

            // Whitespace-only ids count as blank, as do null and empty ones.
            AddPropertyValidation(() => RefrigerantTypeId,
                () => string.IsNullOrWhiteSpace(RefrigerantTypeId) ? "Type cannot be blank" : string.Empty);

            AddPropertyValidation(() => Mass,
                () =>
                {
                    // A missing mass gets its own message before the range check runs.
                    if (!this.Mass.HasValue)
                        return "Mass cannot be blank";
                    else if (this.Mass.HasValue && (this.Mass.Value < 0.00m || this.Mass.Value == 0.00m))
                        return "Mass cannot be zero or negative";

                    return string.Empty;
                });
        }

        #region Model Specific Properties
        public string ComponentId
        {
            get => (Entity != null) ? Entity.ComponentId : null;
            // Static Equals handles null on either side, so clearing or setting a null value is
            // compared safely. The change notification is raised even when the value is unchanged,
            // but never when no entity is set.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string VesselId
        {
            get => (Entity != null) ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ComponentName
        {
            get => (Entity != null) ? Entity.ComponentName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public DateTime? DateOfInstallation
        {
            get => (Entity != null) ? Entity.DateOfInstallation : default(DateTime?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateOfInstallation, value))
                    {
                        Entity.DateOfInstallation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfInstallation);
                }
            }
        }

        public string RefrigerantTypeId
        {
            get => (Entity != null) ? Entity.RefrigerantTypeId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefrigerantTypeId, value))
                    {
                        Entity.RefrigerantTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RefrigerantTypeId);
                }
            }
        }

        public string RefrigerantType
        {
            get => (Entity != null) ? Entity.RefrigerantType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefrigerantType, value))
                    {
                        Entity.RefrigerantType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RefrigerantType);
                }
            }
        }

        public string SubstanceName
        {
            get => (Entity != null) ? Entity.SubstanceName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SubstanceName, value))
                    {
                        Entity.SubstanceName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubstanceName);
                }
            }
        }

        /// <summary>
        /// Decimal equality is numeric, so assigning 2.00 over a stored 2.0 counts as unchanged:
        /// the entity keeps 2.0 and nothing is marked dirty.
        /// </summary>
        public decimal? Mass
        {
            get => (Entity != null) ? Entity.Mass : default(decimal?);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mass);
                }
            }
        }

        #endregion /Model Specific Properties

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public EquipmentContainingODSDetailViewModel(EquipmentContainingODSDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here for an existing entity and true in the constructor
        /// that creates a new one.
        /// </summary>
        public EquipmentContainingODSDetailViewModel(EquipmentContainingODSDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public EquipmentContainingODSDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh, empty entity, so Mass starts as null and fails its rule until a positive
        /// value is set.
        /// </summary>
        public EquipmentContainingODSDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EquipmentContainingODSDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
