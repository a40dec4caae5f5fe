/*
 * Exposes the fields of a settings record as bindable properties on the wrapper, with the record
 * itself held by the base class as Entity. Every getter reads straight through Entity with a
 * null-conditional, so with no record attached strings read null, the byte reads 0 and the bool
 * reads false. Every setter follows the same three steps: do nothing without a record, write and
 * call AddConditionalIsDirty only when object.Equals reports a difference, then raise
 * PropertyChanged for the property. Constructors either wrap a supplied record or create a new
 * SettingsEntity, and forward the isStartMarkingDirty flag to the base, defaulting it to true.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper over the settings record. Every property reads through to the record, writes only
    /// when the value differs, and then raises a notification for itself.
    /// </summary>
    public partial class SettingsEntityViewModel : BaseEntityWrapper<SettingsEntity>
    {
        public string B2BUrl
        { 
            // The wrapper keeps no copy of the value, so a read always reflects what the record
            // holds at that moment, including changes made to the record outside this wrapper.
            get => this.Entity?.B2BUrl;
            set
            {
                // Without a record the value is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // Null and an empty string are different, so clearing a field that held null
                    // marks the settings changed.
                    if (!Equals(this.Entity.B2BUrl, value))
                    {
                       // The record is written before the notification, so handlers that read
                       // B2BUrl during PropertyChanged see the new text.
                       this.Entity.B2BUrl = value;
                       // Called only on the branch where the value really changed, so assigning
                       // the current URL again leaves the dirty state exactly as it was.
                       this.AddConditionalIsDirty();
                    }
                    // MVVM Light turns this lambda into the property name, so renaming the wrapper
                    // property keeps the notification in step. The lambda must name this wrapper's
                    // property, not the record's.
                    this.RaisePropertyChanged(() => this.B2BUrl);                   
                }
            }
        }

        public string StgChartCode
        { 
            // Reads null both when no record is attached and when the record holds null, so the
            // screen cannot tell these cases apart.
            get => this.Entity?.StgChartCode;
            set
            {
                if (this.Entity != null)
                {
                    // Equals on two strings compares their characters exactly and is
                    // case-sensitive, so changing "ab" to "AB", or adding a trailing space, counts
                    // as a change and marks the settings dirty.
                    if (!Equals(this.Entity.StgChartCode, value))
                    {
                       this.Entity.StgChartCode = value;
                       this.AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so a two-way binding that writes back the
                    // same chart code still produces a notification whenever a record is attached.
                    this.RaisePropertyChanged(() => this.StgChartCode);                   
                }
            }
        }

        public byte StgEvolveSupp
        { 
            // Reads 0 without a record. The byte type limits stored values to 0 through 255.
            get => this.Entity?.StgEvolveSupp ?? default;
            set
            {
                if (this.Entity != null)
                {
                    // Both bytes are boxed and compared by value, so writing 5 over a stored 5
                    // neither writes nor marks anything dirty, while 5 over 6 does both.
                    if (!Equals(this.Entity.StgEvolveSupp, value))
                    {
                       this.Entity.StgEvolveSupp = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgEvolveSupp);                   
                }
            }
        }

        /// <summary>
        /// The prefix is kept as text, so leading zeros survive and "00" and "0" count as different
        /// values.
        /// </summary>
        public string StgFaxPrefix
        { 
            get => this.Entity?.StgFaxPrefix;
            set
            {
                if (this.Entity != null)
                {
                    // Comparison is exact, so "+44" and "0044" are treated as different even if
                    // they mean the same to a user.
                    if (!Equals(this.Entity.StgFaxPrefix, value))
                    {
                       this.Entity.StgFaxPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgFaxPrefix);                   
                }
            }
        }

        public string StgFreightCode
        { 
            get => this.Entity?.StgFreightCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgFreightCode, value))
                    {
                       this.Entity.StgFreightCode = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgFreightCode);                   
                }
            }
        }

        /// <summary>
        /// This identifier can be reassigned through the wrapper like any other field, and such a
        /// change is marked dirty in the same way.
        /// </summary>
        public string StgId
        { 
            get => this.Entity?.StgId;
            set
            {
                if (this.Entity != null)
                {
                    // A change from null to an empty string counts as a change here too, so
                    // clearing an empty bound field can still mark the record dirty.
                    if (!Equals(this.Entity.StgId, value))
                    {
                       this.Entity.StgId = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgId);                   
                }
            }
        }

        public string StgPriceCompare
        { 
            get => this.Entity?.StgPriceCompare;
            set
            {
                if (this.Entity != null)
                {
                    // Stored as free text; no format or allowed set of values is checked before
                    // writing.
                    if (!Equals(this.Entity.StgPriceCompare, value))
                    {
                       this.Entity.StgPriceCompare = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgPriceCompare);                   
                }
            }
        }

        public string StgSafetyCodeServicing
        { 
            get => this.Entity?.StgSafetyCodeServicing;
            set
            {
                if (this.Entity != null)
                {
                    // Servicing and stores codes are separate strings with no check between them,
                    // so setting one never affects the other.
                    if (!Equals(this.Entity.StgSafetyCodeServicing, value))
                    {
                       this.Entity.StgSafetyCodeServicing = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSafetyCodeServicing);                   
                }
            }
        }

        public string StgSafetyCodeStores
        { 
            get => this.Entity?.StgSafetyCodeStores;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgSafetyCodeStores, value))
                    {
                       this.Entity.StgSafetyCodeStores = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSafetyCodeStores);                   
                }
            }
        }

        public string StgSatPrefix
        { 
            get => this.Entity?.StgSatPrefix;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgSatPrefix, value))
                    {
                       this.Entity.StgSatPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgSatPrefix);                   
                }
            }
        }

        public string StgTelexPrefix
        { 
            get => this.Entity?.StgTelexPrefix;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgTelexPrefix, value))
                    {
                       this.Entity.StgTelexPrefix = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgTelexPrefix);                   
                }
            }
        }

        /// <summary>
        /// Nothing in this class fills this field automatically; it changes only when a caller
        /// assigns it, and that assignment marks the record dirty like any other edit.
        /// </summary>
        public string StgUpdatedBy
        { 
            get => this.Entity?.StgUpdatedBy;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgUpdatedBy, value))
                    {
                       // Written before the notification, so a PropertyChanged handler reading
                       // StgUpdatedBy sees the new name.
                       this.Entity.StgUpdatedBy = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgUpdatedBy);                   
                }
            }
        }

        /// <summary>
        /// The three VAT codes are separate strings with no check between them, so the same code
        /// may sit in more than one.
        /// </summary>
        public string StgVatcode
        { 
            get => this.Entity?.StgVatcode;
            set
            {
                if (this.Entity != null)
                {
                    // Exact, case-sensitive comparison, so "s1" and "S1" are different codes here.
                    if (!Equals(this.Entity.StgVatcode, value))
                    {
                       this.Entity.StgVatcode = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode);                   
                }
            }
        }

        public string StgVatcode2
        { 
            get => this.Entity?.StgVatcode2;
            set
            {
                if (this.Entity != null)
                {
                    // This field has its own setter and its own notification, so binding
                    // StgVatcode2 never raises a change for StgVatcode or StgVatcode3.
                    if (!Equals(this.Entity.StgVatcode2, value))
                    {
                       this.Entity.StgVatcode2 = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode2);                   
                }
            }
        }

        public string StgVatcode3
        { 
            get => this.Entity?.StgVatcode3;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StgVatcode3, value))
                    {
                       this.Entity.StgVatcode3 = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StgVatcode3);                   
                }
            }
        }

        public bool ByPassAutoAuditing
        { 
            // Reads false without a record, the same as a stored false.
            get => this.Entity?.ByPassAutoAuditing ?? default;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value, so re-ticking an already ticked box causes no
                    // write and no dirty mark, only the notification below.
                    if (!Equals(this.Entity.ByPassAutoAuditing, value))
                    {
                       this.Entity.ByPassAutoAuditing = value;
                       this.AddConditionalIsDirty();
                    }
                    // Raised even when the flag did not change, so a checkbox bound to it re-reads
                    // the value after each click.
                    this.RaisePropertyChanged(() => this.ByPassAutoAuditing);                   
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Omitting the flag is the same as passing true, so callers using this overload get dirty
        /// marking turned on from the start.
        /// </summary>
        public SettingsEntityViewModel(SettingsEntity entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing record is passed with false as the base's third argument. The overloads that
        /// create a new SettingsEntity pass true.
        /// </summary>
        public SettingsEntityViewModel(SettingsEntity entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Same default as the entity overload: the new record is created with isStartMarkingDirty
        /// set to true.
        /// </summary>
        public SettingsEntityViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The new record starts with whatever values SettingsEntity gives it.
        /// </summary>
        public SettingsEntityViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SettingsEntity(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No record is supplied here. If the base holds none, reads return null or default and
        /// writes are ignored.
        /// </summary>
        public SettingsEntityViewModel()
        {
        }
        #endregion
    }
}
