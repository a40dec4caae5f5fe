/*
 * Wraps an accrual invoice detail entity so each of its fields can be bound and edited, and adds
 * read-only display values computed from those fields. Each plain property reads through to
 * Entity. On a real change it writes the entity, runs the conditional dirty check and raises
 * notification. With no entity the getter returns the type default and the setter is ignored.
 * AccountIdsWithZpFirst reorders the comma-separated AccountIds, IsAccountIdsWithZpAccount and
 * IsNonChartAccountIds test stored counts, and InhVesselWithVesselName joins vessel code and name.
 * A second constructor also takes a selection callback and an initial selection state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Timers;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.MasterData;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityAccrualInvoiceDetailViewModel : BaseEntityWrapper<EntityAccrualInvoiceDetail>
    {
        /// <summary>
        /// Public callback field set by the four-argument constructor; it stays null when only the
        /// two-argument constructor is used.
        /// </summary>
        public Action OnSelectedItemsChanged;
        private bool _isSelected;
        /// <summary>
        /// Builds a display string of the distinct account ids with ZP first and the rest in their
        /// original order. Example: " A, ZP ,B,A" splits and trims to A, ZP, B, A and dedups to A,
        /// ZP, B. It writes "ZP," then "A," and "B," and ends as "ZP,A,B". Recomputed on every
        /// read.
        /// </summary>
        public string AccountIdsWithZpFirst
        {
            get
            {
                if (this.Entity != null)
                {
                    if (!string.IsNullOrWhiteSpace(this.Entity.AccountIds))
                    {
                        string accs = string.Empty;
                        // Split keeps empty segments, so "A,,B" yields an empty entry that
                        // survives into the output as "A,,B"; only commas at the two ends are
                        // removed later.
                        List<string> sValues = this.Entity.AccountIds.Split(',').Select(sValue => sValue.Trim()).ToList();
                        if (sValues != null && sValues.Any())
                        {
                            // Distinct keeps the first occurrence of each value in order, and
                            // matching is case-sensitive, so "zp" and "ZP" stay separate and only
                            // an exact "ZP" moves to the front.
                            sValues = sValues.Distinct().ToList();

                            if (sValues.Any(v => v == "ZP"))
                                accs = "ZP,";

                            foreach (string v in sValues)
                            {
                                if (v != "ZP")
                                    accs += v + ",";
                            }
                        }

                        // Strips the trailing comma the loop always leaves, plus any end commas
                        // from blank segments: for ",A" the built string ",A," becomes "A".
                        accs = accs.Trim(',');

                        return accs;
                    }
                }
                // A null entity or a blank AccountIds gives the empty string, never null.
                return "";
            }
        }
        /// <summary>
        /// Reads the stored ZpAccCount rather than parsing AccountIds, so it can disagree with
        /// whether AccountIdsWithZpFirst starts with ZP; false when Entity is null because
        /// ZpAccCount then returns 0.
        /// </summary>
        public bool IsAccountIdsWithZpAccount
        {
            get
            {
                return ZpAccCount > 0;
            }
        }
        /// <summary>
        /// Likewise based only on the stored InvalidAccCount, not on the NonChartAccountIds text.
        /// </summary>
        public bool IsNonChartAccountIds
        {
            get
            {
                return InvalidAccCount > 0;
            }
        }
        /// <summary>
        /// When either part is null, empty or whitespace the two are simply concatenated, with null
        /// counted as empty: "V01" and null give "V01", and both null give "". Only when both have
        /// text is " - " inserted, giving "V01 - Alpha". A whitespace part is kept as is, so " "
        /// and "Alpha" give " Alpha".
        /// </summary>
        public string InhVesselWithVesselName
        {
            get
            {
                return string.IsNullOrWhiteSpace(InhVessel) || string.IsNullOrWhiteSpace(VesselName) ? InhVessel + VesselName : (InhVessel + " - " + VesselName);
            }
        }

        /// <summary>
        /// Wraps an existing entity through the base two-argument constructor; no selection
        /// callback is set here.
        /// </summary>
        public EntityAccrualInvoiceDetailViewModel(EntityAccrualInvoiceDetail entity, INavigationContext context) : base(entity, context)
        {
        }

        /// <summary>
        /// Chains to the constructor above, then stores the callback before assigning IsSelected,
        /// so the callback is already in place when IsSelected is set.
        /// </summary>
        public EntityAccrualInvoiceDetailViewModel(Action onSelectedItemsChanged, EntityAccrualInvoiceDetail entity, INavigationContext context, bool isSelected) : this(entity, context)
        {
            this.OnSelectedItemsChanged = onSelectedItemsChanged;
            this.IsSelected = isSelected;
        }

        public string InvoiceHeaderId
        {
            get { return this.Entity == null ? default(String) : this.Entity.InvoiceHeaderId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceHeaderId, value))
                    {
                        this.Entity.InvoiceHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceHeaderId);
                }
            }
        }
        public string Voucher
        {
            get { return this.Entity == null ? default(String) : this.Entity.Voucher; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Voucher, value))
                    {
                        this.Entity.Voucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }
        /// <summary>
        /// The setter touches only Status; StatusCodeDescription is a separate stored field and is
        /// not updated or notified when Status changes.
        /// </summary>
        public short? Status
        {
            get { return this.Entity == null ? default(Nullable<short>) : this.Entity.Status; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string CurrencyId
        {
            get { return this.Entity == null ? default(String) : this.Entity.CurrencyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        public string OrderNo
        {
            get { return this.Entity == null ? default(String) : this.Entity.OrderNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNo, value))
                    {
                        this.Entity.OrderNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }
        public DateTime? SupplierInvoiceDate
        {
            get { return this.Entity == null ? default(Nullable<DateTime>) : this.Entity.SupplierInvoiceDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierInvoiceDate, value))
                    {
                        this.Entity.SupplierInvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierInvoiceDate);
                }
            }
        }
        /// <summary>
        /// Decimal equality compares value and ignores scale, so assigning 1.00m over a stored 1.0m
        /// is not a change and the entity keeps the old scale.
        /// </summary>
        public decimal? OriginalAmount
        {
            get { return this.Entity == null ? default(Nullable<decimal>) : this.Entity.OriginalAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OriginalAmount, value))
                    {
                        this.Entity.OriginalAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OriginalAmount);
                }
            }
        }
        /// <summary>
        /// Same value-based decimal comparison as OriginalAmount; the two amounts are stored
        /// independently and neither setter updates the other.
        /// </summary>
        public decimal? BaseAmount
        {
            get { return this.Entity == null ? default(Nullable<decimal>) : this.Entity.BaseAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.BaseAmount, value))
                    {
                        this.Entity.BaseAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }
        public string Supplier
        {
            get { return this.Entity == null ? default(String) : this.Entity.Supplier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Supplier, value))
                    {
                        this.Entity.Supplier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supplier);
                }
            }
        }
        public string AstOrigin
        {
            get { return this.Entity == null ? default(String) : this.Entity.AstOrigin; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstOrigin, value))
                    {
                        this.Entity.AstOrigin = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstOrigin);
                }
            }
        }
        public string Type
        {
            get { return this.Entity == null ? default(String) : this.Entity.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        public int? AstAccType
        {
            get { return this.Entity == null ? default(Nullable<int>) : this.Entity.AstAccType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstAccType, value))
                    {
                        this.Entity.AstAccType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstAccType);
                }
            }
        }
        public string UserDisplayName
        {
            get { return this.Entity == null ? default(String) : this.Entity.UserDisplayName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserDisplayName, value))
                    {
                        this.Entity.UserDisplayName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        public string StatusCodeDescription
        {
            get { return this.Entity == null ? default(String) : this.Entity.StatusCodeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusCodeDescription, value))
                    {
                        this.Entity.StatusCodeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCodeDescription);
                }
            }
        }
        /// <summary>
        /// The setter notifies only AccountIds; the derived AccountIdsWithZpFirst is recomputed on
        /// each read but gets no change notification of its own.
        /// </summary>
        public string AccountIds
        {
            get { return this.Entity == null ? default(String) : this.Entity.AccountIds; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountIds, value))
                    {
                        this.Entity.AccountIds = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountIds);
                }
            }
        }
        public string AstSubType
        {
            get { return this.Entity == null ? default(String) : this.Entity.AstSubType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AstSubType, value))
                    {
                        this.Entity.AstSubType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AstSubType);
                }
            }
        }
        public string NonChartAccountIds
        {
            get { return this.Entity == null ? default(String) : this.Entity.NonChartAccountIds; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NonChartAccountIds, value))
                    {
                        this.Entity.NonChartAccountIds = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NonChartAccountIds);
                }
            }
        }
        public string CoyId
        {
            get { return this.Entity == null ? default(String) : this.Entity.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so without an entity it reads as 0 and IsAccountIdsWithZpAccount is false;
        /// the setter raises only its own notification, not one for that derived flag.
        /// </summary>
        public int ZpAccCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.ZpAccCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ZpAccCount, value))
                    {
                        this.Entity.ZpAccCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ZpAccCount);
                }
            }
        }
        /// <summary>
        /// Reads as 0 without an entity, which makes IsNonChartAccountIds false; the setter
        /// notifies only this property.
        /// </summary>
        public int InvalidAccCount
        {
            get { return this.Entity == null ? default(int) : this.Entity.InvalidAccCount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvalidAccCount, value))
                    {
                        this.Entity.InvalidAccCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvalidAccCount);
                }
            }
        }
        public string InhReference1
        {
            get { return this.Entity == null ? default(String) : this.Entity.InhReference1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhReference1, value))
                    {
                        this.Entity.InhReference1 = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhReference1);
                }
            }
        }
        /// <summary>
        /// One half of InhVesselWithVesselName; changing it raises notification only for InhVessel,
        /// not for the combined text.
        /// </summary>
        public string InhVessel
        {
            get { return this.Entity == null ? default(String) : this.Entity.InhVessel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhVessel, value))
                    {
                        this.Entity.InhVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhVessel);
                }
            }
        }
        /// <summary>
        /// Second half of InhVesselWithVesselName; when it is blank the combined text is InhVessel
        /// alone, with no separator.
        /// </summary>
        public string VesselName
        {
            get { return this.Entity == null ? default(String) : this.Entity.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
    }
}
