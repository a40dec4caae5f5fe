/*
 * Adds a parsed priority and several nullable date and numeric members to the
 * CurrentPeriodsPOResponseViewModel wrapper. OrderPriority is read-only and derives its enum value
 * from the Priority text on each read. The other members pass straight through to Entity: each
 * getter returns null when there is no Entity, and each setter does nothing without one. Otherwise
 * a setter stores the value and marks the record dirty only on a real change, and it always raises
 * its change notice. Each DependsOn attribute names the entity property that the member mirrors.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class CurrentPeriodsPOResponseViewModel : BaseEntityWrapper<CurrentPeriodsPOResponse>
    {
        #region Properties
        /// <summary>
        /// The name builds to "Entity.Priority". With no setter, this value moves only when
        /// Priority does, and nothing here raises a notice for it.
        /// </summary>
        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.Priority))]
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority OrderPriority
        {
            // A blank priority is shown as Normal rather than failing to parse.
            get
            {
                // A null Entity makes Priority null, so null, "" and "   " all land in this
                // branch.
                if (string.IsNullOrWhiteSpace(Priority))
                {
                    return EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Normal;
                }
                else
                {
                    // The stored text is a key value that is first mapped to an enum item name and
                    // then parsed; Enum.Parse throws if no item matches.
                    return (EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority), Priority));
                }
            }            
        }

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.OrderDate))]
        public DateTime? OrderDate
        {
            // A missing Entity and a stored null date both read as null.
            get { return Entity?.OrderDate;}
            set
            {
                if (Entity != null)
                {
                    // Nullable dates compare by value, so null against null is equal, while
                    // clearing a date that was set counts as a change and marks the record dirty.
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even for an unchanged value, matching the other setters.
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.Weight))]
        public decimal? Weight
        {
            get { return Entity?.Weight;}
            set
            {
                if (Entity != null)
                {
                    // Equals on decimal values compares numbers, so 1.0 and 1.00 count as equal
                    // and do not mark the record dirty.
                    if (!Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.Pieces))]
        public int? Pieces
        {
            get { return Entity?.Pieces;}
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by number, so 3 over 3 is no change, but 0 over
                    // null is a change and marks the record dirty.
                    if (!Equals(Entity.Pieces, value))
                    {
                        Entity.Pieces = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Pieces);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.TotalCBM))]
        public decimal? TotalCBM
        {
            get { return Entity?.TotalCBM;}
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCBM, value))
                    {
                        Entity.TotalCBM = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalCBM);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(CurrentPeriodsPOResponse.BaseAmount))]
        public decimal? BaseAmount
        {
            get { return Entity?.BaseAmount;}
            set
            {
                if (Entity != null)
                {
                    // As with Weight, 2.50 written over 2.5 counts as no change.
                    if (!Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }
        #endregion
    }
}
