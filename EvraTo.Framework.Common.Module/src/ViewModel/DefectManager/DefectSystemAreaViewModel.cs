/*
 * Wraps a defect system area entity for data binding and can also summarise a list of such areas
 * into one landing-page tile. Entity-backed properties read from and write to the wrapped entity,
 * and return null or zero when there is none. They mark the wrapper dirty only when a value really
 * changes. When built from a list, OnInitialised totals the list counts, builds navigation
 * parameters, and creates a LandingPageDetails tile whose command forwards to ActionCommandMethod.
 * Every constructor except the parameterless one also derives AreaType from the group short code,
 * and Cleanup releases the callback, tile, parameters and list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Common = EvraTo.Framework.Common;
using Model = EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectSystemAreaViewModel : Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea>
    {
        /// <summary>
        /// Callback assigned by the owner after construction. The tile built in OnInitialised
        /// points at ActionMethod rather than at this field, so a later assignment here still takes
        /// effect when the tile command fires.
        /// </summary>
        public Action<ViewModel.Data.LandingPageDetails> ActionCommandMethod;
        private string _vesselName;
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Set only in OnInitialised from the wrapped entity's group short code, and exposed
        /// read-only through AreaType.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _areaType;
        private List<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea> _defectSystemAreaList;
        private int _value;
        private ViewModel.Data.LandingPageDetails _systemAreaType;
        /// <summary>
        /// Setter pattern shared by the entity-backed properties below. With no entity, the write
        /// is dropped. Otherwise the Changing hook may replace the value by ref. Only a value that
        /// differs from the entity's updates it, calls AddConditionalIsDirty and fires the Changed
        /// hook, while change notification is raised in both cases.
        /// </summary>
        public string VesselId
        {
            get
            {
                return base.Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        base.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(()=> VesselId);
                }
            }
        }
        public string SystemAreaId
        {
            get
            {
                return base.Entity != null ? this.Entity.SystemAreaId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!object.Equals(base.Entity.SystemAreaId, value))
                    {
                        base.Entity.SystemAreaId = value;
                        base.AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    this.RaisePropertyChanged(()=> SystemAreaId);
                }
            }
        }
        public string SystemArea
        {
            get
            {
                return base.Entity != null ? this.Entity.SystemArea : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!object.Equals(base.Entity.SystemArea, value))
                    {
                        base.Entity.SystemArea = value;
                        base.AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    this.RaisePropertyChanged(()=> SystemArea);
                }
            }
        }
        public string SystemAreaGroupId
        {
            get
            {
                return base.Entity != null ? this.Entity.SystemAreaGroupId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSystemAreaGroupIdChanging(ref value);
                    if (!object.Equals(base.Entity.SystemAreaGroupId, value))
                    {
                        base.Entity.SystemAreaGroupId = value;
                        base.AddConditionalIsDirty();
                        OnSystemAreaGroupIdChanged();
                    }
                    this.RaisePropertyChanged(()=> SystemAreaGroupId);
                }
            }
        }
        public string SystemAreaGroup
        {
            get
            {
                return base.Entity != null ? this.Entity.SystemAreaGroup : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSystemAreaGroupChanging(ref value);
                    if (!object.Equals(base.Entity.SystemAreaGroup, value))
                    {
                        base.Entity.SystemAreaGroup = value;
                        base.AddConditionalIsDirty();
                        OnSystemAreaGroupChanged();
                    }
                    this.RaisePropertyChanged(()=> SystemAreaGroup);
                }
            }
        }
        public string SystemAreaGroupShortCode
        {
            get
            {
                return base.Entity != null ? this.Entity.SystemAreaGroupShortCode : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSystemAreaGroupShortCodeChanging(ref value);
                    if (!object.Equals(base.Entity.SystemAreaGroupShortCode, value))
                    {
                        base.Entity.SystemAreaGroupShortCode = value;
                        base.AddConditionalIsDirty();
                        OnSystemAreaGroupShortCodeChanged();
                    }
                    this.RaisePropertyChanged(()=> SystemAreaGroupShortCode);
                }
            }
        }
        /// <summary>
        /// object.Equals compares the boxed ints by value, so writing 8 over 8 leaves the entity
        /// unchanged. OnInitialised overwrites this with the list total.
        /// </summary>
        public int Count
        {
            get
            {
                return base.Entity != null ? this.Entity.Count : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!object.Equals(base.Entity.Count, value))
                    {
                        base.Entity.Count = value;
                        base.AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    this.RaisePropertyChanged(()=> Count);
                }
            }
        }
        /// <summary>
        /// Paramters, DefectSystemAreaList, Value and SystemAreaType are kept in fields through the
        /// base Set helper, not on the entity, so writing them never calls AddConditionalIsDirty
        /// here.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                base.Set(()=> Paramters, ref _paramters, value);
            }
        }
        public EvraTo.Framework.Common.Model.KPI AreaType
        {
            get
            {
                return _areaType;
            }
        }
        public List<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea> DefectSystemAreaList
        {
            get
            {
                return _defectSystemAreaList;
            }
            set
            {
                base.Set(()=> DefectSystemAreaList, ref _defectSystemAreaList, value);
            }
        }
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                base.Set(()=> Value, ref _value, value);
            }
        }
        public ViewModel.Data.LandingPageDetails SystemAreaType
        {
            get
            {
                return _systemAreaType;
            }
            set
            {
                base.Set(()=> SystemAreaType, ref _systemAreaType, value);
            }
        }
        /// <summary>
        /// Runs no initialisation, so AreaType keeps its default value and no tile is built.
        /// </summary>
        public DefectSystemAreaViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity. DefectSystemAreaList is still null at this point, so
        /// OnInitialised only computes AreaType.
        /// </summary>
        public DefectSystemAreaViewModel(EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea entity, Common.Services.INavigationContext context) : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Creates a fresh entity. OnCreated runs before OnInitialised, so anything it sets is
        /// already in place when AreaType is derived.
        /// </summary>
        public DefectSystemAreaViewModel(Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Summary constructor. The list is stored before OnInitialised so that it can be totalled,
        /// and false is passed where the constructor above forwards isStartMarkingDirty.
        /// </summary>
        public DefectSystemAreaViewModel(EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea entity, Common.Services.INavigationContext context, List<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea> entityList) : base(entity, context, false, false, true)
        {
            DefectSystemAreaList = entityList;
            OnInitialised();
        }
        void OnInitialised()
        {
            if (DefectSystemAreaList != null)
            {
                // Example: items with counts 3 and 5 give Count 8. The value is written onto the
                // wrapped entity through the setter, which counts as a change unless the entity
                // already held 8.
                Count = DefectSystemAreaList.Sum(x => x.Count);
                List<string> systemAreaIdList = new List<string>();
                // Ids are collected in list order, with duplicates and nulls kept as they are.
                systemAreaIdList.AddRange(DefectSystemAreaList.Select(x => x.SystemAreaId));
                // Existing parameters are kept. The vessel id and the first item's short code come
                // from the first list element, and fall back to null when the list is empty.
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>();
                    Paramters.Add("VesselId", DefectSystemAreaList.FirstOrDefault()?.VesselId);
                    Paramters.Add("VesselName", _vesselName);
                    Paramters.Add("IsVesselClickedKey", true);
                    Paramters.Add("SystemAreaIds", systemAreaIdList);
                }
                // The tile repeats the total as ValueData and holds the same Paramters dictionary
                // instance, so later edits to Paramters show through ParametersData. Description
                // comes from the first list element, while AreaType below reads the wrapped
                // entity, which may be a different item.
                SystemAreaType = new ViewModel.Data.LandingPageDetails()
                {
                    ValueData = DefectSystemAreaList.Sum(x => x.Count),
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Description = DefectSystemAreaList.FirstOrDefault()?.SystemAreaGroupShortCode,
                    Type = ViewModel.Data.Enumerations.DefectManagerType.SystemAreaType
                };
            }
            // Runs for every constructor that calls this method, whether or not a list was given.
            // SetStartMarkDirty is called last, after the Count write above.
            _areaType = GetKPIForSystemArea();
            this.SetStartMarkDirty();
        }
        /// <summary>
        /// Serves as the tile command. It forwards the details to ActionCommandMethod and does
        /// nothing while that field is null.
        /// </summary>
        public void ActionMethod(ViewModel.Data.LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        /// <summary>
        /// Exact, case-sensitive match on the wrapped entity's short code: "NAV/SAF" gives
        /// NavAndSafety, "BS/MOOR" gives Anchor and "ENG" gives Engine. Anything else, including
        /// "eng" or null, gives None.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI GetKPIForSystemArea()
        {
            if (string.Equals(SystemAreaGroupShortCode, "NAV/SAF"))
            {
                return EvraTo.Framework.Common.Model.KPI.NavAndSafety;
            }
            else if (string.Equals(SystemAreaGroupShortCode, "BS/MOOR"))
            {
                return EvraTo.Framework.Common.Model.KPI.Anchor;
            }
            else if (string.Equals(SystemAreaGroupShortCode, "ENG"))
            {
                return EvraTo.Framework.Common.Model.KPI.Engine;
            }
            else
                return EvraTo.Framework.Common.Model.KPI.None;
        }
        /// <summary>
        /// Releases references in a fixed order: the callback first, then the tile, whose own
        /// Cleanup runs before the reference is dropped. The parameter dictionary and list follow,
        /// each emptied in place before being set to null, so any other holder of those same
        /// instances sees them empty. Base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod = null;
            }
            if (this.SystemAreaType != null)
            {
                this.SystemAreaType.Cleanup();
                this.SystemAreaType = null;
            }
            if (this.Paramters != null)
            {
                this.Paramters.Clear();
                this.Paramters = null;
            }
            if (this.DefectSystemAreaList != null)
            {
                this.DefectSystemAreaList.Clear();
                this.DefectSystemAreaList = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Hooks for the entity-backed setters. A Changing hook may alter the incoming value by
        /// ref, and its Changed partner runs only after the entity has been updated.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnSystemAreaChanging(ref string value);
        partial void OnSystemAreaChanged();
        partial void OnSystemAreaGroupIdChanging(ref string value);
        partial void OnSystemAreaGroupIdChanged();
        partial void OnSystemAreaGroupChanging(ref string value);
        partial void OnSystemAreaGroupChanged();
        partial void OnSystemAreaGroupShortCodeChanging(ref string value);
        partial void OnSystemAreaGroupShortCodeChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();
    }
}
