/*
 * Exposes the fields and related entities of an InvoiceDetailRechargeEntity as bindable properties
 * that forward to the Entity held by BaseEntityWrapper. The constructors either take an existing
 * entity or create a new one. Both kinds pass isStartMarkingDirty (true unless given) and a flag
 * that is false for an existing entity and true for a new one. Every property follows one pattern:
 * the getter returns the entity's value, or the type default when Entity is null, and the setter
 * writes only a changed value, calls AddConditionalIsDirty for it, then raises PropertyChanged.
 * After the parameterless constructor nothing here supplies an entity, so while Entity is null
 * reads yield defaults and writes are dropped.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using Telerik.Windows.Data;
using System.Windows;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Class to wrap InvoiceDetailRechargeEntity and provide bindable properties
    /// </summary>
    public class InvoiceDetailRechargeEntityViewModel : BaseEntityWrapper<InvoiceDetailRechargeEntity>
        
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public InvoiceDetailRechargeEntityViewModel(InvoiceDetailRechargeEntity entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public InvoiceDetailRechargeEntityViewModel(InvoiceDetailRechargeEntity entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public InvoiceDetailRechargeEntityViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public InvoiceDetailRechargeEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvoiceDetailRechargeEntity(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public InvoiceDetailRechargeEntityViewModel()
        {
        }

		#region "Properties"

		/// <summary>
        /// Wrapped LineNumber property (Int32)
        /// </summary>
        public int LineNumber
        {
            // Falls back to 0 instead of throwing when no entity is wrapped, so a binding on an
            // empty wrapper shows 0, which looks the same as a real line number of 0.
            get { return (this.Entity != null) ? this.Entity.LineNumber : default(int); } 
            // When Entity is null the setter does nothing at all: the value is not kept anywhere,
            // no PropertyChanged fires, and the next read still returns 0.
            set 
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so assigning the
                    // number already stored skips the write and leaves the dirty state alone.
                    if(!object.Equals(this.Entity.LineNumber, value))
                    {
                        this.Entity.LineNumber = value;
                        // Runs after the assignment and once per real change; which condition it
                        // applies is left to the base class, which also received
                        // isStartMarkingDirty from the constructors.
                        this.AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so every assignment made while
                    // an entity is present notifies bindings, including one that changed nothing.
                    this.RaisePropertyChanged(()=> LineNumber);
                }
            }
        }
        
        /// <summary>
        /// Wrapped AccId property (String)
        /// </summary>
        public string AccId
        {
            // For strings the fallback is null rather than an empty string, so a binding cannot
            // tell a missing entity from an unset AccId.
            get { return (this.Entity != null) ? this.Entity.AccId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    // String equality here is exact and case-sensitive, so "abc" replacing "ABC"
                    // counts as a change, and so does "" replacing null, each marking the row
                    // dirty.
                    if(!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> AccId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped AuoShortCode property (String)
        /// </summary>
        public string AuoShortCode
        {
            get { return (this.Entity != null) ? this.Entity.AuoShortCode : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuoShortCode, value))
                    {
                        // The value is stored exactly as given; this wrapper does no trimming,
                        // length check or validation of its own.
                        this.Entity.AuoShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> AuoShortCode);
                }
            }
        }
        
        /// <summary>
        /// Wrapped CurId property (String)
        /// </summary>
        public string CurId
        {
            get { return (this.Entity != null) ? this.Entity.CurId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    // CurId and Currency are separate properties in this wrapper, and changing
                    // this code neither replaces the Currency entity nor compares against it.
                    if(!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only CurId is announced; this wrapper raises no notification for Currency,
                    // so a view bound to both refreshes just this one.
                    this.RaisePropertyChanged(()=> CurId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped DateEntered property (Nullable`1)
        /// </summary>
        public global::System.Nullable<System.DateTime> DateEntered
        {
            // Yields null both when there is no entity and when the entity has no date, so a null
            // here does not show which case applies.
            get { return (this.Entity != null) ? this.Entity.DateEntered : default(global::System.Nullable<System.DateTime>); } 
            set 
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one only in Kind, such as a UTC time with the same ticks as a local
                    // one, is treated as unchanged and not written.
                    if(!object.Equals(this.Entity.DateEntered, value))
                    {
                        this.Entity.DateEntered = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> DateEntered);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IdrId property (String)
        /// </summary>
        public string IdrId
        {
            get { return (this.Entity != null) ? this.Entity.IdrId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IdrId, value))
                    {
                        // The wrapper keeps no copy of its own; the value goes straight into the
                        // entity, and every later read of IdrId comes back from there.
                        this.Entity.IdrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IdrId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IdrRechargeCode property (String)
        /// </summary>
        public string IdrRechargeCode
        {
            get { return (this.Entity != null) ? this.Entity.IdrRechargeCode : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IdrRechargeCode, value))
                    {
                        this.Entity.IdrRechargeCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IdrRechargeCode);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IdrRechargeType property (String)
        /// </summary>
        public string IdrRechargeType
        {
            get { return (this.Entity != null) ? this.Entity.IdrRechargeType : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IdrRechargeType, value))
                    {
                        this.Entity.IdrRechargeType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IdrRechargeType);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IdrRecoverFromCmpId property (String)
        /// </summary>
        public string IdrRecoverFromCmpId
        {
            get { return (this.Entity != null) ? this.Entity.IdrRecoverFromCmpId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IdrRecoverFromCmpId, value))
                    {
                        this.Entity.IdrRecoverFromCmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IdrRecoverFromCmpId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAmountBase property (Decimal)
        /// </summary>
        public decimal IndAmountBase
        {
            // With no entity this reads as 0m, the same value as a genuine zero amount.
            get { return (this.Entity != null) ? this.Entity.IndAmountBase : default(decimal); } 
            set 
            {
                if (this.Entity != null)
                {
                    // Decimal equality is numeric, so assigning 1.00m over a stored 1.0m counts as
                    // no change: the stored scale stays 1.0m and no dirty marking happens, though
                    // PropertyChanged still fires.
                    if(!object.Equals(this.Entity.IndAmountBase, value))
                    {
                        this.Entity.IndAmountBase = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAmountBase);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAmountCurr property (Decimal)
        /// </summary>
        public decimal IndAmountCurr
        {
            get { return (this.Entity != null) ? this.Entity.IndAmountCurr : default(decimal); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndAmountCurr, value))
                    {
                        // Nothing here links IndAmountCurr to IndAmountBase; writing one leaves
                        // the other as it was, with no conversion and no notification for the
                        // other amount.
                        this.Entity.IndAmountCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAmountCurr);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAuxGen1 property (String)
        /// </summary>
        public string IndAuxGen1
        {
            get { return (this.Entity != null) ? this.Entity.IndAuxGen1 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndAuxGen1, value))
                    {
                        this.Entity.IndAuxGen1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAuxGen1);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAuxgen2 property (String)
        /// </summary>
        public string IndAuxgen2
        {
            get { return (this.Entity != null) ? this.Entity.IndAuxgen2 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndAuxgen2, value))
                    {
                        this.Entity.IndAuxgen2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAuxgen2);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAuxgen3 property (String)
        /// </summary>
        public string IndAuxgen3
        {
            get { return (this.Entity != null) ? this.Entity.IndAuxgen3 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndAuxgen3, value))
                    {
                        this.Entity.IndAuxgen3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAuxgen3);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndAuxVessel property (String)
        /// </summary>
        public string IndAuxVessel
        {
            get { return (this.Entity != null) ? this.Entity.IndAuxVessel : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndAuxVessel, value))
                    {
                        this.Entity.IndAuxVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndAuxVessel);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndClaims property (String)
        /// </summary>
        public string IndClaims
        {
            get { return (this.Entity != null) ? this.Entity.IndClaims : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndClaims, value))
                    {
                        this.Entity.IndClaims = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndClaims);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndHfmc1 property (String)
        /// </summary>
        public string IndHfmc1
        {
            get { return (this.Entity != null) ? this.Entity.IndHfmc1 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndHfmc1, value))
                    {
                        this.Entity.IndHfmc1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndHfmc1);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndHfmc3 property (String)
        /// </summary>
        public string IndHfmc3
        {
            get { return (this.Entity != null) ? this.Entity.IndHfmc3 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndHfmc3, value))
                    {
                        this.Entity.IndHfmc3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndHfmc3);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndId property (String)
        /// </summary>
        public string IndId
        {
            get { return (this.Entity != null) ? this.Entity.IndId : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndId, value))
                    {
                        this.Entity.IndId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndId);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndNationality property (String)
        /// </summary>
        public string IndNationality
        {
            get { return (this.Entity != null) ? this.Entity.IndNationality : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndNationality, value))
                    {
                        this.Entity.IndNationality = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndNationality);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndPoaccType property (String)
        /// </summary>
        public string IndPoaccType
        {
            get { return (this.Entity != null) ? this.Entity.IndPoaccType : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndPoaccType, value))
                    {
                        this.Entity.IndPoaccType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndPoaccType);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndRank property (String)
        /// </summary>
        public string IndRank
        {
            get { return (this.Entity != null) ? this.Entity.IndRank : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndRank, value))
                    {
                        this.Entity.IndRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndRank);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndSeasonal property (String)
        /// </summary>
        public string IndSeasonal
        {
            get { return (this.Entity != null) ? this.Entity.IndSeasonal : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndSeasonal, value))
                    {
                        this.Entity.IndSeasonal = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndSeasonal);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndText2 property (String)
        /// </summary>
        public string IndText2
        {
            get { return (this.Entity != null) ? this.Entity.IndText2 : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndText2, value))
                    {
                        this.Entity.IndText2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndText2);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndVatable property (Nullable`1)
        /// </summary>
        public global::System.Nullable<byte> IndVatable
        {
            get { return (this.Entity != null) ? this.Entity.IndVatable : default(global::System.Nullable<byte>); } 
            set 
            {
                if (this.Entity != null)
                {
                    // A null Nullable<byte> boxes to a null reference and object.Equals(null,
                    // null) is true, so clearing an already empty value is no change, while null
                    // against 0 is one.
                    if(!object.Equals(this.Entity.IndVatable, value))
                    {
                        this.Entity.IndVatable = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndVatable);
                }
            }
        }
        
        /// <summary>
        /// Wrapped IndVessel property (String)
        /// </summary>
        public string IndVessel
        {
            get { return (this.Entity != null) ? this.Entity.IndVessel : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.IndVessel, value))
                    {
                        this.Entity.IndVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> IndVessel);
                }
            }
        }
        
        /// <summary>
        /// Wrapped LineItemQty property (Nullable`1)
        /// </summary>
        public global::System.Nullable<double> LineItemQty
        {
            get { return (this.Entity != null) ? this.Entity.LineItemQty : default(global::System.Nullable<double>); } 
            set 
            {
                if (this.Entity != null)
                {
                    // Double equality treats NaN as equal to NaN, so NaN over a stored NaN is
                    // skipped, while 0.1 + 0.2 (0.30000000000000004) over a stored 0.3 is a change
                    // and is written.
                    if(!object.Equals(this.Entity.LineItemQty, value))
                    {
                        this.Entity.LineItemQty = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> LineItemQty);
                }
            }
        }
        
        /// <summary>
        /// Wrapped LineItemRate property (Nullable`1)
        /// </summary>
        public global::System.Nullable<decimal> LineItemRate
        {
            get { return (this.Entity != null) ? this.Entity.LineItemRate : default(global::System.Nullable<decimal>); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.LineItemRate, value))
                    {
                        // Storing a rate computes nothing: no product of LineItemQty and
                        // LineItemRate is formed or written to any amount by this wrapper.
                        this.Entity.LineItemRate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> LineItemRate);
                }
            }
        }
        
        /// <summary>
        /// Wrapped LineItemUom property (String)
        /// </summary>
        public string LineItemUom
        {
            get { return (this.Entity != null) ? this.Entity.LineItemUom : default(string); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.LineItemUom, value))
                    {
                        this.Entity.LineItemUom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> LineItemUom);
                }
            }
        }
        
        /// <summary>
        /// Wrapped Rowguid property (Guid)
        /// </summary>
        public System.Guid Rowguid
        {
            get { return (this.Entity != null) ? this.Entity.Rowguid : default(System.Guid); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Rowguid, value))
                    {
                        this.Entity.Rowguid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> Rowguid);
                }
            }
        }
        
        /// <summary>
        /// Wrapped AccountMaster property (AccountMasterEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccountMaster
        {
            // Hands out the related entity object itself, so edits to its members made through a
            // binding go directly to that object and pass through neither this setter, its dirty
            // marking nor its notification.
            get { return (this.Entity != null) ? this.Entity.AccountMaster : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    // Related entities are compared with the entity type's own Equals through
                    // object.Equals; replacing a present entity with null is a change and is
                    // written.
                    if(!object.Equals(this.Entity.AccountMaster, value))
                    {
                        this.Entity.AccountMaster = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> AccountMaster);
                }
            }
        }
        
        /// <summary>
        /// Wrapped InvoiceDetail property (InvoiceDetailEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailEntity InvoiceDetail
        {
            get { return (this.Entity != null) ? this.Entity.InvoiceDetail : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InvoiceDetail, value))
                    {
                        this.Entity.InvoiceDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    // Only AccountMaster is announced when the related entity is replaced; this
                    // wrapper raises nothing for AccId.
                    this.RaisePropertyChanged(()=> InvoiceDetail);
                }
            }
        }
        
        /// <summary>
        /// Wrapped Company property (CompanyEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.CompanyEntity Company
        {
            get { return (this.Entity != null) ? this.Entity.Company : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.CompanyEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Company, value))
                    {
                        this.Entity.Company = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> Company);
                }
            }
        }
        
        /// <summary>
        /// Wrapped Currency property (CurrencyEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.CurrencyEntity Currency
        {
            get { return (this.Entity != null) ? this.Entity.Currency : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.CurrencyEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> Currency);
                }
            }
        }
        
        /// <summary>
        /// Wrapped InvoiceDetailTemporaryRechargeMapping property (InvoiceDetailTemporaryRechargeMappingEntity)
        /// </summary>
        public EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailTemporaryRechargeMappingEntity InvoiceDetailTemporaryRechargeMapping
        {
            // Typed as a single related entity, so a binding here gets one mapping object or null,
            // never a list.
            get { return (this.Entity != null) ? this.Entity.InvoiceDetailTemporaryRechargeMapping : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailTemporaryRechargeMappingEntity); } 
            set 
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.InvoiceDetailTemporaryRechargeMapping, value))
                    {
                        this.Entity.InvoiceDetailTemporaryRechargeMapping = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> InvoiceDetailTemporaryRechargeMapping);
                }
            }
        }

		#endregion

        
        
        /// <summary>
        /// Wrapper around Entity.ByPassAutoAuditing (default value: false)
        /// </summary>
        public bool ByPassAutoAuditing
        {
            // Sits outside the Properties region but uses the same pattern, reading as false when
            // no entity is wrapped.
            get { return (this.Entity != null) ? this.Entity.ByPassAutoAuditing : default(bool); } 
            set 
            {
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.ByPassAutoAuditing, value))
					{
					    this.Entity.ByPassAutoAuditing = value;
						// Flipping only this flag still goes through AddConditionalIsDirty, the
						// same as a change to any data field.
						this.AddConditionalIsDirty();
					}
					// Raised on every assignment while an entity exists, whether or not the flag
					// actually changed.
					this.RaisePropertyChanged(()=> ByPassAutoAuditing);
				}
            }
        }
    }
}
