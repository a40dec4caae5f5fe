/*
 * Wraps a CompanyMain record so a view can edit it. Each public property reads and writes straight
 * through Entity, calls AddConditionalIsDirty only when the stored value really changes, and
 * raises a change notification on every set. Two cross-field rules link properties. Turning
 * IsOneTimeSupplier to anything but true clears CmpDateExpiry through its setter, and the expiry
 * rule registered by CreateValidations then requires a date only while that flag is true.
 * CreateValidations also registers blank checks and a regex e-mail check, and
 * OnPreferredCommunicationChanged adds or removes a blank-fax rule based on IsFaxRequired. All
 * four constructors end in one of two base calls followed by OnInitialised.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Text.RegularExpressions;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanyMainViewModel : BaseEntityWrapper<CompanyMain>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyMainViewModel(CompanyMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyMainViewModel(CompanyMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs once, after the base constructor has stored the given entity. Any chaining
            // constructor's own body, such as the one taking primaryCategoryName, runs only after
            // this call returns.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for an existing entity with the name of its primary category.</summary>
        public CompanyMainViewModel(CompanyMain entity, string primaryCategoryName, INavigationContext context)
            : this(entity, context, true)
        {
            // The chained constructor, including its OnInitialised call, has already finished when
            // this line runs. So anything OnInitialised reads still sees _primaryCategoryName as
            // null. The other three constructors never set it.
            _primaryCategoryName = primaryCategoryName;
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Case-insensitive and anchored at both ends, so the whole address must match. A quoted
        /// local part or a bracketed numeric host is handled by its own branch.
        /// </summary>
        readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Assigned only by the constructor that takes primaryCategoryName, and kept on the view
        /// model rather than on Entity, so it plays no part in dirty tracking.
        /// </summary>
        private string _primaryCategoryName;
        /// <summary>
        /// Backing field for IsFaxRequired. It lives on the view model, not on Entity, so changing
        /// it never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isFaxRequired;

        #region Constructor

        /// <summary>
        /// Each property below reads and writes through Entity, so all edits land on the wrapped
        /// CompanyMain rather than on fields of this class.
        /// </summary>
        public CompanyMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyMain(), context, true, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished with the new CompanyMain.
            this.OnInitialised();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Every wrapper property follows the same rule. A null Entity makes the getter return null
        /// or false and makes the setter a no-op. A value equal to the current one changes nothing
        /// and does not mark the record dirty.
        /// </summary>
        public string CmpAddr
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpAddr : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The static Equals(object, object) compares strings by value and ordinally.
                    // Null and "" therefore differ: clearing a box that held null to an empty
                    // string marks the record dirty. "Main St" and "main st" also count as a
                    // change.
                    if (!Equals(this.Entity.CmpAddr, value))
                    {
                        this.Entity.CmpAddr = value;
                        // Called only on a real change, so rebinding the same value does not flag
                        // unsaved edits.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, which lets a binding snap back to
                    // the stored value.
                    this.RaisePropertyChanged(() => this.CmpAddr);
                }
            }
        }

        /// <summary>
        /// Comparisons on nullable flags are three-way. Setting false where null is stored is a
        /// real change, because Equals(null, false) is false, so the record is marked dirty.
        /// </summary>
        public bool? CmpB2Baccess
        {
            get
            {
                // For nullable flags, null means no Entity or no value set. It is distinct from
                // false.
                return this.Entity?.CmpB2Baccess;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpB2Baccess, value))
                    {
                        this.Entity.CmpB2Baccess = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpB2Baccess);
                }
            }
        }

        /// <summary>
        /// Works exactly like CmpB2Baccess, with null, false and true as three distinct stored
        /// states.
        /// </summary>
        public bool? CmpB2Bcatering
        {
            get
            {
                return this.Entity?.CmpB2Bcatering;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpB2Bcatering, value))
                    {
                        this.Entity.CmpB2Bcatering = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpB2Bcatering);
                }
            }
        }

        public bool? CmpB2Bfreight
        {
            get
            {
                return this.Entity?.CmpB2Bfreight;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpB2Bfreight, value))
                    {
                        this.Entity.CmpB2Bfreight = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpB2Bfreight);
                }
            }
        }

        public bool? CmpB2Binvoice
        {
            get
            {
                return this.Entity?.CmpB2Binvoice;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpB2Binvoice, value))
                    {
                        this.Entity.CmpB2Binvoice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpB2Binvoice);
                }
            }
        }

        public bool? CmpB2Bquotes
        {
            get
            {
                return this.Entity?.CmpB2Bquotes;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpB2Bquotes, value))
                    {
                        this.Entity.CmpB2Bquotes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpB2Bquotes);
                }
            }
        }

        /// <summary>
        /// Equality on DateTime compares the full tick count, time of day included. A value on the
        /// same day at 10:01 instead of 10:00 therefore marks the record dirty.
        /// </summary>
        public DateTime? CmpDateActive
        {
            get
            {
                return this.Entity?.CmpDateActive;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Equals on two nullable dates compares by value. Two nulls count as equal, so
                    // clearing an already empty date does not mark the record dirty.
                    if (!Equals(this.Entity.CmpDateActive, value))
                    {
                        this.Entity.CmpDateActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpDateActive);
                }
            }
        }

        /// <summary>
        /// Cleared automatically whenever IsOneTimeSupplier stops being true. It is required only
        /// while that flag is true.
        /// </summary>
        public DateTime? CmpDateExpiry
        {
            get
            {
                return this.Entity?.CmpDateExpiry;
            }
            // The setter accepts a date whatever IsOneTimeSupplier holds. A date entered while the
            // flag is false stays stored until the flag changes again, because only
            // OnIsOneTimeSupplierChanged clears it.
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpDateExpiry, value))
                    {
                        this.Entity.CmpDateExpiry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpDateExpiry);
                }
            }
        }

        /// <summary>
        /// Setting this only changes the flag on Entity and marks the record dirty. Nothing in this
        /// class removes the record.
        /// </summary>
        public bool CmpDeleted
        {
            get
            {
                // For non-nullable flags, a missing Entity reads as false rather than null.
                return this.Entity != null ? this.Entity.CmpDeleted : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpDeleted, value))
                    {
                        this.Entity.CmpDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpDeleted);
                }
            }
        }

        public string CmpEcommerceId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpEcommerceId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpEcommerceId, value))
                    {
                        this.Entity.CmpEcommerceId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpEcommerceId);
                }
            }
        }

        /// <summary>
        /// The setter stores any text, malformed addresses included. Format is judged only by the
        /// rule CreateValidations registers, so an invalid address still reaches Entity.
        /// </summary>
        public string CmpEmail
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpEmail : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpEmail, value))
                    {
                        this.Entity.CmpEmail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpEmail);
                }
            }
        }

        public string CmpFacebookId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpFacebookId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpFacebookId, value))
                    {
                        this.Entity.CmpFacebookId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpFacebookId);
                }
            }
        }

        /// <summary>
        /// A blank fax is reported only while the rule added by OnPreferredCommunicationChanged is
        /// in place, which is when IsFaxRequired was true at that call.
        /// </summary>
        public string CmpFax
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpFax : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpFax, value))
                    {
                        this.Entity.CmpFax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpFax);
                }
            }
        }

        public string CmpId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string CmpImonumber
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpImonumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpImonumber, value))
                    {
                        this.Entity.CmpImonumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpImonumber);
                }
            }
        }

        public string CmpInvoiceNo
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpInvoiceNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpInvoiceNo, value))
                    {
                        this.Entity.CmpInvoiceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpInvoiceNo);
                }
            }
        }

        public bool CmpBelvito
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpBelvito : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpBelvito, value))
                    {
                        this.Entity.CmpBelvito = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpBelvito);
                }
            }
        }

        public string CmpMobile
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpMobile : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpMobile, value))
                    {
                        this.Entity.CmpMobile = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpMobile);
                }
            }
        }

        /// <summary>
        /// The rule registered in CreateValidations rejects a null, empty or whitespace-only name
        /// with its blank message.
        /// </summary>
        public string CmpName
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpName, value))
                    {
                        this.Entity.CmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpName);
                }
            }
        }

        public string CmpNote
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpNote : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpNote, value))
                    {
                        this.Entity.CmpNote = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpNote);
                }
            }
        }

        /// <summary>
        /// Like the other text fields, this is stored as entered, with no trimming. Spaces around a
        /// code are kept and count as a change.
        /// </summary>
        public string CmpPostCode
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpPostCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpPostCode, value))
                    {
                        this.Entity.CmpPostCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpPostCode);
                }
            }
        }

        public string CmpPreferredCom
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpPreferredCom : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpPreferredCom, value))
                    {
                        this.Entity.CmpPreferredCom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpPreferredCom);
                }
            }
        }

        public string CmpReason
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpReason : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpReason, value))
                    {
                        this.Entity.CmpReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpReason);
                }
            }
        }

        public string CmpRegno
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpRegno : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpRegno, value))
                    {
                        this.Entity.CmpRegno = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpRegno);
                }
            }
        }

        public string CmpRfqreference
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpRfqreference : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpRfqreference, value))
                    {
                        this.Entity.CmpRfqreference = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpRfqreference);
                }
            }
        }

        public string CmpSkypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpSkypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpSkypeId, value))
                    {
                        this.Entity.CmpSkypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpSkypeId);
                }
            }
        }

        public string CmpState
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpState : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpState, value))
                    {
                        this.Entity.CmpState = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpState);
                }
            }
        }

        public string CmpSupportInformation
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpSupportInformation : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpSupportInformation, value))
                    {
                        this.Entity.CmpSupportInformation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpSupportInformation);
                }
            }
        }

        public string CmpTaxnumber
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpTaxnumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpTaxnumber, value))
                    {
                        this.Entity.CmpTaxnumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpTaxnumber);
                }
            }
        }

        public string CmpTelephone
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpTelephone : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpTelephone, value))
                    {
                        this.Entity.CmpTelephone = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpTelephone);
                }
            }
        }

        public string CmpTitle
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpTitle : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpTitle, value))
                    {
                        this.Entity.CmpTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpTitle);
                }
            }
        }

        public string CmpTown
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpTown : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpTown, value))
                    {
                        this.Entity.CmpTown = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpTown);
                }
            }
        }

        public string CmpWww
        {
            get
            {
                return this.Entity != null ? this.Entity.CmpWww : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CmpWww, value))
                    {
                        this.Entity.CmpWww = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpWww);
                }
            }
        }

        /// <summary>
        /// The CreateValidations rule reports a blank value here with its country message.
        /// </summary>
        public string CntId
        {
            get
            {
                return this.Entity != null ? this.Entity.CntId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        /// <summary>
        /// Changing this flag can also change CmpDateExpiry as a side effect.
        /// </summary>
        public bool? IsOneTimeSupplier
        {
            // OnIsOneTimeSupplierChanged reads this getter, so it sees whatever the setter has
            // just written to Entity.
            get
            {
                return this.Entity?.IsOneTimeSupplier;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Worked trace. Going from true to false writes false, marks dirty, then
                    // clears CmpDateExpiry: if a date was set, its own dirty mark and notification
                    // fire; then the flag notifies. Going from false to null counts as a change
                    // too, since Equals(false, null) is false; the clear finds the date already
                    // null and changes nothing. Going from null to true keeps any date.
                    if (!Equals(this.Entity.IsOneTimeSupplier, value))
                    {
                        // The entity must hold the new value before the handler runs, because the
                        // handler reads IsOneTimeSupplier back through the getter.
                        this.Entity.IsOneTimeSupplier = value;
                        // Marked dirty before the handler runs. If the handler clears the expiry
                        // date, that adds its own dirty mark and notification through the
                        // CmpDateExpiry setter.
                        this.AddConditionalIsDirty();
                        // Only called on an actual change, so re-setting the same flag never wipes
                        // a date the user entered.
                        this.OnIsOneTimeSupplierChanged();
                    }
                    // Raised after the expiry date may have been cleared, so the flag's
                    // notification comes last.
                    this.RaisePropertyChanged(() => this.IsOneTimeSupplier);
                }
            }
        }

        public bool? NonMarine
        {
            get
            {
                return this.Entity?.NonMarine;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NonMarine, value))
                    {
                        this.Entity.NonMarine = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NonMarine);
                }
            }
        }

        public string VcId
        {
            get
            {
                return this.Entity != null ? this.Entity.VcId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VcId, value))
                    {
                        this.Entity.VcId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VcId);
                }
            }
        }

        /// <summary>
        /// A missing Entity reads as false. Setting it only changes the flag on Entity and marks
        /// the record dirty.
        /// </summary>
        public bool IsDeleteLogo
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleteLogo : default(bool);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleteLogo, value))
                    {
                        this.Entity.IsDeleteLogo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleteLogo);
                }
            }
        }

        public string PucId
        {
            get
            {
                return this.Entity != null ? this.Entity.PucId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PucId, value))
                    {
                        this.Entity.PucId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PucId);
                }
            }
        }

        #endregion

        #region Public Methods

        #region IsOneTimeSupplier

        /// <summary>
        /// Keeps the rule that only a one-time supplier carries an expiry date. Both null and false
        /// count as "not one-time" and clear the date, so the condition is the same as
        /// IsOneTimeSupplier != true.
        /// </summary>
        private void OnIsOneTimeSupplierChanged()
        {
            // Trace of the three states. With null, the first test is true and the date clears.
            // With false, HasValue is true and !Value is true, so it clears. Only true fails both
            // tests and keeps the date.
            if (IsOneTimeSupplier == null || (IsOneTimeSupplier.HasValue && !IsOneTimeSupplier.Value))
            {
                // Goes through the property setter, not Entity, so the clear marks the record
                // dirty and notifies the view.
                this.CmpDateExpiry = null;
            }
        }

        #endregion

        #region Preferred Com

        /// <summary>
        /// Reads IsFaxRequired at the moment it is called, so set that flag before calling this.
        /// The fax rule then matches the flag as it stood at that call.
        /// </summary>
        private void OnPreferredCommunicationChanged()
        {
            if (this.IsFaxRequired)
            {
                // The message lambda reads the current CmpFax each time it is invoked. A fax
                // filled in later therefore passes without re-adding the rule.
                this.AddPropertyValidation(() => this.CmpFax, () => string.IsNullOrWhiteSpace(this.CmpFax) ? "Company fax cannot be blank." : string.Empty);
            }
            else
            {
                // With the rule removed, a blank fax passes, whatever CmpPreferredCom holds.
                this.RemovePropertyValidation(() => this.CmpFax);
            }
        }

        #endregion

        /// <summary>
        /// Registers the mandatory-field rules against the wrapped properties. No validation
        /// described here applies until this is called.
        /// </summary>
        public void CreateValidations()
        {
            // Each text rule uses IsNullOrWhiteSpace, so "   " fails the same way as null or
            // empty. An empty string result means the field is valid.
            this.AddPropertyValidation(() => this.CmpName, () => string.IsNullOrWhiteSpace(this.CmpName) ? "Company name cannot be blank" : string.Empty);
            // Each rule is a property selector paired with a message function. Every function
            // reads the live property value when it is invoked, not the value at registration.
            this.AddPropertyValidation(() => this.CmpAddr, () => string.IsNullOrWhiteSpace(this.CmpAddr) ? "Address is missing." : string.Empty);
            this.AddPropertyValidation(() => this.CmpTitle, () => string.IsNullOrWhiteSpace(this.CmpTitle) ? "Company formal title cannot be blank." : string.Empty);
            // The country value is checked only for being non-blank. Any non-blank string passes
            // here.
            this.AddPropertyValidation(() => this.CntId, () => string.IsNullOrWhiteSpace(this.CntId) ? "Country cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.CmpTown, () => string.IsNullOrWhiteSpace(this.CmpTown) ? "Town is missing." : string.Empty);
            this.AddPropertyValidation(() => this.CmpPostCode, () => string.IsNullOrWhiteSpace(this.CmpPostCode) ? "Postal / Zip code cannot be blank." : string.Empty);
            // E-mail is checked in two stages. A blank value gets the "mandatory" message and is
            // never run through the regex, and only a non-blank value is format-checked.
            this.AddPropertyValidation(() => this.CmpEmail, () =>
            {
                // Tested first, so a blank or whitespace-only address never reaches the regex and
                // always gets the mandatory message.
                if (string.IsNullOrWhiteSpace(this.CmpEmail))
                {
                    return "Email Id is mandatory.";
                }
                else if (!string.IsNullOrWhiteSpace(this.CmpEmail) && !this._emailRegex.IsMatch(this.CmpEmail))
                {
                    return "Entered email address is invalid.";
                }
                // Reached only by a non-blank address that matched the whole pattern.
                return string.Empty;
            });
            // The expiry rule depends on another property. It fails only while IsOneTimeSupplier
            // is exactly true and no date is set, so a null flag is treated like false.
            this.AddPropertyValidation(() => this.CmpDateExpiry, () =>
            {
                // A one-time supplier with a date set passes. So does any other supplier, whose
                // date OnIsOneTimeSupplierChanged has already cleared.
                if (this.IsOneTimeSupplier == true &&
                    this.CmpDateExpiry == null)
                {
                    // Example: a new record with IsOneTimeSupplier true and no date gets this
                    // message. After setting a date, or after setting the flag to false (which
                    // also clears the date), the check passes.
                    return "Expiry date cannot be blank.";
                }

                return null;
            });
        }

        #endregion

        /// <summary>
        /// Purely a view-model flag. It is not stored on Entity, and its setter adds or removes no
        /// rule. The fax rule follows it only when OnPreferredCommunicationChanged runs.
        /// </summary>
        public bool IsFaxRequired
        {
            get { return _isFaxRequired; }
            set
            {
                _isFaxRequired = value;
                // Raised on every set, even when the value is unchanged. There is no equality
                // check here, unlike the entity-backed properties.
                RaisePropertyChanged(() => IsFaxRequired);
            }
        }
    }
}
