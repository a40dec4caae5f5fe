/*
 * Exposes each field of an InvoiceScheduleRateDetailsMain record as a bindable property by reading
 * and writing the Entity held by the BaseEntityWrapper base class. Every getter falls back to its
 * type's default when there is no Entity, and every setter writes only when an Entity exists. A
 * setter that finds a different value stores it and calls AddConditionalIsDirty, then raises a
 * change notification whether or not the value changed. Instances compare by Rowguid through the
 * typed Equals overload. The constructors choose whether the entity is supplied or created fresh,
 * and whether dirty tracking starts at once.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields of its own. Every property below reads and writes the base class's
    /// Entity, so the values seen here are whatever that entity holds at the moment of the read.
    /// </summary>
    public class InvoiceScheduleRateDetailsMainViewModel : BaseEntityWrapper<InvoiceScheduleRateDetailsMain>
    {
        /// <summary>
        /// Every property in this class has the same shape: a null-guarded getter, and a setter
        /// that compares, writes, marks dirty and notifies. Each property repeats the pattern
        /// inline, so changing one does not change the others.
        /// </summary>
        public string AdhocDesc
        {
            get { return Entity != null ? Entity.AdhocDesc : null; }
            set
            {
                // With no Entity the assignment is silently dropped. Nothing is stored, nothing is
                // marked dirty and no notification is raised, so a binding keeps showing null.
                if (Entity != null)
                {
                    // Object.Equals on strings compares contents ordinally and case-sensitively.
                    // For example, "abc" against "ABC" counts as a change, null against null does
                    // not, and null against "" does.
                    if (!Object.Equals(Entity.AdhocDesc, value))
                    {
                        Entity.AdhocDesc = value;
                        // Reached only when the value actually differs, so assigning the same text
                        // again never calls the dirty hook.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the comparison, so assigning an identical value still notifies
                    // listeners even though the entity was not touched.
                    RaisePropertyChanged(() => AdhocDesc);
                }
            }
        }

        /// <summary>
        /// Account identifiers are plain strings. Empty and null are stored and compared as
        /// different values, so changing null to "" writes through and marks the record dirty.
        /// </summary>
        public string ApAccId
        {
            get { return Entity != null ? Entity.ApAccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApAccId, value))
                    {
                        Entity.ApAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApAccId);
                }
            }
        }

        public string ArAccId
        {
            get { return Entity != null ? Entity.ArAccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ArAccId, value))
                    {
                        Entity.ArAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ArAccId);
                }
            }
        }

        /// <summary>
        /// Non-nullable int, so the fallback without an Entity is 0, which a caller cannot tell
        /// apart from a stored 0.
        /// </summary>
        public int Attribute
        {
            get { return Entity != null ? Entity.Attribute : 0; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed before comparing, and boxed ints compare by value.
                    // Assigning 5 over a stored 5 is therefore treated as no change.
                    if (!Object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        public string CcaId
        {
            get { return Entity != null ? Entity.CcaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CcaId, value))
                    {
                        Entity.CcaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CcaId);
                }
            }
        }

        public string CurId
        {
            get { return Entity != null ? Entity.CurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public string FcsId
        {
            get { return Entity != null ? Entity.FcsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FcsId, value))
                    {
                        Entity.FcsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcsId);
                }
            }
        }

        /// <summary>
        /// The value is passed straight through, with no trimming or validation of allowed contents
        /// in this setter.
        /// </summary>
        public string FnlCalBy
        {
            get { return Entity != null ? Entity.FnlCalBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FnlCalBy, value))
                    {
                        Entity.FnlCalBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FnlCalBy);
                }
            }
        }

        public string FnlCalType
        {
            get { return Entity != null ? Entity.FnlCalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FnlCalType, value))
                    {
                        Entity.FnlCalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FnlCalType);
                }
            }
        }

        /// <summary>
        /// Falls back to null without an Entity. Boxing a null Nullable&lt;int&gt; yields a null
        /// reference, so assigning null over a stored null counts as no change.
        /// </summary>
        public Nullable<int> FnlDescAttribute
        {
            get { return Entity != null ? Entity.FnlDescAttribute : default(Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FnlDescAttribute, value))
                    {
                        Entity.FnlDescAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FnlDescAttribute);
                }
            }
        }

        public string FnlRateType
        {
            get { return Entity != null ? Entity.FnlRateType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FnlRateType, value))
                    {
                        Entity.FnlRateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FnlRateType);
                }
            }
        }

        public string IndRank
        {
            get { return Entity != null ? Entity.IndRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IndRank, value))
                    {
                        Entity.IndRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndRank);
                }
            }
        }

        /// <summary>
        /// Keeps three states apart: null, false and true are all distinct. Changing null to false
        /// therefore writes through, marks dirty and notifies.
        /// </summary>
        public Nullable<bool> IsActMonDays
        {
            get { return Entity != null ? Entity.IsActMonDays : default(Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActMonDays, value))
                    {
                        Entity.IsActMonDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActMonDays);
                }
            }
        }

        /// <summary>
        /// Hfmc1Desc further down is a separate property on the entity. Setting this identifier
        /// does not update that description here.
        /// </summary>
        public string IsrHfmc1
        {
            get { return Entity != null ? Entity.IsrHfmc1 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsrHfmc1, value))
                    {
                        Entity.IsrHfmc1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsrHfmc1);
                }
            }
        }

        public string IsrHfmc3
        {
            get { return Entity != null ? Entity.IsrHfmc3 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsrHfmc3, value))
                    {
                        Entity.IsrHfmc3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsrHfmc3);
                }
            }
        }

        public string IsrId
        {
            get { return Entity != null ? Entity.IsrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsrId, value))
                    {
                        Entity.IsrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsrId);
                }
            }
        }

        /// <summary>
        /// Uses decimal.Zero as the fallback without an Entity, so an unbound view model reads as a
        /// zero rate.
        /// </summary>
        public decimal LineItemRate
        {
            get { return Entity != null ? Entity.LineItemRate : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale. If 1.0m is stored
                    // and 1.00m is assigned, the two count as equal: the entity keeps 1.0m with
                    // its scale, no dirty mark is made, but a notification is still raised.
                    if (!Object.Equals(Entity.LineItemRate, value))
                    {
                        Entity.LineItemRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemRate);
                }
            }
        }

        /// <summary>
        /// Stored and compared independently of LineItemRate. Nothing in this class enforces any
        /// relation between the two values.
        /// </summary>
        public decimal LineItemRateMx
        {
            get { return Entity != null ? Entity.LineItemRateMx : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineItemRateMx, value))
                    {
                        Entity.LineItemRateMx = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemRateMx);
                }
            }
        }

        public string LineItemUom
        {
            get { return Entity != null ? Entity.LineItemUom : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineItemUom, value))
                    {
                        Entity.LineItemUom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemUom);
                }
            }
        }

        /// <summary>
        /// NatId and NatDescription are independent here. Writing one leaves the other as it was.
        /// </summary>
        public string NatId
        {
            get { return Entity != null ? Entity.NatId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        /// <summary>
        /// Nullable, so null and 0 are different values. Replacing null with 0 writes through and
        /// marks the record dirty.
        /// </summary>
        public Nullable<int> NoOfDays
        {
            get { return Entity != null ? Entity.NoOfDays : default(Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfDays, value))
                    {
                        Entity.NoOfDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfDays);
                }
            }
        }

        public string RcAccId
        {
            get { return Entity != null ? Entity.RcAccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RcAccId, value))
                    {
                        Entity.RcAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RcAccId);
                }
            }
        }

        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        /// <summary>
        /// The only value the typed Equals below looks at. Changing it changes which view models
        /// count as equal.
        /// </summary>
        public Guid Rowguid
        {
            // Returns Guid.Empty without an Entity, so two entity-less view models compare equal
            // under Equals.
            get { return Entity != null ? Entity.Rowguid : default(Guid); }
            set
            {
                if (Entity != null)
                {
                    // Guid is a value type and compares by its full value after boxing. Assigning
                    // an equal Guid, for example one parsed from the same text, is not treated as
                    // a change.
                    if (!Object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

        public string AuxDescription
        {
            get { return Entity != null ? Entity.AuxDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxDescription, value))
                    {
                        Entity.AuxDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxDescription);
                }
            }
        }

        public string AuxShortCode
        {
            get { return Entity != null ? Entity.AuxShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxShortCode, value))
                    {
                        Entity.AuxShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxShortCode);
                }
            }
        }

        public string UOMID
        {
            get { return Entity != null ? Entity.UOMID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UOMID, value))
                    {
                        Entity.UOMID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UOMID);
                }
            }
        }

        /// <summary>
        /// Description strings are settable and tracked exactly like the identifiers. Editing one
        /// marks the record dirty like any other field.
        /// </summary>
        public string FcsDescription
        {
            get { return Entity != null ? Entity.FcsDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FcsDescription, value))
                    {
                        Entity.FcsDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FcsDescription);
                }
            }
        }

        public string NatDescription
        {
            get { return Entity != null ? Entity.NatDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NatDescription, value))
                    {
                        Entity.NatDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatDescription);
                }
            }
        }

        public string HOBCalculateBy
        {
            get { return Entity != null ? Entity.HOBCalculateBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HOBCalculateBy, value))
                    {
                        Entity.HOBCalculateBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HOBCalculateBy);
                }
            }
        }

        public string CalculationType
        {
            get { return Entity != null ? Entity.CalculationType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CalculationType, value))
                    {
                        Entity.CalculationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalculationType);
                }
            }
        }

        /// <summary>
        /// RankDesc, RnkId and IndRank are separate entity values. None is derived from another in
        /// this class.
        /// </summary>
        public string RankDesc
        {
            get { return Entity != null ? Entity.RankDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDesc, value))
                    {
                        Entity.RankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDesc);
                }
            }
        }

        public string RankCategoryDesc
        {
            get { return Entity != null ? Entity.RankCategoryDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategoryDesc, value))
                    {
                        Entity.RankCategoryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryDesc);
                }
            }
        }

        /// <summary>
        /// The enum is wrapped in Nullable, so the fallback is null rather than the enum's zero
        /// member. Object.Equals compares the boxed enum values by type and value.
        /// </summary>
        public Nullable<ScheduleRateType> ScheduleRateType
        {
            get { return Entity != null ? Entity.ScheduleRateType : default(Nullable<ScheduleRateType>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScheduleRateType, value))
                    {
                        Entity.ScheduleRateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleRateType);
                }
            }
        }

        public string ChartDesc
        {
            get { return Entity != null ? Entity.ChartDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartDesc, value))
                    {
                        Entity.ChartDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDesc);
                }
            }
        }

        public string CrewType
        {
            get { return Entity != null ? Entity.CrewType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewType, value))
                    {
                        Entity.CrewType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewType);
                }
            }
        }

        public string Hfmc3Desc
        {
            get { return Entity != null ? Entity.Hfmc3Desc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hfmc3Desc, value))
                    {
                        Entity.Hfmc3Desc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hfmc3Desc);
                }
            }
        }

        /// <summary>
        /// Notifies through an expression lambda rather than a string literal, so the notified name
        /// follows the property if it is renamed.
        /// </summary>
        public string Hfmc1Desc
        {
            get { return Entity != null ? Entity.Hfmc1Desc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hfmc1Desc, value))
                    {
                        Entity.Hfmc1Desc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hfmc1Desc);
                }
            }
        }

        /// <summary>
        /// An overload, not an override of object.Equals. It is chosen only when the argument's
        /// static type is this class, and it does not affect GetHashCode or comparisons made
        /// through object. Only Rowguid counts, so view models with different field values but the
        /// same Rowguid are equal.
        /// </summary>
        public bool Equals(InvoiceScheduleRateDetailsMainViewModel vm)
        {
            // vm is dereferenced directly, so the argument must not be null.
            return Object.Equals(vm.Rowguid, Rowguid);
        }

        /// <summary>
        /// Shorthand for wrapping a supplied entity with isStartMarkingDirty set to true.
        /// </summary>
        public InvoiceScheduleRateDetailsMainViewModel(InvoiceScheduleRateDetailsMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a caller-supplied entity. Compared with the constructor that creates a new entity,
        /// only the third base argument differs: false here and true there. The last argument is
        /// true in both.
        /// </summary>
        public InvoiceScheduleRateDetailsMainViewModel(InvoiceScheduleRateDetailsMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Shorthand for a new entity with isStartMarkingDirty set to true. It chains to the next
        /// overload, which creates an empty InvoiceScheduleRateDetailsMain and passes true as the
        /// third base argument. The parameterless constructor after it passes no entity or context
        /// to the base.
        /// </summary>
        public InvoiceScheduleRateDetailsMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceScheduleRateDetailsMain.
        /// </summary>
        public InvoiceScheduleRateDetailsMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceScheduleRateDetailsMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceScheduleRateDetailsMainViewModel()
        {
        }
    }
}
