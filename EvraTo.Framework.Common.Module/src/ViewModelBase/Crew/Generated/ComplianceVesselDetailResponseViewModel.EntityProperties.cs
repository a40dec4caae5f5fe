/*
 * Presents a ComplianceVesselDetailResponse's fields as bindable properties that read and write
 * through to the wrapped Entity. Each setter ignores the call when Entity is null. Otherwise it
 * writes and marks the wrapper dirty only on a real change, then raises PropertyChanged in either
 * case. Constructors either wrap a supplied response or build an empty one, and
 * isStartMarkingDirty defaults to true.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    public partial class ComplianceVesselDetailResponseViewModel : BaseEntityWrapper<ComplianceVesselDetailResponse>
    {

        #region Properties
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                // A null Entity swallows the write without notifying, so bindings keep showing the
                // null fallback.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even for an unchanged value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string Name
        {
            get
            {
                return Entity?.Name;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string Notes
        {
            get
            {
                return Entity?.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        public bool IsOver500GT
        {
            get
            {
                // Falls back to false when there is no Entity, so a missing entity reads the same
                // as a vessel with the flag cleared.
                return Entity?.IsOver500GT ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so re-assigning the current flag
                    // does not mark the wrapper dirty.
                    if (!object.Equals(Entity.IsOver500GT, value))
                    {
                        Entity.IsOver500GT = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOver500GT);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Shortcut that turns dirty-marking on by default.
        /// </summary>
        public ComplianceVesselDetailResponseViewModel(ComplianceVesselDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity and passes false as the third base argument, where the creating
        /// constructor passes true.
        /// </summary>
        public ComplianceVesselDetailResponseViewModel(ComplianceVesselDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComplianceVesselDetailResponseViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Builds a blank ComplianceVesselDetailResponse to wrap.
        /// </summary>
        public ComplianceVesselDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base(new ComplianceVesselDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Parameterless form; no entity is supplied here and setup is left to the base class.
        /// </summary>
        public ComplianceVesselDetailResponseViewModel()
        {

        }
        #endregion
    }
}
