using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AcccompanyAuxMainViewModel : BaseEntityWrapper<AcccompanyAuxMain>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AcccompanyAuxMainViewModel(AcccompanyAuxMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AcccompanyAuxMainViewModel(AcccompanyAuxMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AcccompanyAuxMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AcccompanyAuxMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AcccompanyAuxMain(), context, true, isStartMarkingDirty, true)
        {
        }

        #region Data Members
        private Action _action;
        private SpecialisedObservableCollection<CrewServiceTypeResponse> _crewServiceTypeLists;
        #endregion

        #region Public Properties
        /// <summary>
        /// The depreciation rate is editable only when fixed assets are enabled and FixedAsset is
        /// exactly 1. A null FixedAsset, or any value other than 1, keeps it read-only; for
        /// example, enabled with FixedAsset 0 gives true.
        /// </summary>
        public bool IsDepecrRateReadOnly => !this.IsFixedAssetEnabled || this.FixedAsset != 1;

        /// <summary>
        /// The Filtered properties turn a nullable byte flag into display text: only the value 1
        /// gives "Yes", while null, 0 or any other value gives "No". They read Entity directly and
        /// are not raised again when the flag changes.
        /// </summary>
        public string VesselAuxFiltered
        {
            get
            {
                return this.Entity.VesselAux == 1 ? "Yes" : "No";
            }
        }

        public string DeptFiltered
        {
            get
            {
                return this.Entity.DepartmentAux == 1 ? "Yes" : "No";
            }
        }

        public string EmployeeFiltered
        {
            get
            {
                return this.Entity.EmployeeAux == 1 ? "Yes" : "No";
            }
        }

        public string ProjectFiltered
        {
            get
            {
                return this.Entity.ProjectAux == 1 ? "Yes" : "No";
            }
        }

        public string GroupCoyFiltered
        {
            get
            {
                return this.Entity.GroupCoyAux == 1 ? "Yes" : "No";
            }
        }

        public string ExpenseFiltered
        {
            get
            {
                return this.Entity.ExpenseAux == 1 ? "Yes" : "No";
            }
        }

        public string Aux7Filtered
        {
            get
            {
                return this.Entity.Aux7 == 1 ? "Yes" : "No";
            }
        }

        public string Aux8Filtered
        {
            get
            {
                return this.Entity.Aux8 == 1 ? "Yes" : "No";
            }
        }

        public string Aux9Filtered
        {
            get
            {
                return this.Entity.Aux9 == 1 ? "Yes" : "No";
            }
        }

        public string AcaHfmc1Filtered
        {
            get
            {
                return this.Entity.AcaHfmc1 == 1 ? "Yes" : "No";
            }
        }

        public string AcaHfmc3Filtered
        {
            get
            {
                return this.Entity.AcaHfmc3 == 1 ? "Yes" : "No";
            }
        }

        public string FixedAssetFiltered
        {
            get
            {
                return this.Entity.FixedAsset == 1 ? "Yes" : "No";
            }
        }


        #endregion

        #region Constructor
        public AcccompanyAuxMainViewModel(AcccompanyAuxMain entity, INavigationContext context, Action action, bool isEntity,List<CrewServiceTypeResponse> crewServiceresponse) : this(entity, context, true)
        {
            // The callback is stored before any setup so it is available when OnIsDirtyChanged
            // first runs.
            _action = action;
            // Validation rules and the crew service type list are set up only when isEntity is
            // true; otherwise the view model only wraps the entity with the stored callback.
            if (isEntity)
            {
                AddValidationRule();
                // With a null list no collection is built, CrewServiceTypeLists stays unset, and
                // no selection handler is attached.
                if (crewServiceresponse != null)
                {
                    CrewServiceTypeLists = new SpecialisedObservableCollection<CrewServiceTypeResponse>();
                    CrewServiceTypeLists.AddRange(crewServiceresponse);
                    // The selected item is a fresh object built from the entity's stored id and
                    // description, not an element taken from the list, so a view that matches by
                    // reference may not highlight any row. A null FcsId yields a selected item
                    // with a null id.
                    CrewServiceTypeLists.SelectedItem = new CrewServiceTypeResponse() { FcsId = this.FcsId, FcsDescription = CrewServiceTypeDesc };
                    // The handler is attached only after SelectedItem is set, so the initial
                    // selection does not run CrewServiceTypeChanged and does not mark the entity
                    // dirty.
                    CrewServiceTypeLists.OnSelectedItemChanged = new Action<CrewServiceTypeResponse>(CrewServiceTypeChanged);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs whenever the dirty state changes. It refreshes the values that depend on
        /// fixed-asset settings and then calls the callback passed to the constructor before the
        /// base handling.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            // The read-only flag depends on IsFixedAssetEnabled and FixedAsset; it is also
            // refreshed here each time any edit changes the dirty state.
            RaisePropertyChanged(() => this.IsDepecrRateReadOnly);
            RaisePropertyChanged(() => this.DepreciationRate);
            // The callback is invoked on every dirty-state change, in either direction.
            this._action();
            base.OnIsDirtyChanged();
        }
        #endregion

        #region CustomAction

        private void CrewServiceTypeChanged(CrewServiceTypeResponse crewServiceType)
        {

            // Selecting an item whose FcsId differs from the current one copies its id and
            // description; a null item, or the item that is already selected, clears both values
            // instead, so picking the current type again acts as a toggle that empties the
            // selection.
            if (crewServiceType != null && this.FcsId != crewServiceType.FcsId)
            {
                // The description is written before the id, so listeners of the FcsId change
                // already see the matching description.
                this.CrewServiceTypeDesc = crewServiceType.FcsDescription;
                this.FcsId = crewServiceType.FcsId;

            }
            else
            {
                // Both the description and the id are cleared together so the entity never keeps a
                // description without a matching id.
                this.CrewServiceTypeDesc = null;
                this.FcsId = null;
            }

        }
        #endregion

        #region Cleanup
        /// <summary>
        /// The list is emptied and released before the base cleanup runs; the check keeps a second
        /// call, or a view model built without a list, from failing.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewServiceTypeLists != null)
            {
                _crewServiceTypeLists.Clear();
                _crewServiceTypeLists = null;
            }
            base.Cleanup();
        }
        #endregion

        #region EntityProperties

        /// <summary>
		/// Sets and gets the AcaHfmc1. Will raise the INotifyPropertyChanged.PropertyChanged event
		/// using the property name "AcaHfmc1"
		/// </summary>
		/// <value>The AcaHfmc1 value.</value>
		public Nullable<byte> AcaHfmc1
        {
            get
            {
                // When no entity is wrapped, each getter returns null or false, and each setter
                // ignores the value without raising a change.
                return Entity == null ? default(Nullable<byte>) : Entity.AcaHfmc1;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The entity is written and marked dirty only when the value really changes;
                    // object.Equals on boxed nullables treats null against null as equal, so
                    // clearing an already empty value does nothing.
                    if (!object.Equals(this.Entity.AcaHfmc1, value))
                    {
                        this.Entity.AcaHfmc1 = value;
                        AddConditionalIsDirty();
                    }
                    // The change notification is raised even when the value did not change, so
                    // bindings refresh after every assignment.
                    this.RaisePropertyChanged(() => this.AcaHfmc1);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AcaHfmc3. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "AcaHfmc3"
        /// </summary>
        /// <value>The AcaHfmc3 value.</value>
        public Nullable<byte> AcaHfmc3
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.AcaHfmc3;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcaHfmc3, value))
                    {
                        this.Entity.AcaHfmc3 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcaHfmc3);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AcaId. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "AcaId"
        /// </summary>
        /// <value>The AcaId value.</value>
        public string AcaId
        {
            get
            {
                return Entity == null ? null : Entity.AcaId;
            }

            set
            {
                if (this.Entity != null)
                {
                    // AcaId is the key used by Equals, so changing it changes which view models
                    // compare as equal.
                    if (!object.Equals(this.Entity.AcaId, value))
                    {
                        this.Entity.AcaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AcaUsefulLife. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "AcaUsefulLife"
        /// </summary>
        /// <value>The AcaUsefulLife value.</value>
        public Nullable<int> AcaUsefulLife
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.AcaUsefulLife;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcaUsefulLife, value))
                    {
                        this.Entity.AcaUsefulLife = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcaUsefulLife);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AccId. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "AccId"
        /// </summary>
        /// <value>The AccId value.</value>
        public string AccId
        {
            get
            {
                return Entity == null ? null : Entity.AccId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Aux7. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "Aux7"
        /// </summary>
        /// <value>The Aux7 value.</value>
        public Nullable<byte> Aux7
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.Aux7;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Aux7, value))
                    {
                        this.Entity.Aux7 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux7);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Aux8. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "Aux8"
        /// </summary>
        /// <value>The Aux8 value.</value>
        public Nullable<byte> Aux8
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.Aux8;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Aux8, value))
                    {
                        this.Entity.Aux8 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux8);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Aux9. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "Aux9"
        /// </summary>
        /// <value>The Aux9 value.</value>
        public Nullable<byte> Aux9
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.Aux9;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Aux9, value))
                    {
                        this.Entity.Aux9 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Aux9);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DepartmentAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "DepartmentAux"
        /// </summary>
        /// <value>The DepartmentAux value.</value>
        public Nullable<byte> DepartmentAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.DepartmentAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentAux, value))
                    {
                        this.Entity.DepartmentAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DepreciationRate. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "DepreciationRate"
        /// </summary>
        /// <value>The DepreciationRate value.</value>
        public Nullable<float> DepreciationRate
        {
            get
            {
                return Entity == null ? default(Nullable<float>) : Entity.DepreciationRate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // A change to the rate raises only this name; the read-only flag is refreshed
                    // through OnIsDirtyChanged, which also raises this property again.
                    if (!object.Equals(this.Entity.DepreciationRate, value))
                    {
                        this.Entity.DepreciationRate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepreciationRate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the EmployeeAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "EmployeeAux"
        /// </summary>
        /// <value>The EmployeeAux value.</value>
        public Nullable<byte> EmployeeAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.EmployeeAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EmployeeAux, value))
                    {
                        this.Entity.EmployeeAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EmployeeAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ExpenseAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "ExpenseAux"
        /// </summary>
        /// <value>The ExpenseAux value.</value>
        public Nullable<byte> ExpenseAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.ExpenseAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpenseAux, value))
                    {
                        this.Entity.ExpenseAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpenseAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FcsId. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "FcsId"
        /// </summary>
        /// <value>The FcsId value.</value>
        public String FcsId
        {
            get
            {
                return Entity == null ? null : Entity.FcsId;
            }

            set
            {
                if (this.Entity != null)
                {
                    // FcsId is also set by CrewServiceTypeChanged when a list item is picked, so
                    // it goes through the same dirty tracking as a direct edit.
                    if (!object.Equals(this.Entity.FcsId, value))
                    {
                        this.Entity.FcsId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FcsId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FixedAsset. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "FixedAsset"
        /// </summary>
        /// <value>The FixedAsset value.</value>
        public Nullable<byte> FixedAsset
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.FixedAsset;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Changing FixedAsset also changes IsDepecrRateReadOnly, which is raised again
                    // by this setter.
                    if (!object.Equals(this.Entity.FixedAsset, value))
                    {
                        this.Entity.FixedAsset = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FixedAsset);
                    this.RaisePropertyChanged(() => this.IsDepecrRateReadOnly);
                }
            }
        }

        /// <summary>
        /// Sets and gets the GroupCoyAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "GroupCoyAux"
        /// </summary>
        /// <value>The GroupCoyAux value.</value>
        public Nullable<byte> GroupCoyAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.GroupCoyAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.GroupCoyAux, value))
                    {
                        this.Entity.GroupCoyAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GroupCoyAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ProjectAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "ProjectAux"
        /// </summary>
        /// <value>The ProjectAux value.</value>
        public Nullable<byte> ProjectAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.ProjectAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProjectAux, value))
                    {
                        this.Entity.ProjectAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProjectAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VesselAux. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "VesselAux"
        /// </summary>
        /// <value>The VesselAux value.</value>
        public Nullable<byte> VesselAux
        {
            get
            {
                return Entity == null ? default(Nullable<byte>) : Entity.VesselAux;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselAux, value))
                    {
                        this.Entity.VesselAux = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselAux);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AccountDescription. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "AccountDescription"
        /// </summary>
        /// <value>The AccountDescription value.</value>
        public string AccountDescription
        {
            get
            {
                return Entity == null ? null : Entity.AccountDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsVesselEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsVesselEnabled"
        /// </summary>
        /// <value>The IsVesselEnabled value.</value>
        public bool IsVesselEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsVesselEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boolean flags are boxed for the comparison; equal values skip the dirty
                    // marking but still raise the change notification.
                    if (!object.Equals(this.Entity.IsVesselEnabled, value))
                    {
                        this.Entity.IsVesselEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsVesselEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsDepartmentEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsDepartmentEnabled"
        /// </summary>
        /// <value>The IsDepartmentEnabled value.</value>
        public bool IsDepartmentEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsDepartmentEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDepartmentEnabled, value))
                    {
                        this.Entity.IsDepartmentEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDepartmentEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsEmployeeEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsEmployeeEnabled"
        /// </summary>
        /// <value>The IsEmployeeEnabled value.</value>
        public bool IsEmployeeEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsEmployeeEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsEmployeeEnabled, value))
                    {
                        this.Entity.IsEmployeeEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsEmployeeEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsProjectEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsProjectEnabled"
        /// </summary>
        /// <value>The IsProjectEnabled value.</value>
        public bool IsProjectEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsProjectEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsProjectEnabled, value))
                    {
                        this.Entity.IsProjectEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsProjectEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsGroupCoyEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsGroupCoyEnabled"
        /// </summary>
        /// <value>The IsGroupCoyEnabled value.</value>
        public bool IsGroupCoyEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsGroupCoyEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsGroupCoyEnabled, value))
                    {
                        this.Entity.IsGroupCoyEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsGroupCoyEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsExpenseEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsExpenseEnabled"
        /// </summary>
        /// <value>The IsExpenseEnabled value.</value>
        public bool IsExpenseEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsExpenseEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsExpenseEnabled, value))
                    {
                        this.Entity.IsExpenseEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsExpenseEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsAux7Enabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsAux7Enabled"
        /// </summary>
        /// <value>The IsAux7Enabled value.</value>
        public bool IsAux7Enabled
        {
            get
            {
                return Entity == null ? false : Entity.IsAux7Enabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAux7Enabled, value))
                    {
                        this.Entity.IsAux7Enabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux7Enabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsAux8Enabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsAux8Enabled"
        /// </summary>
        /// <value>The IsAux8Enabled value.</value>
        public bool IsAux8Enabled
        {
            get
            {
                return Entity == null ? false : Entity.IsAux8Enabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAux8Enabled, value))
                    {
                        this.Entity.IsAux8Enabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux8Enabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsAux9Enabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsAux9Enabled"
        /// </summary>
        /// <value>The IsAux9Enabled value.</value>
        public bool IsAux9Enabled
        {
            get
            {
                return Entity == null ? false : Entity.IsAux9Enabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAux9Enabled, value))
                    {
                        this.Entity.IsAux9Enabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAux9Enabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsFixedAssetEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsFixedAssetEnabled"
        /// </summary>
        /// <value>The IsFixedAssetEnabled value.</value>
        public bool IsFixedAssetEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsFixedAssetEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Changing this flag affects IsDepecrRateReadOnly, which is raised again by
                    // this setter.
                    if (!object.Equals(this.Entity.IsFixedAssetEnabled, value))
                    {
                        this.Entity.IsFixedAssetEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFixedAssetEnabled);
                    this.RaisePropertyChanged(() => this.IsDepecrRateReadOnly);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsDepreciationRateEnabled. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsDepreciationRateEnabled"
        /// </summary>
        /// <value>The IsDepreciationRateEnabled value.</value>
        public bool IsDepreciationRateEnabled
        {
            get
            {
                return Entity == null ? false : Entity.IsDepreciationRateEnabled;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDepreciationRateEnabled, value))
                    {
                        this.Entity.IsDepreciationRateEnabled = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDepreciationRateEnabled);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ChdCurrType. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "ChdCurrType"
        /// </summary>
        /// <value>The ChdCurrType value.</value>
        public string ChdCurrType
        {
            get
            {
                return Entity == null ? null : Entity.ChdCurrType;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChdCurrType, value))
                    {
                        this.Entity.ChdCurrType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChdCurrType);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsBankAccount. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "IsBankAccount"
        /// </summary>
        /// <value>The IsBankAccount value.</value>
        public bool IsBankAccount
        {
            get
            {
                return Entity == null ? false : Entity.IsBankAccount;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsBankAccount, value))
                    {
                        this.Entity.IsBankAccount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsBankAccount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CrewServiceTypeDesc. Will raise the INotifyPropertyChanged.PropertyChanged event
        /// using the property name "CrewServiceTypeDesc"
        /// </summary>
        /// <value>The CrewServiceTypeDesc value.</value>
        public string CrewServiceTypeDesc
        {
            get
            {
                return Entity == null ? null : Entity.CrewServiceTypeDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    // CrewServiceTypeDesc is set alongside FcsId by the selection handler, so a
                    // single pick can raise two dirty notifications.
                    if (!object.Equals(this.Entity.CrewServiceTypeDesc, value))
                    {
                        this.Entity.CrewServiceTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewServiceTypeDesc);
                }
            }
        }


        #endregion

        #region IEqualable

        /// <summary>
        /// Two view models count as equal when their AcaId values match; two null AcaId values are
        /// also equal, because object.Equals treats null against null as equal.
        /// </summary>
        public bool Equals(AcccompanyAuxMainViewModel vm)
        {
            // Only the identifier is compared, so other edited fields do not affect equality.
            return object.Equals(vm.AcaId, this.AcaId);
        }

        #endregion

        public Action Action
        {
            get { return _action; }
            set
            {
                _action = value;
                RaisePropertyChanged(() => Action);
            }
        }

        public SpecialisedObservableCollection<CrewServiceTypeResponse> CrewServiceTypeLists
        {
            get { return _crewServiceTypeLists; }
            set
            {
                _crewServiceTypeLists = value;
                RaisePropertyChanged(() => CrewServiceTypeLists);
            }
        }
    }
}
