///<summary>
///
///  This is a custom support class for the EvraTo.Framework.Common.Module project.
///  Provides a wrapper around EvraTo.Contracts.Custom.Accounts.EntityPrepaymentLineDetailResponse.
///  This is used as a base for the respective ViewModel and provides an abstraction over the base entity.
///
///</summary>
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a prepayment line detail response so that each property reads and writes through to
    /// the wrapped Entity. No constructor is declared, so the language supplies a public
    /// parameterless one that calls the base class's parameterless constructor. Unlike the
    /// comparator detail wrapper above, no navigation context or dirty-marking flags are passed in
    /// here. Every property below has the same shape: a getter that tolerates a null Entity, and a
    /// setter that writes only on a real change but notifies on every call while an Entity exists.
    /// </summary>
    public class EntityPrepaymentLineDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.EntityPrepaymentLineDetailResponse>
    {
        #region Custom Properties
        /// <summary>
        /// The INH_ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.INH_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String InhId
        {
            // When no Entity is wrapped, the getter returns null instead of throwing, so a binding
            // shows an empty value until an Entity is present.
            get { return Entity == null ? default(System.String) : Entity.InhId; }
            // The setter has three outcomes. With no Entity, nothing happens and no notification
            // is raised. With an equal value, only the notification is raised. With a different
            // value, the setter writes it, calls AddConditionalIsDirty, then notifies.
            set
            {
                // Without this guard the write below would throw a NullReferenceException. With
                // it, assignments made while Entity is null are discarded, not kept for later.
                if (Entity != null)
                {
                    // object.Equals first checks reference identity, then null on either side,
                    // then calls the string's own Equals, which is ordinal and case-sensitive. So
                    // "A1" replacing "a1" counts as a change, null replacing null does not, and an
                    // empty string replacing null does.
                    if(!object.Equals(Entity.InhId, value))
                    {
                        // The new value is stored on the entity before AddConditionalIsDirty runs,
                        // so any code reached from that call already sees the updated field.
                        Entity.InhId = value;
                        // This is reached only when the comparison found a difference, so
                        // assigning the current value again leaves the dirty state untouched.
                        this.AddConditionalIsDirty();
                    }
                    // This call sits outside the equality check, so PropertyChanged is raised even
                    // when the assigned value equals the stored one. Listeners should not treat a
                    // notification as proof that the value changed.
                    this.RaisePropertyChanged(()=> this.InhId);
                }
            }
        }

        /// <summary>
        /// The IND_ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.IND_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String IndId
        {
            // A null result can mean either that there is no Entity or that the Entity's IndId is
            // null; this getter cannot tell the two apart.
            get { return Entity == null ? default(System.String) : Entity.IndId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.IndId, value))
                    {
                        // The write happens only after the inequality check, so setting IndId to
                        // its current value never touches the entity.
                        Entity.IndId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.IndId);
                }
            }
        }

        /// <summary>
        /// The Document Form.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.FIP_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String FipId
        {
            // FipId, CoyId and the other string properties below use the same ordinal comparison
            // as InhId, so differences in letter case or in trailing spaces are treated as edits.
            get { return Entity == null ? default(System.String) : Entity.FipId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.FipId, value))
                    {
                        Entity.FipId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.FipId);
                }
            }
        }

        /// <summary>
        /// The Office.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.COY_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String CoyId
        {
            // The value comes back exactly as the entity holds it. No trimming or normalisation is
            // applied on read, so a value stored with surrounding spaces reaches the view
            // unchanged.
            get { return Entity == null ? default(System.String) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.CoyId);
                }
            }
        }

        /// <summary>
        /// The invoice number.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.VoucherNumber<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String VoucherNumber
        {
            // Because the setter compares before writing, re-assigning the same string, for
            // example when a bound field loses focus without an edit, raises a notification but
            // does not reach AddConditionalIsDirty.
            get { return Entity == null ? default(System.String) : Entity.VoucherNumber; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.VoucherNumber);
                }
            }
        }

        /// <summary>
        /// Supplier ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.SupplierId<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String SupplierId
        {
            // SupplierId and SupplierName are separate fields here. Changing one neither updates
            // nor notifies the other, so keeping them consistent is left to callers.
            get { return Entity == null ? default(System.String) : Entity.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.SupplierId);
                }
            }
        }

        /// <summary>
        /// Supplier Name.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.SupplierName<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String SupplierName
        {
            get { return Entity == null ? default(System.String) : Entity.SupplierName; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.SupplierName);
                }
            }
        }

        /// <summary>
        /// The Invoice Date.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.InvoiceDate<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< System.DateTime> InvoiceDate
        {
            // For a nullable DateTime the default is null, so a missing Entity and a missing
            // InvoiceDate both read as null.
            get { return Entity == null ? default(System.Nullable< System.DateTime>) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable values are boxed before object.Equals, and null boxes to null, so
                    // null against null is equal. Two dates are compared with DateTime.Equals,
                    // which compares ticks and ignores Kind. So replacing a Local value with a Utc
                    // value of the same ticks is not stored and does not mark dirty.
                    if(!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InvoiceDate);
                }
            }
        }

        /// <summary>
        /// The ACC_ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.ACC_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String AccountCode
        {
            // Setting AccountCode does not refresh AccountDescription. A caller that changes the
            // code must also set the description if the two have to match.
            get { return Entity == null ? default(System.String) : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.AccountCode);
                }
            }
        }

        /// <summary>
        /// Account name of Account Code used in Invoice Detail.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.AccountDescription<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String AccountDescription
        {
            get { return Entity == null ? default(System.String) : Entity.AccountDescription; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.AccountDescription);
                }
            }
        }

        /// <summary>
        /// The Invoice Amount.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.InvoiceAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> InvoiceAmount
        {
            // The getter returns null both when there is no Entity and when the amount is unset.
            // Arithmetic on the result therefore uses lifted operators, which give null: null + 5
            // gives null.
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.InvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not by scale. If the entity holds
                    // 10.0 and 10.00 is assigned, they count as equal, so the stored 10.0 keeps
                    // its scale and AddConditionalIsDirty is not called.
                    if(!object.Equals(Entity.InvoiceAmount, value))
                    {
                        Entity.InvoiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InvoiceAmount);
                }
            }
        }

        /// <summary>
        /// The Currency.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.CUR_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String CurId
        {
            // CurId is not checked against any list of known values here. Any text, including an
            // empty string, is stored as long as it differs ordinally from the current value.
            get { return Entity == null ? default(System.String) : Entity.CurId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.CurId);
                }
            }
        }

        /// <summary>
        /// The Invoice Amount in Base Currency.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.BaseInvoiceAmount<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< decimal> BaseInvoiceAmount
        {
            // BaseInvoiceAmount is not derived from InvoiceAmount or CurId in this class. Each is
            // stored as given, so any currency conversion must be done by whoever sets it.
            get { return Entity == null ? default(System.Nullable< decimal>) : Entity.BaseInvoiceAmount; }
            set
            {
                if (Entity != null)
                {
                    // This uses the same numeric comparison as InvoiceAmount. 0 and 0.00 are
                    // equal, so writing zero over a stored zero of a different scale only raises
                    // the notification.
                    if(!object.Equals(Entity.BaseInvoiceAmount, value))
                    {
                        Entity.BaseInvoiceAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.BaseInvoiceAmount);
                }
            }
        }

        /// <summary>
        /// Base Currency.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.Base_CUR_ID<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String BaseCurId
        {
            // Changing BaseCurId raises a notification only for BaseCurId. A view that shows
            // BaseInvoiceAmount together with its currency must listen to both properties.
            get { return Entity == null ? default(System.String) : Entity.BaseCurId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.BaseCurId, value))
                    {
                        Entity.BaseCurId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.BaseCurId);
                }
            }
        }

        /// <summary>
        /// The Ref ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.ReferenceNumber<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String ReferenceNumber
        {
            get { return Entity == null ? default(System.String) : Entity.ReferenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.ReferenceNumber);
                }
            }
        }

        /// <summary>
        /// TEXT.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.Text<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String Text
        {
            get { return Entity == null ? default(System.String) : Entity.Text; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.Text);
                }
            }
        }

        /// <summary>
        /// The Doc ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.DocumentIdentifier<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String DocumentIdentifier
        {
            get { return Entity == null ? default(System.String) : Entity.DocumentIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DocumentIdentifier, value))
                    {
                        Entity.DocumentIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.DocumentIdentifier);
                }
            }
        }

        /// <summary>
        /// The Invoice Posting Date.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.InhDatePost<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.Nullable< System.DateTime> InhDatePost
        {
            // Assigning null over a stored date counts as a change, because object.Equals returns
            // false when exactly one side is null. So the field is cleared and
            // AddConditionalIsDirty runs.
            get { return Entity == null ? default(System.Nullable< System.DateTime>) : Entity.InhDatePost; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.InhDatePost, value))
                    {
                        Entity.InhDatePost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.InhDatePost);
                }
            }
        }

        /// <summary>
        /// The JNT_ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.JournalTypeId<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String JournalTypeId
        {
            get { return Entity == null ? default(System.String) : Entity.JournalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.JournalTypeId, value))
                    {
                        Entity.JournalTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(()=> this.JournalTypeId);
                }
            }
        }

        /// <summary>
        /// The Invoice Document File ID.<br/>
        /// Table field:<br/>
        /// dbo.prepaymentlinedetailresponse.InvoiceDocumentEttId<br/>
        /// Table field information:<br/>
        /// Indexed: False
        /// </summary>
        public System.String InvoiceDocumentEttId
        {
            // Only the identifier string is held here. Changing it does not load or check any
            // document in this class.
            get { return Entity == null ? default(System.String) : Entity.InvoiceDocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.InvoiceDocumentEttId, value))
                    {
                        Entity.InvoiceDocumentEttId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires after the write and any dirty marking, so a
                    // PropertyChanged handler that reads InvoiceDocumentEttId sees the new value.
                    this.RaisePropertyChanged(()=> this.InvoiceDocumentEttId);
                }
            }
        }
        #endregion
    }
}
