/*
 * Exposes a CompanyDeliveryAddress record to bindings: each property reads from the wrapped entity
 * and writes back into it. A write calls AddConditionalIsDirty only when the stored value really
 * changes, and it raises a notification for that property on every write while an entity exists.
 * The constructors either wrap an existing record or create a fresh one, and those two kinds
 * differ only in the third flag they pass to the base. Two computed flags, IsShowLatitude and
 * IsShowLongitude, are derived from the coordinate parts and tell whether a latitude or longitude
 * is complete enough to show.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The two-argument constructors default isStartMarkingDirty to true. Existing records pass
    /// false and new ones pass true as the third base argument, and every one of these forms passes
    /// true as the last argument. The parameterless form runs the base default constructor, so
    /// which entity the properties then read depends entirely on the base.
    /// </summary>
    public class CompanyDeliveryAddressViewModel : BaseEntityWrapper<CompanyDeliveryAddress>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyDeliveryAddressViewModel(CompanyDeliveryAddress entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyDeliveryAddressViewModel(CompanyDeliveryAddress entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyDeliveryAddressViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyDeliveryAddressViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyDeliveryAddress(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CompanyDeliveryAddressViewModel()
        {
        }


        public string CmpId
        {
            // Reads through the null-conditional operator, so with no entity this yields null
            // instead of throwing.
            get { return Entity?.CmpId; }
            set
            {
                // Without an entity the assigned value is discarded and no notification is raised.
                if (Entity != null)
                {
                    // Strings compare by exact, case-sensitive content, and null differs from
                    // empty: setting "" over null writes the value and flags the record.
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after the store, so listeners that read CmpId in response see the new
                    // value.
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public string CntId
        {
            get { return Entity?.CntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        /// <summary>
        /// Stored independently of CntId; setting one neither updates nor checks the other.
        /// </summary>
        public string CountryDesc
        {
            get { return Entity?.CountryDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryDesc, value))
                    {
                        Entity.CountryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryDesc);
                }
            }
        }

        public string DeaAddr
        {
            get { return Entity?.DeaAddr; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaAddr, value))
                    {
                        Entity.DeaAddr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaAddr);
                }
            }
        }

        /// <summary>
        /// null, false and true are three distinct values here; clearing a true flag to null counts
        /// as a change.
        /// </summary>
        public bool? DeaDefault
        {
            get { return Entity?.DeaDefault; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaDefault, value))
                    {
                        Entity.DeaDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaDefault);
                }
            }
        }

        public bool? DeaDeleted
        {
            get { return Entity?.DeaDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaDeleted, value))
                    {
                        Entity.DeaDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaDeleted);
                }
            }
        }

        /// <summary>
        /// The value is stored as given; no format check happens here, so any string, including
        /// null, reaches the entity.
        /// </summary>
        public string DeaEmail
        {
            get { return Entity?.DeaEmail; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaEmail, value))
                    {
                        Entity.DeaEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaEmail);
                }
            }
        }

        public string DeaFax
        {
            get { return Entity?.DeaFax; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaFax, value))
                    {
                        Entity.DeaFax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaFax);
                }
            }
        }

        /// <summary>
        /// The identifier is as writable as any other field; changing it goes through the same
        /// compare, store and flag path.
        /// </summary>
        public string DeaId
        {
            get { return Entity?.DeaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaId, value))
                    {
                        Entity.DeaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaId);
                }
            }
        }

        public decimal? DeaLatDegree
        {
            get { return Entity?.DeaLatDegree; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale, so writing 45.50
                    // over 45.5 is not a change. Nothing is stored or flagged and the entity keeps
                    // 45.5, yet the notification below still fires.
                    if (!Equals(Entity.DeaLatDegree, value))
                    {
                        Entity.DeaLatDegree = value;
                        AddConditionalIsDirty();
                    }
                    // Only DeaLatDegree is announced; this setter raises nothing for
                    // IsShowLatitude, although that flag depends on it.
                    RaisePropertyChanged(() => DeaLatDegree);
                }
            }
        }

        /// <summary>
        /// Feeds IsShowLatitude, where a null, empty or whitespace-only indicator counts as absent.
        /// </summary>
        public string DeaLatIndicator
        {
            get { return Entity?.DeaLatIndicator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLatIndicator, value))
                    {
                        Entity.DeaLatIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLatIndicator);
                }
            }
        }

        public decimal? DeaLatMin
        {
            get { return Entity?.DeaLatMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLatMin, value))
                    {
                        Entity.DeaLatMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLatMin);
                }
            }
        }

        /// <summary>
        /// Seconds play no part in IsShowLatitude, so a latitude with null seconds can still be
        /// shown.
        /// </summary>
        public decimal? DeaLatSec
        {
            get { return Entity?.DeaLatSec; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLatSec, value))
                    {
                        Entity.DeaLatSec = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLatSec);
                }
            }
        }

        /// <summary>
        /// The longitude parts mirror the latitude ones: DeaLongDegree, DeaLongMin and
        /// DeaLongIndicator feed IsShowLongitude.
        /// </summary>
        public decimal? DeaLongDegree
        {
            get { return Entity?.DeaLongDegree; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLongDegree, value))
                    {
                        Entity.DeaLongDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLongDegree);
                }
            }
        }

        public string DeaLongIndicator
        {
            get { return Entity?.DeaLongIndicator; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLongIndicator, value))
                    {
                        Entity.DeaLongIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLongIndicator);
                }
            }
        }

        public decimal? DeaLongMin
        {
            get { return Entity?.DeaLongMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLongMin, value))
                    {
                        Entity.DeaLongMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLongMin);
                }
            }
        }

        /// <summary>
        /// Like the latitude seconds, this value is not used by IsShowLongitude.
        /// </summary>
        public decimal? DeaLongSec
        {
            get { return Entity?.DeaLongSec; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaLongSec, value))
                    {
                        Entity.DeaLongSec = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaLongSec);
                }
            }
        }

        public string DeaPostCode
        {
            get { return Entity?.DeaPostCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaPostCode, value))
                    {
                        Entity.DeaPostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaPostCode);
                }
            }
        }

        public string DeaState
        {
            get { return Entity?.DeaState; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaState, value))
                    {
                        Entity.DeaState = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaState);
                }
            }
        }

        public string DeaTelephone
        {
            get { return Entity?.DeaTelephone; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaTelephone, value))
                    {
                        Entity.DeaTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaTelephone);
                }
            }
        }

        public string DeaTelex
        {
            get { return Entity?.DeaTelex; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaTelex, value))
                    {
                        Entity.DeaTelex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaTelex);
                }
            }
        }

        public string DeaTown
        {
            get { return Entity?.DeaTown; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeaTown, value))
                    {
                        Entity.DeaTown = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeaTown);
                }
            }
        }

        /// <summary>
        /// True only when degree and minute are both set and the indicator holds a non-blank
        /// character; seconds are ignored. For example, degree 51, minute 30, indicator "N" and
        /// null seconds give true, while the same values with indicator " " give false, because
        /// IsNullOrWhiteSpace treats it as blank. The parts are read through the wrapper's own
        /// properties, so with no entity every part is null and the result is false.
        /// </summary>
        public bool IsShowLatitude
        {
            get
            {
                if (DeaLatDegree != null && DeaLatMin != null && !string.IsNullOrWhiteSpace(DeaLatIndicator))
                {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Uses the same rule for longitude. The test is for null, not for zero, so degree 0 and
        /// minute 0 with indicator "E" count as present and a coordinate on the prime meridian
        /// still shows. Without an indicator the result is false even when degree and minute are
        /// set.
        /// </summary>
        public bool IsShowLongitude
        {
            get
            {
                if (DeaLongDegree != null && DeaLongMin != null && !string.IsNullOrWhiteSpace(DeaLongIndicator))
                {
                    return true;
                }

                return false;
            }
        }
    }
}
