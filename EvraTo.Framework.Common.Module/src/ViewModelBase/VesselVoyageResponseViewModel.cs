/*
 * Wraps a VesselVoyageResponse entity for view binding and exposes six of its string fields as
 * properties that read and write the entity directly. Every setter follows one pattern: it ignores
 * writes when no entity is held, marks the wrapper dirty only when object.Equals finds the new
 * value differs, and raises change notification for any write that reaches an entity. Reads return
 * null while no entity is held. The constructors either wrap a supplied response or create a new
 * empty one, and they forward the dirty-marking flag to the base wrapper.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselVoyageResponseViewModel : BaseEntityWrapper<VesselVoyageResponse>
    {
        public String ChtCompany
        {
            get { return Entity != null ? Entity.ChtCompany : null; }
            set
            {
                // Without an entity the write is dropped silently and no PropertyChanged is
                // raised.
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.ChtCompany, value)))
                    {
                        Entity.ChtCompany = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so listeners hear about a
                    // same-value write even though the dirty state is left alone.
                    RaisePropertyChanged(() => ChtCompany);
                }
            }
        }

        public String ChtVessel
        {
            get { return Entity != null ? Entity.ChtVessel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.ChtVessel, value)))
                    {
                        Entity.ChtVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtVessel);
                }
            }
        }

        public String ChtType
        {
            get { return Entity != null ? Entity.ChtType : null; }
            set
            {
                if (Entity != null)
                {
                    // Writing null over null compares equal here, so clearing an already empty
                    // ChtType marks nothing dirty.
                    if (!(object.Equals(Entity.ChtType, value)))
                    {
                        Entity.ChtType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtType);
                }
            }
        }

        public String ChtVoyCode
        {
            get { return Entity != null ? Entity.ChtVoyCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.ChtVoyCode, value)))
                    {
                        Entity.ChtVoyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtVoyCode);
                }
            }
        }

        public String ChartererName
        {
            get { return Entity != null ? Entity.ChartererName : null; }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and by value, so "Smith" and "smith" count as
                    // different and the second write marks the wrapper dirty.
                    if (!(object.Equals(Entity.ChartererName, value)))
                    {
                        Entity.ChartererName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartererName);
                }
            }
        }

        public String ChartererNumber
        {
            get { return Entity != null ? Entity.ChartererNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(object.Equals(Entity.ChartererNumber, value)))
                    {
                        Entity.ChartererNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartererNumber);
                }
            }
        }

        /// <summary>
        /// Sets isStartMarkingDirty to true and hands off to the three-argument overload.
        /// </summary>
        public VesselVoyageResponseViewModel(VesselVoyageResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselVoyageResponseViewModel(VesselVoyageResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselVoyageResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        } 

        /// <summary>
        /// Creates a fresh VesselVoyageResponse and passes true as the third base argument, where
        /// the entity-taking overload passes false.
        /// </summary>
        public VesselVoyageResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselVoyageResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor, so no entity or navigation context is passed
        /// through.
        /// </summary>
        public VesselVoyageResponseViewModel()
        {
        }
    }
}
