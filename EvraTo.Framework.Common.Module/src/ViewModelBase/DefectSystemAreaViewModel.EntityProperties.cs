/*
 * Wraps a DefectSystemArea entity so its fields can be bound and tracked for edits. Each
 * entity-backed property works the same way: a write first passes through an empty Changing hook
 * that could rewrite the value, then is compared with the entity, stored, marked dirty and
 * reported to a Changed hook only on a real change, and finally raises a change notification on
 * every write. Paramters, DefectSystemAreaList and Value live in local fields set through Set
 * instead. Each constructor that takes a context ends by calling OnInitialised.
 */
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using DefectSystemArea = EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectSystemAreaViewModel : BaseEntityWrapper<DefectSystemArea>
    {

        #region fields 
        #endregion
        #region properties 
        #region Dashboard changers 
        #endregion
        /// <summary>
        /// Set only stores the reference and notifies; it never calls AddConditionalIsDirty, so
        /// replacing the dictionary does not make the view model dirty.
        /// </summary>
        public Dictionary<string, object> Paramters { get => _paramters; set => Set(() => Paramters, ref _paramters, value); }
        /// <summary>
        /// Has no setter, so it can change only through its backing field, and no notification is
        /// raised for it here.
        /// </summary>
        public KPI AreaType => _areaType;
        /// <summary>
        /// A plain auto-property: assigning it raises no change notification and does not mark the
        /// view model dirty.
        /// </summary>
        public LandingPageDetails SystemAreaType { get; set; }
        /// <summary>
        /// Sets and gets the Vesselid property.
        /// </summary>
        public string VesselId
        {
            // Returns null when no entity is loaded.
            get { return this.Entity != null ? this.Entity.VesselId : default; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite value before the comparison. The change notification
                    // below is raised even when the value is unchanged. With a null Entity, the
                    // write is ignored and the getter returns the default.
                    OnVesselIdChanging(ref value);
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Sets and gets the SystemAreaGroupShortCode property.
        /// </summary>
        public string SystemAreaGroupShortCode
        {
            get { return this.Entity != null ? this.Entity.SystemAreaGroupShortCode : default; }
            set
            {
                if (this.Entity != null)
                {
                    // The hooks used here are named for SystemAreaShortCode, not for the
                    // property's full name.
                    OnSystemAreaShortCodeChanging(ref value);
                    if (!Equals(this.Entity.SystemAreaGroupShortCode, value))
                    {
                        this.Entity.SystemAreaGroupShortCode = value;
                        AddConditionalIsDirty();
                        OnSystemAreaShortCodeChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaGroupShortCode);
                }
            }
        }
        /// <summary>
        /// Sets and gets the SystemArea property.
        /// </summary>
        public string SystemArea
        {
            get { return this.Entity != null ? this.Entity.SystemArea : default; }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!Equals(this.Entity.SystemArea, value))
                    {
                        this.Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }
        /// <summary>
        /// Sets and gets the Count property.
        /// </summary>
        public int Count
        {
            // Returns 0 when no entity is loaded.
            get { return this.Entity != null ? this.Entity.Count : default; }
            set
            {
                if (this.Entity != null)
                {
                    OnCountChanging(ref value);
                    // Equals boxes both ints and compares their values, so setting 5 over a stored
                    // 5 skips the dirty step but still raises the notification below.
                    if (!Equals(this.Entity.Count, value))
                    {
                        this.Entity.Count = value;
                        AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    RaisePropertyChanged(() => Count);
                }
            }
        }
        /// <summary>
        /// Sets and gets the DefectSystemAreaList property.
        /// </summary>
        public List<DefectSystemArea> DefectSystemAreaList { get => _defectSystemAreaList; set => Set(() => DefectSystemAreaList, ref _defectSystemAreaList, value); }
        /// <summary>
        /// Sets and gets the SystemAreaGroup property.
        /// </summary>
        public string SystemAreaGroup
        {
            get { return this.Entity != null ? this.Entity.SystemAreaGroup : default; }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaGroupChanging(ref value);
                    if (!Equals(this.Entity.SystemAreaGroup, value))
                    {
                        this.Entity.SystemAreaGroup = value;
                        AddConditionalIsDirty();
                        OnSystemAreaGroupChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaGroup);
                }
            }
        }

        /// <summary>
        /// Sets and gets the SystemAreaGroupId property.
        /// </summary>
        public string SystemAreaGroupId
        {
            // Follows the same rules as VesselId: it is ignored without an entity, and it notifies
            // on every write.
            get { return this.Entity != null ? this.Entity.SystemAreaGroupId : default; }
            set
            {
                if (this.Entity != null)
                {
                    OnSystemAreaGroupIdChanging(ref value);
                    if (!Equals(this.Entity.SystemAreaGroupId, value))
                    {
                        this.Entity.SystemAreaGroupId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaGroupIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaGroupId);
                }
            }
        }

        /// <summary>
        /// Set raises a notification only when the new number differs from the stored one, and it
        /// never marks the view model dirty.
        /// </summary>
        public int Value { get => _value; set => Set(() => Value, ref _value, value); }
        #endregion
        #region constructors
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Always passes false for start marking dirty, whatever the caller wants. The list
        /// reference is kept as given, null included, and it is stored before OnInitialised runs so
        /// that call can see it.
        /// </summary>
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context, List<DefectSystemArea> entityList)
            : base(entity, context, false, false, true)
        {
            DefectSystemAreaList = entityList;
            OnInitialised();
        }
        /// <summary>
        /// The false before isStartMarkingDirty marks the entity as an existing one rather than a
        /// new one.
        /// </summary>
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public DefectSystemAreaViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Builds a fresh DefectSystemArea and passes true for the new-entity flag; unlike the
        /// specification view model, it has no OnCreated step.
        /// </summary>
        public DefectSystemAreaViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectSystemArea(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so AreaType keeps the enum default and SystemAreaType stays null.
        /// </summary>
        public DefectSystemAreaViewModel() { }

        #endregion
        #region Dashboard Commands
        #endregion
        /// <summary>
        /// Every hook below is empty, so each setter stores the value exactly as given.
        /// </summary>
        private void OnSystemAreaGroupIdChanging(ref string value) { }
        private void OnSystemAreaGroupIdChanged() { }
        private void OnSystemAreaGroupChanging(ref string value) { }
        private void OnSystemAreaGroupChanged() { }
        private void OnCountChanged() { }
        private void OnCountChanging(ref int value) { }
        private void OnVesselIdChanged() { }
        private void OnVesselIdChanging(ref string value) { }
        private void OnSystemAreaShortCodeChanged() { }
        private void OnSystemAreaShortCodeChanging(ref string value) { }
        private void OnSystemAreaChanged() { }
        private void OnSystemAreaChanging(ref string value) { }
    }
}
