/*
 * Exposes fields of one HfmFinancialDataResponse row as string properties for binding, each
 * forwarding to the same-named field of Entity. Every getter reads through Entity with a
 * null-conditional, and every setter writes only when Entity exists and the value differs, then
 * calls AddConditionalIsDirty. The constructors chain in pairs: the shorter form supplies true for
 * isStartMarkingDirty, and the context-only pair builds a fresh empty row. Every constructor but
 * the parameterless one ends in the same five-argument base call.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Wraps one financial consolidation data row. Unlike the voucher wrappers, its setters mark
    /// the row dirty on a real change but raise no change notification. A bound view shows a new
    /// value only when something else raises it.
    /// </summary>
    public partial class HfmFinancialDataResponseViewModel : BaseEntityWrapper<HfmFinancialDataResponse>
    {
        /// <summary>
        /// Comparison uses object.Equals, which for strings is ordinal and case-sensitive, so "ab"
        /// over "AB" or over "ab " counts as a change and marks the row dirty, while null over null
        /// does nothing.
        /// </summary>
        public string Year
        {

            get
            {
                // With no Entity this gives null instead of throwing, so a view bound before the
                // row is attached just shows empty.
                return Entity?.Year;
            }

            set
            {
                // A write made while Entity is null is dropped, not kept for later, so values must
                // be set after the row is attached.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Year, value))
                    {
                        Entity.Year = value;
                        // Reached only on a real change; nothing after it raises a property
                        // change, so code that sets a value must notify the view itself.
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string Period
        {

            get
            {
                return Entity?.Period;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Period, value))
                    {
                        Entity.Period = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string Scenario
        {

            get
            {
                return Entity?.Scenario;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Scenario, value))
                    {
                        Entity.Scenario = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string CoyId
        {

            get
            {
                return Entity?.CoyId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string AccountCode
        {

            get
            {
                return Entity?.AccountCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string IPcPartner
        {

            get
            {
                return Entity?.IPcPartner;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IPcPartner, value))
                    {
                        Entity.IPcPartner = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string Custom1
        {

            get
            {
                return Entity?.Custom1;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Custom1, value))
                    {
                        Entity.Custom1 = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }
        public string Custom3
        {

            get
            {
                return Entity?.Custom3;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Custom3, value))
                    {
                        Entity.Custom3 = value;
                        AddConditionalIsDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Without the boolean, the wrapper starts marking dirty at once.
        /// </summary>
        public HfmFinancialDataResponseViewModel(HfmFinancialDataResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the row comes from the caller, and true
        /// as the fifth, matching the constructor that creates its own row.
        /// </summary>
        public HfmFinancialDataResponseViewModel(HfmFinancialDataResponse entity, INavigationContext context, bool isStartMarkingDirty)
    : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Supplies true, so the new empty row starts marking dirty as soon as it is built.
        /// </summary>
        public HfmFinancialDataResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The third base argument is true only here, where the wrapper creates its own empty row.
        /// </summary>
        public HfmFinancialDataResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HfmFinancialDataResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Leaves all setup to the base; if Entity stays null, every getter reads null and every
        /// setter ignores its value.
        /// </summary>
        public HfmFinancialDataResponseViewModel() : base() { }

    }
}
