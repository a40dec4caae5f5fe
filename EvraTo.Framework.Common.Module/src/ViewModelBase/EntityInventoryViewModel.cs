/*
 * Exposes an EntityInventory to the UI as bindable properties and registers its validation rules.
 * Every property reads from and writes to the Entity held by BaseEntityWrapper, so the view model
 * keeps no copy of its own. Each setter writes the value and marks the view model dirty only when
 * the value differs. It then raises change notification, and with no Entity it does nothing at
 * all. The constructors that take a navigation context all end in OnInitialised, which installs
 * the rules for name, reference number and measurement unit.
 */
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityInventoryViewModel : BaseEntityWrapper<EntityInventory>
    {
        public string EpiId
        {
            // With no wrapped Entity the getter yields null instead of throwing, and the setter
            // below ignores writes in that state and raises no notification.
            get { return Entity != null ? Entity.EpiId : default; }

            set
            {
                if (Entity != null)
                {
                    // Equals guards the dirty flag. Assigning the same value again, for example
                    // re-binding an unchanged id, leaves the view model clean but still raises
                    // PropertyChanged below.
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string EntityInventoryName
        {
            get { return Entity != null ? Entity.EntityInventoryName : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityInventoryName, value))
                    {
                        Entity.EntityInventoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EntityInventoryName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : default; }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        public EntityPurchInventoryEquip MappedComponent
        {
            get { return Entity != null ? Entity.MappedComponent : default; }

            set
            {
                if (Entity != null)
                {
                    // Equals uses whatever equality EntityPurchInventoryEquip defines, so a
                    // different instance that compares equal does not mark the view model dirty.
                    if (!Equals(Entity.MappedComponent, value))
                    {
                        Entity.MappedComponent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MappedComponent);
                }
            }
        }


        /// <summary>
        /// Single setup step shared by the constructors, so each context-taking constructor ends up
        /// with the same rules.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // Name and reference number are rejected when null, empty or whitespace only, so "  "
            // fails. Each rule returns an empty string to mean valid.
            AddPropertyValidation(() => EntityInventoryName, () =>
            {
                if (string.IsNullOrWhiteSpace(EntityInventoryName))
                    return "Product name is mandatory.";

                return string.Empty;
            });

            AddPropertyValidation(() => MakerReferenceNumber, () =>
            {
                if (string.IsNullOrWhiteSpace(MakerReferenceNumber))
                    return "Reference number is mandatory.";

                return string.Empty;
            });

            // Unlike the two rules above, this one tests only for null, so an empty or whitespace
            // unit passes.
            AddPropertyValidation(() => MeasurementUnit, () =>
            {
                if (MeasurementUnit == null)
                    return "Measurement unit is mandatory.";

                return string.Empty;
            });
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public EntityInventoryViewModel(EntityInventory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here, while the constructor that creates a new
        /// EntityInventory passes true. OnInitialised runs only after the base constructor has
        /// received the entity.
        /// </summary>
        public EntityInventoryViewModel(EntityInventory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor below with isStartMarkingDirty true.
        /// </summary>
        public EntityInventoryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new EntityInventory.
        /// </summary>
        public EntityInventoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntityInventory(), context, true, isStartMarkingDirty, true)
        {
            // Both new-entity constructors reach this call. The parameterless designer constructor
            // skips it, so it has no validation rules and gets no entity from this class.
            OnInitialised();
        }

        // important for XAML designer
        public EntityInventoryViewModel()
        {
        }
    }
}
