/*
 * Wraps a VesselCharacteristicDetails entity and exposes each of its fields as a bindable
 * property, so a view edits the entity directly through this wrapper. Every setter follows the
 * same path: it passes the incoming value by reference to a partial Changing hook, which may
 * replace it. If the result differs from the stored field, the setter writes it, asks the base
 * class for a conditional dirty mark and calls the partial Changed hook. PropertyChanged is then
 * raised either way. When Entity is null, getters return null and setters do nothing, including
 * raising no event.
 */
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselCharacteristicDetailsViewModel : BaseEntityWrapper<VesselCharacteristicDetails>
    {
        #region Properties
        /// <summary>
        /// Reads and writes straight through to Entity.VesId, with no copy held in the wrapper, so
        /// the entity always holds the current edit.
        /// </summary>
        public string VesId
        {
            get
            {
                // With no wrapped entity the getter yields null, so a bound field shows empty
                // rather than throwing.
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                // Without an entity the assignment is silently dropped and no PropertyChanged is
                // raised, so a binding keeps showing the null the getter returns.
                if (Entity != null)
                {
                    // The hook gets the value by ref, so it can replace the input before the
                    // comparison below; whatever it leaves in value is what gets compared and
                    // stored.
                    OnVesIdChanging(ref value);
                    // Strings compare by exact content, so "AB1" and "ab1" count as different and
                    // trigger a write, while reassigning the same text skips the write, the dirty
                    // mark and the Changed hook.
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // Runs only on a real change and after the field is written; whether the
                        // wrapper actually becomes dirty is decided by the base class.
                        AddConditionalIsDirty();
                        // Runs after the store and the dirty mark, so code in the hook already
                        // sees the new value on Entity.
                        OnVesIdChanged();
                    }
                    // Raised even when nothing changed, so if the Changing hook turned the user's
                    // input back into the stored value, bindings still refresh and show the stored
                    // value instead of the typed one.
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        /// <summary>
        /// Follows the same string pattern as VesId; no field in this class sets another, so the
        /// two IDs change independently.
        /// </summary>
        public string VcsId
        {
            get
            {
                return Entity == null ? null : Entity.VcsId;
            }
            set
            {
                if (Entity != null)
                {
                    // Same ref hook as the other setters, so any trimming or normalising of the ID
                    // belongs in that hook, before the comparison.
                    OnVcsIdChanging(ref value);
                    if (!Equals(Entity.VcsId, value))
                    {
                        Entity.VcsId = value;
                        AddConditionalIsDirty();
                        OnVcsIdChanged();
                    }
                    RaisePropertyChanged(() => VcsId);
                }
            }
        }
        /// <summary>
        /// Nullable int, so clearing the field stores null instead of zero; going from 12 to null
        /// counts as a change and marks the wrapper dirty.
        /// </summary>
        public int? VcsServiceSpeed
        {
            get
            {
                // default(int?) is null, which matches what the entity's own field holds when no
                // value has been set.
                return Entity == null ? default(int?) : Entity.VcsServiceSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsServiceSpeedChanging(ref value);
                    // Nullable values compare by value: 12 and 12 are equal and skip the write,
                    // null and null are equal, and null against 0 differ.
                    if (!Equals(Entity.VcsServiceSpeed, value))
                    {
                        Entity.VcsServiceSpeed = value;
                        AddConditionalIsDirty();
                        OnVcsServiceSpeedChanged();
                    }
                    RaisePropertyChanged(() => VcsServiceSpeed);
                }
            }
        }
        /// <summary>
        /// Whole-number field; it has no side effect on the decimal VcsNewDailyFuelConsump below.
        /// </summary>
        public int? VcsDailyFuelConsump
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsDailyFuelConsump;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsDailyFuelConsumpChanging(ref value);
                    if (!Equals(Entity.VcsDailyFuelConsump, value))
                    {
                        Entity.VcsDailyFuelConsump = value;
                        AddConditionalIsDirty();
                        OnVcsDailyFuelConsumpChanged();
                    }
                    // Raised after the hooks have run, so listeners read the final stored value.
                    RaisePropertyChanged(() => VcsDailyFuelConsump);
                }
            }
        }
        /// <summary>
        /// Integer field kept apart from the decimal VcsNewMcr; updating one never changes the
        /// other.
        /// </summary>
        public int? VcsMcr
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsMcr;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsMcrChanging(ref value);
                    if (!Equals(Entity.VcsMcr, value))
                    {
                        Entity.VcsMcr = value;
                        AddConditionalIsDirty();
                        OnVcsMcrChanged();
                    }
                    RaisePropertyChanged(() => VcsMcr);
                }
            }
        }
        /// <summary>
        /// Same int? pattern; the Changing hook is the only place in this class where an input
        /// could be checked or coerced before it is stored.
        /// </summary>
        public int? VcsMcrrevolution
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsMcrrevolution;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsMcrrevolutionChanging(ref value);
                    if (!Equals(Entity.VcsMcrrevolution, value))
                    {
                        Entity.VcsMcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsMcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsMcrrevolution);
                }
            }
        }
        /// <summary>
        /// Integer field, independent of VcsNewNcr.
        /// </summary>
        public int? VcsNcr
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsNcr;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNcrChanging(ref value);
                    if (!Equals(Entity.VcsNcr, value))
                    {
                        Entity.VcsNcr = value;
                        AddConditionalIsDirty();
                        OnVcsNcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNcr);
                }
            }
        }
        /// <summary>
        /// Integer field, independent of VcsNewNcrrevolution.
        /// </summary>
        public int? VcsNcrrevolution
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsNcrrevolution;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNcrrevolutionChanging(ref value);
                    if (!Equals(Entity.VcsNcrrevolution, value))
                    {
                        Entity.VcsNcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNcrrevolution);
                }
            }
        }
        /// <summary>
        /// Integer field, independent of VcsNewElectricalLoad.
        /// </summary>
        public int? VcsElectricalLoad
        {
            get
            {
                return Entity == null ? default(int?) : Entity.VcsElectricalLoad;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsElectricalLoadChanging(ref value);
                    if (!Equals(Entity.VcsElectricalLoad, value))
                    {
                        Entity.VcsElectricalLoad = value;
                        AddConditionalIsDirty();
                        OnVcsElectricalLoadChanged();
                    }
                    RaisePropertyChanged(() => VcsElectricalLoad);
                }
            }
        }
        /// <summary>
        /// First decimal? field. Decimals compare by numeric value, so assigning 2.50 over a stored
        /// 2.5 is treated as equal: nothing is written, the entity keeps 2.5 and the wrapper is not
        /// dirtied.
        /// </summary>
        public decimal? VcsOilyWaterSeparator
        {
            get
            {
                // default(decimal?) is null, so an absent entity reads as no value, not as 0.
                return Entity == null ? default(decimal?) : Entity.VcsOilyWaterSeparator;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsOilyWaterSeparatorChanging(ref value);
                    // Because 0 and 0.00 are equal here, a value that differs only in trailing
                    // zeros never reaches the entity.
                    if (!Equals(Entity.VcsOilyWaterSeparator, value))
                    {
                        Entity.VcsOilyWaterSeparator = value;
                        AddConditionalIsDirty();
                        OnVcsOilyWaterSeparatorChanged();
                    }
                    RaisePropertyChanged(() => VcsOilyWaterSeparator);
                }
            }
        }
        /// <summary>
        /// Same decimal? pattern as VcsOilyWaterSeparator.
        /// </summary>
        public decimal? VcsIncinerator
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsIncinerator;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsIncineratorChanging(ref value);
                    if (!Equals(Entity.VcsIncinerator, value))
                    {
                        Entity.VcsIncinerator = value;
                        AddConditionalIsDirty();
                        OnVcsIncineratorChanged();
                    }
                    RaisePropertyChanged(() => VcsIncinerator);
                }
            }
        }
        /// <summary>
        /// String field; an empty string and null are different values here, so replacing null with
        /// "" marks the wrapper dirty.
        /// </summary>
        public string VcsVesProfileType
        {
            get
            {
                return Entity == null ? null : Entity.VcsVesProfileType;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsVesProfileTypeChanging(ref value);
                    // Exact content comparison, as in VesId.
                    if (!Equals(Entity.VcsVesProfileType, value))
                    {
                        Entity.VcsVesProfileType = value;
                        AddConditionalIsDirty();
                        OnVcsVesProfileTypeChanged();
                    }
                    RaisePropertyChanged(() => VcsVesProfileType);
                }
            }
        }
        /// <summary>
        /// Same decimal? pattern; a null input clears the field.
        /// </summary>
        public decimal? VcsOdme
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsOdme;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsOdmeChanging(ref value);
                    if (!Equals(Entity.VcsOdme, value))
                    {
                        Entity.VcsOdme = value;
                        AddConditionalIsDirty();
                        OnVcsOdmeChanged();
                    }
                    RaisePropertyChanged(() => VcsOdme);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsMcr.
        /// </summary>
        public decimal? VcsNewMcr
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewMcr;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewMcrChanging(ref value);
                    if (!Equals(Entity.VcsNewMcr, value))
                    {
                        Entity.VcsNewMcr = value;
                        AddConditionalIsDirty();
                        OnVcsNewMcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNewMcr);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsMcrrevolution.
        /// </summary>
        public decimal? VcsNewMcrrevolution
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewMcrrevolution;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewMcrrevolutionChanging(ref value);
                    if (!Equals(Entity.VcsNewMcrrevolution, value))
                    {
                        Entity.VcsNewMcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNewMcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNewMcrrevolution);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsNcr.
        /// </summary>
        public decimal? VcsNewNcr
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewNcr;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewNcrChanging(ref value);
                    if (!Equals(Entity.VcsNewNcr, value))
                    {
                        Entity.VcsNewNcr = value;
                        AddConditionalIsDirty();
                        OnVcsNewNcrChanged();
                    }
                    RaisePropertyChanged(() => VcsNewNcr);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsNcrrevolution.
        /// </summary>
        public decimal? VcsNewNcrrevolution
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewNcrrevolution;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewNcrrevolutionChanging(ref value);
                    if (!Equals(Entity.VcsNewNcrrevolution, value))
                    {
                        Entity.VcsNewNcrrevolution = value;
                        AddConditionalIsDirty();
                        OnVcsNewNcrrevolutionChanged();
                    }
                    RaisePropertyChanged(() => VcsNewNcrrevolution);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsElectricalLoad.
        /// </summary>
        public decimal? VcsNewElectricalLoad
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewElectricalLoad;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewElectricalLoadChanging(ref value);
                    if (!Equals(Entity.VcsNewElectricalLoad, value))
                    {
                        Entity.VcsNewElectricalLoad = value;
                        AddConditionalIsDirty();
                        OnVcsNewElectricalLoadChanged();
                    }
                    RaisePropertyChanged(() => VcsNewElectricalLoad);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsServiceSpeed.
        /// </summary>
        public decimal? VcsNewServiceSpeed
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewServiceSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewServiceSpeedChanging(ref value);
                    if (!Equals(Entity.VcsNewServiceSpeed, value))
                    {
                        Entity.VcsNewServiceSpeed = value;
                        AddConditionalIsDirty();
                        OnVcsNewServiceSpeedChanged();
                    }
                    RaisePropertyChanged(() => VcsNewServiceSpeed);
                }
            }
        }
        /// <summary>
        /// Decimal field, independent of the integer VcsDailyFuelConsump.
        /// </summary>
        public decimal? VcsNewDailyFuelConsump
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsNewDailyFuelConsump;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsNewDailyFuelConsumpChanging(ref value);
                    if (!Equals(Entity.VcsNewDailyFuelConsump, value))
                    {
                        Entity.VcsNewDailyFuelConsump = value;
                        AddConditionalIsDirty();
                        OnVcsNewDailyFuelConsumpChanged();
                    }
                    RaisePropertyChanged(() => VcsNewDailyFuelConsump);
                }
            }
        }
        /// <summary>
        /// Same decimal? pattern; no derived value is computed from other fields here.
        /// </summary>
        public decimal? VcsEnergyEfficiencyDesignIndex
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsEnergyEfficiencyDesignIndex;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsEnergyEfficiencyDesignIndexChanging(ref value);
                    if (!Equals(Entity.VcsEnergyEfficiencyDesignIndex, value))
                    {
                        Entity.VcsEnergyEfficiencyDesignIndex = value;
                        AddConditionalIsDirty();
                        OnVcsEnergyEfficiencyDesignIndexChanged();
                    }
                    RaisePropertyChanged(() => VcsEnergyEfficiencyDesignIndex);
                }
            }
        }
        /// <summary>
        /// Same decimal? pattern, stored as given after the Changing hook.
        /// </summary>
        public decimal? VcsEexi
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsEexi;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsEexiChanging(ref value);
                    if (!Equals(Entity.VcsEexi, value))
                    {
                        Entity.VcsEexi = value;
                        AddConditionalIsDirty();
                        OnVcsEexiChanged();
                    }
                    RaisePropertyChanged(() => VcsEexi);
                }
            }
        }
        /// <summary>
        /// Last wrapped field; it follows the same guard, hook, compare, dirty and notify order as
        /// every other property.
        /// </summary>
        public decimal? VcsShipAtBerth
        {
            get
            {
                return Entity == null ? default(decimal?) : Entity.VcsShipAtBerth;
            }
            set
            {
                if (Entity != null)
                {
                    OnVcsShipAtBerthChanging(ref value);
                    if (!Equals(Entity.VcsShipAtBerth, value))
                    {
                        Entity.VcsShipAtBerth = value;
                        AddConditionalIsDirty();
                        OnVcsShipAtBerthChanged();
                    }
                    RaisePropertyChanged(() => VcsShipAtBerth);
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates and wraps a fresh entity, so the properties work right away and are never in the
        /// null-entity state at the start. Compared with the entity-taking constructor below, it
        /// passes true instead of false as the third base argument and also calls OnCreated.
        /// </summary>
        public VesselCharacteristicDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCharacteristicDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only for newly created entities and before OnInitialised, so creation
            // defaults are in place when initialisation runs.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public VesselCharacteristicDetailsViewModel(VesselCharacteristicDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity without copying it, so edits through this wrapper change that
        /// same object. OnCreated is not called here because the entity was not created by this
        /// wrapper.
        /// </summary>
        public VesselCharacteristicDetailsViewModel(VesselCharacteristicDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Partial hooks called by the setters above. Each Changing hook gets the value by ref and
        /// may replace it, and each Changed hook runs only after a real change. If no part of the
        /// class implements a hook, the language drops the call together with its argument
        /// evaluation.
        /// </summary>
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVcsIdChanging(ref string value);
        partial void OnVcsIdChanged();
        partial void OnVcsServiceSpeedChanging(ref int? value);
        partial void OnVcsServiceSpeedChanged();
        partial void OnVcsDailyFuelConsumpChanging(ref int? value);
        partial void OnVcsDailyFuelConsumpChanged();
        partial void OnVcsMcrChanging(ref int? value);
        partial void OnVcsMcrChanged();
        partial void OnVcsMcrrevolutionChanging(ref int? value);
        partial void OnVcsMcrrevolutionChanged();
        partial void OnVcsNcrChanging(ref int? value);
        partial void OnVcsNcrChanged();
        partial void OnVcsNcrrevolutionChanging(ref int? value);
        partial void OnVcsNcrrevolutionChanged();
        partial void OnVcsElectricalLoadChanging(ref int? value);
        partial void OnVcsElectricalLoadChanged();
        partial void OnVcsOilyWaterSeparatorChanging(ref decimal? value);
        partial void OnVcsOilyWaterSeparatorChanged();
        partial void OnVcsIncineratorChanging(ref decimal? value);
        partial void OnVcsIncineratorChanged();
        /// <summary>
        /// Declared with ref string to match the VcsVesProfileType setter.
        /// </summary>
        partial void OnVcsVesProfileTypeChanging(ref string value);
        partial void OnVcsVesProfileTypeChanged();
        partial void OnVcsOdmeChanging(ref decimal? value);
        partial void OnVcsOdmeChanged();
        partial void OnVcsNewMcrChanging(ref decimal? value);
        partial void OnVcsNewMcrChanged();
        partial void OnVcsNewMcrrevolutionChanging(ref decimal? value);
        partial void OnVcsNewMcrrevolutionChanged();
        partial void OnVcsNewNcrChanging(ref decimal? value);
        partial void OnVcsNewNcrChanged();
        partial void OnVcsNewNcrrevolutionChanging(ref decimal? value);
        partial void OnVcsNewNcrrevolutionChanged();
        partial void OnVcsNewElectricalLoadChanging(ref decimal? value);
        partial void OnVcsNewElectricalLoadChanged();
        partial void OnVcsNewServiceSpeedChanging(ref decimal? value);
        partial void OnVcsNewServiceSpeedChanged();
        partial void OnVcsNewDailyFuelConsumpChanging(ref decimal? value);
        partial void OnVcsNewDailyFuelConsumpChanged();
        partial void OnVcsEnergyEfficiencyDesignIndexChanging(ref decimal? value);
        partial void OnVcsEnergyEfficiencyDesignIndexChanged();
        partial void OnVcsEexiChanging(ref decimal? value);
        partial void OnVcsEexiChanged();
        /// <summary>
        /// Last hook pair, for VcsShipAtBerth.
        /// </summary>
        partial void OnVcsShipAtBerthChanging(ref decimal? value);
        partial void OnVcsShipAtBerthChanged();
    }
}
