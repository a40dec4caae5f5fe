/*
 * Wraps a VesselDetailsForLookup entity so a lookup view can bind to it. Each property reads from
 * and writes to the wrapped entity. A setter flags the wrapper dirty only when the value really
 * changes, and it raises change notification whenever an entity exists. Display joins the
 * accounting company id and the vessel name into one label. The constructors choose between a
 * caller-supplied entity and a new empty one, and pass that choice and the dirty-marking flag to
 * the base class. With no entity, getters return null (Display returns an empty string) and
 * setters do nothing.
 */
using System;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselDetailsForLookupViewModel : BaseEntityWrapper<VesselDetailsForLookup>
    {
        #region Constructors

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// callers who omit the flag get true.
        /// </summary>
        public VesselDetailsForLookupViewModel(VesselDetailsForLookup entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, while the parameterless-entity constructor
        /// passes true; the last argument is true in all three constructors.
        /// </summary>
        public VesselDetailsForLookupViewModel(VesselDetailsForLookup entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// The wrapped entity starts as a freshly constructed VesselDetailsForLookup rather than
        /// one supplied by the caller.
        /// </summary>
        public VesselDetailsForLookupViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselDetailsForLookup(), context, true, isStartMarkingDirty, true)
        {
        }

        #endregion

        #region public Properties

        public string Display
        {
            get
            {
                // Example: company "C01" and vessel "Ocean Star" give "C01 - Ocean Star"; a null
                // part concatenates as empty, so a null company gives " - Ocean Star".
                return Entity != null ? Entity.AccountingCompanyId + " - " + Entity.VesselName : "";
            }
        }


        public System.String VesselId
        {
            get
            {
                // Returns null both when there is no entity and when the entity's id is null, so
                // callers cannot tell these apart here.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null neither
                    // writes nor marks dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only after a real change, so re-assigning the current value
                        // leaves the dirty state untouched.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // value after any assignment while an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public System.String VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public System.String AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public System.DateTime? VesselManagementPurchasingDateStart
        {
            get
            {
                return Entity != null ? Entity.VesselManagementPurchasingDateStart : null;
            }
            set
            {
                if (Entity != null)
                {
                    // For DateTime? values, null and a date compare unequal, and two equal dates
                    // compare equal after boxing, so only real date changes mark dirty.
                    if (!object.Equals(Entity.VesselManagementPurchasingDateStart, value))
                    {
                        Entity.VesselManagementPurchasingDateStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateStart);
                }
            }
        }

        public System.DateTime? VesselManagementPurchasingDateEnd
        {
            get
            {
                return Entity != null ? Entity.VesselManagementPurchasingDateEnd : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementPurchasingDateEnd, value))
                    {
                        Entity.VesselManagementPurchasingDateEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementPurchasingDateEnd);
                }
            }
        }

        public System.String VesselManagementId
        {
            get
            {
                return Entity != null ? Entity.VesselManagementId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        // Same pattern as the other setters: write, mark dirty, then notify under
                        // this property's own name only.
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementId);
                }
            }
        }

        public System.DateTime? ManagementEndDate
        {
            get
            {
                return Entity != null ? Entity.ManagementEndDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementEndDate, value))
                    {
                        // Clearing the end date to null counts as a change when a date was set, so
                        // it marks the wrapper dirty.
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        public System.DateTime? ManagementStartDate
        {
            get
            {
                return Entity != null ? Entity.ManagementStartDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementStartDate, value))
                    {
                        // The start and end dates are stored independently; no ordering between
                        // them is checked here.
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        #endregion
    }
}
