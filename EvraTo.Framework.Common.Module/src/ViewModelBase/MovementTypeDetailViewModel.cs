/*
 * Exposes one movement type record to bindings by forwarding each property to the wrapped
 * MovementTypeDetail entity. A read returns the type default when no entity is wrapped, and a
 * write is then dropped without notification. A write that changes the value stores it on the
 * entity and calls AddConditionalIsDirty, while every write with an entity raises PropertyChanged
 * so bound controls refresh. The constructor only hands the entity and navigation context to the
 * base class.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one movement type row. Setters change the wrapped entity only when it exists, and they
    /// mark it dirty only on a real change.
    /// </summary>
    public class MovementTypeDetailViewModel : BaseEntityWrapper<MovementTypeDetail>
    {
        /// <summary>
        /// OnSelected is a public delegate field that a parent can assign. Nothing in this class
        /// invokes it.
        /// </summary>
        public Action OnSelected;

        bool _isSelected;
        private string _clientMovementId;
        private decimal? _payRatio;

        public string MovementTypeId
        {
            get
            {
                return Entity != null ? Entity.MovementTypeId :  default;
            }
            set
            {
                if (Entity != null)
                {
                    // Same pattern as the other setters: unchanged values raise PropertyChanged
                    // without marking the row dirty.
                    if (!object.Equals(Entity.MovementTypeId, value))
                    {
                        Entity.MovementTypeId = value;
                        // The new value is stored on the entity before the dirty mark is added, so
                        // the entity already holds it at that point.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeId);
                }
            }
        }


        public string MovementTypeDescription
        {
            get
            {
                return Entity != null ? Entity.MovementTypeDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementTypeDescription, value))
                    {
                        Entity.MovementTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MovementTypeDescription);
                }
            }
        }



        /// <summary>
        /// IsActive is a non-nullable bool, so a missing entity reads as false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// This setter and the PayRatio setter use the static two-argument Equals, so a null on
        /// either side is compared without throwing, the same as object.Equals above.
        /// </summary>
        public string ClientMovementId
        {
            get { return Entity == null ? default(string) : Entity.ClientMovementId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientMovementId, value))
                    {
                        Entity.ClientMovementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientMovementId);
                }
            }
        }

        public decimal? PayRatio
        {
            // A missing entity reads as null rather than 0, the same as an entity whose PayRatio
            // is null.
            get { return Entity == null ? default(decimal?) : Entity.PayRatio; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Setting 1.00 over a stored 1.0 counts as
                    // equal, so the row is not marked dirty and the entity keeps 1.0, although
                    // PropertyChanged still fires.
                    if (!Equals(Entity.PayRatio, value))
                    {
                        Entity.PayRatio = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayRatio);
                }
            }
        }

        /// <summary>
        /// Nothing is derived at construction, so each property reads straight through to the given
        /// entity from the start.
        /// </summary>
        public MovementTypeDetailViewModel(MovementTypeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
