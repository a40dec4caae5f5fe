/*
 * Presents a PayrollClientLookupResponse entity to bindings as seven string fields covering a
 * client, a vessel, an accounting company and a currency. Every property reads null while no
 * entity is attached, and a write is dropped then. Otherwise a differing value is stored and
 * AddConditionalIsDirty is called, and property-changed is raised either way. The parameterless
 * constructor creates its own empty entity, passes a null navigation context and sets isNew to
 * true. The second constructor uses an entity, context and isNew flag supplied by the caller.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// A lookup row that pairs a client with a vessel, an accounting company and a currency, each
    /// given as an id and name pair.
    /// </summary>
    public class PayrollClientLookupResponseViewModel : BaseEntityWrapper<PayrollClientLookupResponse>
    {
        #region Public Properties

        /// <summary>
        /// Identifier and name are stored independently, so setting one does not update or check
        /// the other.
        /// </summary>
        public string ClientIdentifier
        {
            get { return Entity?.ClientIdentifier; }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" stores the new text and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.ClientIdentifier, value))
                    {
                        Entity.ClientIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so setting the same client again still
                    // notifies bindings.
                    RaisePropertyChanged(() => ClientIdentifier);
                }
            }
        }

        public string ClientName
        {
            get { return Entity?.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// The vessel identifier and name follow the same independent pattern as the client pair,
        /// and nothing ties the vessel to the client on this row.
        /// </summary>
        public string VesselIdentifier
        {
            get { return Entity?.VesselIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselIdentifier, value))
                    {
                        Entity.VesselIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselIdentifier);
                }
            }
        }

        /// <summary>
        /// Reading VesselName while no entity is attached returns null, which text bindings show as
        /// empty.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// The accounting company id is a string like the other fields, so its format is not
        /// checked on write.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity?.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string AccountingCompanyName
        {
            get { return Entity?.AccountingCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        /// <summary>
        /// The lookup row's currency. It is not copied into an open payroll request by anything in
        /// this wrapper.
        /// </summary>
        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    // Any string is accepted, with no check that it is a known currency code.
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        #endregion

        /// <summary>
        /// This overload builds a fresh entity, so Entity is non-null from the start and every
        /// setter takes effect, while the base wrapper receives a null navigation context.
        /// </summary>
        public PayrollClientLookupResponseViewModel()
            : base(new PayrollClientLookupResponse(), null, true)
        {
        }

        /// <summary>
        /// Here the caller supplies the entity and decides isNew, and both are passed unchanged to
        /// the base wrapper.
        /// </summary>
        public PayrollClientLookupResponseViewModel(PayrollClientLookupResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
