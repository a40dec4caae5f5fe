/*
 * Exposes each column of a TravelInterfaceTransaction as a bindable property, so a screen can show
 * and edit an interface row without touching the record directly. Each getter reads Entity at the
 * moment it is called, so if Entity is replaced every property reflects the new record with no
 * copying. Each setter compares the incoming value with the stored one, and only on a difference
 * writes it and calls AddConditionalIsDirty. It then raises PropertyChanged whenever a record is
 * present. The constructors either wrap a caller's record or build a new empty one, passing that
 * choice and the dirty-marking flag to BaseEntityWrapper.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen wrapper over a TravelInterfaceTransaction. Every property follows one rule: reads
    /// fall back to the type's default while no entity is attached, and writes with no entity are
    /// dropped without any change notification. A write only reaches the record and marks the
    /// wrapper dirty when the new value differs from the stored one.
    /// </summary>
    public partial class TravelInterfaceTransactionViewModel : BaseEntityWrapper<TravelInterfaceTransaction>
    {
        #region Properties

        /// <summary>
        /// While Entity is null this reads as null, and assignments are discarded silently, so a
        /// bound control keeps showing what the user typed even though nothing was stored.
        /// </summary>
        public string ID
        {
            get
            {
                // The null check runs on every read and nothing is cached, so the value always
                // comes from whichever record Entity refers to at that moment.
                return Entity != null ? Entity.ID : default(string);
            }
            set
            {
                // Only the presence of a record is checked; the incoming value itself may be null,
                // and null is stored like any other string.
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so assigning an equal string from
                    // another instance is not treated as an edit. Null and empty string are
                    // different values, so changing a field from null to "" does count as an edit
                    // and marks the record dirty.
                    if (!object.Equals(Entity.ID, value))
                    {
                        // The write comes before AddConditionalIsDirty, so the entity already
                        // holds the new value when dirty tracking runs.
                        Entity.ID = value;
                        // Reached only on a real difference, so writing back the value that was
                        // loaded from the record never reaches dirty tracking.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls re-read the
                    // field after every assignment. The lambda form lets MVVM Light take the name
                    // from the expression, which keeps the notification in step if the property is
                    // renamed.
                    RaisePropertyChanged(() => this.ID);
                }
            }
        }
        /// <summary>
        /// Same read-through pattern as ID. The file name is stored exactly as given, with no
        /// trimming or path checks, so "a.txt" and "a.txt " count as different values and the
        /// second marks the record dirty.
        /// </summary>
        public string TELBELIXFileName
        {
            get
            {
                return Entity != null ? Entity.TELBELIXFileName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TELBELIXFileName, value))
                    {
                        Entity.TELBELIXFileName = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property's own name is raised; no other property is notified when
                    // the file name changes.
                    RaisePropertyChanged(() => this.TELBELIXFileName);
                }
            }
        }
        /// <summary>
        /// Reads 0 when no entity is attached, which cannot be told apart from a stored row of 0.
        /// </summary>
        public int Row
        {
            get
            {
                return Entity != null ? Entity.Row : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed before comparing, and boxed ints compare by value.
                    // Setting 5 over a stored 5 therefore leaves the record clean.
                    if (!object.Equals(Entity.Row, value))
                    {
                        // Any int is accepted, including negatives and zero; no range check is
                        // made before the write.
                        Entity.Row = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Row);
                }
            }
        }
        /// <summary>
        /// String comparison through object.Equals is ordinal and case-sensitive, so changing
        /// "acme" to "ACME" is an edit and marks the record dirty.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }
        /// <summary>
        /// Held as a plain string; nothing here parses or validates it as a period, so any text a
        /// binding supplies is stored unchanged.
        /// </summary>
        public string AccPeriod
        {
            get
            {
                return Entity != null ? Entity.AccPeriod : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccPeriod, value))
                    {
                        Entity.AccPeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccPeriod);
                }
            }
        }
        /// <summary>
        /// No length limit is applied here; text of any length is written to the entity as given.
        /// </summary>
        public string Narrative
        {
            get
            {
                return Entity != null ? Entity.Narrative : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Narrative, value))
                    {
                        Entity.Narrative = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Narrative);
                }
            }
        }
        /// <summary>
        /// Same pattern as the other string columns: an equal string is ignored, any other string,
        /// null included, replaces the stored one.
        /// </summary>
        public string Reference
        {
            get
            {
                return Entity != null ? Entity.Reference : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reference);
                }
            }
        }
        /// <summary>
        /// Stored as free text; the setter does not look the account up or check its format.
        /// </summary>
        public string VesselAccount
        {
            get
            {
                return Entity != null ? Entity.VesselAccount : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAccount, value))
                    {
                        Entity.VesselAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselAccount);
                }
            }
        }
        /// <summary>
        /// Behaves like every other string column here; the name is used as it stands and carries
        /// no extra logic in this wrapper.
        /// </summary>
        public string AccNameSun
        {
            get
            {
                return Entity != null ? Entity.AccNameSun : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccNameSun, value))
                    {
                        Entity.AccNameSun = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccNameSun);
                }
            }
        }
        /// <summary>
        /// Independent of BookingOffice; setting one never updates or notifies the other.
        /// </summary>
        public string ManagingOffice
        {
            get
            {
                return Entity != null ? Entity.ManagingOffice : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagingOffice, value))
                    {
                        Entity.ManagingOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagingOffice);
                }
            }
        }
        /// <summary>
        /// Written straight to the entity with no format check, so an empty string and null are two
        /// distinct stored states.
        /// </summary>
        public string Voucher
        {
            get
            {
                return Entity != null ? Entity.Voucher : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Voucher);
                }
            }
        }
        /// <summary>
        /// Raises only its own name, so a view showing both office fields refreshes just this one
        /// after an edit here.
        /// </summary>
        public string BookingOffice
        {
            get
            {
                return Entity != null ? Entity.BookingOffice : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BookingOffice, value))
                    {
                        Entity.BookingOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BookingOffice);
                }
            }
        }
        /// <summary>
        /// Stored as given; nothing in this wrapper checks the code against the account fields
        /// above it.
        /// </summary>
        public string AccountCode
        {
            get
            {
                return Entity != null ? Entity.AccountCode : default(string);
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
                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        /// <summary>
        /// No check against any list of codes; "usd" and "USD" differ under the ordinal comparison,
        /// so switching between them marks the record dirty.
        /// </summary>
        public string Currency
        {
            get
            {
                return Entity != null ? Entity.Currency : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        /// <summary>
        /// Kept as a string, so the setter accepts any text and does not restrict it to particular
        /// values.
        /// </summary>
        public string D_C
        {
            get
            {
                return Entity != null ? Entity.D_C : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.D_C, value))
                    {
                        Entity.D_C = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.D_C);
                }
            }
        }
        /// <summary>
        /// Independent of TransferFileName and TELBELIXFileName; each file name column is written
        /// and notified on its own.
        /// </summary>
        public string DocumentName
        {
            get
            {
                return Entity != null ? Entity.DocumentName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentName);
                }
            }
        }
        /// <summary>
        /// Reads 0 with no entity, so a stored status of 0 looks the same as a missing record.
        /// </summary>
        public int Status
        {
            get
            {
                return Entity != null ? Entity.Status : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    // Any int is written as given; nothing here maps it to named states or rejects
                    // numbers the record may not expect. Setting 2 over a stored 2 only re-raises
                    // the notification.
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }
        public string Reason
        {
            get
            {
                return Entity != null ? Entity.Reason : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Free text like Narrative; no link to Status is enforced, so a reason can be
                    // set or cleared whatever the status holds.
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }
        /// <summary>
        /// The three TBL_CMP_ properties are separate columns with no link between them; changing
        /// one does not change or notify the other two.
        /// </summary>
        public string TBL_CMP_ID
        {
            get
            {
                return Entity != null ? Entity.TBL_CMP_ID : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TBL_CMP_ID, value))
                    {
                        Entity.TBL_CMP_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TBL_CMP_ID);
                }
            }
        }
        /// <summary>
        /// Stored separately from COY_ID; the wrapper never copies one into the other, so the two
        /// can hold different values.
        /// </summary>
        public string TBL_CMP_CoyID
        {
            get
            {
                return Entity != null ? Entity.TBL_CMP_CoyID : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TBL_CMP_CoyID, value))
                    {
                        Entity.TBL_CMP_CoyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TBL_CMP_CoyID);
                }
            }
        }
        /// <summary>
        /// Written as given, with the same ordinal comparison as the other string columns.
        /// </summary>
        public string TBL_CMP_Name
        {
            get
            {
                return Entity != null ? Entity.TBL_CMP_Name : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TBL_CMP_Name, value))
                    {
                        Entity.TBL_CMP_Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TBL_CMP_Name);
                }
            }
        }
        /// <summary>
        /// Stored as given rather than derived here from the company fields, so nothing in this
        /// wrapper keeps it in step with them.
        /// </summary>
        public int CompanyCount
        {
            get
            {
                return Entity != null ? Entity.CompanyCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyCount, value))
                    {
                        Entity.CompanyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyCount);
                }
            }
        }
        public string LineType
        {
            get
            {
                return Entity != null ? Entity.LineType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineType, value))
                    {
                        Entity.LineType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LineType);
                }
            }
        }
        /// <summary>
        /// An int compared by value after boxing: going from 0 to 1 marks the record dirty, while
        /// writing 1 over 1 only raises the notification again.
        /// </summary>
        public int Amended
        {
            get
            {
                return Entity != null ? Entity.Amended : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amended, value))
                    {
                        Entity.Amended = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Amended);
                }
            }
        }
        /// <summary>
        /// No validation or lookup is done on the cost centre; any string, null included, is
        /// accepted.
        /// </summary>
        public string CostCentre
        {
            get
            {
                return Entity != null ? Entity.CostCentre : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCentre, value))
                    {
                        Entity.CostCentre = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CostCentre);
                }
            }
        }
        /// <summary>
        /// ClientReference1, 2 and 3 are independent columns; each setter touches and notifies only
        /// its own field.
        /// </summary>
        public string ClientReference1
        {
            get
            {
                return Entity != null ? Entity.ClientReference1 : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientReference1, value))
                    {
                        Entity.ClientReference1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientReference1);
                }
            }
        }
        public string ClientReference2
        {
            get
            {
                return Entity != null ? Entity.ClientReference2 : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientReference2, value))
                    {
                        Entity.ClientReference2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientReference2);
                }
            }
        }
        /// <summary>
        /// Same rule as the first two references: a differing string is written and triggers dirty
        /// tracking, an equal one is not written.
        /// </summary>
        public string ClientReference3
        {
            get
            {
                return Entity != null ? Entity.ClientReference3 : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientReference3, value))
                    {
                        Entity.ClientReference3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientReference3);
                }
            }
        }
        /// <summary>
        /// Independent of TELBELIXFileName and DocumentName; setting one file name leaves the
        /// others untouched.
        /// </summary>
        public string TransferFileName
        {
            get
            {
                return Entity != null ? Entity.TransferFileName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransferFileName, value))
                    {
                        Entity.TransferFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransferFileName);
                }
            }
        }
        /// <summary>
        /// Separate from TBL_CMP_CoyID; an edit to either leaves the other unchanged and
        /// unnotified.
        /// </summary>
        public string COY_ID
        {
            get
            {
                return Entity != null ? Entity.COY_ID : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.COY_ID, value))
                    {
                        Entity.COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.COY_ID);
                }
            }
        }
        /// <summary>
        /// Follows the shared pattern, with no extra handling for this column.
        /// </summary>
        public string IND_AuxGen7
        {
            get
            {
                return Entity != null ? Entity.IND_AuxGen7 : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IND_AuxGen7, value))
                    {
                        Entity.IND_AuxGen7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IND_AuxGen7);
                }
            }
        }
        /// <summary>
        /// The last column wrapper; like the others, it never stores a value while no record is
        /// attached.
        /// </summary>
        public string IND_AuxGen8
        {
            get
            {
                return Entity != null ? Entity.IND_AuxGen8 : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IND_AuxGen8, value))
                    {
                        Entity.IND_AuxGen8 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IND_AuxGen8);
                }
            }
        }
        #endregion Properties
        #region Constructors

        /// <summary>
        /// Starts marking dirty by default, via the three-argument overload.
        /// </summary>
        public TravelInterfaceTransactionViewModel(TravelInterfaceTransaction entity, INavigationContext context) : this(entity, context, true)
        {
            // Runs after the three-argument constructor and its base call have finished, so Entity
            // is already set by the time this body executes.
            ;
        }

        /// <summary>
        /// Wraps an existing record and passes false as the third base argument. The constructors
        /// that create a new record pass true there instead.
        /// </summary>
        public TravelInterfaceTransactionViewModel(TravelInterfaceTransaction entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The supplied record is passed to the base unchanged; a null entity is not rejected
            // here, in which case every getter returns its default as described above.
            ;
        }

        /// <summary>
        /// Starts marking dirty by default and builds a fresh record, via the overload below.
        /// </summary>
        public TravelInterfaceTransactionViewModel(INavigationContext context) : this(context, true)
        {
            // Because this chains to the overload below, the new record is created there, not
            // here.
            ;
        }

        /// <summary>
        /// A new empty record is created for each call, so two view models built this way never
        /// share an entity.
        /// </summary>
        public TravelInterfaceTransactionViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TravelInterfaceTransaction(), context, true, isStartMarkingDirty, true)
        {
            // The new TravelInterfaceTransaction is built as the base constructor's argument, so
            // on this path the wrapper never starts without a record and setters store values from
            // the first assignment.
            ;
        }

        /// <summary>
        /// Supplies no entity here. If the base leaves Entity null, every getter returns its
        /// default and every setter is ignored.
        /// </summary>
        public TravelInterfaceTransactionViewModel()
        {
            // With no explicit initializer, C# calls BaseEntityWrapper's parameterless constructor
            // before this empty body runs.
            ;
        }
        #endregion Constructors
    }
}
