/*
 * Wraps one InspectionComponentSearchResponse as a bindable row whose properties read from and
 * write to the wrapped Entity. Each setter calls AddConditionalIsDirty only when the value really
 * changes, but raises PropertyChanged on every set while an entity is present. The second
 * constructor chains to the first, then marks the row selected when its ComponentId appears in a
 * supplied id list, so a search result can start out ticked. A consumer can assign OnSelected to
 * be called with the row. Cleanup drops that callback and the id list before handing over to the
 * base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionComponentSearchResponseViewModel : BaseEntityWrapper<InspectionComponentSearchResponse>
    {
        /// <summary>
        /// A public delegate field, not an event, so assigning with = replaces any earlier handler.
        /// RaiseOnSelected passes this row to whatever is assigned.
        /// </summary>
        public Action<InspectionComponentSearchResponseViewModel> OnSelected;
        /// <summary>
        /// Holds the very list object the caller passed to the second constructor, not a copy. It
        /// is null when the first constructor was used, and again after Cleanup.
        /// </summary>
        private List<string> _componentIds;
        /// <summary>
        /// Selection flag that the constructor announces as IsSelected. Because it is written
        /// directly, any IsSelected setter logic is skipped for the initial state.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Wraps a loaded InspectionComponentSearchResponse; isStartMarkingDirty says whether changes mark the row dirty from
        /// the start.
        /// </summary>
        public InspectionComponentSearchResponseViewModel(InspectionComponentSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs the three-argument constructor first, so its setup is done before ComponentId is
        /// read below. A null or empty id list leaves the row unselected and raises nothing. For
        /// example, ids {"C1","C7"} with ComponentId "C7" sets the flag true, while "c7" does not
        /// match because List.Contains uses the default ordinal, case-sensitive string comparison.
        /// </summary>
        public InspectionComponentSearchResponseViewModel(INavigationContext navigationContext, InspectionComponentSearchResponse entity, bool startMakingDirty, List<string> componentIds)
            : this(entity, navigationContext, startMakingDirty)
        {
            _componentIds = componentIds;
            if(_componentIds != null && _componentIds.Any())
            {
                // With no Entity, ComponentId reads null, which matches only if the list itself
                // holds a null entry.
                _isSelected = _componentIds.Contains(ComponentId);
                // Bindings must be told explicitly, since the flag was set without going through a
                // property setter.
                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// The null check makes this a no-op when no callback is assigned.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected(this);
            }
        }

        /// <summary>
        /// Dropping the callback stops this row from keeping its subscriber reachable. Clear acts
        /// on the caller's own list object, so any other holder of that list sees it empty
        /// afterwards. base.Cleanup runs last, after the local state is released.
        /// </summary>
        public override void Cleanup()
        {
            if(OnSelected != null)
            {
                OnSelected = null;
            }
            if (_componentIds != null)
            {
                _componentIds.Clear();
                _componentIds = null;
            }
            base.Cleanup();
        }

        #region Override Properties

        /// <summary>
        /// Pattern shared by every property in this region. With no Entity, the getter returns null
        /// (false for IsActive) and the setter does nothing, not even a notification. Otherwise the
        /// value is written and AddConditionalIsDirty is called only when it differs.
        /// PropertyChanged is raised on each set, so assigning an equal value still refreshes
        /// bindings.
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so assigning equal text from
                    // another string instance does not count as a change.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ComponentType
        {
            get { return Entity != null ? Entity.ComponentType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string Position
        {
            get { return Entity != null ? Entity.Position : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public bool IsActive
        {
            // A plain bool, so a missing Entity reads as false rather than null.
            get { return Entity != null && Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares by value: true
                    // over true is no change.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string ParentComponentId
        {
            get { return Entity != null ? Entity.ParentComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        public byte? IsCritical
        {
            // default(byte?) is null, so a missing Entity and an unset flag read the same.
            get { return Entity != null ? Entity.IsCritical : default(byte?); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on nullable bytes treats null over null and 1 over 1 as
                    // unchanged, while null over 0 is a change and marks dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public string ComponentClassCode
        {
            get { return Entity != null ? Entity.ComponentClassCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        public string Maker
        {
            get { return Entity != null ? Entity.Maker : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public string Designer
        {
            get { return Entity != null ? Entity.Designer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string SerialNumber
        {
            get { return Entity != null ? Entity.SerialNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string AlternativeNumber
        {
            get { return Entity != null ? Entity.AlternativeNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string AlternateName
        {
            get { return Entity != null ? Entity.AlternateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        public string ComponentCode
        {
            get { return Entity != null ? Entity.ComponentCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        /// <summary>
        /// Stored apart from Maker; setting one leaves the other as it was.
        /// </summary>
        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        #endregion Override Properties
    }
}
