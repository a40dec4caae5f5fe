/*
 * Wraps one air cooler reading of a vessel performance record for editing, alongside an Index
 * number kept on the wrapper. Every entity-backed property follows the same guarded pattern:
 * ignore sets without an Entity, run a ref hook, store and mark dirty only on a real change, then
 * raise notification. Construction registers a single validation rule, on WaterLevel. Cleanup
 * drops the ValueChanged delegate before handing over to the base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.LogProvider;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class VesPerformanceAirCoolerViewModel : BaseEntityWrapper<VesPerformanceAirCooler>
    {
        #region property
        /// <summary>
        /// Kept on the wrapper only and never copied to the Entity, so setting it does not call
        /// AddConditionalIsDirty.
        /// </summary>
        private int _index;
        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        /// <summary>
        /// Without an Entity the getter returns null and the setter is a no-op with no
        /// notification. Otherwise the Changing hook may rewrite the value before the static Equals
        /// comparison, and notification is raised even when nothing changed.
        /// </summary>
        public string AirCoolerId
        {
            get { return Entity != null ? Entity.AirCoolerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnAirCoolerIdChanging(ref value);
                    if (!Equals(Entity.AirCoolerId, value))
                    {
                        Entity.AirCoolerId = value;
                        AddConditionalIsDirty();
                        OnAirCoolerIdChanged();
                    }
                    RaisePropertyChanged(() => AirCoolerId);
                }
            }
        }
        
        /// <summary>
        /// Nullable flag: null, false and true are three distinct values for the comparison, so
        /// moving from null to false stores the value and marks the wrapper dirty.
        /// </summary>
        public bool? Deleted
        {
            get { return Entity != null ? Entity.Deleted : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnDeletedChanging(ref value);
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public string PerformanceId
        {
            get { return Entity != null ? Entity.PerformanceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPerformanceIdChanging(ref value);
                    if (!Equals(Entity.PerformanceId, value))
                    {
                        Entity.PerformanceId = value;
                        AddConditionalIsDirty();
                        OnPerformanceIdChanged();
                    }
                    RaisePropertyChanged(() => PerformanceId);
                }
            }
        }
        
        /// <summary>
        /// Boxed decimal comparison ignores scale, so replacing 1.0 with 1.00 is not treated as a
        /// change and no dirty mark is made. The same holds for every decimal? property below.
        /// </summary>
        public decimal? PressureDrop
        {
            get { return Entity != null ? Entity.PressureDrop : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnPressureDropChanging(ref value);
                    if (!Equals(Entity.PressureDrop, value))
                    {
                        Entity.PressureDrop = value;
                        AddConditionalIsDirty();
                        OnPressureDropChanged();
                    }
                    RaisePropertyChanged(() => PressureDrop);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public decimal? ScavAirTempOutlet
        {
            get { return Entity != null ? Entity.ScavAirTempOutlet : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnScavAirTempOutletChanging(ref value);
                    if (!Equals(Entity.ScavAirTempOutlet, value))
                    {
                        Entity.ScavAirTempOutlet = value;
                        AddConditionalIsDirty();
                        OnScavAirTempOutletChanged();
                    }
                    RaisePropertyChanged(() => ScavAirTempOutlet);
                }
            }
        }
        
        public decimal? WaterLevel
        {
            get { return Entity != null ? Entity.WaterLevel : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnWaterLevelChanging(ref value);
                    if (!Equals(Entity.WaterLevel, value))
                    {
                        Entity.WaterLevel = value;
                        AddConditionalIsDirty();
                        OnWaterLevelChanged();
                    }
                    RaisePropertyChanged(() => WaterLevel);
                }
            }
        }
        
        public decimal? EACInletTemp
        {
            get { return Entity != null ? Entity.EACInletTemp : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnEACInletTempChanging(ref value);
                    if (!Equals(Entity.EACInletTemp, value))
                    {
                        Entity.EACInletTemp = value;
                        AddConditionalIsDirty();
                        OnEACInletTempChanged();
                    }
                    RaisePropertyChanged(() => EACInletTemp);
                }
            }
        }
        
        public decimal? EACOutletTemp
        {
            get { return Entity != null ? Entity.EACOutletTemp : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnEACOutletTempChanging(ref value);
                    if (!Equals(Entity.EACOutletTemp, value))
                    {
                        Entity.EACOutletTemp = value;
                        AddConditionalIsDirty();
                        OnEACOutletTempChanged();
                    }
                    RaisePropertyChanged(() => EACOutletTemp);
                }
            }
        }

        public decimal? EACAirInletTemp
        {
            get { return Entity != null ? Entity.EACAirInletTemp : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnEACAirInletTempChanging(ref value);
                    if (!Equals(Entity.EACAirInletTemp, value))
                    {
                        Entity.EACAirInletTemp = value;
                        AddConditionalIsDirty();
                        OnEACAirInletTempChanged();
                    }
                    RaisePropertyChanged(() => EACAirInletTemp);
                }
            }
        }

        public decimal? EACAirOutletTemp
        {
            get { return Entity != null ? Entity.EACAirOutletTemp : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnEACAirOutletTempChanging(ref value);
                    if (!Equals(Entity.EACAirOutletTemp, value))
                    {
                        Entity.EACAirOutletTemp = value;
                        AddConditionalIsDirty();
                        OnEACAirOutletTempChanged();
                    }
                    RaisePropertyChanged(() => EACAirOutletTemp);
                }
            }
        }

        #endregion

        #region cons
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty.
        /// </summary>
        public VesPerformanceAirCoolerViewModel(VesPerformanceAirCooler entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing-entity path: the base receives false where the new-entity constructor passes
        /// true, then the validation rule is registered.
        /// </summary>
        public VesPerformanceAirCoolerViewModel(VesPerformanceAirCooler entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh entity; OnCreated runs before the validation rule is registered.
        /// </summary>
        public VesPerformanceAirCoolerViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesPerformanceAirCooler(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region method

        private void OnInitialised()
        {
            AddValidation();
        }

        /// <summary>
        /// The delegate returns the error text for WaterLevel, and an empty string means valid.
        /// Null gives the blank message, 0 or -1.5 give the not-positive message, and 2.5 passes. A
        /// null WaterLevel, the default for a nullable decimal, therefore fails until a positive
        /// value is entered.
        /// </summary>
        private void AddValidation()
        {
            AddPropertyValidation(() => WaterLevel, delegate
            {
                return WaterLevel.HasValue ? WaterLevel.GetValueOrDefault() <= 0 ? "Water level cannot be less than or equal to zero." : string.Empty : "Water Level cannot be blank.";
            }
            );
        }

        /// <summary>
        /// A public delegate field rather than an event, so any holder can invoke it or replace it
        /// outright. Plain assignment overwrites earlier subscribers unless they are combined with
        /// +=.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// The null check matters because invoking a null delegate throws NullReferenceException.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        /// <summary>
        /// Clearing the field releases the subscribers' delegates and any objects they capture, so
        /// they are not kept alive after cleanup. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (ValueChanged != null)
                ValueChanged = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Hooks called by the setters above. The Changing hooks take the value by ref and can
        /// replace it before comparison. A hook with no implementing declaration is removed by the
        /// compiler together with its calls.
        /// </summary>
        partial void OnAirCoolerIdChanging(ref string value);
        partial void OnAirCoolerIdChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnPerformanceIdChanging(ref string value);
        partial void OnPerformanceIdChanged();
        partial void OnPressureDropChanging(ref decimal? value);
        partial void OnPressureDropChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnScavAirTempOutletChanging(ref decimal? value);
        partial void OnScavAirTempOutletChanged();
        partial void OnWaterLevelChanging(ref decimal? value);
        partial void OnWaterLevelChanged();
        partial void OnEACInletTempChanging(ref decimal? value);
        partial void OnEACInletTempChanged();
        partial void OnEACOutletTempChanging(ref decimal? value);
        partial void OnEACOutletTempChanged();
        partial void OnEACAirInletTempChanging(ref decimal? value);
        partial void OnEACAirInletTempChanged();
        partial void OnEACAirOutletTempChanging(ref decimal? value);
        partial void OnEACAirOutletTempChanged();
    }
}
