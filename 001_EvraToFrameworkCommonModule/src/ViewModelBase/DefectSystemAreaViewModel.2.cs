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
    public class DefectSystemAreaViewModel : BaseEntityWrapper<DefectSystemArea>
    {
        #region fields 
        private string _vesselName;
        private Dictionary<string, object> _paramters;
        private KPI _areaType;
        private List<DefectSystemArea> _defectSystemAreaList;
        private int _value;
        #endregion

        #region properties 
        #region Dashboard changers 
        public System.Action<LandingPageDetails> ActionCommandMethod;
        #endregion
        public Dictionary<string, object> Paramters { get => _paramters; set => Set(() => Paramters, ref _paramters, value); }
        public KPI AreaType => _areaType;
        public LandingPageDetails SystemAreaType { get; set; }
        /// <summary>
        /// Sets and gets the Vesselid property.
        /// </summary>
        public string VesselId
        {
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
            get { return this.Entity != null ? this.Entity.Count : default; }
            set
            {
                if (this.Entity != null)
                {
                    OnCountChanging(ref value);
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

        public int Value { get => _value; set => Set(() => Value, ref _value, value); }
        #endregion
        #region constructors
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context) : this(entity, context, true) { }
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context, List<DefectSystemArea> entityList)
            : base(entity, context, false, false, true)
        {
            DefectSystemAreaList = entityList;
            OnInitialised();
        }
        public DefectSystemAreaViewModel(DefectSystemArea entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        public DefectSystemAreaViewModel(INavigationContext context) : this(context, true) { }
        public DefectSystemAreaViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectSystemArea(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so AreaType keeps the enum default and SystemAreaType stays null.
        /// </summary>
        public DefectSystemAreaViewModel() { }

        /// <summary>
        /// Builds the tile only when DefectSystemAreaList is already set, which only the list
        /// constructor does; every other constructor leaves SystemAreaType null. AreaType is set in
        /// every case.
        /// </summary>
        private void OnInitialised()
        {
            if (DefectSystemAreaList != null)
            {
                // Sums every entry's count, e.g. entries with counts 3, 0 and 5 give 8. The
                // assignment is dropped when Entity is null, because the Count setter ignores
                // writes then.
                Count = DefectSystemAreaList.Sum(x => x.Count);
                var systemAreaIds = new List<string>();
                // Holds one id per list entry, in list order. Duplicates and null ids are kept as
                // they are.
                systemAreaIds.AddRange(DefectSystemAreaList.Select(x => x.SystemAreaId));
                // Built only once. A dictionary that is already present is passed to the tile
                // unchanged.
                if (Paramters == null)
                {
                    Paramters = new Dictionary<string, object>();
                    // Expects a non-empty list. The first entry supplies the vessel id here and
                    // the tile description below.
                    Paramters.Add("VesselId", DefectSystemAreaList.FirstOrDefault().VesselId);
                    Paramters.Add("VesselName", _vesselName);
                    Paramters.Add("IsVesselClickedKey", true);
                    Paramters.Add("SystemAreaIds", systemAreaIds);
                }
                SystemAreaType = new LandingPageDetails()
                {
                    ValueData = DefectSystemAreaList.Sum(x => x.Count),
                    CommandData = ActionMethod,
                    ParametersData = Paramters,
                    Description = DefectSystemAreaList.FirstOrDefault().SystemAreaGroupShortCode,
                    Type = Enumerations.DefectManagerType.SystemAreaType
                };
            }
            // Reads the short code from Entity, not from the list, so the indicator can differ
            // from the tile description.
            _areaType = GetKPIForSystemArea();
            // Runs last, after the Count assignment above has already gone through
            // AddConditionalIsDirty.
            SetStartMarkDirty();
        }
        #endregion
        #region Dashboard Commands
        /// <summary>
        /// A click does nothing while no handler is assigned.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #endregion
        /// <summary>
        /// Uses exact, case-sensitive matches. A null or unknown short code maps to KPI.NONE.
        /// </summary>
        private KPI GetKPIForSystemArea()
        {
            if ("NAV/SAF".Equals(SystemAreaGroupShortCode)) return KPI.TAP_NAV_SAF;

            else if ("BS/MOOR".Equals(SystemAreaGroupShortCode)) return KPI.TAP_BS_MOOR;

            else if ("ENG".Equals(SystemAreaGroupShortCode)) return KPI.TAP_ENG;

            else return KPI.NONE;
        }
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
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Cleaned before the dictionary is cleared, because the tile holds the same Paramters
            // instance.
            if (SystemAreaType != null)
            {
                SystemAreaType.Cleanup();
                SystemAreaType = null;
            }
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            if (DefectSystemAreaList != null)
            {
                // This is the list instance passed to the constructor, so Clear empties it for
                // every other holder as well.
                DefectSystemAreaList.Clear();
                DefectSystemAreaList = null;
            }
            base.Cleanup();
        }
    }
}
