/*
 * Presents the fields of one InvoiceAccCompanyApinhOriginMain as bindable properties: a nullable
 * attribute, several string ids and a tax account, and two display-default flags. Each setter
 * checks for an attached entity, writes and calls AddConditionalIsDirty only when Object.Equals
 * reports a difference, and raises change notification whenever an entity is attached.
 * Constructors that take an entity pass false as the third base argument, and the context-only
 * ones create a new entity and pass true. Overloads without the flag default isStartMarkingDirty
 * to true. The parameterless constructor names no base constructor explicitly.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one InvoiceAccCompanyApinhOriginMain. The same null-entity rules apply: reads fall
    /// back to defaults and writes are dropped.
    /// </summary>
    public class InvoiceAccCompanyApinhOriginMainViewModel : BaseEntityWrapper<InvoiceAccCompanyApinhOriginMain>
    {
        /// <summary>
        /// Unlike the non-nullable Attribute on INVCFGIndirectRequestMainViewModel, this one is
        /// nullable, and null reads back when no entity is attached.
        /// </summary>
        public int? Attribute
        {
            get
            {
                return Entity?.Attribute;
            }
            // Setting 3 over a stored null, or null over a stored 3, counts as a change and marks
            // the record dirty; setting 3 over 3 only raises notification.
            set
            {
                if (Entity != null)
                {
                    // Null-to-null is equal, so clearing an already empty value does not mark the
                    // record dirty.
                    if (!Object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        /// <summary>
        /// Held as plain text; nothing here checks that DefaultTaxAccount matches TaxId or any
        /// other field, so changing one leaves the other as it was.
        /// </summary>
        public string DefaultTaxAccount
        {
            get
            {
                return Entity != null ? Entity.DefaultTaxAccount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DefaultTaxAccount, value))
                    {
                        Entity.DefaultTaxAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultTaxAccount);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads null and a write is dropped with no notification, so a
        /// binding shows nothing until an entity is present.
        /// </summary>
        public string DepId
        {
            get
            {
                return Entity != null ? Entity.DepId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        /// <summary>
        /// Object.Equals compares these strings ordinally and case-sensitively, so a change of case
        /// alone marks the record dirty.
        /// </summary>
        public string InhOrigin
        {
            get
            {
                return Entity != null ? Entity.InhOrigin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InhOrigin, value))
                    {
                        Entity.InhOrigin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhOrigin);
                }
            }
        }

        public string ItlId
        {
            get
            {
                return Entity != null ? Entity.ItlId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ItlId, value))
                    {
                        Entity.ItlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItlId);
                }
            }
        }

        /// <summary>
        /// The comparison sees whitespace too: " X" and "X" are different, so untrimmed input marks
        /// the record dirty.
        /// </summary>
        public string TaxId
        {
            get
            {
                return Entity != null ? Entity.TaxId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TaxId, value))
                    {
                        Entity.TaxId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaxId);
                }
            }
        }

        public bool IsDefaultHideReference
        {
            get
            {
                // A missing entity reads as false, the same as a stored false default.
                return Entity != null ? Entity.IsDefaultHideReference : false;
            }
            // A bool has only two values, so any toggle from the view differs from the stored
            // value and marks the record dirty.
            set
            {
                if (Entity != null)
                {
                    // Bools box to equal objects when the values match, so re-checking an already
                    // checked box leaves the record clean.
                    if (!Object.Equals(Entity.IsDefaultHideReference, value))
                    {
                        Entity.IsDefaultHideReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultHideReference);
                }
            }
        }

        /// <summary>
        /// Reads and writes independently of IsDefaultHideReference; setting one flag neither
        /// changes nor raises notification for the other.
        /// </summary>
        public bool IsDefaultShowZeroTotalLines
        {
            get
            {
                return Entity != null ? Entity.IsDefaultShowZeroTotalLines : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDefaultShowZeroTotalLines, value))
                    {
                        Entity.IsDefaultShowZeroTotalLines = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultShowZeroTotalLines);
                }
            }
        }

        /// <summary>
        /// The overloads without the flag pass true for isStartMarkingDirty.
        /// </summary>
        public InvoiceAccCompanyApinhOriginMainViewModel(InvoiceAccCompanyApinhOriginMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's entity with false as the third base argument and forwards the flag
        /// unchanged; the last argument is true in every overload that calls the base.
        /// </summary>
        public InvoiceAccCompanyApinhOriginMainViewModel(InvoiceAccCompanyApinhOriginMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the flag-taking overload below, which creates the new entity, so both
        /// context-only paths end in the same base call.
        /// </summary>
        public InvoiceAccCompanyApinhOriginMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new InvoiceAccCompanyApinhOriginMain.
        /// </summary>
        public InvoiceAccCompanyApinhOriginMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceAccCompanyApinhOriginMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public InvoiceAccCompanyApinhOriginMainViewModel()
        {
        }
    }
}
