/*
 * Wraps an InventoryLocationDetails entity for binding and exposes its fields as properties, plus
 * two values kept only in the view model: the movement direction and the resulting quantity.
 * Setters backed by the entity write through to it and call AddConditionalIsDirty only when the
 * value differs. They then raise property-changed. Assigning a different ChangedQuantity also
 * recomputes NewQuantity from CurrentQuantity and IsMovementIn, then calls the QuantityChanged
 * callback.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryLocationDetailsViewModel : BaseEntityWrapper<InventoryLocationDetails>
    {
        /// <summary>
        /// Held only in the view model and never written to the entity. It is set by
        /// OnChangedQuantityChanged or directly through NewQuantity.
        /// </summary>
        int _newQuantity;
        bool _isMovementIn;
        /// <summary>
        /// Called with this instance after NewQuantity has been recomputed, so a handler reads the
        /// updated value. It is cleared in Cleanup.
        /// </summary>
        public Action<InventoryLocationDetailsViewModel> QuantityChanged;

        public string EilId
        {
            get { return Entity == null ? default(string) : Entity.EilId; }
            // With no entity the assignment is dropped and no notification is raised. With an
            // entity, the notification is raised even when the value is equal.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EilId, value))
                    {
                        Entity.EilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EilId);
                }
            }
        }
        public string LocationDescription
        {
            get { return Entity == null ? default(string) : Entity.LocationDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LocationDescription, value))
                    {
                        Entity.LocationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationDescription);
                }
            }
        }
        public int CurrentQuantity
        {
            get { return Entity == null ? default(int) : Entity.CurrentQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrentQuantity, value))
                    {
                        Entity.CurrentQuantity = value;
                        AddConditionalIsDirty();                    
                    }
                    RaisePropertyChanged(() => CurrentQuantity);
                }
            }
        }
        public int ChangedQuantity
        {
            get { return Entity == null ? default(int) : Entity.ChangedQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChangedQuantity, value))
                    {
                        Entity.ChangedQuantity = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so assigning the same amount again neither
                        // recomputes NewQuantity nor calls QuantityChanged.
                        OnChangedQuantityChanged();
                    }
                    RaisePropertyChanged(() => ChangedQuantity);
                }
            }
        }

        /// <summary>
        /// Derives NewQuantity from the current values. With CurrentQuantity 10 and ChangedQuantity
        /// 3, an inbound movement gives 13 and an outbound one gives 7. Setting IsMovementIn or
        /// CurrentQuantity alone does not pass through here, so NewQuantity keeps its previous
        /// value until ChangedQuantity changes.
        /// </summary>
        void OnChangedQuantityChanged()
        {
            if (IsMovementIn)
            {
                NewQuantity = ChangedQuantity + CurrentQuantity;
            }
            else
            {
                NewQuantity = CurrentQuantity - ChangedQuantity;
            }
            if(QuantityChanged != null)
                QuantityChanged(this);
        }
        void AddValidaton()
        {
            // On a dirty view model with an outbound movement, a ChangedQuantity above
            // CurrentQuantity returns the message (for example 7 against 5). Equal amounts pass,
            // and inbound movements are never limited.
            AddPropertyValidation(() => ChangedQuantity, () =>
            {
                if (IsDirty && !_isMovementIn && ChangedQuantity > CurrentQuantity)
                {
                    return "Quantity must be equal to less than current quantity.";
                }
                return null;
            });
        }

        public override void Cleanup()
        {
            // Dropping the delegate before base cleanup releases this view model's reference to
            // its subscriber.
            if(QuantityChanged != null)
            {
                QuantityChanged = null;
            }
            base.Cleanup();            
        }

      

        public bool IsMovementIn
        {
            get { return _isMovementIn; }
            set
            {
                _isMovementIn = value;
                RaisePropertyChanged(() => IsMovementIn);
            }
        }

        public int NewQuantity
        {
            get { return _newQuantity; }
            set
            {
                _newQuantity = value;
                RaisePropertyChanged(() => NewQuantity);
            }
        }

    }
}
