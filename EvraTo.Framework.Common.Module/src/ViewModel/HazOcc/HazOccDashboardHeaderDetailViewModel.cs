/*
 * Exposes each field of a HazOccDashboardHeaderDetail record as a bindable property that reads
 * from and writes to the record held by the base wrapper. Each getter returns its type's default
 * when no record is attached. Each setter runs a Changing hook that may alter the value, then
 * writes the record and calls AddConditionalIsDirty only when the value differs, then runs a
 * Changed hook and raises a change notification. One read-only total is summed from four counts on
 * every read. Both constructors hand a record to the base, then call OnCreated followed by
 * OnInitialised.
 */
using System;
using Unity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.HazOcc;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    public partial class HazOccDashboardHeaderDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.HazOcc.HazOccDashboardHeaderDetail>
    {

        #region Properties

        /// <summary>
        /// Decimal figure read from and written to the record. Every setter in this class follows
        /// the same order: Changing hook, compare, write, mark changed, Changed hook, notify.
        /// </summary>
        public decimal LtifCount
        {

            // Each read goes back to the record with no cached copy. A figure written directly
            // onto the record therefore shows on the next read, although no notification told the
            // view to re-read it.
            get
            {
                // With no record attached, the view reads 0 rather than failing.
                return this.Entity == null ? default(decimal) : this.Entity.LtifCount;
            }
            set
            {
                // With no record attached, an assignment is silently dropped. No hook runs,
                // nothing is marked changed and the view is not notified.
                if (this.Entity != null)
                {

                    // The Changing hook takes the incoming value by reference, so a partial
                    // implementation can coerce or replace it. The equality test, the record write
                    // and the notification below all use the value after that hook has run.
                    OnLtifCountChanging(ref value);
                    // The comparison is value equality on boxed values. For decimal this means 1.0
                    // and 1.00 compare equal, so a change of scale alone is not written to the
                    // record and does not mark it dirty.
                    if (!object.Equals(this.Entity.LtifCount, value))
                    {
                        this.Entity.LtifCount = value;
                        // The record is marked changed only when the stored value actually
                        // differs. Writing back the same number leaves the dirty state untouched.
                        AddConditionalIsDirty();
                        // The Changed hook runs after the record holds the new value and after the
                        // dirty mark. Code in the hook therefore sees the updated record and its
                        // dirty state.
                        OnLtifCountChanged();

                    }

                    // Notification is raised even when the value was unchanged. A view whose input
                    // was coerced by the Changing hook therefore re-reads and shows the stored
                    // value. It is never raised when there is no record, because the whole setter
                    // is skipped.
                    RaisePropertyChanged(() => LtifCount);
                }
            }
        }

        
        /// <summary>
        /// Decimal figure backed by the record's TrcfCount. It behaves like LtifCount, including
        /// value equality that ignores decimal scale.
        /// </summary>
        public decimal TrcfCount
        {

            // default(decimal) is 0m, so here too a missing record and a stored zero look the same
            // to the view.
            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.TrcfCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    // If no other partial declaration implements this hook, the compiler removes
                    // the call, and value reaches the comparison exactly as the caller passed it.
                    OnTrcfCountChanging(ref value);
                    // Worked case: the record holds 2.50 and the view assigns 2.5. Decimal
                    // equality finds them equal, so the record keeps 2.50 and nothing is marked.
                    // The notification below then makes the view re-read the property and show
                    // 2.50.
                    if (!object.Equals(this.Entity.TrcfCount, value))
                    {
                        this.Entity.TrcfCount = value;
                        AddConditionalIsDirty();
                        // Reached only on a real change. A caller that assigns 4.0 twice in a row
                        // triggers this hook once, on the first assignment.
                        OnTrcfCountChanged();

                    }

                    // Raised after the Changed hook, so any listener reacting to this name sees
                    // every side effect the hook had on the wrapper or the record.
                    RaisePropertyChanged(() => TrcfCount);
                }
            }
        }

        
        /// <summary>
        /// Decimal exposure hours backed by the record. A zero here is indistinguishable from a
        /// missing record, because both read as 0.
        /// </summary>
        public decimal MexpHrs
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.MexpHrs;
            }
            set
            {
                // When no record is attached, even the Changing hook is skipped. A hook that
                // validates or logs therefore never sees assignments made before a record exists.
                if (this.Entity != null)
                {

                    OnMexpHrsChanging(ref value);
                    if (!object.Equals(this.Entity.MexpHrs, value))
                    {
                        // Hours are stored with full decimal precision and no rounding here.
                        // Assigning 1234.567 keeps all three decimal places on the record unless a
                        // Changing hook alters the value first.
                        this.Entity.MexpHrs = value;
                        AddConditionalIsDirty();
                        OnMexpHrsChanged();

                    }

                    // The property is named through a lambda rather than a string literal.
                    // Renaming the property with refactoring tools also renames the notification,
                    // and a misspelt name fails to compile instead of notifying the wrong
                    // property.
                    RaisePropertyChanged(() => MexpHrs);
                }
            }
        }

        
        /// <summary>
        /// Decimal rate stored as given. Nothing in this wrapper recalculates it when the counts or
        /// hours change.
        /// </summary>
        public decimal IncidentRate
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.IncidentRate;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnIncidentRateChanging(ref value);
                    // Being a plain decimal, the rate has no empty state. Clearing it means
                    // storing 0m, which compares unequal to any non-zero stored rate and so marks
                    // the record changed.
                    if (!object.Equals(this.Entity.IncidentRate, value))
                    {
                        this.Entity.IncidentRate = value;
                        AddConditionalIsDirty();
                        OnIncidentRateChanged();

                    }

                    RaisePropertyChanged(() => IncidentRate);
                }
            }
        }

        
        /// <summary>
        /// Decimal value stored as given. It is not derived from the incident counts here.
        /// </summary>
        public decimal TotalIR
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.TotalIR;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalIRChanging(ref value);
                    if (!object.Equals(this.Entity.TotalIR, value))
                    {
                        // IncidentRate and TotalIR are separate fields. Writing one does not
                        // write, notify or mark the other.
                        this.Entity.TotalIR = value;
                        AddConditionalIsDirty();
                        OnTotalIRChanged();

                    }

                    RaisePropertyChanged(() => TotalIR);
                }
            }
        }

        
        /// <summary>
        /// Integer count. With no record it reads 0, the same as a genuine zero.
        /// </summary>
        public int FatalCount
        {

            get
            {
                // default(int) is 0, so every int getter falls back to zero when no record is
                // attached.
                return this.Entity == null ? default(int) : this.Entity.FatalCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    // A partial implementation could coerce the value here. If it turned -1 into 0
                    // while the record already held 0, the comparison below would find no change,
                    // so nothing would be written or marked. The notification would still fire,
                    // and the view would replace -1 with 0.
                    OnFatalCountChanging(ref value);
                    // Both ints are boxed and compared by value. 3 against 3 counts as unchanged,
                    // while a change from 3 to 4 passes and is written.
                    if (!object.Equals(this.Entity.FatalCount, value))
                    {
                        // No range check happens before the write. Any int, negatives included,
                        // reaches the record unless the Changing hook changes it.
                        this.Entity.FatalCount = value;
                        AddConditionalIsDirty();
                        OnFatalCountChanged();

                    }

                    RaisePropertyChanged(() => FatalCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's MtcCount, with the same setter order as the others.
        /// </summary>
        public int MtcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.MtcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnMtcCountChanging(ref value);
                    if (!object.Equals(this.Entity.MtcCount, value))
                    {
                        this.Entity.MtcCount = value;
                        AddConditionalIsDirty();
                        OnMtcCountChanged();

                    }

                    // Raised even on an unchanged value. Two assignments of 5 in a row produce two
                    // notifications, but only the first writes the record and calls
                    // AddConditionalIsDirty.
                    RaisePropertyChanged(() => MtcCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's FacCount.
        /// </summary>
        public int FacCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.FacCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    // This hook runs before the comparison on every assignment made while a record
                    // is attached, changed or not. An implementation that counts its calls counts
                    // repeated identical assignments too.
                    OnFacCountChanging(ref value);
                    if (!object.Equals(this.Entity.FacCount, value))
                    {
                        this.Entity.FacCount = value;
                        AddConditionalIsDirty();
                        // Unlike the Changing hook above, this one fires only when the number
                        // actually differs from what the record held.
                        OnFacCountChanged();

                    }

                    RaisePropertyChanged(() => FacCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's RwcCount.
        /// </summary>
        public int RwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.RwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnRwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.RwcCount, value))
                    {
                        this.Entity.RwcCount = value;
                        AddConditionalIsDirty();
                        OnRwcCountChanged();

                    }

                    RaisePropertyChanged(() => RwcCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's LwcCount.
        /// </summary>
        public int LwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.LwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnLwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.LwcCount, value))
                    {
                        this.Entity.LwcCount = value;
                        AddConditionalIsDirty();
                        OnLwcCountChanged();

                    }

                    RaisePropertyChanged(() => LwcCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's LtiCount.
        /// </summary>
        public int LtiCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.LtiCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnLtiCountChanging(ref value);
                    if (!object.Equals(this.Entity.LtiCount, value))
                    {
                        this.Entity.LtiCount = value;
                        AddConditionalIsDirty();
                        OnLtiCountChanged();

                    }

                    RaisePropertyChanged(() => LtiCount);
                }
            }
        }

        
        /// <summary>
        /// Integer count backed by the record's TrcCount.
        /// </summary>
        public int TrcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TrcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTrcCountChanging(ref value);
                    if (!object.Equals(this.Entity.TrcCount, value))
                    {
                        this.Entity.TrcCount = value;
                        AddConditionalIsDirty();
                        OnTrcCountChanged();

                    }

                    RaisePropertyChanged(() => TrcCount);
                }
            }
        }

        
        /// <summary>
        /// Stored total. It is not computed from the individual accident counts, so it can disagree
        /// with them if they are edited separately.
        /// </summary>
        public int TotalAccidents
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalAccidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalAccidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalAccidents, value))
                    {
                        // Only the total is written and notified here. The individual accident
                        // counts such as FatalCount and LtiCount keep their stored values.
                        this.Entity.TotalAccidents = value;
                        AddConditionalIsDirty();
                        OnTotalAccidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalAccidents);
                }
            }
        }

        
        /// <summary>
        /// One of four severity counts. TotalIncidents is stored separately and is not summed from
        /// them here.
        /// </summary>
        public int VerySeriousIncidentCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.VerySeriousIncidentCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnVerySeriousIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.VerySeriousIncidentCount, value))
                    {
                        this.Entity.VerySeriousIncidentCount = value;
                        AddConditionalIsDirty();
                        OnVerySeriousIncidentCountChanged();

                    }

                    RaisePropertyChanged(() => VerySeriousIncidentCount);
                }
            }
        }

        
        /// <summary>
        /// Second of the four severity counts. Like its siblings it is a plain int that reads 0
        /// without a record, and a change here leaves TotalIncidents as stored.
        /// </summary>
        public int SeriousIncidentCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.SeriousIncidentCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnSeriousIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.SeriousIncidentCount, value))
                    {
                        this.Entity.SeriousIncidentCount = value;
                        AddConditionalIsDirty();
                        OnSeriousIncidentCountChanged();

                    }

                    RaisePropertyChanged(() => SeriousIncidentCount);
                }
            }
        }

        
        /// <summary>
        /// Third severity count. Raising it from 1 to 2 writes 2 and notifies ModerateIncidentCount
        /// alone, so a view showing TotalIncidents keeps its old figure.
        /// </summary>
        public int ModerateIncidentCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ModerateIncidentCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnModerateIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.ModerateIncidentCount, value))
                    {
                        this.Entity.ModerateIncidentCount = value;
                        AddConditionalIsDirty();
                        OnModerateIncidentCountChanged();

                    }

                    RaisePropertyChanged(() => ModerateIncidentCount);
                }
            }
        }

        
        /// <summary>
        /// Last severity count. Whoever sets the four severity counts must also keep TotalIncidents
        /// in step with them, because nothing here does it.
        /// </summary>
        public int MinorIncidentCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.MinorIncidentCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnMinorIncidentCountChanging(ref value);
                    if (!object.Equals(this.Entity.MinorIncidentCount, value))
                    {
                        this.Entity.MinorIncidentCount = value;
                        AddConditionalIsDirty();
                        OnMinorIncidentCountChanged();

                    }

                    RaisePropertyChanged(() => MinorIncidentCount);
                }
            }
        }

        
        /// <summary>
        /// Stored total, independent of the four severity counts above. Editing a severity count
        /// does not update it or notify it.
        /// </summary>
        public int TotalIncidents
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalIncidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalIncidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalIncidents, value))
                    {
                        this.Entity.TotalIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalIncidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalIncidents);
                }
            }
        }

        
        /// <summary>
        /// One of the four terms of TotalNearMissObservations. Changing it does not raise a
        /// notification for that total.
        /// </summary>
        public int NearMissCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.NearMissCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnNearMissCountChanging(ref value);
                    if (!object.Equals(this.Entity.NearMissCount, value))
                    {
                        // Writing here changes what TotalNearMissObservations returns on its next
                        // read. For example, the total goes from 14 to 15 when this count goes
                        // from 4 to 5.
                        this.Entity.NearMissCount = value;
                        AddConditionalIsDirty();
                        OnNearMissCountChanged();

                    }

                    RaisePropertyChanged(() => NearMissCount);
                }
            }
        }

        
        /// <summary>
        /// Term of TotalNearMissObservations. Its notification covers only this name.
        /// </summary>
        public int UnsafeActCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.UnsafeActCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnUnsafeActCountChanging(ref value);
                    if (!object.Equals(this.Entity.UnsafeActCount, value))
                    {
                        this.Entity.UnsafeActCount = value;
                        AddConditionalIsDirty();
                        OnUnsafeActCountChanged();

                    }

                    RaisePropertyChanged(() => UnsafeActCount);
                }
            }
        }

        
        /// <summary>
        /// Term of TotalNearMissObservations. Its notification covers only this name.
        /// </summary>
        public int SafeActConditionCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.SafeActConditionCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnSafeActConditionCountChanging(ref value);
                    if (!object.Equals(this.Entity.SafeActConditionCount, value))
                    {
                        this.Entity.SafeActConditionCount = value;
                        AddConditionalIsDirty();
                        OnSafeActConditionCountChanged();

                    }

                    RaisePropertyChanged(() => SafeActConditionCount);
                }
            }
        }

        
        /// <summary>
        /// Term of TotalNearMissObservations. Its notification covers only this name.
        /// </summary>
        public int UnsafeConditionCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.UnsafeConditionCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnUnsafeConditionCountChanging(ref value);
                    if (!object.Equals(this.Entity.UnsafeConditionCount, value))
                    {
                        // Assigning 0 here lowers TotalNearMissObservations on its next read by
                        // whatever was stored. For example, the total drops from 14 to 12 if this
                        // count held 2.
                        this.Entity.UnsafeConditionCount = value;
                        AddConditionalIsDirty();
                        OnUnsafeConditionCountChanged();

                    }

                    RaisePropertyChanged(() => UnsafeConditionCount);
                }
            }
        }

        
        /// <summary>
        /// Third-party count. TotalThirdPartyAccident is stored separately and is not derived from
        /// this or its sibling counts.
        /// </summary>
        public int ThirdPartyFatalCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ThirdPartyFatalCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnThirdPartyFatalCountChanging(ref value);
                    if (!object.Equals(this.Entity.ThirdPartyFatalCount, value))
                    {
                        this.Entity.ThirdPartyFatalCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyFatalCountChanged();

                    }

                    RaisePropertyChanged(() => ThirdPartyFatalCount);
                }
            }
        }

        
        /// <summary>
        /// Third-party count with no link to ThirdPartyFatalCount or TotalThirdPartyAccident. Each
        /// of these is written and notified on its own.
        /// </summary>
        public int ThirdPartyFacCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ThirdPartyFacCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnThirdPartyFacCountChanging(ref value);
                    if (!object.Equals(this.Entity.ThirdPartyFacCount, value))
                    {
                        this.Entity.ThirdPartyFacCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyFacCountChanged();

                    }

                    RaisePropertyChanged(() => ThirdPartyFacCount);
                }
            }
        }

        
        /// <summary>
        /// Third-party count. It is marked changed only when the number differs, so re-entering the
        /// stored value leaves AddConditionalIsDirty uncalled.
        /// </summary>
        public int ThirdPartyLwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ThirdPartyLwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnThirdPartyLwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.ThirdPartyLwcCount, value))
                    {
                        this.Entity.ThirdPartyLwcCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyLwcCountChanged();

                    }

                    RaisePropertyChanged(() => ThirdPartyLwcCount);
                }
            }
        }

        
        /// <summary>
        /// Third-party count. Being a plain int, it has no empty state, and only a number can be
        /// stored through this setter.
        /// </summary>
        public int ThirdPartyMtcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ThirdPartyMtcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnThirdPartyMtcCountChanging(ref value);
                    if (!object.Equals(this.Entity.ThirdPartyMtcCount, value))
                    {
                        this.Entity.ThirdPartyMtcCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyMtcCountChanged();

                    }

                    RaisePropertyChanged(() => ThirdPartyMtcCount);
                }
            }
        }

        
        /// <summary>
        /// Last of the five third-party counts. TotalThirdPartyAccident keeps its own stored value
        /// when this one changes.
        /// </summary>
        public int ThirdPartyRwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.ThirdPartyRwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnThirdPartyRwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.ThirdPartyRwcCount, value))
                    {
                        this.Entity.ThirdPartyRwcCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyRwcCountChanged();

                    }

                    RaisePropertyChanged(() => ThirdPartyRwcCount);
                }
            }
        }

        
        /// <summary>
        /// First passenger count. The passenger ints have names parallel to the third-party ones
        /// but are separate fields on the record, so setting one group never affects the other.
        /// </summary>
        public int PassengerFatalCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.PassengerFatalCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerFatalCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerFatalCount, value))
                    {
                        this.Entity.PassengerFatalCount = value;
                        AddConditionalIsDirty();
                        OnPassengerFatalCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerFatalCount);
                }
            }
        }

        
        /// <summary>
        /// Passenger count, stored and notified independently of TotalPassengerAccident.
        /// </summary>
        public int PassengerFacCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.PassengerFacCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerFacCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerFacCount, value))
                    {
                        this.Entity.PassengerFacCount = value;
                        AddConditionalIsDirty();
                        OnPassengerFacCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerFacCount);
                }
            }
        }

        
        /// <summary>
        /// Passenger count. OnPassengerMtcCountChanged runs only after the record holds the new
        /// number, so that hook can read the value back through this property.
        /// </summary>
        public int PassengerMtcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.PassengerMtcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerMtcCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerMtcCount, value))
                    {
                        this.Entity.PassengerMtcCount = value;
                        AddConditionalIsDirty();
                        OnPassengerMtcCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerMtcCount);
                }
            }
        }

        
        /// <summary>
        /// Decimal value in the passenger group, unlike the integer passenger counts around it.
        /// </summary>
        public decimal PassengerTrfcCount
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.PassengerTrfcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerTrfcCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerTrfcCount, value))
                    {
                        this.Entity.PassengerTrfcCount = value;
                        AddConditionalIsDirty();
                        OnPassengerTrfcCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerTrfcCount);
                }
            }
        }

        
        /// <summary>
        /// Decimal value in the passenger group, stored as given.
        /// </summary>
        public decimal PassengerLtifCount
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.PassengerLtifCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerLtifCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerLtifCount, value))
                    {
                        this.Entity.PassengerLtifCount = value;
                        AddConditionalIsDirty();
                        OnPassengerLtifCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerLtifCount);
                }
            }
        }

        
        /// <summary>
        /// Decimal passenger exposure hours, stored independently of MexpHrs.
        /// </summary>
        public decimal PassengerMExpHrs
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.PassengerMExpHrs;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerMExpHrsChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerMExpHrs, value))
                    {
                        this.Entity.PassengerMExpHrs = value;
                        AddConditionalIsDirty();
                        OnPassengerMExpHrsChanged();

                    }

                    RaisePropertyChanged(() => PassengerMExpHrs);
                }
            }
        }

        
        /// <summary>
        /// Stored rate. It is not recalculated from NearMissCount or the exposure hours.
        /// </summary>
        public decimal NearMissRate
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.NearMissRate;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnNearMissRateChanging(ref value);
                    if (!object.Equals(this.Entity.NearMissRate, value))
                    {
                        // Writing the rate does not touch NearMissCount. The rate and the count
                        // can be edited in either order without one overwriting the other.
                        this.Entity.NearMissRate = value;
                        AddConditionalIsDirty();
                        OnNearMissRateChanged();

                    }

                    RaisePropertyChanged(() => NearMissRate);
                }
            }
        }

        
        /// <summary>
        /// Stored rate, not derived from SafeActConditionCount here.
        /// </summary>
        public decimal SafeActRate
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.SafeActRate;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnSafeActRateChanging(ref value);
                    if (!object.Equals(this.Entity.SafeActRate, value))
                    {
                        this.Entity.SafeActRate = value;
                        AddConditionalIsDirty();
                        OnSafeActRateChanged();

                    }

                    RaisePropertyChanged(() => SafeActRate);
                }
            }
        }

        
        /// <summary>
        /// Stored rate, not derived from UnsafeActCount here.
        /// </summary>
        public decimal UnsafeActRate
        {

            get
            {
                return this.Entity == null ? default(decimal) : this.Entity.UnsafeActRate;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnUnsafeActRateChanging(ref value);
                    if (!object.Equals(this.Entity.UnsafeActRate, value))
                    {
                        this.Entity.UnsafeActRate = value;
                        AddConditionalIsDirty();
                        OnUnsafeActRateChanged();

                    }

                    RaisePropertyChanged(() => UnsafeActRate);
                }
            }
        }

        
        /// <summary>
        /// Stored total, independent of the third-party counts.
        /// </summary>
        public int TotalThirdPartyAccident
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalThirdPartyAccident;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalThirdPartyAccidentChanging(ref value);
                    if (!object.Equals(this.Entity.TotalThirdPartyAccident, value))
                    {
                        // Only the total is written. A caller that updates the third-party counts
                        // must assign this total as well if the two are to agree.
                        this.Entity.TotalThirdPartyAccident = value;
                        AddConditionalIsDirty();
                        OnTotalThirdPartyAccidentChanged();

                    }

                    RaisePropertyChanged(() => TotalThirdPartyAccident);
                }
            }
        }

        
        /// <summary>
        /// Stored total, independent of the passenger counts.
        /// </summary>
        public int TotalPassengerAccident
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalPassengerAccident;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalPassengerAccidentChanging(ref value);
                    if (!object.Equals(this.Entity.TotalPassengerAccident, value))
                    {
                        this.Entity.TotalPassengerAccident = value;
                        AddConditionalIsDirty();
                        OnTotalPassengerAccidentChanged();

                    }

                    RaisePropertyChanged(() => TotalPassengerAccident);
                }
            }
        }

        
        /// <summary>
        /// Passenger count placed after TotalPassengerAccident. No property in this class reads it,
        /// so that total is not updated or notified when it changes.
        /// </summary>
        public int PassengerLwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.PassengerLwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerLwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerLwcCount, value))
                    {
                        this.Entity.PassengerLwcCount = value;
                        AddConditionalIsDirty();
                        OnPassengerLwcCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerLwcCount);
                }
            }
        }

        
        /// <summary>
        /// Passenger count. A binding can be set up before a record exists, because the getter
        /// falls back to 0 instead of throwing.
        /// </summary>
        public int PassengerRwcCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.PassengerRwcCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnPassengerRwcCountChanging(ref value);
                    if (!object.Equals(this.Entity.PassengerRwcCount, value))
                    {
                        this.Entity.PassengerRwcCount = value;
                        AddConditionalIsDirty();
                        OnPassengerRwcCountChanged();

                    }

                    RaisePropertyChanged(() => PassengerRwcCount);
                }
            }
        }

        
        /// <summary>
        /// Vessel count kept beside LeftManagementVesselCount and TotalVesselCount. Changing it
        /// raises a notification for this name only.
        /// </summary>
        public int InManagementVesselCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.InManagementVesselCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnInManagementVesselCountChanging(ref value);
                    if (!object.Equals(this.Entity.InManagementVesselCount, value))
                    {
                        this.Entity.InManagementVesselCount = value;
                        AddConditionalIsDirty();
                        OnInManagementVesselCountChanged();

                    }

                    RaisePropertyChanged(() => InManagementVesselCount);
                }
            }
        }

        
        /// <summary>
        /// Vessel count. If InManagementVesselCount goes from 9 to 8 and this count from 2 to 3,
        /// TotalVesselCount still reads its stored value, say 11, until it is assigned.
        /// </summary>
        public int LeftManagementVesselCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.LeftManagementVesselCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnLeftManagementVesselCountChanging(ref value);
                    if (!object.Equals(this.Entity.LeftManagementVesselCount, value))
                    {
                        this.Entity.LeftManagementVesselCount = value;
                        AddConditionalIsDirty();
                        OnLeftManagementVesselCountChanged();

                    }

                    RaisePropertyChanged(() => LeftManagementVesselCount);
                }
            }
        }

        
        /// <summary>
        /// Stored total. It is not computed from the in-management and left-management vessel
        /// counts, so all three must be kept in step by whoever sets them.
        /// </summary>
        public int TotalVesselCount
        {

            get
            {
                return this.Entity == null ? default(int) : this.Entity.TotalVesselCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalVesselCountChanging(ref value);
                    if (!object.Equals(this.Entity.TotalVesselCount, value))
                    {
                        this.Entity.TotalVesselCount = value;
                        AddConditionalIsDirty();
                        OnTotalVesselCountChanged();

                    }

                    RaisePropertyChanged(() => TotalVesselCount);
                }
            }
        }

        
        /// <summary>
        /// Nullable count. With no record it reads null rather than 0, so bindings must tolerate an
        /// empty value.
        /// </summary>
        public Nullable<int> DaughterVesselOpenReportsCount
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.DaughterVesselOpenReportsCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    // The hook receives a nullable int by reference. It can therefore turn a null
                    // into a number, or a number into null, before the comparison runs.
                    OnDaughterVesselOpenReportsCountChanging(ref value);
                    // Value equality treats two nulls as equal, so assigning null over null leaves
                    // the record unchanged and clean. Null against 0 counts as a change.
                    if (!object.Equals(this.Entity.DaughterVesselOpenReportsCount, value))
                    {
                        this.Entity.DaughterVesselOpenReportsCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOpenReportsCountChanged();

                    }

                    RaisePropertyChanged(() => DaughterVesselOpenReportsCount);
                }
            }
        }

        
        /// <summary>
        /// Nullable count. It reads null both when the record holds null and when there is no
        /// record.
        /// </summary>
        public Nullable<int> DaughterVesselOfficeRevCount
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.DaughterVesselOfficeRevCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnDaughterVesselOfficeRevCountChanging(ref value);
                    if (!object.Equals(this.Entity.DaughterVesselOfficeRevCount, value))
                    {
                        // Worked case: the record holds 3 and null is assigned. Boxed 3 and null
                        // are not equal, so null is stored, AddConditionalIsDirty is called and
                        // the Changed hook runs.
                        this.Entity.DaughterVesselOfficeRevCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOfficeRevCountChanged();

                    }

                    RaisePropertyChanged(() => DaughterVesselOfficeRevCount);
                }
            }
        }

        
        /// <summary>
        /// Nullable count with the same null handling as the other nullable counts.
        /// </summary>
        public Nullable<int> DaughterVesselOpenActionsCount
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.DaughterVesselOpenActionsCount;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnDaughterVesselOpenActionsCountChanging(ref value);
                    if (!object.Equals(this.Entity.DaughterVesselOpenActionsCount, value))
                    {
                        this.Entity.DaughterVesselOpenActionsCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOpenActionsCountChanged();

                    }

                    RaisePropertyChanged(() => DaughterVesselOpenActionsCount);
                }
            }
        }

        
        /// <summary>
        /// Nullable total. Null and 0 are distinct values here, unlike the integer totals.
        /// </summary>
        public Nullable<int> TotalEnvironmentalIncidents
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.TotalEnvironmentalIncidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalEnvironmentalIncidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalEnvironmentalIncidents, value))
                    {
                        this.Entity.TotalEnvironmentalIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalEnvironmentalIncidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalEnvironmentalIncidents);
                }
            }
        }

        
        /// <summary>
        /// Nullable total, stored as given.
        /// </summary>
        public Nullable<int> TotalOtherIncidents
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.TotalOtherIncidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalOtherIncidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalOtherIncidents, value))
                    {
                        this.Entity.TotalOtherIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalOtherIncidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalOtherIncidents);
                }
            }
        }

        
        /// <summary>
        /// Nullable total, stored as given.
        /// </summary>
        public Nullable<int> TotalEquipmentFailureIncidents
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.TotalEquipmentFailureIncidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalEquipmentFailureIncidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalEquipmentFailureIncidents, value))
                    {
                        this.Entity.TotalEquipmentFailureIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalEquipmentFailureIncidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalEquipmentFailureIncidents);
                }
            }
        }

        
        /// <summary>
        /// Nullable total. It is the last stored property, and the derived total that follows
        /// depends on none of the nullable counts.
        /// </summary>
        public Nullable<int> TotalOffhireIncidents
        {

            get
            {
                return this.Entity == null ? default(Nullable<int>) : this.Entity.TotalOffhireIncidents;
            }
            set
            {
                if (this.Entity != null)
                {

                    OnTotalOffhireIncidentsChanging(ref value);
                    if (!object.Equals(this.Entity.TotalOffhireIncidents, value))
                    {
                        this.Entity.TotalOffhireIncidents = value;
                        AddConditionalIsDirty();
                        OnTotalOffhireIncidentsChanged();

                    }

                    RaisePropertyChanged(() => TotalOffhireIncidents);
                }
            }
        }


        /// <summary>
        /// Derived total with no setter and no backing field. It is recomputed on every read as the
        /// sum of the safe act/condition, unsafe act, unsafe condition and near-miss counts. For
        /// example, 3 + 5 + 2 + 4 reads as 14. It reads through the wrapper properties rather than
        /// the record, so a wrapper with no record yields 0 + 0 + 0 + 0 = 0 instead of throwing.
        /// None of the four setters raises a change notification under this name, so a view bound
        /// here re-reads it only when this name is raised elsewhere or the binding is refreshed.
        /// </summary>
        public int TotalNearMissObservations
        {
            // All four terms are plain int, and the sum is int, so the result is never null even
            // though several other counts on this wrapper are nullable.
            get { return SafeActConditionCount + UnsafeActCount + UnsafeConditionCount + NearMissCount; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The base wrapper always receives a newly constructed empty record, so every count starts
        /// at its type default: 0 for int and decimal, null for the nullable counts.
        /// isStartMarkingDirty is passed straight through, and the base decides from it whether
        /// edits made during setup already count as changes.
        /// </summary>
        public HazOccDashboardHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
        : base(new HazOccDashboardHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised. Any partial hook that depends on state prepared
            // in OnCreated must therefore live in OnInitialised, not the other way round.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps loaded header statistics.
        /// </summary>
        public HazOccDashboardHeaderDetailViewModel(HazOccDashboardHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Besides taking the record from the caller, this constructor differs from the one
            // that builds a new record only in passing false instead of true as the base's third
            // argument. What that flag means is decided by the base. If Entity ends up null, every
            // property here reads its default and drops writes.
            OnCreated();
            // Called after OnCreated, in the same order as in the other constructor. Hook
            // implementations therefore see one sequence whichever constructor built the wrapper.
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Each property has a Changing and a Changed declaration. They are partial void methods,
        /// so they are implicitly private and may be left unimplemented at no cost. Any
        /// implementation in another part of the class must match the signature exactly, including
        /// the ref modifier.
        /// </summary>
        partial void OnLtifCountChanging(ref decimal value);
        /// <summary>
        /// Changed hooks take no argument, so an implementation reads the new value back through
        /// the property or the record.
        /// </summary>
        partial void OnLtifCountChanged();
        partial void OnTrcfCountChanging(ref decimal value);
        partial void OnTrcfCountChanged();
        partial void OnMexpHrsChanging(ref decimal value);
        partial void OnMexpHrsChanged();
        partial void OnIncidentRateChanging(ref decimal value);
        partial void OnIncidentRateChanged();
        partial void OnTotalIRChanging(ref decimal value);
        partial void OnTotalIRChanged();
        /// <summary>
        /// From here the hooks take int, matching the property types. Changing a property's type
        /// means changing its setter and these signatures together.
        /// </summary>
        partial void OnFatalCountChanging(ref int value);
        partial void OnFatalCountChanged();
        partial void OnMtcCountChanging(ref int value);
        partial void OnMtcCountChanged();
        partial void OnFacCountChanging(ref int value);
        partial void OnFacCountChanged();
        partial void OnRwcCountChanging(ref int value);
        partial void OnRwcCountChanged();
        partial void OnLwcCountChanging(ref int value);
        partial void OnLwcCountChanged();
        partial void OnLtiCountChanging(ref int value);
        partial void OnLtiCountChanged();
        partial void OnTrcCountChanging(ref int value);
        partial void OnTrcCountChanged();
        partial void OnTotalAccidentsChanging(ref int value);
        partial void OnTotalAccidentsChanged();
        partial void OnVerySeriousIncidentCountChanging(ref int value);
        partial void OnVerySeriousIncidentCountChanged();
        partial void OnSeriousIncidentCountChanging(ref int value);
        partial void OnSeriousIncidentCountChanged();
        partial void OnModerateIncidentCountChanging(ref int value);
        partial void OnModerateIncidentCountChanged();
        partial void OnMinorIncidentCountChanging(ref int value);
        partial void OnMinorIncidentCountChanged();
        partial void OnTotalIncidentsChanging(ref int value);
        partial void OnTotalIncidentsChanged();
        partial void OnNearMissCountChanging(ref int value);
        partial void OnNearMissCountChanged();
        partial void OnUnsafeActCountChanging(ref int value);
        partial void OnUnsafeActCountChanged();
        partial void OnSafeActConditionCountChanging(ref int value);
        partial void OnSafeActConditionCountChanged();
        partial void OnUnsafeConditionCountChanging(ref int value);
        partial void OnUnsafeConditionCountChanged();
        partial void OnThirdPartyFatalCountChanging(ref int value);
        partial void OnThirdPartyFatalCountChanged();
        partial void OnThirdPartyFacCountChanging(ref int value);
        partial void OnThirdPartyFacCountChanged();
        partial void OnThirdPartyLwcCountChanging(ref int value);
        partial void OnThirdPartyLwcCountChanged();
        partial void OnThirdPartyMtcCountChanging(ref int value);
        partial void OnThirdPartyMtcCountChanged();
        partial void OnThirdPartyRwcCountChanging(ref int value);
        partial void OnThirdPartyRwcCountChanged();
        partial void OnPassengerFatalCountChanging(ref int value);
        partial void OnPassengerFatalCountChanged();
        partial void OnPassengerFacCountChanging(ref int value);
        partial void OnPassengerFacCountChanged();
        partial void OnPassengerMtcCountChanging(ref int value);
        partial void OnPassengerMtcCountChanged();
        /// <summary>
        /// These three passenger hooks take decimal, unlike the int hooks around them, because
        /// their properties are decimal.
        /// </summary>
        partial void OnPassengerTrfcCountChanging(ref decimal value);
        partial void OnPassengerTrfcCountChanged();
        partial void OnPassengerLtifCountChanging(ref decimal value);
        partial void OnPassengerLtifCountChanged();
        partial void OnPassengerMExpHrsChanging(ref decimal value);
        partial void OnPassengerMExpHrsChanged();
        partial void OnNearMissRateChanging(ref decimal value);
        partial void OnNearMissRateChanged();
        partial void OnSafeActRateChanging(ref decimal value);
        partial void OnSafeActRateChanged();
        partial void OnUnsafeActRateChanging(ref decimal value);
        partial void OnUnsafeActRateChanged();
        partial void OnTotalThirdPartyAccidentChanging(ref int value);
        partial void OnTotalThirdPartyAccidentChanged();
        partial void OnTotalPassengerAccidentChanging(ref int value);
        partial void OnTotalPassengerAccidentChanged();
        partial void OnPassengerLwcCountChanging(ref int value);
        partial void OnPassengerLwcCountChanged();
        partial void OnPassengerRwcCountChanging(ref int value);
        partial void OnPassengerRwcCountChanged();
        partial void OnInManagementVesselCountChanging(ref int value);
        partial void OnInManagementVesselCountChanged();
        partial void OnLeftManagementVesselCountChanging(ref int value);
        partial void OnLeftManagementVesselCountChanged();
        partial void OnTotalVesselCountChanging(ref int value);
        partial void OnTotalVesselCountChanged();
        /// <summary>
        /// The nullable hooks pass Nullable&lt;int&gt; by reference, so an implementation may
        /// receive null and may also hand null back.
        /// </summary>
        partial void OnDaughterVesselOpenReportsCountChanging(ref Nullable<int> value);
        partial void OnDaughterVesselOpenReportsCountChanged();
        partial void OnDaughterVesselOfficeRevCountChanging(ref Nullable<int> value);
        partial void OnDaughterVesselOfficeRevCountChanged();
        partial void OnDaughterVesselOpenActionsCountChanging(ref Nullable<int> value);
        partial void OnDaughterVesselOpenActionsCountChanged();
        partial void OnTotalEnvironmentalIncidentsChanging(ref Nullable<int> value);
        partial void OnTotalEnvironmentalIncidentsChanged();
        partial void OnTotalOtherIncidentsChanging(ref Nullable<int> value);
        partial void OnTotalOtherIncidentsChanged();
        partial void OnTotalEquipmentFailureIncidentsChanging(ref Nullable<int> value);
        partial void OnTotalEquipmentFailureIncidentsChanged();
        partial void OnTotalOffhireIncidentsChanging(ref Nullable<int> value);
        /// <summary>
        /// This is the final hook. TotalNearMissObservations has no hooks because it has no setter.
        /// </summary>
        partial void OnTotalOffhireIncidentsChanged();
    }
}
