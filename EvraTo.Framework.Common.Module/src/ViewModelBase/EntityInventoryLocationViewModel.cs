/*
 * Wraps an EntityInventoryLocation for editing and validates it. A location that already carries
 * an EilId is treated as existing and made read-only. Every constructor runs OnInitialised, which
 * sets IsReadOnly and registers the validation rules. The two richer constructors then also store
 * a received total and a new-location flag, and one of them also stores a damaged quantity. The
 * Quantity rule applies only while EilId is blank, so a stock quantity is demanded for new
 * locations and ignored for saved ones.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityInventoryLocationViewModel : BaseEntityWrapper<EntityInventoryLocation>
    {
        public Action OnValueChanged;
        private bool _isNewLocation;
        private int? _damagedQuantity;
        /// <summary>
        /// This is set only by the constructors that take receivedQuantity; otherwise it stays 0.
        /// </summary>
        private int _totalReceived;
        private bool _isReadOnly;
        private int? _receivedQuantity;

        public string EilId
        {
            get => Entity?.EilId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EilId, value))
                {
                    Entity.EilId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EilId);
            }
        }
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EpiId, value))
                {
                    Entity.EpiId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EpiId);
            }
        }
        public int? Quantity
        {
            get => Entity?.Quantity;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Quantity, value))
                {
                    Entity.Quantity = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Quantity);
            }
        }
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Deleted, value))
                {
                    Entity.Deleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Deleted);
            }
        }
        public string LocationName
        {
            get => Entity?.LocationName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LocationName, value))
                {
                    Entity.LocationName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LocationName);
            }
        }

        /// <summary>
        /// This runs from both base-chained constructors. IsReadOnly is therefore settled before
        /// CreateValidations registers the rules that read EilId.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(EilId))
            {
                IsReadOnly = true;
            }

            CreateValidations();
        }

        /// <summary>
        /// Wraps a supplied entity. The base receives false as its first flag, whereas the
        /// constructor that wraps a fresh entity passes true.
        /// </summary>
        public EntityInventoryLocationViewModel(EntityInventoryLocation entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public EntityInventoryLocationViewModel(INavigationContext context)
            : base(new EntityInventoryLocation(), context, true, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the entity constructor, so OnInitialised has already run before the received
        /// total and new-location flag are stored.
        /// </summary>
        public EntityInventoryLocationViewModel(EntityInventoryLocation entity, INavigationContext context, int receivedQuantity, bool isNewLocation) : this(entity, context)
        {
            _totalReceived = receivedQuantity;
            _isNewLocation = isNewLocation;

            if (!string.IsNullOrWhiteSpace(EilId))
            {
                IsReadOnly = true;
            }
        }

        /// <summary>
        /// Builds a fresh entity through this(context); the damaged quantity is stored only by this
        /// overload.
        /// </summary>
        public EntityInventoryLocationViewModel(INavigationContext context, int receivedQuantity, bool isNewLocation, int? damagedQuantity) : this(context)
        {
            _totalReceived = receivedQuantity;
            _isNewLocation = isNewLocation;
            _damagedQuantity = damagedQuantity;

            if (!string.IsNullOrWhiteSpace(EilId))
            {
                IsReadOnly = true;
            }
        }


        /// <summary>
        /// The rules are passed as lambdas, so they read the current property values whenever the
        /// base invokes them, not the values present at registration.
        /// </summary>
        private void CreateValidations()
        {

            AddPropertyValidation(() => LocationName, () => string.IsNullOrWhiteSpace(LocationName) ? "Location cannot be blank." : string.Empty);
            // Once EilId is filled in, this rule returns an empty string. An existing location
            // therefore passes with any Quantity, including null.
            AddPropertyValidation(() => Quantity, () => string.IsNullOrWhiteSpace(EilId) ? ValidateQuantity() : string.Empty);

        }

        /// <summary>
        /// Only an absent value is rejected. Zero or a negative number passes; for example, a
        /// Quantity of -3 yields an empty string.
        /// </summary>
        private string ValidateQuantity()
        {
            if (!Quantity.HasValue)
            {
                return "Current Stock cannot be blank.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Backed by a plain field and raises a notification on every set. It is not stored on the
        /// entity, so changing it never marks the location dirty.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged(() => IsReadOnly);
            }
        }
    }
}
