/*
 * Exposes a VesselInsuranceDetailsResponse entity to bindings as change-notifying properties and
 * loads a client company detail on demand. Every entity property reads straight through Entity.
 * Its setter writes only when the new value differs by Object.Equals, calls AddConditionalIsDirty
 * after a real write, and raises its own PropertyChanged whenever an entity exists. The client
 * detail flows from GetClientDetailCommand to GetClientDetail, which starts GetClientDetailAsync
 * only when ClientDetail is null and ClientCmpId has text. The async method fetches through
 * VMService.DataService under a fresh cancellation token and wraps the result in a
 * CompanyEntityDetailsViewModel. ClientDetail is the only child view model held, and Cleanup
 * releases it before the base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Concurrent;
using GalaSoft.MvvmLight;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Resx;
using EvraTo.Framework.Resource.Views;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInsuranceDetailsResponseViewModel : BaseEntityWrapper<VesselInsuranceDetailsResponse>
    {
        /// <summary>
        /// Wraps an entity supplied by the caller and forwards isStartMarkingDirty to the base.
        /// Unlike the constructor further down, it passes false as the third base argument and does
        /// not call OnInitialised.
        /// </summary>
        public VesselInsuranceDetailsResponseViewModel(VesselInsuranceDetailsResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Every entity property below follows one pattern. The getter yields null while Entity is
        /// null, and the setter does nothing without an entity, so bindings made before an entity
        /// exists read empty and drop edits.
        /// </summary>
        public string PviId
        {
            // Nothing is cached in this wrapper, so a value changed directly on the entity shows
            // on the next read, but this wrapper raises no notification for it.
            get { return Entity == null ? null : Entity.PviId; }
            set
            {
                // Without an entity there is nothing to write, and no notification is raised
                // either.
                if (Entity != null)
                {
                    // Object.Equals accepts null on either side, so null replacing null is treated
                    // as no change and AddConditionalIsDirty is skipped.
                    if (!Object.Equals(Entity.PviId, value))
                    {
                        Entity.PviId = value;
                        // Reached only after the entity field has actually changed, so reassigning
                        // the current value never calls it.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a bound control re-reads and
                    // redisplays the stored value after a no-op edit.
                    RaisePropertyChanged(() => PviId);
                }
            }
        }

        /// <summary>
        /// String comparison through Object.Equals is ordinal and case-sensitive, so changing "abc"
        /// to "ABC" counts as a change and reaches AddConditionalIsDirty.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Text is stored exactly as given with no trimming: "x " and "x" differ, so adding a
        /// trailing space counts as a change.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both int? values. 1990 against 1990 is equal, while 0 against null
        /// is not, so clearing a field that held 0 counts as a change.
        /// </summary>
        public int? Built
        {
            // With no entity the conditional yields a null int?, not 0.
            get { return Entity == null ? null : Entity.Built; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Built, value))
                    {
                        // No range is enforced; zero, negative or any other int is stored as
                        // given.
                        Entity.Built = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Built);
                }
            }
        }

        /// <summary>
        /// The lambda in RaisePropertyChanged resolves to this member, so the raised name is
        /// "Type".
        /// </summary>
        public string Type
        {
            get { return Entity == null ? null : Entity.Type; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Empty string and null are different values for Object.Equals, so replacing null with ""
        /// counts as a change.
        /// </summary>
        public string Flag
        {
            get { return Entity == null ? null : Entity.Flag; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        /// <summary>
        /// Held separately from ClientCmpId. The client detail fetch reads ClientCmpId only, so
        /// editing this text neither starts nor alters that fetch.
        /// </summary>
        public string Client
        {
            get { return Entity == null ? null : Entity.Client; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Client, value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Client);
                }
            }
        }

        /// <summary>
        /// The entity is updated before AddConditionalIsDirty runs, so that call sees the new value
        /// already in place.
        /// </summary>
        public string Manager
        {
            get { return Entity == null ? null : Entity.Manager; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Manager, value))
                    {
                        Entity.Manager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Manager);
                }
            }
        }

        /// <summary>
        /// Only this property's own notification is raised; no dependent property is notified from
        /// any setter in this class.
        /// </summary>
        public string Broker
        {
            get { return Entity == null ? null : Entity.Broker; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Broker, value))
                    {
                        Entity.Broker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Broker);
                }
            }
        }

        /// <summary>
        /// The raised name is "HMLead" in the member's own casing, which differs from the "Hm"
        /// prefix of HmStartDate and similar members.
        /// </summary>
        public string HMLead
        {
            get { return Entity == null ? null : Entity.HMLead; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HMLead, value))
                    {
                        Entity.HMLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMLead);
                }
            }
        }

        /// <summary>
        /// For DateTime? values Object.Equals compares ticks only, so two values with equal ticks
        /// but a different Kind count as equal and leave dirty state untouched.
        /// </summary>
        public DateTime? HmStartDate
        {
            get { return Entity == null ? null : Entity.HmStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmStartDate, value))
                    {
                        Entity.HmStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmStartDate);
                }
            }
        }

        /// <summary>
        /// Stored independently of HmStartDate. The setter compares only against this property's
        /// previous value, so no ordering between the two dates is applied.
        /// </summary>
        public DateTime? HmEndDate
        {
            get { return Entity == null ? null : Entity.HmEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmEndDate, value))
                    {
                        Entity.HmEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmEndDate);
                }
            }
        }

        /// <summary>
        /// The PI members are independent of the Hm members; no setter here updates another
        /// property.
        /// </summary>
        public string PILead
        {
            get { return Entity == null ? null : Entity.PILead; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PILead, value))
                    {
                        Entity.PILead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PILead);
                }
            }
        }

        /// <summary>
        /// A change in time of day alone, for example 00:00 to 12:00 on the same date, counts as a
        /// change because the ticks differ.
        /// </summary>
        public DateTime? PIStartDate
        {
            get { return Entity == null ? null : Entity.PIStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PIStartDate, value))
                    {
                        Entity.PIStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PIStartDate);
                }
            }
        }

        /// <summary>
        /// The raised name is "PiEndDate" as declared, with casing unlike PIStartDate.
        /// </summary>
        public DateTime? PiEndDate
        {
            get { return Entity == null ? null : Entity.PiEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PiEndDate, value))
                    {
                        Entity.PiEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PiEndDate);
                }
            }
        }

        /// <summary>
        /// Also the key GetClientDetail checks and GetClientDetailAsync sends. Changing it does not
        /// reset ClientDetail, so once a detail is loaded the command will not fetch for a new id
        /// until ClientDetail is null again, for example after Cleanup.
        /// </summary>
        public string ClientCmpId
        {
            get { return Entity == null ? null : Entity.ClientCmpId; }
            set
            {
                if (Entity != null)
                {
                    // Whitespace-only ids are stored like any other value, but GetClientDetail
                    // treats them as missing and starts no fetch.
                    if (!Object.Equals(Entity.ClientCmpId, value))
                    {
                        Entity.ClientCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientCmpId);
                }
            }
        }

        /// <summary>
        /// Null is a legal value both ways: null over text counts as a change, null over null does
        /// not.
        /// </summary>
        public string HmPrimaryContact
        {
            get { return Entity == null ? null : Entity.HmPrimaryContact; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmPrimaryContact, value))
                    {
                        Entity.HmPrimaryContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmPrimaryContact);
                }
            }
        }

        /// <summary>
        /// Held as free text; nothing here links it to HmAmount or the other decimals, and no
        /// conversion is performed.
        /// </summary>
        public string HmCurrency
        {
            get { return Entity == null ? null : Entity.HmCurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmCurrency, value))
                    {
                        Entity.HmCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmCurrency);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive: "007" and "7" are different values.
        /// </summary>
        public string HMRiskNo
        {
            get { return Entity == null ? null : Entity.HMRiskNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HMRiskNo, value))
                    {
                        Entity.HMRiskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HMRiskNo);
                }
            }
        }

        /// <summary>
        /// A string rather than a bool, so any text is accepted and compared case-sensitively.
        /// </summary>
        public string ReInsured
        {
            get { return Entity == null ? null : Entity.ReInsured; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReInsured, value))
                    {
                        Entity.ReInsured = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReInsured);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale: 2.5 and 2.50 compare equal, so typing 2.50 over 2.5 is
        /// not a change. The entity keeps 2.5, though the notification still fires.
        /// </summary>
        public decimal? HmAmount
        {
            get { return Entity == null ? null : Entity.HmAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmAmount, value))
                    {
                        Entity.HmAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmAmount);
                }
            }
        }

        /// <summary>
        /// Separate from HmAmount; neither setter reads or updates the other, and no total is
        /// computed here.
        /// </summary>
        public decimal? HmAmount2
        {
            get { return Entity == null ? null : Entity.HmAmount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmAmount2, value))
                    {
                        Entity.HmAmount2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmAmount2);
                }
            }
        }

        /// <summary>
        /// No range is applied; zero and negative values are written as given.
        /// </summary>
        public decimal? HmDeductible
        {
            get { return Entity == null ? null : Entity.HmDeductible; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmDeductible, value))
                    {
                        Entity.HmDeductible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmDeductible);
                }
            }
        }

        /// <summary>
        /// Null and 0 are distinct: 0 replacing null counts as a change.
        /// </summary>
        public decimal? HmAmd
        {
            get { return Entity == null ? null : Entity.HmAmd; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmAmd, value))
                    {
                        Entity.HmAmd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmAmd);
                }
            }
        }

        /// <summary>
        /// Compared only against its own previous value, never against HmDeductible.
        /// </summary>
        public decimal? HmCollisionDeductible
        {
            get { return Entity == null ? null : Entity.HmCollisionDeductible; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmCollisionDeductible, value))
                    {
                        Entity.HmCollisionDeductible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmCollisionDeductible);
                }
            }
        }

        /// <summary>
        /// Any decimal is stored as given, up to decimal's own precision; any rounding to a fixed
        /// scale has to happen before this setter.
        /// </summary>
        public decimal? HmIceDamageDeductible
        {
            get { return Entity == null ? null : Entity.HmIceDamageDeductible; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmIceDamageDeductible, value))
                    {
                        Entity.HmIceDamageDeductible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmIceDamageDeductible);
                }
            }
        }

        /// <summary>
        /// Stored as entered; no premium is computed from the amounts anywhere in this class.
        /// </summary>
        public decimal? HmPremium
        {
            get { return Entity == null ? null : Entity.HmPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmPremium, value))
                    {
                        Entity.HmPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmPremium);
                }
            }
        }

        /// <summary>
        /// Set on its own like HmAmount2; it is not derived from HmPremium.
        /// </summary>
        public decimal? HmPremium2
        {
            get { return Entity == null ? null : Entity.HmPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HmPremium2, value))
                    {
                        Entity.HmPremium2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HmPremium2);
                }
            }
        }

        /// <summary>
        /// The IV, War and LoH groups repeat the same lead, amount and premium shape, and each
        /// member is a separate pass-through to its entity field.
        /// </summary>
        public string IVLead
        {
            get { return Entity == null ? null : Entity.IVLead; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IVLead, value))
                    {
                        Entity.IVLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IVLead);
                }
            }
        }

        /// <summary>
        /// Example: 1000 replacing null stores 1000 and calls AddConditionalIsDirty; setting
        /// 1000.00 afterwards writes nothing new but still raises IVAmount.
        /// </summary>
        public decimal? IVAmount
        {
            get { return Entity == null ? null : Entity.IVAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IVAmount, value))
                    {
                        Entity.IVAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IVAmount);
                }
            }
        }

        public decimal? IVAmount2
        {
            get { return Entity == null ? null : Entity.IVAmount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IVAmount2, value))
                    {
                        Entity.IVAmount2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IVAmount2);
                }
            }
        }

        public decimal? IVPremium
        {
            get { return Entity == null ? null : Entity.IVPremium; }
            set
            {
                if (Entity != null)
                {
                    // If the entity's setter throws, AddConditionalIsDirty and the notification
                    // below are both skipped, because they follow the write.
                    if (!Object.Equals(Entity.IVPremium, value))
                    {
                        Entity.IVPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IVPremium);
                }
            }
        }

        public decimal? IVPremium2
        {
            get { return Entity == null ? null : Entity.IVPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IVPremium2, value))
                    {
                        Entity.IVPremium2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IVPremium2);
                }
            }
        }

        /// <summary>
        /// Same pass-through rules as the other string members; the value is compared
        /// case-sensitively before it is written.
        /// </summary>
        public string WarLead
        {
            get { return Entity == null ? null : Entity.WarLead; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarLead, value))
                    {
                        Entity.WarLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarLead);
                }
            }
        }

        /// <summary>
        /// Not compared with WarAmount2 or WarPremium; each setter touches only its own field.
        /// </summary>
        public decimal? WarAmount
        {
            get { return Entity == null ? null : Entity.WarAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarAmount, value))
                    {
                        Entity.WarAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarAmount);
                }
            }
        }

        public decimal? WarAmount2
        {
            get { return Entity == null ? null : Entity.WarAmount2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarAmount2, value))
                    {
                        Entity.WarAmount2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarAmount2);
                }
            }
        }

        public decimal? WarPremium
        {
            get { return Entity == null ? null : Entity.WarPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarPremium, value))
                    {
                        Entity.WarPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarPremium);
                }
            }
        }

        public decimal? WarPremium2
        {
            get { return Entity == null ? null : Entity.WarPremium2; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarPremium2, value))
                    {
                        Entity.WarPremium2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarPremium2);
                }
            }
        }

        /// <summary>
        /// Casing varies across this group (LoHLead, LohRiskNo, LOHDaily, LoHPremium), and each
        /// raises its own declared spelling.
        /// </summary>
        public string LoHLead
        {
            get { return Entity == null ? null : Entity.LoHLead; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoHLead, value))
                    {
                        Entity.LoHLead = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoHLead);
                }
            }
        }

        public string LohRiskNo
        {
            get { return Entity == null ? null : Entity.LohRiskNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LohRiskNo, value))
                    {
                        Entity.LohRiskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LohRiskNo);
                }
            }
        }

        /// <summary>
        /// A single stored figure; it is not multiplied by anything here, and LohBasis is kept
        /// separately as text.
        /// </summary>
        public decimal? LOHDaily
        {
            get { return Entity == null ? null : Entity.LOHDaily; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LOHDaily, value))
                    {
                        Entity.LOHDaily = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LOHDaily);
                }
            }
        }

        /// <summary>
        /// Free text compared ordinally; changing its wording does not touch LOHDaily or
        /// LoHPremium.
        /// </summary>
        public string LohBasis
        {
            get { return Entity == null ? null : Entity.LohBasis; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LohBasis, value))
                    {
                        Entity.LohBasis = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LohBasis);
                }
            }
        }

        public decimal? LoHPremium
        {
            get { return Entity == null ? null : Entity.LoHPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LoHPremium, value))
                    {
                        Entity.LoHPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoHPremium);
                }
            }
        }

        /// <summary>
        /// Independent of HmPrimaryContact; neither setter copies its value to the other.
        /// </summary>
        public string PIPrimaryContact
        {
            get { return Entity == null ? null : Entity.PIPrimaryContact; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PIPrimaryContact, value))
                    {
                        Entity.PIPrimaryContact = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PIPrimaryContact);
                }
            }
        }

        /// <summary>
        /// Held apart from HmCurrency; the two can differ, and nothing here reconciles them.
        /// </summary>
        public string PICurrency
        {
            get { return Entity == null ? null : Entity.PICurrency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PICurrency, value))
                    {
                        Entity.PICurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PICurrency);
                }
            }
        }

        public string PIRiskNo
        {
            get { return Entity == null ? null : Entity.PIRiskNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PIRiskNo, value))
                    {
                        Entity.PIRiskNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PIRiskNo);
                }
            }
        }

        public decimal? PIRDC
        {
            get { return Entity == null ? null : Entity.PIRDC; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PIRDC, value))
                    {
                        Entity.PIRDC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PIRDC);
                }
            }
        }

        /// <summary>
        /// The decimal members from here to AllOthers are not summed into PIPremium or any total;
        /// each setter writes only its own field.
        /// </summary>
        public decimal? FFO
        {
            get { return Entity == null ? null : Entity.FFO; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FFO, value))
                    {
                        Entity.FFO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FFO);
                }
            }
        }

        public decimal? Cargo
        {
            get { return Entity == null ? null : Entity.Cargo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Cargo, value))
                    {
                        Entity.Cargo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cargo);
                }
            }
        }

        public decimal? Crew
        {
            get { return Entity == null ? null : Entity.Crew; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Crew, value))
                    {
                        Entity.Crew = value;
                        AddConditionalIsDirty();
                    }
                    // this.Crew names the same member the other setters name without "this", so
                    // the raised name is "Crew".
                    RaisePropertyChanged(() => this.Crew);
                }
            }
        }

        /// <summary>
        /// A member named Property; the lambda resolves to it, so the raised name is "Property".
        /// </summary>
        public decimal? Property
        {
            get { return Entity == null ? null : Entity.Property; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Property, value))
                    {
                        Entity.Property = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Property);
                }
            }
        }

        public decimal? Passengers
        {
            get { return Entity == null ? null : Entity.Passengers; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Passengers, value))
                    {
                        Entity.Passengers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Passengers);
                }
            }
        }

        public decimal? Pollution
        {
            get { return Entity == null ? null : Entity.Pollution; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Pollution, value))
                    {
                        Entity.Pollution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Pollution);
                }
            }
        }

        public decimal? StsOperations
        {
            get { return Entity == null ? null : Entity.StsOperations; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StsOperations, value))
                    {
                        Entity.StsOperations = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsOperations);
                }
            }
        }

        public decimal? GA
        {
            get { return Entity == null ? null : Entity.GA; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GA, value))
                    {
                        Entity.GA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GA);
                }
            }
        }

        public decimal? StowawaysDiversion
        {
            get { return Entity == null ? null : Entity.StowawaysDiversion; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StowawaysDiversion, value))
                    {
                        Entity.StowawaysDiversion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StowawaysDiversion);
                }
            }
        }

        public decimal? USLJ
        {
            get { return Entity == null ? null : Entity.USLJ; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.USLJ, value))
                    {
                        Entity.USLJ = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => USLJ);
                }
            }
        }

        public decimal? AllOthers
        {
            get { return Entity == null ? null : Entity.AllOthers; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AllOthers, value))
                    {
                        Entity.AllOthers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllOthers);
                }
            }
        }

        /// <summary>
        /// Set directly; the PI figures above are not aggregated into it.
        /// </summary>
        public decimal? PIPremium
        {
            get { return Entity == null ? null : Entity.PIPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PIPremium, value))
                    {
                        Entity.PIPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PIPremium);
                }
            }
        }

        public decimal? FDD
        {
            get { return Entity == null ? null : Entity.FDD; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FDD, value))
                    {
                        Entity.FDD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FDD);
                }
            }
        }

        /// <summary>
        /// Not derived from FDD; both are plain pass-throughs.
        /// </summary>
        public decimal? FDDPremium
        {
            get { return Entity == null ? null : Entity.FDDPremium; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FDDPremium, value))
                    {
                        Entity.FDDPremium = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FDDPremium);
                }
            }
        }

        /// <summary>
        /// Null means not loaded yet, and GetClientDetail uses that as its condition to fetch.
        /// </summary>
        private CompanyEntityDetailsViewModel _clientDetail;
        /// <summary>
        /// Created on the first read of GetClientDetailCommand and reused afterwards, so every
        /// binding gets the same instance.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _getClientDetailCommand;

        /// <summary>
        /// The client company's details, loaded once by GetClientDetailCommand for the client
        /// callout.
        /// </summary>
        public CompanyEntityDetailsViewModel ClientDetail
        {
            get { return _clientDetail; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // current one.
            set { Set(() => ClientDetail, ref _clientDetail, value); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand GetClientDetailCommand
        {
            // No CanExecute delegate is supplied, so the command is always enabled; the guard
            // lives inside GetClientDetail.
            get { return _getClientDetailCommand ?? (_getClientDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetClientDetail)); }
        }

        private void GetClientDetail()
        {
            // Skips when a detail is already present or the id is null, "" or only spaces.
            // Example: with ClientCmpId "12" and no detail a fetch starts; a call after that fetch
            // has succeeded does nothing.
            if (ClientDetail == null && !string.IsNullOrWhiteSpace(ClientCmpId))
            {
                // The task is discarded so the command returns at once, and the result arrives
                // later through ClientDetail. Until then ClientDetail is still null, so another
                // invocation starts another fetch.
                _ = GetClientDetailAsync();
            }
        }

        private async System.Threading.Tasks.Task GetClientDetailAsync()
        {
            // Stays null if the request is canceled, so the assignment at the end is skipped and a
            // later command run can try again.
            EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails company = null;
            // Paired with RemoveIsBusy in finally, so the busy state is undone on success, on
            // cancellation and on any other exception.
            AddIsBusy();
            try
            {
                // The current token is released before a new one is created, in that order, so
                // this request runs under a fresh token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // ClientCmpId is read at this moment; a change made while awaiting does not affect
                // this request.
                company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ClientCmpId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs before the result is wrapped, so the busy state is cleared before
                // ClientDetail changes.
                RemoveIsBusy();
            }

            // A null result, from cancellation or from the service, leaves ClientDetail unset.
            if (company != null)
            {
                // Assigned through the ClientDetail setter, which raises PropertyChanged so the
                // callout binding picks up the result.
                ClientDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
            }
        }



        /// <summary>
        /// Creates a fresh entity for the wrapper, passes true where the other constructor passes
        /// false, and calls OnInitialised once the base constructor has finished.
        /// </summary>
        public VesselInsuranceDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInsuranceDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public override void Cleanup()
        {
            /// Perform To Cleanup all the Property which are External ViewModels
            /// and disposable objects before entity wrapper base class cleanup
            if (this.ClientDetail != null)
            {
                // The child is cleaned while this wrapper still holds it, so its resources are
                // released before the reference is dropped.
                this.ClientDetail.Cleanup();
                // Going through the setter raises PropertyChanged for ClientDetail. Afterwards
                // GetClientDetail would fetch again, because its null check passes.
                this.ClientDetail = null;
            }
            base.Cleanup();
        }
    }
}
