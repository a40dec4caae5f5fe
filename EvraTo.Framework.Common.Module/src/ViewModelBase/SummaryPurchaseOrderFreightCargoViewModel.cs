/*
 * Exposes a freight-cargo summary entity to the UI as bindable properties: totals for weight,
 * pieces, volume and base amount, plus transport, freight-order and currency text. Each property
 * reads straight from the wrapped Entity and writes back into it, so the entity is the only store
 * and the view model keeps no copies of its own. Every setter follows the same order: skip the
 * write entirely when no entity is wrapped, compare the old and new values with Object.Equals,
 * write and call AddConditionalIsDirty only on a real difference, then raise PropertyChanged
 * whether or not the value changed.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region VM Class

    public class SummaryPurchaseOrderFreightCargoViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderFreightCargo>
    {
        /// <summary>
        /// Creates a new, empty SummaryPurchaseOrderFreightCargo and wraps it, so the setters have
        /// an entity to write into from the start; the extra true argument is passed to the base
        /// constructor unchanged.
        /// </summary>
        public SummaryPurchaseOrderFreightCargoViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderFreightCargo(), context, true)
        {
        }

        /// <summary>
        /// Does not create an entity itself, so Entity is whatever the base type leaves it; while
        /// it is null, the getters return null and the setters do nothing, not even raise a
        /// notification.
        /// </summary>
        public SummaryPurchaseOrderFreightCargoViewModel()
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller along with the navigation context, and every
        /// later read and write goes through that entity.
        /// </summary>
        public SummaryPurchaseOrderFreightCargoViewModel(EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderFreightCargo entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Public Properties

        #region TotalWeight
        public decimal? TotalWeight
        {
            // A null Entity and a null TotalWeight on a real entity both read as null, so a
            // binding cannot tell "nothing loaded" from "no weight recorded".
            get { return Entity == null ? default(decimal?) : Entity.TotalWeight; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore trailing zeros: if
                    // TotalWeight is 1.5 and the new value is 1.50, Object.Equals returns true, so
                    // the entity keeps 1.5 and nothing is marked dirty.
                    if (!Object.Equals(Entity.TotalWeight, value))
                    {
                        Entity.TotalWeight = value;

                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a binding that pushed an unchanged
                    // value is still told to re-read it.
                    RaisePropertyChanged(() => TotalWeight);
                }
            }
        }

        #endregion

        #region TotalPieces
        public int? TotalPieces
        {
            get { return Entity == null ? default(int?) : Entity.TotalPieces; }
            set
            {
                if (Entity != null)
                {
                    // Going from null to 0 counts as a change and marks the entity dirty, because
                    // Object.Equals(null, 0) is false; going from 0 to 0 only re-raises the
                    // notification.
                    if (!Object.Equals(Entity.TotalPieces, value))
                    {
                        Entity.TotalPieces = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPieces);
                }
            }
        }

        #endregion

        #region TotalCBM
        public decimal? TotalCBM
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalCBM; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalCBM, value))
                    {
                        Entity.TotalCBM = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCBM);
                }
            }
        }

        #endregion

        #region TotalBaseAmount
        public decimal? TotalBaseAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalBaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalBaseAmount, value))
                    {
                        Entity.TotalBaseAmount = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalBaseAmount);
                }
            }
        }

        #endregion

        #region TransportMode
        public string TransportMode
        {
            get { return Entity == null ? default(string) : Entity.TransportMode; }
            set
            {
                if (Entity != null)
                {
                    // String equality here is ordinal and case-sensitive, so changing "Air" to
                    // "AIR" counts as a change and marks the entity dirty.
                    if (!Object.Equals(Entity.TransportMode, value))
                    {
                        Entity.TransportMode = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }

        #endregion

        #region FreightCoyId
        public string FreightCoyId
        {
            get { return Entity == null ? default(string) : Entity.FreightCoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightCoyId, value))
                    {
                        Entity.FreightCoyId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightCoyId);
                }
            }
        }

        #endregion        

        #region FreightOrderNumber
        public string FreightOrderNumber
        {
            get { return Entity == null ? default(string) : Entity.FreightOrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightOrderNumber, value))
                    {
                        Entity.FreightOrderNumber = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightOrderNumber);
                }
            }
        }

        #endregion

        #region FreightTransportMode
        public string FreightTransportMode
        {
            get { return Entity == null ? default(string) : Entity.FreightTransportMode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightTransportMode, value))
                    {
                        Entity.FreightTransportMode = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightTransportMode);
                }
            }
        }

        #endregion

        #region FreightAWBReferenceNumber
        public string FreightAWBReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.FreightAWBReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FreightAWBReferenceNumber, value))
                    {
                        Entity.FreightAWBReferenceNumber = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightAWBReferenceNumber);
                }
            }
        }

        #endregion

        #region VesselCurrency
        public string VesselCurrency
        {
            get { return Entity == null ? default(string) : Entity.VesselCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselCurrency, value))
                    {
                        // If no entity is wrapped, the assignment is dropped without any signal,
                        // so code that needs the currency kept must make sure an entity is wrapped
                        // first.
                        Entity.VesselCurrency = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCurrency);
                }
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
