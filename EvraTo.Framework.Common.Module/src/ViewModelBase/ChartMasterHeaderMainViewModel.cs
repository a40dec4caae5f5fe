/*
 * Wraps one account header entity for data binding, exposing its raw fields plus two enum views,
 * UsedBy and VesselChartType, which are decoded from and encoded back into AccountingCompanyType
 * and ChartType through EnumsHelper key values. Because those enum getters re-read the entity
 * fields every time, their backing fields only drive change detection. Changing UsedBy reports to
 * an owner callback whether the header now belongs to a vessel. The constructor taking that
 * callback also registers validation rules, one of which asks for a vessel type only when UsedBy
 * is Vessel.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using System;
using System.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.UserIdentity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Properties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Resource.Module;
using GalaSoft.MvvmLight.Command;
using System.Windows;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents a Header which groups by a Header element
    /// </summary>
    public partial class ChartMasterHeaderMainViewModel : BaseEntityWrapper<ChartMasterHeaderMain>
    {
        /// <summary>
        /// Receives true when UsedBy becomes Vessel and false otherwise. Only the constructor that
        /// takes onUsedByChanged sets it, and the UsedBy setter calls it directly, so that
        /// constructor must have been used before UsedBy is assigned.
        /// </summary>
        private System.Action<bool> _onUsedByChanged;
        /// <summary>
        /// Last value assigned through UsedBy, which Set compares against to decide whether a
        /// change happened; the getter ignores it.
        /// </summary>
        private AccountUsedBy _usedBy;
        /// <summary>
        /// Last value assigned through VesselChartType, used only by Set for change detection; the
        /// getter reads ChartType instead.
        /// </summary>
        private EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute? _vesselType;

        public string AccountingCompanyType
        {
            get { return Entity != null ? Entity.AccountingCompanyType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyType, value))
                    {
                        Entity.AccountingCompanyType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyType);
                }
            }
        }
        public string ChartDescription
        {
            get { return Entity != null ? Entity.ChartDescription : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }
        public string ChartType
        {
            get { return Entity != null ? Entity.ChartType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartType, value))
                    {
                        Entity.ChartType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartType);
                }
            }
        }
        public string CmhId
        {
            get { return Entity != null ? Entity.CmhId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmhId, value))
                    {
                        Entity.CmhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmhId);
                }
            }
        }
        public bool? IsDeleted
        {
            // With no Entity this returns null rather than false.
            get { return Entity == null ? default(bool?) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Identity is CmhId alone, so headers with equal CmhId match whatever their other fields
        /// hold; vm must not be null.
        /// </summary>
        public bool Equals(ChartMasterHeaderMainViewModel vm)
        {
            return Equals(vm.CmhId, CmhId);
        }




        public AccountUsedBy UsedBy
        {
            get
            {
                // An empty or whitespace AccountingCompanyType maps to None; otherwise EnumsHelper
                // turns the stored key into an enum item name, which Enum.Parse converts.
                if (string.IsNullOrWhiteSpace(AccountingCompanyType))
                    return AccountUsedBy.None;
                return (AccountUsedBy)Enum.Parse(typeof(AccountUsedBy), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountUsedBy), AccountingCompanyType));
            }
            set
            {
                // Set compares against _usedBy rather than the entity: right after construction
                // _usedBy is None, so assigning Vessel counts as a change even if the entity
                // already holds the vessel key, while assigning None writes nothing. On a change,
                // the enum's key value goes to AccountingCompanyType, which marks the wrapper
                // dirty and raises its own notification.
                if (Set(() => UsedBy, ref _usedBy, value))
                {
                    AccountingCompanyType = EnumsHelper.GetKeyValue(value);
                    _onUsedByChanged(value == AccountUsedBy.Vessel);
                }
            }
        }


        public EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute? VesselChartType
        {
            get
            {
                // Mirrors UsedBy: a blank ChartType means no vessel type, otherwise the stored key
                // is mapped to an item name and parsed.
                if (string.IsNullOrWhiteSpace(ChartType))
                    return null;
                return (EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute), EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.VesselTypeAttribute), ChartType));
            }
            set
            {
                // A null value clears ChartType; re-assigning an unchanged vessel type writes the
                // same key again, so the stored chart type stays.
                Set(() => VesselChartType, ref _vesselType, value);
                if (value.HasValue)
                {
                    ChartType = EnumsHelper.GetKeyValue(value.Value);
                }
                else
                {
                    ChartType = null;
                }



            }
        }
        /// <summary>
        /// Wraps a loaded header.
        /// </summary>
        public ChartMasterHeaderMainViewModel(ChartMasterHeaderMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the other constructor with isStartMarkingDirty false, then starts _usedBy at
        /// None and registers the rules; that other constructor on its own leaves the callback
        /// unset and adds no rules.
        /// </summary>
        public ChartMasterHeaderMainViewModel(INavigationContext context, ChartMasterHeaderMain entity, System.Action<bool> onUsedByChanged) : this(entity, context, false)
        {
            _usedBy = AccountUsedBy.None;
            _onUsedByChanged = onUsedByChanged;
            AddValidationRules();
        }

        private void AddValidationRules()
        {
            // Each rule reads the live entity through the getters, so it reflects edits made
            // through either the raw fields or the enum properties, and the guards stop a rule
            // being added twice.
            if (!ValidationRules.ContainsKey("ChartDescription"))
            {
                ValidationRules.Add("ChartDescription", () => string.IsNullOrWhiteSpace(ChartDescription) ? "Description is missing." : null);
            }

            if (!ValidationRules.ContainsKey("UsedBy"))
            {
                ValidationRules.Add("UsedBy", () => UsedBy == AccountUsedBy.None ? "Evrato is missing." : null);
            }

            if (!ValidationRules.ContainsKey("VesselChartType"))
            {
                // Example: with UsedBy Vessel and a blank ChartType this rule fails; with any
                // other UsedBy it passes whatever ChartType holds.
                ValidationRules.Add("VesselChartType", () => UsedBy == AccountUsedBy.Vessel && !VesselChartType.HasValue ? "Vessel type is missing." : null);
            }
        }
    }
}
