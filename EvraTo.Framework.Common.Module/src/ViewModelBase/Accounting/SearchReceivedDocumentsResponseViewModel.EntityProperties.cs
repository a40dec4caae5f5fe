/*
 * Exposes each string field of a received-document search row as a bindable property that reads
 * from the wrapped entity and writes back to it. With no entity, every getter here returns null
 * through the null-conditional read. Each setter compares with static Equals, writes the entity,
 * calls AddConditionalIsDirty and then raises PropertyChanged, in that order, so listeners see the
 * new value already stored. The companion partial declaration adds the timestamps, their date-only
 * filter values and Value, all on the same wrapped entity.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Editable wrapper for one received supplier or customer invoice returned by a search. It adds
    /// two date-only values for filtering. Every setter does nothing while Entity is null, marks
    /// dirty only on a real change, and notifies on every call.
    /// </summary>
    public partial class SearchReceivedDocumentsResponseViewModel : BaseEntityWrapper<SearchReceivedDocumentsResponse>
    {
        /// <summary>
        /// Static object.Equals treats two nulls as equal but treats null and an empty string as
        /// different. So assigning "" to an Id that is null writes it and marks the row dirty.
        /// </summary>
        public string Id
        {
            // With no Entity this returns null, the same as an entity whose Id is unset, so a
            // caller can't tell the two cases apart from this value.
            get => Entity?.Id;
            set
            {
                // An assignment made before an Entity exists is dropped and raises no
                // notification, so a value bound in that state is not kept anywhere.
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        public string ReferenceId
        {
            get => Entity?.ReferenceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }
        /// <summary>
        /// VesselId and VesselName are separate entity fields, and each setter writes only its own.
        /// Changing the vessel therefore needs both set, which means two dirty checks and two
        /// notifications.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// As with the vessel pair, SupplierId and SupplierName are written independently, and
        /// neither setter updates the other.
        /// </summary>
        public string SupplierId
        {
            get => Entity?.SupplierId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// CustomerId, CustomerType and CustomerName are stored separately, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public string CustomerId
        {
            get => Entity?.CustomerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }
        public string CustomerType
        {
            get => Entity?.CustomerType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }
        public string CustomerName
        {
            get => Entity?.CustomerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerName);
                }
            }
        }
        /// <summary>
        /// The comparison is an exact string match, so a trailing space or a change of case counts
        /// as a new invoice number and marks the row dirty.
        /// </summary>
        public string InvoiceNumber
        {
            get => Entity?.InvoiceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }
        public string CurrencyId
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive, so changing "usd" to "USD"
                    // counts as a change and marks the row dirty.
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        /// <summary>
        /// Audit fields go through the same setter path as data fields, so assigning UpdatedBy or
        /// CreatedBy also marks the row dirty.
        /// </summary>
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        public string CreatedBy
        {
            get => Entity?.CreatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        #region Constructor

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SearchReceivedDocumentsResponseViewModel(SearchReceivedDocumentsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps an existing search row and passes false to the base, where the new-row
        /// constructors pass true.
        /// </summary>
        public SearchReceivedDocumentsResponseViewModel(SearchReceivedDocumentsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true to the overload below, which builds a new
        /// empty SearchReceivedDocumentsResponse. Through this path Entity is set from the start,
        /// so the setters take effect.
        /// </summary>
        public SearchReceivedDocumentsResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates an empty response to wrap.
        /// </summary>
        public SearchReceivedDocumentsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchReceivedDocumentsResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// This constructor does not create a response.
        /// </summary>
        public SearchReceivedDocumentsResponseViewModel()
        {

        }

        #endregion Constructor
    }
}
