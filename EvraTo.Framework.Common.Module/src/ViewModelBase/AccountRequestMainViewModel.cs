/*
 * Wraps an AccountRequestMain as bindable properties and adds three read-only values derived from
 * it for display: a KPI colour and a one-letter code, both from the request's status text, and a
 * chart label from the chart header's company and chart type keys. The derived values compare
 * strings against the description or key text that EnumsHelper gives for enum members, so they
 * depend on the entity holding exactly that text. Stored properties use the same setter order as
 * the other wrappers. Only AccId, AcrAccdescription and AcrNotes also call a partial hook.
 * Equals(AccountRequestMainViewModel) identifies requests by AcrId alone, and a null vm is not
 * handled.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccountRequestMainViewModel : BaseEntityWrapper<AccountRequestMain>
    {
        /// <summary>
        /// Pending maps to Warning and Rejected maps to Critical. Any other text, including null
        /// (as when Entity is null), falls through to Regular. The value is computed on each read,
        /// and setting AccountRequestStatuArsStatus raises a change only for that property itself.
        /// </summary>
        public KPI StatusColor
        {
            get
            {
                // The == comparison is ordinal and case-sensitive, so status text that differs
                // from the enum description only in case or spacing counts as some other status
                // and yields Regular.
                if (AccountRequestStatuArsStatus == EnumsHelper.GetDescription(AccountRequestStatus.Pending)) return Common.Model.KPI.Warning;
                else if (AccountRequestStatuArsStatus == EnumsHelper.GetDescription(AccountRequestStatus.Rejected)) return Common.Model.KPI.Critical;
                else return Common.Model.KPI.Regular;
            }
        }

        /// <summary>
        /// Uses the same tests in the same order as StatusColor, returning 'P' or 'R', and 'C' for
        /// every other value. An unset status or a missing entity therefore also reads as 'C'.
        /// </summary>
        public char Status
        {
            get
            {
                if (AccountRequestStatuArsStatus == EnumsHelper.GetDescription(AccountRequestStatus.Pending)) return 'P';
                else if (AccountRequestStatuArsStatus == EnumsHelper.GetDescription(AccountRequestStatus.Rejected)) return 'R';
                else return 'C';
            }
        }

        /// <summary>
        /// Only four cases produce text. A ShipManager company with an Owner, Manager or ShipBroker
        /// chart type gives the two descriptions joined by " - ". A Master company gives its own
        /// description whatever the chart type. A ShipManager with any other chart type, any other
        /// company type, or no entity yields "".
        /// </summary>
        public string ChartType
        {
            get
            {

                // Each branch repeats its own EnumsHelper lookups, and the first branch that
                // matches wins. A new company or chart type combination needs its own branch here
                // before the final else.
                if (ChartHeaderCoyType == EnumsHelper.GetKeyValue(VesselEntityType.ShipManager) && ChartHeaderChartType == EnumsHelper.GetKeyValue(VesselTypeAttribute.Owner))
                    return $"{EnumsHelper.GetDescription(VesselEntityType.ShipManager)} - {EnumsHelper.GetDescription(VesselTypeAttribute.Owner)}";
                else if (ChartHeaderCoyType == EnumsHelper.GetKeyValue(VesselEntityType.ShipManager) && ChartHeaderChartType == EnumsHelper.GetKeyValue(VesselTypeAttribute.Manager))
                    return $"{EnumsHelper.GetDescription(VesselEntityType.ShipManager)} - {EnumsHelper.GetDescription(VesselTypeAttribute.Manager)}";
                else if (ChartHeaderCoyType == EnumsHelper.GetKeyValue(VesselEntityType.ShipManager) && ChartHeaderChartType == EnumsHelper.GetKeyValue(VesselTypeAttribute.ShipBroker))
                    return $"{EnumsHelper.GetDescription(VesselEntityType.ShipManager)} - {EnumsHelper.GetDescription(VesselTypeAttribute.ShipBroker)}";
                else if (ChartHeaderCoyType == EnumsHelper.GetKeyValue(VesselEntityType.Master))
                    return EnumsHelper.GetDescription(VesselEntityType.Master);
                else return "";
            }
        }

        /// <summary>
        /// AccId is one of the three setters that run a partial hook; the hook runs after the value
        /// is stored and dirtied and before the change is raised.
        /// </summary>
        public string AccId
        {
            get => Entity?.AccId;
            set
            {
                // With a null entity the assignment is discarded: nothing is dirtied or raised,
                // and the getter returns null.
                if (Entity == null) return;
                if (!Equals(Entity.AccId, value))
                {
                    Entity.AccId = value;
                    AddConditionalIsDirty();
                    OnAccIdChanged();
                }
                RaisePropertyChanged(() => AccId);
            }
        }

        /// <summary>
        /// Only this code text is stored here. AcrAcccurrTypeDesc is a separate property, and
        /// setting one never updates the other.
        /// </summary>
        public string AcrAcccurrType
        {
            get => Entity?.AcrAcccurrType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAcccurrType, value))
                {
                    Entity.AcrAcccurrType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAcccurrType);
            }
        }

        public string AcrAccdescription
        {
            get => Entity?.AcrAccdescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAccdescription, value))
                {
                    Entity.AcrAccdescription = value;
                    AddConditionalIsDirty();
                    // The hook sees the description already written to the entity and the dirty
                    // mark already made.
                    OnAcrAccdescriptionChanged();
                }
                RaisePropertyChanged(() => AcrAccdescription);
            }
        }

        public string AcrAccposting
        {
            get => Entity?.AcrAccposting;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAccposting, value))
                {
                    Entity.AcrAccposting = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAccposting);
            }
        }

        public string AcrAcctype
        {
            get => Entity?.AcrAcctype;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAcctype, value))
                {
                    Entity.AcrAcctype = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAcctype);
            }
        }

        public string AcrCurId
        {
            get => Entity?.AcrCurId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrCurId, value))
                {
                    Entity.AcrCurId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrCurId);
            }
        }

        public string AcrId
        {
            get => Entity?.AcrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrId, value))
                {
                    Entity.AcrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrId);
            }
        }

        public string AcrNotes
        {
            get => Entity?.AcrNotes;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrNotes, value))
                {
                    Entity.AcrNotes = value;
                    AddConditionalIsDirty();
                    // AcrNotes calls its hook only when the notes text actually changes;
                    // reassigning identical text raises the change but skips the hook.
                    OnAcrNotesChanged();
                }
                RaisePropertyChanged(() => AcrNotes);
            }
        }

        public string AcrRejectReason
        {
            get => Entity?.AcrRejectReason;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrRejectReason, value))
                {
                    Entity.AcrRejectReason = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrRejectReason);
            }
        }

        public string ArsId
        {
            get => Entity?.ArsId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ArsId, value))
                {
                    Entity.ArsId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ArsId);
            }
        }

        public string ChartHeaderId
        {
            get => Entity?.ChartHeaderId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ChartHeaderId, value))
                {
                    Entity.ChartHeaderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChartHeaderId);
            }
        }

        /// <summary>
        /// Nullable DateTime values are compared through Equals on their boxed form, so an equal
        /// timestamp is not a change and null equals null.
        /// </summary>
        public DateTime? AcrCreatedOn
        {
            get => Entity?.AcrCreatedOn;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrCreatedOn, value))
                {
                    Entity.AcrCreatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrCreatedOn);
            }
        }

        public string AcrCreatedBy
        {
            get => Entity?.AcrCreatedBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrCreatedBy, value))
                {
                    Entity.AcrCreatedBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrCreatedBy);
            }
        }

        /// <summary>
        /// This description is independent of AcrAcctype. Keeping the two consistent is left to
        /// whoever sets them.
        /// </summary>
        public string AcrAcctypeDesc
        {
            get => Entity?.AcrAcctypeDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAcctypeDesc, value))
                {
                    Entity.AcrAcctypeDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAcctypeDesc);
            }
        }

        public string AcrAccpostingDesc
        {
            get => Entity?.AcrAccpostingDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAccpostingDesc, value))
                {
                    Entity.AcrAccpostingDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAccpostingDesc);
            }
        }

        public string AcrAcccurrTypeDesc
        {
            get => Entity?.AcrAcccurrTypeDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrAcccurrTypeDesc, value))
                {
                    Entity.AcrAcccurrTypeDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrAcccurrTypeDesc);
            }
        }

        /// <summary>
        /// This is the source text for StatusColor and Status. Because its setter raises only its
        /// own name, a view bound to those two sees new values only when it reads them again.
        /// </summary>
        public string AccountRequestStatuArsStatus
        {
            get => Entity?.AccountRequestStatuArsStatus;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AccountRequestStatuArsStatus, value))
                {
                    Entity.AccountRequestStatuArsStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountRequestStatuArsStatus);
            }
        }

        public DateTime? AcrUpdatedOn
        {
            get => Entity?.AcrUpdatedOn;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AcrUpdatedOn, value))
                {
                    Entity.AcrUpdatedOn = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AcrUpdatedOn);
            }
        }

        public string ChartHeaderDesc
        {
            get => Entity?.ChartHeaderDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ChartHeaderDesc, value))
                {
                    Entity.ChartHeaderDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChartHeaderDesc);
            }
        }

        /// <summary>
        /// ChartType compares this value with VesselEntityType keys and compares
        /// ChartHeaderChartType with VesselTypeAttribute keys, so both must hold key text rather
        /// than descriptions.
        /// </summary>
        public string ChartHeaderCoyType
        {
            get => Entity?.ChartHeaderCoyType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ChartHeaderCoyType, value))
                {
                    Entity.ChartHeaderCoyType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChartHeaderCoyType);
            }
        }

        public string ChartHeaderChartType
        {
            get => Entity?.ChartHeaderChartType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ChartHeaderChartType, value))
                {
                    Entity.ChartHeaderChartType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ChartHeaderChartType);
            }
        }

        /// <summary>
        /// Compares requests by request id.
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public bool Equals(AccountRequestMainViewModel vm) => Equals(vm.AcrId, AcrId);
        /// <summary>
        /// These hooks are called only after a real change to AccId, AcrAccdescription or AcrNotes.
        /// A partial void method with no implementing declaration does nothing when called.
        /// </summary>
        partial void OnAccIdChanged();
        partial void OnAcrAccdescriptionChanged();
        partial void OnAcrNotesChanged();
    }
}
