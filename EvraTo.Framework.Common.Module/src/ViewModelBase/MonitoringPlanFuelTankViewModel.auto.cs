/*
 * Wraps a MonitoringPlanFuelTank entity for binding: each entity field is exposed as a property
 * that writes through to the entity, flags the wrapper dirty on a real change and raises change
 * notification. Four multi-select lists (fuel types, monitoring methods, measuring equipment,
 * density methods) are held alongside. SetData subscribes to every list item so that ticking an
 * item recomputes the checked counts and, for three of the lists, rewrites the matching string
 * list on the entity. Validation rules are registered from both constructors. The technical
 * description is edited through a popup backed by a temporary buffer. Cleanup unhooks the item
 * handlers and releases the lists and commands.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Data.Common;
using System.Data;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MonitoringPlanFuelTankViewModel : BaseEntityWrapper<MonitoringPlanFuelTank>
    {

        #region Local Variable
		/// <summary>
		/// Open/closed state of the technical description popup, bound through
		/// IsTechnicalDescriptionOpen.
		/// </summary>
		private bool _isTechnicalDescriptionOpen;
		/// <summary>
		/// Holds the text being typed in the popup; it reaches the entity only through
		/// AddTechnicalDescription.
		/// </summary>
		private string _tempTechnicalDescription;
		/// <summary>
		/// Each of the four lists is assigned from outside through its public property and is wired
		/// to Method_PropertyChanged only once SetData runs.
		/// </summary>
		private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _densityMethodList;
		private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>> _measuringEquipmentList;
		private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _monitoringMethodList;
		private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> _fuelTypeList;
		private bool _isIncluded;
		private LookupViewModel _selectedUncertaintyLevel;
		/// <summary>
		/// The four counts mirror how many items in the matching list are checked;
		/// PossibleFuelCount also drives the "Possible fuels cannot be blank" rule.
		/// </summary>
		private int _possibleFuelCount;
		private int _monitoringMethodCount;
		private int _measuringEquipmentCount;
		private int _densityMethodCount;
		private RelayCommand _addTechnicalDescriptionCommand;
		private RelayCommand _cancelTechnicalDescriptionCommand;
		private RelayCommand _possibleFuelSelectionCommand;
		private RelayCommand _monitoringMethodSelectionCommand;
		private RelayCommand _measuringEquipmentSelectionCommand;
		private RelayCommand _densityMethodSelectionCommand;

        #endregion

     

        #region Event Handlers

        public RelayCommand AddTechnicalDescriptionCommand
        {
            // Commands are created lazily on first access and cached; Cleanup nulls the fields, so
            // a later access would build a new instance.
            get { return _addTechnicalDescriptionCommand ?? (_addTechnicalDescriptionCommand = new RelayCommand(AddTechnicalDescription)); }
        }

        public RelayCommand CancelTechnicalDescriptionCommand
        {
            get { return _cancelTechnicalDescriptionCommand ?? (_cancelTechnicalDescriptionCommand = new RelayCommand(CancelTechnicalDescription)); }
        }

        /// <summary>
        /// Gets or sets the description being typed in the technical description popup.
        /// </summary>
        public string TempTechnicalDescription
        {
            get { return _tempTechnicalDescription; }
            set { Set(() => TempTechnicalDescription, ref _tempTechnicalDescription, value); }
        }

        /// <summary>
        /// Gets or sets whether the technical description popup is open.
        /// </summary>
        public bool IsTechnicalDescriptionOpen
        {
            get { return _isTechnicalDescriptionOpen; }
            set { Set(() => IsTechnicalDescriptionOpen, ref _isTechnicalDescriptionOpen, value); }
        }

        /// <summary>
        /// Takes the description typed in the popup and closes it.
        /// </summary>
        private void AddTechnicalDescription()
        {
            // Copies the buffer onto TechnicalDescription, whose setter only marks the wrapper
            // dirty if the text actually differs.
            TechnicalDescription = TempTechnicalDescription;
            IsTechnicalDescriptionOpen = false;
        }

        /// <summary>
        /// Closes the popup; the typed text is dropped and the description kept.
        /// </summary>
        private void CancelTechnicalDescription()
        {
            // Resetting the buffer from the stored value means the next time the popup opens it
            // shows the saved text, not the abandoned edit.
            TempTechnicalDescription = TechnicalDescription;
            IsTechnicalDescriptionOpen = false;
        }

        public RelayCommand PossibleFuelSelectionCommand
        {
            // Each selection command recounts the checked items of one list and updates both that
            // list's SelectedItemCount and this view model's count; none of them rewrites the
            // entity's string lists.
            get { return _possibleFuelSelectionCommand ?? (_possibleFuelSelectionCommand = new RelayCommand(PossibleFuelSelectionChanged)); }
        }

        public RelayCommand MonitoringMethodSelectionCommand
        {
            get { return _monitoringMethodSelectionCommand ?? (_monitoringMethodSelectionCommand = new RelayCommand(MonitoringMethodSelectionChanged)); }
        }

        public RelayCommand MeasuringEquipmentSelectionCommand
        {
            get { return _measuringEquipmentSelectionCommand ?? (_measuringEquipmentSelectionCommand = new RelayCommand(MeasuringEquipmentSelectionChanged)); }
        }

        public RelayCommand DensityMethodSelectionCommand
        {
            get { return _densityMethodSelectionCommand ?? (_densityMethodSelectionCommand = new RelayCommand(DensityMethodSelectionChanged)); }
        }

      
        #endregion

        #region Method 

        /// <summary>
        /// Must run after the lists have been assigned; any list that is null or empty at that
        /// moment is skipped and its items never report changes. Each call adds another
        /// PropertyChanged subscription per item, so the handler runs once per subscription. ToList
        /// iterates over a snapshot of the collection.
        /// </summary>
        public void SetData()
		{
			if (_fuelTypeList != null && _fuelTypeList.Any())
			{
				_fuelTypeList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += Method_PropertyChanged;
					x.Entity.SetStartMarkDirty();
				});
			}
			if (_monitoringMethodList != null && _monitoringMethodList.Any())
			{
				_monitoringMethodList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += Method_PropertyChanged;
					x.Entity.SetStartMarkDirty();
				});
			}
			if (_measuringEquipmentList != null && _measuringEquipmentList.Any())
			{
				_measuringEquipmentList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += Method_PropertyChanged;
					x.Entity.SetStartMarkDirty();
				});
			}
			if (_densityMethodList != null && _densityMethodList.Any())
			{
				_densityMethodList.ToList().ForEach(x =>
				{
					x.Entity.PropertyChanged += Method_PropertyChanged;
					x.Entity.SetStartMarkDirty();
				});
			}
		}

		/// <summary>
		/// Reacts to a list item changing. Updates happen only while IsIncluded is true and the
		/// sender is non-null; the sender's exact runtime type picks the branch, because GetType()
		/// comparison does not match derived types. RaiseCommandChanges runs in every case, even
		/// when nothing was recomputed.
		/// </summary>
		private void Method_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender != null && this.IsIncluded)
			{
				if (sender.GetType() == typeof(SeempAttributeLookupViewModel))
				{
					if (_fuelTypeList != null)
					{
						if (this.Entity != null)
						{
							// Builds a fresh list of AttributeName values from the checked items
							// only, replacing the entity's list rather than editing it; e.g. items
							// A, B, C with B and C checked gives ["B", "C"] and a count of 2.
							this.Entity.PossibleFuelTypes = new List<string>(_fuelTypeList.Where(x => x.Entity != null && x.Entity.IsChecked).Select(y => y.Entity.AttributeName));
							this.PossibleFuelCount = this.Entity.PossibleFuelTypes != null ? this.Entity.PossibleFuelTypes.Count : 0;
						}
					}
				}
				else if (sender.GetType() == typeof(MultiSelectDropDownViewModel))
				{
					// A MultiSelectDropDownViewModel sender recomputes both the monitoring-method
					// and the density-method lists, since both lists can hold items of that type.
					if (_monitoringMethodList != null)
					{
						if (this.Entity != null)
						{
							this.Entity.MonitoringMethods = new List<string>(_monitoringMethodList.Where(x=>x.Entity != null && x.Entity.IsChecked).Select(y=>y.Entity.AttributeName));
							this.MonitoringMethodCount = this.Entity.MonitoringMethods != null ? this.Entity.MonitoringMethods.Count : 0;
						}
					}
					if (_densityMethodList != null)
					{
						this.Entity.DensityMethods = new List<string>(_densityMethodList.Where(x => x.Entity != null && x.Entity.IsChecked).Select(y => y.Entity.AttributeName));
						// The density count is taken directly from the checked items rather than
						// from the rebuilt entity list; both give the same number.
						this.DensityMethodCount = _densityMethodList.Count(y => y.Entity != null && y.Entity.IsChecked);
					}
				}
				else if (sender.GetType() == typeof(MeasuringEquipmentViewModel))
				{
					// Measuring equipment only updates its count; no equipment list is written to
					// the entity here.
					if (_measuringEquipmentList != null)
					{
						this.MeasuringEquipmentCount = _measuringEquipmentList.Count(y => y.Entity != null && y.Entity.IsChecked);
					}
				}
			}
			this.RaiseCommandChanges();
		}

		private void DensityMethodSelectionChanged()
		{
			if (_densityMethodList != null)
			{
				// Chained assignment: the count is computed once and stored into both the property
				// and the collection's SelectedItemCount, e.g. 2 checked out of 5 sets both to 2.
				_densityMethodList.SelectedItemCount = DensityMethodCount = _densityMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		private void MeasuringEquipmentSelectionChanged()
		{
			if (_measuringEquipmentList != null)
			{
				_measuringEquipmentList.SelectedItemCount = MeasuringEquipmentCount = _measuringEquipmentList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		private void MonitoringMethodSelectionChanged()
		{
			if (_monitoringMethodList != null)
			{
				_monitoringMethodList.SelectedItemCount = MonitoringMethodCount = _monitoringMethodList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		private void PossibleFuelSelectionChanged()
		{
			if (_fuelTypeList != null)
			{
				_fuelTypeList.SelectedItemCount = PossibleFuelCount = _fuelTypeList.Count(x => x.Entity != null && x.Entity.IsChecked);
			}
		}

		/// <summary>
		/// Called from both constructors, so every instance, new or existing, gets the same
		/// validation rules.
		/// </summary>
		private void OnInitialised()
		{
			CreateValidations();
		}

		private void CreateValidations()
		{
			// Blank is judged by the count, not by the entity's fuel list, so the rule only
			// changes when PossibleFuelCount is updated by a selection or by the handler.
			this.AddPropertyValidation(() => PossibleFuelCount, () => PossibleFuelCount == 0 ? "Possible fuels cannot be blank." : null);
			// The range check is inclusive: 999 and -999 pass, 999.5 or -1000 fail. A null value
			// gives its own message before any range check.
			this.AddPropertyValidation(() => UncertaintyLevel, () =>
			{
				int max = 999;
				int min = -999;
				if (UncertaintyLevel != null)
				{
					if (UncertaintyLevel > max || UncertaintyLevel < min)
						return "Uncertainty level value should be between 999 and -999.";
				}
				else
				{
					return "Uncertainty level value cannot be blank.";
				}
				return null;
			});
			// Whitespace-only text counts as blank, so "  " fails the same way as null or empty.
			this.AddPropertyValidation(() => UncertaintyLevelSourceId, () => string.IsNullOrWhiteSpace(UncertaintyLevelSourceId) ? "Level of uncertainty cannot be blank." : null);
		}

        /// <summary>
        /// Tears down in order: command references first, then each list's items, then the
        /// uncertainty lookup, and finally the base class last, after all owned objects are
        /// released.
        /// </summary>
        public override void Cleanup()
        {
        
            if (_addTechnicalDescriptionCommand != null)
            {
                _addTechnicalDescriptionCommand = null;
            }

            if (_cancelTechnicalDescriptionCommand != null)
            {
                _cancelTechnicalDescriptionCommand = null;
            }

            if (_possibleFuelSelectionCommand != null)
            {
                _possibleFuelSelectionCommand = null;
            }

            if (_monitoringMethodSelectionCommand != null)
            {
                _monitoringMethodSelectionCommand = null;
            }

            if (_measuringEquipmentSelectionCommand != null)
            {
                _measuringEquipmentSelectionCommand = null;
            }

            if (_densityMethodSelectionCommand != null)
            {
                _densityMethodSelectionCommand = null;
            }

			if (_densityMethodList != null)
			{
				if (_densityMethodList.Any())
				{
					// For each item the handler is detached before the item is cleaned up, so
					// cleanup of the item cannot call back into this view model; the inner entity
					// reference and the item's Entity are then cleared.
					_densityMethodList.ToList().ForEach(x =>
					{
						if (x.Entity != null)
						{
							x.Entity.PropertyChanged -= Method_PropertyChanged;
							x.Entity.Entity = null;
							x.Entity.Cleanup();
							x.Entity = null;
						}
						x.Cleanup();
					});
				}
				// The collection itself is cleaned and the field nulled, so after Cleanup the
				// public list property returns null and SetData or the handlers skip this list.
				_densityMethodList.Cleanup();
				_densityMethodList = null;
			}
			if (_measuringEquipmentList != null)
			{
				if (_measuringEquipmentList.Any())
				{
					_measuringEquipmentList.ToList().ForEach(x =>
					{
						if (x.Entity != null)
						{
							x.Entity.PropertyChanged -= Method_PropertyChanged;
							x.Entity.Entity = null;
							x.Entity.Cleanup();
							x.Entity = null;
						}
						x.Cleanup();
					});
				}
				_measuringEquipmentList.Cleanup();
				_measuringEquipmentList = null;
			}
			if (_monitoringMethodList != null)
			{
				if (_monitoringMethodList.Any())
				{
					_monitoringMethodList.ToList().ForEach(x =>
					{
						if (x.Entity != null)
						{
							x.Entity.PropertyChanged -= Method_PropertyChanged;
							x.Entity.Entity = null;
							x.Entity.Cleanup();
							x.Entity = null;
						}
						x.Cleanup();
					});
				}
				_monitoringMethodList.Cleanup();
				_monitoringMethodList = null;
			}
			if (_fuelTypeList != null)
			{
				if (_fuelTypeList.Any())
				{
					_fuelTypeList.ToList().ForEach(x =>
					{
						if (x.Entity != null)
						{
							x.Entity.PropertyChanged -= Method_PropertyChanged;
							x.Entity.Entity = null;
							x.Entity.Cleanup();
							x.Entity = null;
						}
						x.Cleanup();
					});
				}
				_fuelTypeList.Cleanup();
				_fuelTypeList = null;
			}
			// Goes through the property setter, so clearing the lookup also raises a
			// SelectedUncertaintyLevel change notification.
			if (SelectedUncertaintyLevel != null)
			{
				SelectedUncertaintyLevel.Cleanup();
				SelectedUncertaintyLevel = null;
			}
			base.Cleanup();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Every entity-backed property follows this pattern: the getter yields null (false for
		/// IsDeleted) when there is no entity; the setter does nothing at all without an entity.
		/// With an entity it compares with object.Equals, writes and marks dirty only on an actual
		/// change, yet raises PropertyChanged even when the value was the same.
		/// </summary>
		public string VesId
		{
			get { return this.Entity != null ? this.Entity.VesId : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.VesId, value)) {
						this.Entity.VesId = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.VesId);
				}
			}
		}

		public string EtfId
		{
			get { return this.Entity != null ? this.Entity.EtfId : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.EtfId, value)) {
						this.Entity.EtfId = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.EtfId);
				}
			}
		}

		public string FuelTypeId
		{
			get { return this.Entity != null ? this.Entity.FuelTypeId : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.FuelTypeId, value)) {
						this.Entity.FuelTypeId = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.FuelTypeId);
				}
			}
		}
		
		public string FuelType
		{
			get { return this.Entity != null ? this.Entity.FuelType : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.FuelType, value)) {
						this.Entity.FuelType = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.FuelType);
				}
			}
		}
		
		public string TankId
		{
			get { return this.Entity != null ? this.Entity.TankId : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.TankId, value)) {
						this.Entity.TankId = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.TankId);
				}
			}
		}
		
		public string Tank
		{
			get { return this.Entity != null ? this.Entity.Tank : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.Tank, value)) {
						this.Entity.Tank = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.Tank);
				}
			}
		}
		
		public string UncertaintyLevelSourceId
		{
			get { return this.Entity != null ? this.Entity.UncertaintyLevelSourceId : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.UncertaintyLevelSourceId, value)) {
						this.Entity.UncertaintyLevelSourceId = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.UncertaintyLevelSourceId);
				}
			}
		}
		
		public string UncertaintyLevelSource
		{
			get { return this.Entity != null ? this.Entity.UncertaintyLevelSource : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.UncertaintyLevelSource, value)) {
						this.Entity.UncertaintyLevelSource = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.UncertaintyLevelSource);
				}
			}
		}
		
		/// <summary>
		/// object.Equals on boxed decimals treats two nulls as equal, so assigning null over null
		/// does not mark the wrapper dirty; a change here is what the range rule re-evaluates.
		/// </summary>
		public decimal? UncertaintyLevel
		{
			get { return this.Entity != null ? this.Entity.UncertaintyLevel : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.UncertaintyLevel, value)) {
						this.Entity.UncertaintyLevel = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.UncertaintyLevel);
				}
			}
		}
		
		/// <summary>
		/// The three factor properties are nullable and carry no validation rule.
		/// </summary>
		public int? PossibleFuelTypeFactor
		{
			get { return this.Entity != null ? this.Entity.PossibleFuelTypeFactor : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.PossibleFuelTypeFactor, value)) {
						this.Entity.PossibleFuelTypeFactor = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.PossibleFuelTypeFactor);
				}
			}
		}
		
		public int? MonitoringMethodFactor
		{
			get { return this.Entity != null ? this.Entity.MonitoringMethodFactor : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.MonitoringMethodFactor, value)) {
						this.Entity.MonitoringMethodFactor = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.MonitoringMethodFactor);
				}
			}
		}
		
		public int? DensityMethodFactor
		{
			get { return this.Entity != null ? this.Entity.DensityMethodFactor : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.DensityMethodFactor, value)) {
						this.Entity.DensityMethodFactor = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.DensityMethodFactor);
				}
			}
		}
		
		/// <summary>
		/// Writing true only changes the flag on the entity and marks dirty; nothing in this class
		/// removes the wrapper from any list.
		/// </summary>
		public bool IsDeleted
		{
			get { return this.Entity != null ? this.Entity.IsDeleted : false; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.IsDeleted, value)) {
						this.Entity.IsDeleted = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.IsDeleted);
				}
			}
		}
		
		public string TechnicalDescription
		{
			get { return this.Entity != null ? this.Entity.TechnicalDescription : null; }
			set {
				if (this.Entity != null)
				{ 
					if (!object.Equals(this.Entity.TechnicalDescription, value)) {
						this.Entity.TechnicalDescription = value; 
						base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(()=> this.TechnicalDescription);
				}
			}
		}
		
		#endregion



        /// <summary>
        /// Gates Method_PropertyChanged: while false, ticking list items leaves the entity lists
        /// and counts untouched. The setter always raises notification, even for the same value.
        /// </summary>
        public bool IsIncluded
        {
            get { return _isIncluded; }
            set
            {
                _isIncluded = value;
                RaisePropertyChanged(() => IsIncluded);
            }
        }

        /// <summary>
        /// Plain holder with no link to UncertaintyLevel or UncertaintyLevelSourceId; assigning it
        /// does not mark the wrapper dirty.
        /// </summary>
        public LookupViewModel SelectedUncertaintyLevel
        {
            get { return _selectedUncertaintyLevel; }
            set
            {
                _selectedUncertaintyLevel = value;
                RaisePropertyChanged(() => SelectedUncertaintyLevel);
            }
        }

        /// <summary>
        /// The count setters do not compare old and new values and never mark the wrapper dirty;
        /// only the entity lists set in Method_PropertyChanged reach the entity.
        /// </summary>
        public int MonitoringMethodCount
        {
            get { return _monitoringMethodCount; }
            set
            {
                _monitoringMethodCount = value;
                RaisePropertyChanged(() => MonitoringMethodCount);
            }
        }

        public int MeasuringEquipmentCount
        {
            get { return _measuringEquipmentCount; }
            set
            {
                _measuringEquipmentCount = value;
                RaisePropertyChanged(() => MeasuringEquipmentCount);
            }
        }

        public int DensityMethodCount
        {
            get { return _densityMethodCount; }
            set
            {
                _densityMethodCount = value;
                RaisePropertyChanged(() => DensityMethodCount);
            }
        }
        public int PossibleFuelCount
        {
            get { return _possibleFuelCount; }
            set
            {
                _possibleFuelCount = value;
                RaisePropertyChanged(() => PossibleFuelCount);
            }
        }
        /// <summary>
        /// Replacing a list here does not subscribe its items; SetData has to be called again for
        /// the new items to report changes, and the old items keep their handler.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> DensityMethodList
        {
            get { return _densityMethodList; }
            set
            {
                _densityMethodList = value;
                RaisePropertyChanged(() => DensityMethodList);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> FuelTypeList
        {
            get { return _fuelTypeList; }
            set
            {
                _fuelTypeList = value;
                RaisePropertyChanged(() => FuelTypeList);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MeasuringEquipmentViewModel>> MeasuringEquipmentList
        {
            get { return _measuringEquipmentList; }
            set
            {
                _measuringEquipmentList = value;
                RaisePropertyChanged(() => MeasuringEquipmentList);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>> MonitoringMethodList
        {
            get { return _monitoringMethodList; }
            set
            {
                _monitoringMethodList = value;
                RaisePropertyChanged(() => MonitoringMethodList);
            }
        }

        /// <summary>
        /// Runs the base constructor before OnInitialised, so the entity is already wrapped when
        /// the validation rules are added.
        /// </summary>
        public MonitoringPlanFuelTankViewModel(MonitoringPlanFuelTank entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// The isNew flag goes only to the base class; this class registers the same validations
        /// regardless.
        /// </summary>
        public MonitoringPlanFuelTankViewModel(MonitoringPlanFuelTank entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
