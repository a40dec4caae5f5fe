/*
 * Wraps a vessel's procurement profile entity so each of its fields can be bound, edited and
 * tracked for changes. Every setter runs the same sequence while an entity exists. First a
 * changing hook may rewrite the incoming value by ref. Equals then compares the result with the
 * entity, and only a real difference leads to the entity write, the AddConditionalIsDirty call and
 * the changed hook. A property-changed notification follows in every case where an entity exists.
 * One constructor builds a new empty entity and runs OnCreated then OnInitialised, while the two
 * entity-taking constructors wrap a supplied entity and run neither.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselManagementProcurementProfileResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<VesselManagementProcurementProfileResponse>
    {
        /// <summary>
        /// Wraps a vessel's purchasing profile entity for binding. Every property follows one
        /// pattern: reads return null while Entity is null, and writes are dropped silently in that
        /// case, so nothing set before an entity exists is kept.
        /// </summary>
        public string CoyId
        {
            // With no entity the getter yields null, so a bound control shows empty rather than
            // throwing.
            get { return Entity != null ? Entity.CoyId : null; }
            // A write made while Entity is null skips even the changing hook, so a hook never sees
            // or rewrites a value that is then thrown away.
            set
            {
                if (Entity != null)
                {
                    // The changing hook gets the value by ref and may replace it before the
                    // comparison, so the stored value and the notification reflect the hook's
                    // result, not the raw input.
                    OnCoyIdChanging(ref value);

                    // Equals handles nulls on both sides, so setting null over null, or "A" over
                    // "A", stores nothing, raises no dirty mark and skips the changed hook.
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        // Dirty marking happens only on a real change, so rebinding identical
                        // values does not flag the profile as edited.
                        AddConditionalIsDirty();
                        // The changed hook runs after the entity is updated, so it sees the new
                        // value.
                        OnCoyIdChanged();
                    }

                    // The notification is raised even when the value did not change, which lets
                    // the view pick up a value the changing hook rewrote back to the current one.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Same pattern as CoyId; string comparison through Equals is ordinal and case-sensitive,
        /// so changing "v1" to "V1" counts as a change, stores the new text and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // Whatever this hook leaves in value is what gets compared next, so a hook
                    // that rewrites the input to the current value turns the write into a
                    // notification with no store and no dirty call.
                    OnVesselIdChanging(ref value);

                    // The comparison is against the entity's current value, not against the value
                    // first loaded, so editing "A" to "B" and back to "A" runs the store, dirty
                    // call and changed hook twice.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Called after the entity is written and before the changed hook, so any
                        // state it consults already holds the new value.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    // Raised after the changed hook, so a view refreshing on this notification
                    // sees any side effects that hook produced.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Setting null over a stored "X" is a change: Equals("X", null) is false, so null is
        /// stored, AddConditionalIsDirty is called and the changed hook runs.
        /// </summary>
        public string RespOffice
        {
            get { return Entity != null ? Entity.RespOffice : null; }
            set
            {
                if (Entity != null)
                {
                    OnRespOfficeChanging(ref value);

                    if (!Equals(Entity.RespOffice, value))
                    {
                        Entity.RespOffice = value;
                        AddConditionalIsDirty();
                        OnRespOfficeChanged();
                    }

                    RaisePropertyChanged(() => RespOffice);
                }
            }
        }

        /// <summary>
        /// Null and the empty string are distinct here: Equals(null, "") is false, so a cleared
        /// text box that yields "" over a stored null counts as a change and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string TechFleet
        {
            get { return Entity != null ? Entity.TechFleet : null; }
            set
            {
                if (Entity != null)
                {
                    OnTechFleetChanging(ref value);

                    if (!Equals(Entity.TechFleet, value))
                    {
                        Entity.TechFleet = value;
                        AddConditionalIsDirty();
                        OnTechFleetChanged();
                    }

                    RaisePropertyChanged(() => TechFleet);
                }
            }
        }

        /// <summary>
        /// Nullable flags keep three states; null means the entity holds no value, distinct from
        /// false.
        /// </summary>
        public bool? IsSplitOrder
        {
            // The cast to bool? is needed so both branches of the conditional share a nullable
            // type.
            get { return Entity != null ? Entity.IsSplitOrder : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsSplitOrderChanging(ref value);

                    // Both bool? values are boxed for Equals, and a null Nullable boxes to a null
                    // reference. Null over null is therefore equal, while false over null is a
                    // change that stores false.
                    if (!Equals(Entity.IsSplitOrder, value))
                    {
                        Entity.IsSplitOrder = value;
                        AddConditionalIsDirty();
                        OnIsSplitOrderChanged();
                    }

                    RaisePropertyChanged(() => IsSplitOrder);
                }
            }
        }

        /// <summary>
        /// As with the other flags, toggling true to false and back to true is two separate
        /// changes, each with its own entity write, dirty call and changed hook, because only the
        /// current entity value is compared.
        /// </summary>
        public bool? IsExcludeOpex
        {
            get { return Entity != null ? Entity.IsExcludeOpex : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsExcludeOpexChanging(ref value);

                    if (!Equals(Entity.IsExcludeOpex, value))
                    {
                        Entity.IsExcludeOpex = value;
                        AddConditionalIsDirty();
                        OnIsExcludeOpexChanged();
                    }

                    RaisePropertyChanged(() => IsExcludeOpex);
                }
            }
        }

        /// <summary>
        /// Any of the three states can be written: true, false or null; null is stored as given and
        /// not coerced to false.
        /// </summary>
        public bool? IsMarketplace
        {
            get { return Entity != null ? Entity.IsMarketplace : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsMarketplaceChanging(ref value);

                    if (!Equals(Entity.IsMarketplace, value))
                    {
                        Entity.IsMarketplace = value;
                        AddConditionalIsDirty();
                        OnIsMarketplaceChanged();
                    }

                    RaisePropertyChanged(() => IsMarketplace);
                }
            }
        }

        /// <summary>
        /// Nothing in this setter touches PortName, so a matching name is kept in step only by the
        /// caller or by the changed hook.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPortIdChanging(ref value);

                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                        OnPortIdChanged();
                    }

                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        /// <summary>
        /// Independent of PortId: writing a name alone leaves the id as it was, and each of the two
        /// setters calls AddConditionalIsDirty on its own.
        /// </summary>
        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    OnPortNameChanging(ref value);

                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                        OnPortNameChanged();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// No format or length check is made; any string, including blank or whitespace text, is
        /// stored as given unless the changing hook rewrites it.
        /// </summary>
        public string CntId
        {
            get { return Entity != null ? Entity.CntId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCntIdChanging(ref value);

                    if (!Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                        OnCntIdChanged();
                    }

                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        /// <summary>
        /// Nothing here updates CmpName; the id and the name are compared, stored and notified
        /// separately.
        /// </summary>
        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCmpIdChanging(ref value);

                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                        OnCmpIdChanged();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Written independently of CmpId, so setting only the name leaves the id unchanged on the
        /// entity.
        /// </summary>
        public string CmpName
        {
            get { return Entity != null ? Entity.CmpName : null; }
            set
            {
                if (Entity != null)
                {
                    OnCmpNameChanging(ref value);

                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                        OnCmpNameChanged();
                    }

                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        /// <summary>
        /// Null over true is a change: Equals(true, null) is false, so null is stored and the
        /// changed hook runs.
        /// </summary>
        public bool? IsWarehouseAutomation
        {
            get { return Entity != null ? Entity.IsWarehouseAutomation : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsWarehouseAutomationChanging(ref value);

                    if (!Equals(Entity.IsWarehouseAutomation, value))
                    {
                        Entity.IsWarehouseAutomation = value;
                        AddConditionalIsDirty();
                        OnIsWarehouseAutomationChanged();
                    }

                    RaisePropertyChanged(() => IsWarehouseAutomation);
                }
            }
        }

        /// <summary>
        /// Separate from PortId; equal values in the two properties are allowed and stored, since
        /// neither setter compares against the other.
        /// </summary>
        public string SecondaryPortId
        {
            get { return Entity != null ? Entity.SecondaryPortId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSecondaryPortIdChanging(ref value);

                    if (!Equals(Entity.SecondaryPortId, value))
                    {
                        Entity.SecondaryPortId = value;
                        AddConditionalIsDirty();
                        OnSecondaryPortIdChanged();
                    }

                    RaisePropertyChanged(() => SecondaryPortId);
                }
            }
        }

        /// <summary>
        /// Independent of SecondaryPortId, so renaming here does not alter the stored id.
        /// </summary>
        public string SecondaryPortName
        {
            get { return Entity != null ? Entity.SecondaryPortName : null; }
            set
            {
                if (Entity != null)
                {
                    OnSecondaryPortNameChanging(ref value);

                    if (!Equals(Entity.SecondaryPortName, value))
                    {
                        Entity.SecondaryPortName = value;
                        AddConditionalIsDirty();
                        OnSecondaryPortNameChanged();
                    }

                    RaisePropertyChanged(() => SecondaryPortName);
                }
            }
        }

        /// <summary>
        /// A null supply period stays null; no default such as zero is substituted.
        /// </summary>
        public int? SupplyPeriod
        {
            get { return Entity != null ? Entity.SupplyPeriod : null; }
            set
            {
                if (Entity != null)
                {
                    OnSupplyPeriodChanging(ref value);

                    // Equals on int? compares the boxed ints. So 7 over 7 is no change, while 7
                    // over null or 0 over null is a change. No range check is made, and a negative
                    // value is stored as given unless the changing hook rewrites it.
                    if (!Equals(Entity.SupplyPeriod, value))
                    {
                        Entity.SupplyPeriod = value;
                        AddConditionalIsDirty();
                        OnSupplyPeriodChanged();
                    }

                    RaisePropertyChanged(() => SupplyPeriod);
                }
            }
        }

        /// <summary>
        /// Equals on DateTime? compares the full value including time of day, so a date picked
        /// again with a different time counts as a change.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);

                    // DateTime equality compares ticks only and ignores Kind, so the same clock
                    // reading with Utc instead of Local counts as no change and leaves the entity
                    // untouched.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Compared and stored on its own; nothing here relates it to CntId or the secondary port
        /// fields.
        /// </summary>
        public string SecondaryCntId
        {
            get { return Entity != null ? Entity.SecondaryCntId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSecondaryCntIdChanging(ref value);

                    if (!Equals(Entity.SecondaryCntId, value))
                    {
                        Entity.SecondaryCntId = value;
                        AddConditionalIsDirty();
                        OnSecondaryCntIdChanged();
                    }

                    RaisePropertyChanged(() => SecondaryCntId);
                }
            }
        }

        /// <summary>
        /// Empty and whitespace strings are kept as distinct values, so "" over null and " " over
        /// "" both count as changes.
        /// </summary>
        public string Client
        {
            get { return Entity != null ? Entity.Client : null; }
            set
            {
                if (Entity != null)
                {
                    OnClientChanging(ref value);

                    if (!Equals(Entity.Client, value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                        OnClientChanged();
                    }

                    RaisePropertyChanged(() => Client);
                }
            }
        }

        /// <summary>
        /// The id and its description below are separate fields; setting the id does not look up or
        /// refresh SparePartPrefDesc.
        /// </summary>
        public string SparePartPrefId
        {
            get { return Entity != null ? Entity.SparePartPrefId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSparePartPrefIdChanging(ref value);

                    if (!Equals(Entity.SparePartPrefId, value))
                    {
                        Entity.SparePartPrefId = value;
                        AddConditionalIsDirty();
                        OnSparePartPrefIdChanged();
                    }

                    RaisePropertyChanged(() => SparePartPrefId);
                }
            }
        }

        /// <summary>
        /// Stored as given; nothing here checks it against SparePartPrefId.
        /// </summary>
        public string SparePartPrefDesc
        {
            get { return Entity != null ? Entity.SparePartPrefDesc : null; }
            set
            {
                if (Entity != null)
                {
                    OnSparePartPrefDescChanging(ref value);

                    if (!Equals(Entity.SparePartPrefDesc, value))
                    {
                        Entity.SparePartPrefDesc = value;
                        AddConditionalIsDirty();
                        OnSparePartPrefDescChanged();
                    }

                    RaisePropertyChanged(() => SparePartPrefDesc);
                }
            }
        }

        /// <summary>
        /// Like the spare part preference, the id and its description are written by independent
        /// setters.
        /// </summary>
        public string ConsumablePrefId
        {
            get { return Entity != null ? Entity.ConsumablePrefId : null; }
            set
            {
                if (Entity != null)
                {
                    OnConsumablePrefIdChanging(ref value);

                    if (!Equals(Entity.ConsumablePrefId, value))
                    {
                        Entity.ConsumablePrefId = value;
                        AddConditionalIsDirty();
                        OnConsumablePrefIdChanged();
                    }

                    RaisePropertyChanged(() => ConsumablePrefId);
                }
            }
        }

        /// <summary>
        /// Independent of ConsumablePrefId; writing only the description leaves the id untouched.
        /// </summary>
        public string ConsumablePrefDesc
        {
            get { return Entity != null ? Entity.ConsumablePrefDesc : null; }
            set
            {
                if (Entity != null)
                {
                    OnConsumablePrefDescChanging(ref value);

                    if (!Equals(Entity.ConsumablePrefDesc, value))
                    {
                        Entity.ConsumablePrefDesc = value;
                        AddConditionalIsDirty();
                        OnConsumablePrefDescChanged();
                    }

                    RaisePropertyChanged(() => ConsumablePrefDesc);
                }
            }
        }

        /// <summary>
        /// Null is kept as a third state, so a profile loaded with null here stays null until a
        /// caller writes true or false.
        /// </summary>
        public bool? IsAutoSpareReq
        {
            get { return Entity != null ? Entity.IsAutoSpareReq : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsAutoSpareReqChanging(ref value);

                    if (!Equals(Entity.IsAutoSpareReq, value))
                    {
                        Entity.IsAutoSpareReq = value;
                        AddConditionalIsDirty();
                        OnIsAutoSpareReqChanged();
                    }

                    RaisePropertyChanged(() => IsAutoSpareReq);
                }
            }
        }

        /// <summary>
        /// Follows the same flag pattern: a write of the value already held still raises the
        /// notification, with no store and no dirty call.
        /// </summary>
        public bool? IsAutoServiceReq
        {
            get { return Entity != null ? Entity.IsAutoServiceReq : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsAutoServiceReqChanging(ref value);

                    if (!Equals(Entity.IsAutoServiceReq, value))
                    {
                        Entity.IsAutoServiceReq = value;
                        AddConditionalIsDirty();
                        OnIsAutoServiceReqChanged();
                    }

                    RaisePropertyChanged(() => IsAutoServiceReq);
                }
            }
        }

        /// <summary>
        /// Separate from IsExcludeOpex; the two flags are compared and stored independently, and
        /// setting one does not change the other.
        /// </summary>
        public bool? IsExcludeOpexNonPo
        {
            get { return Entity != null ? Entity.IsExcludeOpexNonPo : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsExcludeOpexNonPoChanging(ref value);

                    if (!Equals(Entity.IsExcludeOpexNonPo, value))
                    {
                        Entity.IsExcludeOpexNonPo = value;
                        AddConditionalIsDirty();
                        OnIsExcludeOpexNonPoChanged();
                    }

                    RaisePropertyChanged(() => IsExcludeOpexNonPo);
                }
            }
        }
        /// <summary>
        /// The entity is always created fresh here and is never null at construction, so the null
        /// guards in the properties only matter if Entity is replaced or cleared later.
        /// </summary>
        public VesselManagementProcurementProfileResponseViewModel(INavigationContext context,
            bool isStartMarkingDirty)
            : base(new VesselManagementProcurementProfileResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised so creation-time setup is in place before
            // initialisation hooks read the entity.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each property has a pair of hooks. The changing hook runs on every write made while an
        /// entity exists, and the changed hook runs only when the entity's value actually differed.
        /// A partial method with no implementing declaration is removed along with its calls, so
        /// without one the setter compares and stores the raw input.
        /// </summary>
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnRespOfficeChanging(ref string value);
        partial void OnRespOfficeChanged();
        partial void OnTechFleetChanging(ref string value);
        partial void OnTechFleetChanged();
        /// <summary>
        /// Flag hooks take bool? by ref, so they can rewrite a value to null as well as to true or
        /// false before the comparison.
        /// </summary>
        partial void OnIsSplitOrderChanging(ref bool? value);
        partial void OnIsSplitOrderChanged();
        partial void OnIsExcludeOpexChanging(ref bool? value);
        partial void OnIsExcludeOpexChanged();
        partial void OnIsMarketplaceChanging(ref bool? value);
        partial void OnIsMarketplaceChanged();
        partial void OnPortIdChanging(ref string value);
        partial void OnPortIdChanged();
        partial void OnPortNameChanging(ref string value);
        partial void OnPortNameChanged();
        partial void OnCntIdChanging(ref string value);
        partial void OnCntIdChanged();
        partial void OnCmpIdChanging(ref string value);
        partial void OnCmpIdChanged();
        partial void OnCmpNameChanging(ref string value);
        partial void OnCmpNameChanged();
        partial void OnIsWarehouseAutomationChanging(ref bool? value);
        partial void OnIsWarehouseAutomationChanged();
        partial void OnSecondaryPortIdChanging(ref string value);
        partial void OnSecondaryPortIdChanged();
        partial void OnSecondaryPortNameChanging(ref string value);
        partial void OnSecondaryPortNameChanged();
        /// <summary>
        /// The hook receives int? by ref, so it can replace the incoming period, including with
        /// null, before Equals runs.
        /// </summary>
        partial void OnSupplyPeriodChanging(ref int? value);
        partial void OnSupplyPeriodChanged();
        /// <summary>
        /// A rewrite of the time part made here is what the comparison sees, so it decides whether
        /// a re-picked date counts as a change.
        /// </summary>
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnSecondaryCntIdChanging(ref string value);
        partial void OnSecondaryCntIdChanged();
        partial void OnClientChanging(ref string value);
        partial void OnClientChanged();
        partial void OnSparePartPrefIdChanging(ref string value);
        partial void OnSparePartPrefIdChanged();
        partial void OnSparePartPrefDescChanging(ref string value);
        partial void OnSparePartPrefDescChanged();
        partial void OnConsumablePrefIdChanging(ref string value);
        partial void OnConsumablePrefIdChanged();
        partial void OnConsumablePrefDescChanging(ref string value);
        partial void OnConsumablePrefDescChanged();
        partial void OnIsAutoSpareReqChanging(ref bool? value);
        partial void OnIsAutoSpareReqChanged();
        partial void OnIsAutoServiceReqChanging(ref bool? value);
        partial void OnIsAutoServiceReqChanged();
        partial void OnIsExcludeOpexNonPoChanging(ref bool? value);
        partial void OnIsExcludeOpexNonPoChanged();

        /// <summary>
        /// Forwards with isStartMarkingDirty set to true. Like the overload it chains to, it runs
        /// neither OnCreated nor OnInitialised, so setup placed in those hooks does not run for a
        /// supplied entity.
        /// </summary>
        public VesselManagementProcurementProfileResponseViewModel(VesselManagementProcurementProfileResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor passes true,
        /// and forwards isStartMarkingDirty unchanged. A null entity is not rejected here; while
        /// Entity is null, every getter returns null and every setter does nothing.
        /// </summary>
        public VesselManagementProcurementProfileResponseViewModel(VesselManagementProcurementProfileResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
