/*
 * Exposes each field of a wrapped EntitySalesInvoiceRequest, reached through the inherited Entity
 * member, as a property that a view can bind to and edit. Each getter returns null, zero or false
 * while no entity is attached. Each setter does nothing in that case. Otherwise it writes to the
 * entity only when the value really differs, then calls AddConditionalIsDirty, and then raises a
 * change notification. A few properties also call partial hooks, declared at the bottom. A
 * Changing hook receives the incoming value by ref before the comparison and may replace it. A
 * Changed hook runs only after a real write.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
public partial class EntitySalesInvoiceRequestViewModel : BaseEntityWrapper<EntitySalesInvoiceRequest>
{
    public string CmpId 
    {
        get
        {
            // The null guard lets bindings read the property before an entity is assigned, instead
            // of throwing; a bound text box then simply shows an empty value.
            return Entity == null ? null: Entity.CmpId; 
        } 
        set
        {
            if (Entity != null)
            {
                // object.Equals on two strings compares their characters, not their references.
                // Two separately built "A1" strings count as equal and cause no write, while null
                // and "" count as different, so clearing a field from "" to null marks it dirty.
                if (!object.Equals(Entity.CmpId, value))
                {
                    Entity.CmpId = value;
                    // The dirty mark sits inside the comparison, so assigning the value the entity
                    // already holds does not mark it dirty.
                    AddConditionalIsDirty();
                }
                // The notification is outside the comparison, so it fires on every assignment
                // while an entity is attached, even an unchanged one. When Entity is null, no
                // notification fires at all.
                RaisePropertyChanged(() => CmpId);
            }
        }
    }

    /// <summary>
    /// CustCmpId is stored independently of CmpId; setting one never reads or changes the other.
    /// </summary>
    public string CustCmpId 
    {
        get
        {
            return Entity == null ? null: Entity.CustCmpId; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CustCmpId, value))
                {
                    Entity.CustCmpId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CustCmpId);
            }
        }
    }

    public string CoyId
    {
        get
        {
            return Entity == null ? null: Entity.CoyId; 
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
                RaisePropertyChanged(() => CoyId);
            }
        }
    }

    public string CoyName
    {
        get
        {
            return Entity == null ? null: Entity.CoyName; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CoyName, value))
                {
                    Entity.CoyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyName);
            }
        }
    }

    public string CustCoyId
    {
        get
        {
            return Entity == null ? null: Entity.CustCoyId; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CustCoyId, value))
                {
                    Entity.CustCoyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CustCoyId);
            }
        }
    }

    public string CustCoyName
    {
        get
        {
            return Entity == null ? null: Entity.CustCoyName; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.CustCoyName, value))
                {
                    Entity.CustCoyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CustCoyName);
            }
        }
    }

    /// <summary>
    /// Uses the same guard, compare, mark-dirty and notify sequence as the earlier string
    /// properties, with no hooks.
    /// </summary>
    public string InhVoucher
    {
        get
        {
            return Entity == null ? null: Entity.InhVoucher; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.InhVoucher, value))
                {
                    Entity.InhVoucher = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhVoucher);
            }
        }
    }

    public string InhId
    {
        get
        {
            return Entity == null ? null: Entity.InhId; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.InhId, value))
                {
                    Entity.InhId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InhId);
            }
        }
    }

    public string ChhId
    {
        get
        {
            return Entity == null ? null: Entity.ChhId; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.ChhId, value))
                {
                    Entity.ChhId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChhId);
            }
        }
    }

    public string CurrId
    {
        get
        {
            return Entity == null ? null: Entity.CurrId; 
        } 
        set
        {
            // The order here is: Changing hook, comparison, write, dirty mark, Changed hook,
            // notification. Reordering would let the comparison or the hooks see a different value
            // from the one that is stored.
            if(Entity != null)
            {
                // Because value is passed by ref, a hook can rewrite it before anything else
                // happens. For example, if it turned "usd" into "USD" and the entity already held
                // "USD", the comparison would find them equal and nothing would be written or
                // marked dirty.
                OnCurrIdChanging(ref value);
     			if (!object.Equals(Entity.CurrId, value))
                {
                    Entity.CurrId = value;
                    AddConditionalIsDirty();
                    // At this point the handler sees the new Entity.CurrId and the dirty mark
                    // already applied, but listeners have not yet been notified of CurrId itself.
                    OnCurrIdChanged();
                }
                RaisePropertyChanged(() => CurrId);
            }
        }
    }

    public decimal? TotalCur
    {
        get
        {
            // default(decimal?) is null, not 0, so views can tell a missing entity apart from a
            // zero total.
            return Entity == null ? default(decimal?): Entity.TotalCur; 
        } 
        set
        {
            if (Entity != null)
            {
                // Boxed decimals compare by numeric value, ignoring scale. If the entity holds
                // 10.0m and 10.00m is assigned, they count as equal, so the stored 10.0m is kept
                // and the entity is not marked dirty.
                if (!object.Equals(Entity.TotalCur, value))
                {
                    Entity.TotalCur = value;
                    AddConditionalIsDirty();
                    // Among the totals, only TotalCur has a Changed hook. Changes to TotalBaseCur,
                    // TotalLocalCur, TotalUsd and TotalEuro trigger no follow-up logic in this
                    // class.
                    OnTotalCurChanged();
                }
                RaisePropertyChanged(() => TotalCur);
            }
        }
    }

    public decimal? TotalBaseCur
    {
        get
        {
            return Entity == null ? default(decimal?): Entity.TotalBaseCur; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalBaseCur, value))
                {
                    Entity.TotalBaseCur = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalBaseCur);
            }
        }
    }

    public decimal? TotalLocalCur
    {
        get
        {
            return Entity == null ? default(decimal?): Entity.TotalLocalCur; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalLocalCur, value))
                {
                    Entity.TotalLocalCur = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalLocalCur);
            }
        }
    }

    public decimal? TotalUsd
    {
        get
        {
            return Entity == null ? default(decimal?): Entity.TotalUsd; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalUsd, value))
                {
                    Entity.TotalUsd = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalUsd);
            }
        }
    }

    public decimal? TotalEuro
    {
        get
        {
            return Entity == null ? default(decimal?): Entity.TotalEuro; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.TotalEuro, value))
                {
                    Entity.TotalEuro = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TotalEuro);
            }
        }
    }

    public string InvoiceNo
    {
        get
        {
            return Entity == null ? null: Entity.InvoiceNo; 
        } 
        set
        {
            if (Entity != null)
            {
                // String comparison is ordinal and case-sensitive, so changing "inv1" to "INV1"
                // counts as a change and marks the entity dirty.
                if (!object.Equals(Entity.InvoiceNo, value))
                {
                    Entity.InvoiceNo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InvoiceNo);
            }
        }
    }

    public string VesselCoyID
    {
        get
        {
            return Entity == null ? null: Entity.VesselCoyID; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.VesselCoyID, value))
                {
                    Entity.VesselCoyID = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselCoyID);
            }
        }
    }

    public string VesselOrderNo
    {
        get
        {
            return Entity == null ? null: Entity.VesselOrderNo; 
        } 
        set
        {
            if(Entity != null)
            {
                // VesselOrderNo has a Changing hook but no Changed hook, so any reaction must
                // happen while the value is still being coerced.
                OnVesselOrderNoChanging(ref value);
     			if (!object.Equals(Entity.VesselOrderNo, value))
                {
                    Entity.VesselOrderNo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselOrderNo);
            }
        }
    }

    public DateTime? TransDate
    {
        get
        {
            return Entity == null ? default(DateTime?): Entity.TransDate; 
        } 
        set
        {
            if(Entity != null)
            {
                OnTransDateChanging(ref value);
     			// DateTime equality compares ticks only and ignores DateTimeKind. A local and a
     			// UTC value with the same ticks count as equal, so the stored Kind is kept.
     			if (!object.Equals(Entity.TransDate, value))
                {
                    Entity.TransDate = value;
                    AddConditionalIsDirty();
                    // This runs only after a real date change, for instance from null to a date,
                    // or from one day to another.
                    OnTransDateChanged();
                }
                RaisePropertyChanged(() => TransDate);
            }
        }
    }

    public DateTime? InvoiceDate
    {
        get
        {
            return Entity == null ? default(DateTime?): Entity.InvoiceDate; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.InvoiceDate, value))
                {
                    Entity.InvoiceDate = value;
                    AddConditionalIsDirty();
                    // Unlike TransDate, InvoiceDate has no Changing hook, so the incoming date is
                    // compared and stored exactly as given.
                    OnInvoiceDateChanged();
                }
                RaisePropertyChanged(() => InvoiceDate);
            }
        }
    }

    public DateTime? PaymentDate
    {
        get
        {
            return Entity == null ? default(DateTime?): Entity.PaymentDate; 
        } 
        set
        {
            if (Entity != null)
            {
                // PaymentDate is stored without any check against InvoiceDate or TransDate.
                if (!object.Equals(Entity.PaymentDate, value))
                {
                    Entity.PaymentDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PaymentDate);
            }
        }
    }

    public string Project
    {
        get
        {
            return Entity == null ? null: Entity.Project; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.Project, value))
                {
                    Entity.Project = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Project);
            }
        }
    }

    public string Notes
    {
        get
        {
            return Entity == null ? null: Entity.Notes; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.Notes, value))
                {
                    Entity.Notes = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Notes);
            }
        }
    }

    public int Attribute
    {
        get
        {
            // With no entity the getter returns 0, which a caller cannot tell apart from an entity
            // that holds 0.
            return Entity == null ? 0: Entity.Attribute; 
        } 
        set
        {
            if (Entity != null)
            {
                // The int is boxed before comparison, and boxed ints compare by value, so 5
                // against 5 causes no write.
                if (!object.Equals(Entity.Attribute, value))
                {
                    Entity.Attribute = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Attribute);
            }
        }
    }

    public bool isCreateAP
    {
        get
        {
            // default(bool) is false, so a missing entity reads as false here and in isCreditNote.
            return Entity == null ? default(bool): Entity.isCreateAP; 
        } 
        set
        {
            if (Entity != null)
            {
                // Setting isCreateAP does not change isCreditNote, and the reverse also holds; the
                // two flags are independent in this class.
                if (!object.Equals(Entity.isCreateAP, value))
                {
                    Entity.isCreateAP = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => isCreateAP);
            }
        }
    }

    public bool isCreditNote
    {
        get
        {
            return Entity == null ? default(bool): Entity.isCreditNote; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.isCreditNote, value))
                {
                    Entity.isCreditNote = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => isCreditNote);
            }
        }
    }

    public string DepId
    {
        get
        {
            return Entity == null ? null: Entity.DepId; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.DepId, value))
                {
                    Entity.DepId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DepId);
            }
        }
    }

    public DateTime? ServiceFromDate
    {
        get
        {
            return Entity == null ? default(DateTime?): Entity.ServiceFromDate; 
        } 
        set
        {
            if (Entity != null)
            {
                // ServiceFromDate and ServiceToDate are each stored independently; setting one
                // neither reads nor adjusts the other.
                if (!object.Equals(Entity.ServiceFromDate, value))
                {
                    Entity.ServiceFromDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceFromDate);
            }
        }
    }

    public DateTime? ServiceToDate
    {
        get
        {
            return Entity == null ? default(DateTime?): Entity.ServiceToDate; 
        } 
        set
        {
            if (Entity != null)
            {
                if (!object.Equals(Entity.ServiceToDate, value))
                {
                    Entity.ServiceToDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceToDate);
            }
        }
    }

    public string DocumentDescription
    {
        get
        {
            return Entity == null ? null: Entity.DocumentDescription; 
        } 
        set
        {
            if (Entity != null)
            {
                // The description is stored as given, with no trimming or length check in this
                // class.
                if (!object.Equals(Entity.DocumentDescription, value))
                {
                    Entity.DocumentDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DocumentDescription);
            }
        }
    }
	
	/// <summary>
	/// Partial void methods may be declared without a body. When no body exists, calling one does
	/// nothing, so the ref value reaches the comparison unchanged.
	/// </summary>
	partial void OnCurrIdChanging(ref string value);
	partial void OnCurrIdChanged();
	partial void OnTotalCurChanged();
	partial void OnVesselOrderNoChanging(ref string value);
	/// <summary>
	/// A TransDate Changing hook can set the value to null, which then clears the stored date if
	/// one was present.
	/// </summary>
	partial void OnTransDateChanging(ref DateTime? value);
	partial void OnTransDateChanged();
	/// <summary>
	/// This is the last hook. Every Changed hook here takes no arguments, so handlers must read the
	/// new value back from the property or from the entity.
	/// </summary>
	partial void OnInvoiceDateChanged();
}
}
