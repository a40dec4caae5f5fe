/*
 * VesselDetails is a plain holder of thirteen public fields describing a vessel.
 * VesselDetailsViewModel wraps it through BaseEntityWrapper but exposes only four of those fields
 * as bindable properties: VesselId, VesselName, ManagementType and CoyId. The other nine fields
 * can be read or changed only on the entity itself, with no notification or dirty mark. Each
 * exposed property returns null without an entity, ignores assignments without one, marks the
 * wrapper dirty only on a real change, and raises PropertyChanged on every assignment while an
 * entity is present.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class VesselDetails
    {
        public string VesselId;
        public string VesselName;
        public string ManagementType;
        /// <summary>
        /// Non-nullable here, so an unset date is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ManagementStartDate;
        public string CoyId;
        public DateTime PurchasingStartDate;
        public string VesselProcurementProgram;
        public string TechnicalOffice;
        public string UniqueShortName;
        public string VesselEmail;
        public string Connectivity;
        public string TransportType;
        public bool IsActive;

    }

    public class VesselDetailsViewModel : BaseEntityWrapper<VesselDetails>
    {
        public string VesselId
        {
            // Returns null when no entity is wrapped, the same value as an entity whose VesselId
            // is null.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // String equality is ordinal and case-sensitive, so changing "ABC" to "abc"
                    // counts as a change and sets the dirty mark. Replacing null with null does
                    // not.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ManagementType
        {
            get { return Entity != null ? Entity.ManagementType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementType);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other properties: null without an entity, dirty only on
        /// an ordinal string change.
        /// </summary>
        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Builds the wrapper without passing an entity to the base.
        /// </summary>
        public VesselDetailsViewModel()
        {

        }

        /// <summary>
        /// Forwards isStartMarkingDirty to the base wrapper and fixes the other two base flags to
        /// false.
        /// </summary>
        public VesselDetailsViewModel(VesselDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, false)
        {

        }
    }
}
