/*
 * Exposes the vessel id, record id and discharge type fields of an EnvironmentLogRequest record as
 * bindable properties over BaseEntityWrapper. Getters read through Entity and yield null, or the
 * type's default, when no record is attached. Setters write to the record, ask the base to mark it
 * dirty on a real change, and then raise notification for that property. Constructors either wrap
 * a supplied record or create a new one, and forward the dirty-tracking start flag.
 */
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a discharge log request. Setters do nothing while Entity is null.
    /// </summary>
    public class EnvironmentLogRequestViewModel : BaseEntityWrapper<EnvironmentLogRequest>
    {
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings compares contents ordinally and case-sensitively,
                    // so "ab" over "AB" counts as a change; null over null does not, while null
                    // over a value is written and marked.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.VesselId);

                }
            }
        }

        public string RecordId
        {
            get => Entity?.RecordId;
            set
            {
                if (Entity != null)
                {
                    // Empty and null are distinct here, so assigning "" over a null RecordId
                    // writes it and marks the record dirty.
                    if (!object.Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.RecordId);

                }
            }
        }

        public DischargeTypeMaster DischargeType
        {
            // With no record this reads as default(DischargeTypeMaster), not as a value from a
            // record.
            get => Entity?.DischargeType ?? default(DischargeTypeMaster);
            set
            {
                if (Entity != null)
                {
                    // DischargeType and DischargeTypeId are stored independently. Setting one does
                    // not update the other.
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.DischargeType);

                }
            }
        }

        public string DischargeTypeId
        {
            // Unlike DischargeType, this getter has no fallback and returns null when no record is
            // attached.
            get => Entity?.DischargeTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeTypeId, value))
                    {
                        Entity.DischargeTypeId = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.DischargeTypeId);

                }
            }
        }

        public EnvironmentLogRequestViewModel(EnvironmentLogRequest entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The third base argument is false because the record comes from the caller; the fifth is
        /// true in every constructor.
        /// </summary>
        public EnvironmentLogRequestViewModel(EnvironmentLogRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public EnvironmentLogRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// A new record is created for each instance, so setters work immediately instead of being
        /// dropped.
        /// </summary>
        public EnvironmentLogRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EnvironmentLogRequest(), context, true, isStartMarkingDirty, true) { }

        public EnvironmentLogRequestViewModel()
        {
        }



    }
}
