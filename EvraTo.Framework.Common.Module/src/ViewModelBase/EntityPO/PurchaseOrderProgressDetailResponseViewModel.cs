/*
 * Wraps a purchase order progress detail and exposes nine nullable dates that pass straight
 * through to the entity. All nine setters follow one pattern with no changing or changed hooks.
 * When an entity is present, a differing value is stored and marked dirty, and the notification is
 * raised even if nothing changed. When there is no entity, the write is dropped and nothing is
 * raised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.EntityPo;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO {
    public partial class PurchaseOrderProgressDetailResponseViewModel : BaseEntityWrapper<PurchaseOrderProgressDetailResponse> {
        /// <summary>
        /// Equals on two nulls is true, so clearing a date that is already empty does not mark
        /// dirty.
        /// </summary>
        public DateTime? CreatedDate {
            get => Entity?.CreatedDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.CreatedDate, value)) {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        /// <summary>
        /// The getter returns null both when there is no entity and when the date is unset, so
        /// callers cannot tell these apart.
        /// </summary>
        public DateTime? RequestedDate {
            get => Entity?.RequestedDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.RequestedDate, value)) {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        /// <summary>
        /// Going from null to a value, or from a value to null, counts as a change and marks dirty.
        /// </summary>
        public DateTime? AuthoriseDate {
            get => Entity?.AuthoriseDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.AuthoriseDate, value)) {
                        Entity.AuthoriseDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthoriseDate);
                }
            }
        }

        /// <summary>
        /// The value is stored as given; no time-of-day or Kind conversion happens here.
        /// </summary>
        public DateTime? OrderDate {
            get => Entity?.OrderDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.OrderDate, value)) {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so two values that differ only in Kind count as
        /// equal and do not mark dirty.
        /// </summary>
        public DateTime? DueForDeliveryDate {
            get => Entity?.DueForDeliveryDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.DueForDeliveryDate, value)) {
                        Entity.DueForDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueForDeliveryDate);
                }
            }
        }

        /// <summary>
        /// The final notification also runs for unchanged values, so bindings refresh even when
        /// nothing was stored.
        /// </summary>
        public DateTime? ReceivedDate {
            get => Entity?.ReceivedDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.ReceivedDate, value)) {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }

        /// <summary>
        /// AddConditionalIsDirty is called only after the entity has been updated, never for a
        /// rejected write.
        /// </summary>
        public DateTime? ConvertToEnquireDate {
            get => Entity?.ConvertToEnquireDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.ConvertToEnquireDate, value)) {
                        Entity.ConvertToEnquireDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertToEnquireDate);
                }
            }
        }

        /// <summary>
        /// Nothing here orders this date against the other stage dates; any value is accepted.
        /// </summary>
        public DateTime? EnquireInProgressDate {
            get => Entity?.EnquireInProgressDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.EnquireInProgressDate, value)) {
                        Entity.EnquireInProgressDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnquireInProgressDate);
                }
            }
        }

        /// <summary>
        /// Writing Entity.QuoteAvailableDate directly instead of through this setter would skip
        /// both the dirty mark and the notification.
        /// </summary>
        public DateTime? QuoteAvailableDate {
            get => Entity?.QuoteAvailableDate;
            set {
                if (Entity != null) {
                    if (!Equals(Entity.QuoteAvailableDate, value)) {
                        Entity.QuoteAvailableDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuoteAvailableDate);
                }
            }
        }
    }
}
