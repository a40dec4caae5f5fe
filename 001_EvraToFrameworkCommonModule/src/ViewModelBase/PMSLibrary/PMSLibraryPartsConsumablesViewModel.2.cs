namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Linq.Expressions;

    using GalaSoft.MvvmLight.CommandWpf;

    using EvraTo.Contracts.Custom.SpareMaintainer;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using System.Windows;
    using EvraTo.DataServices.Shared.Contracts.Custom;
    using Telerik.Windows.Controls;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Represents a ViewModel wrapper around a Contracts.PMSLibraryPartsConsumables .
    /// </summary>   
    public class PMSLibraryPartsConsumablesViewModel : BaseEntityWrapper<PMSLibraryPartsConsumables>
    {
        #region Instance Members (Private)
        #region Instance Fields (Private)
        /// <summary>
        /// The selected lookup objects live only in the view model; the entity stores just the key
        /// copied from them, Identifier for the unit and AttributeId for the part type.
        /// </summary>
        private Lookup _selectedMeasurementUnit;
        private EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup _selectedPartTypeId;
        /// <summary>
        /// Set only by Validate, and it reflects only whether the maker reference number is blank.
        /// </summary>
        private bool _isErrorTraingleVisible;
        private Lookup _selectedCriticality;
        /// <summary>
        /// These row flags and the ones below are held in the view model and are not written to the
        /// entity.
        /// </summary>
        private bool _isSelected;
        private bool _isInvalid;
        private bool _showDuplicateAlert;
        private bool _duplicateInImportedList;
        #endregion

        #region Property Methods (Private)
        #region Property Methods (Private, Generated)
        private void OnCreated()
        {
        }

        /// <summary>
        /// Rules are registered here, after the base constructor has attached the entity. An
        /// instance built with the parameterless constructor never gets them.
        /// </summary>
        private void OnInitialised()
        {

            this.CreateValidations();
        }
        private void OnVivIdChanging(ref string value)
        {
        }
        private void OnVivIdChanged()
        {
        }
        private void OnParIdChanging(ref string value) { }
        private void OnParIdChanged()
        {}

        private void OnPartNameChanging(ref string value)
        {
        }
        private void OnPartNameChanged()
        {
        }
        private void OnMakerReferenceNumberChanging(ref string value)
        {
        }
        private void OnMakerReferenceNumberChanged()
        {
        }
        private void OnDrawingPositionChanging(ref string value)
        {
        }
        private void OnDrawingPositionChanged()
        {
        }
        private void OnPlateSheetNumberChanging(ref string value)
        {
        }
        private void OnPlateSheetNumberChanged()
        {
        }
        private void OnCommentsChanging(ref string value)
        {
        }
        private void OnCommentsChanged()
        {
        }
        private void OnMeasurementUnitChanging(ref string value)
        {
        }
        private void OnMeasurementUnitChanged()
        {
        }
        private void OnIsCriticalChanging(ref bool value)
        {
        }

        /// <summary>
        /// Keeps the MinimumStock rule in step with criticality. It is removed while the part is
        /// not critical and added again when the part becomes critical.
        /// </summary>
        private void OnIsCriticalChanged()
        {
            // ValidationRules is keyed by property name. Taking the name from a lambda keeps the
            // key in step if the property is renamed.
            string propertyName = PropertyName<PMSLibraryPartsConsumablesViewModel>(x => x.MinimumStock);

            if (!this.IsCritical)
            {
                this.TechnicalMinimumStock = null;

                // Guarded so that unchecking does nothing when the rule is already gone.
                if (this.ValidationRules.ContainsKey(propertyName))
                {
                    this.ValidationRules.Remove(propertyName);
                }
            }
            else if (!this.ValidationRules.ContainsKey(propertyName))
            {
                // Added only when absent, so the rule is never registered twice. This form differs
                // from the one in CreateValidations: in vessel view a blank value passes, because
                // null <= 0 is false for a nullable int. For example, with IsVesselView true, a
                // null MinimumStock gives no message and 0 gives "should be greater than zero".
                // Outside vessel view, null still gives "cannot be blank".
                this.AddPropertyValidation(() => this.MinimumStock, () =>
                    (!this.IsVesselView && this.IsCritical) && this.MinimumStock == null ? "Technical minimum cannot be blank." : (this.IsCritical) && this.MinimumStock <= 0 ? "Technical minimum should be greater than zero." : (string.Empty));
            }

            // Raised after the rule set may have changed, so bindings on MinimumStock re-read it.
            this.RaisePropertyChanged(() => this.MinimumStock);
        }



        private void OnIsTechnicalCriticalChanging(ref bool value)
        {
        }
        private void OnIsTechnicalCriticalChanged()
        {
           
        }
        private void OnTechnicalMinimumStockChanging(ref int? value)
        {
        }
        private void OnTechnicalMinimumStockChanged()
        {
        }
        private void OnMinimumStockChanging(ref int? value)
        {
        }
        private void OnMinimumStockChanged()
        {
        }
        private void OnMinimumReorderLevelChanging(ref int? value)
        {
        }
        private void OnMinimumReorderLevelChanged()
        {
        }
        private void OnIsOperationalCriticalChanging(ref bool value)
        {
        }
        private void OnIsOperationalCriticalChanged()
        {

        }
        private void OnOperationalMinimumStockChanging(ref int? value)
        {
        }
        private void OnOperationalMinimumStockChanged()
        {
        }
        private void OnIsDeletedChanging(ref bool value)
        {
        }
        private void OnIsDeletedChanged()
        {
        }
        private void OnPartTypeIdChanging(ref string value)
        {
        }
        private void OnPartTypeIdChanged()
        {
        }
        #endregion
        #region Property Methods (Private, Validations)

        /// <summary>
        /// Validates the instance. Returns true if entity is valid, false otherwise.
        /// </summary>
        /// <returns>True if validation succeeded.</returns>
        public override bool Validate()
        {
            // Computed before the base rules run and only when Validate is called. The triangle
            // does not follow later edits until the next call.
            this.IsErrorTraingleVisible = string.IsNullOrWhiteSpace(this.MakerReferenceNumber);
            return base.Validate();
        }
        /// <summary>
        /// Create validation rules for the viewmodel.
        /// </summary>
        private void CreateValidations()
        {
            // Applies only while IsCritical is true. Null gives the blank message first, and zero
            // or a negative value gives the greater-than-zero message, so 0 and -1 fail while 1
            // passes. After IsCritical is turned off and on again, OnIsCriticalChanged replaces
            // this rule with its vessel-view-aware form.
            this.AddPropertyValidation(() => this.MinimumStock, () => this.IsCritical && this.MinimumStock == null ? "Technical minimum cannot be blank." : this.IsCritical && !(this.MinimumStock > 0) ? "Technical minimum should be greater than zero." : string.Empty);
            this.AddPropertyValidation(() => this.PartName, () => string.IsNullOrWhiteSpace(this.PartName) ? "Part name cannot be blank." : string.Empty);
            // Length is measured after trimming, so surrounding spaces do not count: "  AB12  "
            // counts 4. A trimmed length of 50 passes and 51 fails.
            this.AddPropertyValidation(() => this.MakerReferenceNumber, () =>
            string.IsNullOrWhiteSpace(this.MakerReferenceNumber) ? "Maker reference number cannot be blank." : !string.IsNullOrWhiteSpace(this.MakerReferenceNumber) && this.MakerReferenceNumber.Trim().Length > 50 ? "Maker reference number max length should be less than 50" : string.Empty);
            this.AddPropertyValidation(() => this.MeasurementUnit, () => string.IsNullOrWhiteSpace(this.MeasurementUnit) ? "Measurement unit cannot be blank." : string.Empty);
            // Checked only when MinimumStock has a value and the operational value is above zero,
            // so null or 0 always passes. For example, with MinimumStock 5 an operational value of
            // 3 fails, while 0, 5 and 8 pass.
            this.AddPropertyValidation(() => this.OperationalMinimumStock, () => this.MinimumStock != null && this.OperationalMinimumStock > 0 && this.OperationalMinimumStock < this.MinimumStock ? "Operational minimum should be zero or greater than or equal to technical minimum." : string.Empty);
            this.AddPropertyValidation(() => this.PartTypeId, () => string.IsNullOrWhiteSpace(this.PartTypeId) ? "Part type cannot be blank." : string.Empty);
        }
        /// <summary>
        /// PropertyName can be used to get actual property name out from reflection information.
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            // For a value-type member such as x => x.MinimumStock, the conversion to object wraps
            // the member access in a Convert node. In that case the member is read from the node's
            // operand instead.
            var body = expression.Body as MemberExpression;
            // Any other lambda shape, such as a method call, makes the cast throw or leaves body
            // null. Only plain member access is supported.
            if (body == null)
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            return body.Member.Name;
        }
        #endregion
        #endregion
        #endregion

        #region Instance Members (Protected)
        #region Property Methods (Protected, Generated)
        /// <summary>VivId - Represents the VivId property of the entity</summary>
		public string VivId
        {
            get
            {
                // With no entity attached, reads return the type's default and writes are dropped.
                // Every entity-backed property below follows this pattern.
                if(this.Entity != null)
                {
					return this.Entity.VivId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					// The Changing hook may replace the value by ref before it is compared and
					// stored.
					this.OnVivIdChanging(ref value);
                    // Dirty marking and the Changed hook run only on a real change.
                    if(!object.Equals(this.Entity.VivId, value))
                    {
						this.Entity.VivId = value;
						this.AddConditionalIsDirty();
						this.OnVivIdChanged();
                    }

					// Raised even when the value is unchanged.
					this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        /// <summary>ParId - Represents the ParId property of the entity</summary>
		public string ParId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.ParId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnParIdChanging(ref value);
                    if(!object.Equals(this.Entity.ParId, value))
                    {
						this.Entity.ParId = value;
						this.AddConditionalIsDirty();
						this.OnParIdChanged();
                    }

					this.RaisePropertyChanged(() => this.ParId);
                }
            }
        }
		/// <summary>PartName - Represents the PartName property of the entity</summary>
		public string PartName
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PartName;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPartNameChanging(ref value);
                    if(!object.Equals(this.Entity.PartName, value))
                    {
						this.Entity.PartName = value;
						this.AddConditionalIsDirty();
						this.OnPartNameChanged();
                    }

					this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
		/// <summary>MakerReferenceNumber - Represents the MakerReferenceNumber property of the entity</summary>
		public string MakerReferenceNumber
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MakerReferenceNumber;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMakerReferenceNumberChanging(ref value);
                    if(!object.Equals(this.Entity.MakerReferenceNumber, value))
                    {
						this.Entity.MakerReferenceNumber = value;
						this.AddConditionalIsDirty();
						this.OnMakerReferenceNumberChanged();
                    }

					this.RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }
		/// <summary>DrawingPosition - Represents the DrawingPosition property of the entity</summary>
		public string DrawingPosition
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.DrawingPosition;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnDrawingPositionChanging(ref value);
                    if(!object.Equals(this.Entity.DrawingPosition, value))
                    {
						this.Entity.DrawingPosition = value;
						this.AddConditionalIsDirty();
						this.OnDrawingPositionChanged();
                    }

					this.RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }
		/// <summary>PlateSheetNumber - Represents the PlateSheetNumber property of the entity</summary>
		public string PlateSheetNumber
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PlateSheetNumber;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPlateSheetNumberChanging(ref value);
                    if(!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
						this.Entity.PlateSheetNumber = value;
						this.AddConditionalIsDirty();
						this.OnPlateSheetNumberChanged();
                    }

					this.RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }
		/// <summary>Comments - Represents the Comments property of the entity</summary>
		public string Comments
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.Comments;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnCommentsChanging(ref value);
                    if(!object.Equals(this.Entity.Comments, value))
                    {
						this.Entity.Comments = value;
						this.AddConditionalIsDirty();
						this.OnCommentsChanged();
                    }

					this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }
		/// <summary>MeasurementUnit - Represents the MeasurementUnit property of the entity</summary>
		public string MeasurementUnit
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MeasurementUnit;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMeasurementUnitChanging(ref value);
                    if(!object.Equals(this.Entity.MeasurementUnit, value))
                    {
						this.Entity.MeasurementUnit = value;
						this.AddConditionalIsDirty();
						this.OnMeasurementUnitChanged();
                    }

					this.RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }
		/// <summary>IsCritical - Represents the IsCritical property of the entity</summary>
		public bool IsCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsCriticalChanging(ref value);
                    if(!object.Equals(this.Entity.IsCritical, value))
                    {
						this.Entity.IsCritical = value;
						this.AddConditionalIsDirty();
						// Runs after the entity holds the new value, so OnIsCriticalChanged and
						// the rule it adds read the updated IsCritical.
						this.OnIsCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

		/// <summary>IsTechnicalCritical - Represents the IsTechnicalCritical property of the entity</summary>
		public bool IsTechnicalCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsTechnicalCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsTechnicalCriticalChanging(ref value);
                    if(!object.Equals(this.Entity.IsTechnicalCritical, value))
                    {
						this.Entity.IsTechnicalCritical = value;
						this.AddConditionalIsDirty();
						this.OnIsTechnicalCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsTechnicalCritical);
                }
            }
        }
		/// <summary>TechnicalMinimumStock - Represents the TechnicalMinimumStock property of the entity</summary>
		public int? TechnicalMinimumStock
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.TechnicalMinimumStock;
                }

                return default(int?);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnTechnicalMinimumStockChanging(ref value);
                    if(!object.Equals(this.Entity.TechnicalMinimumStock, value))
                    {
						this.Entity.TechnicalMinimumStock = value;
						this.AddConditionalIsDirty();
						this.OnTechnicalMinimumStockChanged();
                    }

					this.RaisePropertyChanged(() => this.TechnicalMinimumStock);
                }
            }
        }
		/// <summary>MinimumStock - Represents the MinimumStock property of the entity</summary>
		public int? MinimumStock
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MinimumStock;
                }

                return default(int?);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMinimumStockChanging(ref value);
                    if(!object.Equals(this.Entity.MinimumStock, value))
                    {
						this.Entity.MinimumStock = value;
						this.AddConditionalIsDirty();
						this.OnMinimumStockChanged();
                    }

					this.RaisePropertyChanged(() => this.MinimumStock);
                }
            }
        }
		/// <summary>MinimumReorderLevel - Represents the MinimumReorderLevel property of the entity</summary>
		public int? MinimumReorderLevel
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.MinimumReorderLevel;
                }

                return default(int?);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnMinimumReorderLevelChanging(ref value);
                    if(!object.Equals(this.Entity.MinimumReorderLevel, value))
                    {
						this.Entity.MinimumReorderLevel = value;
						this.AddConditionalIsDirty();
						this.OnMinimumReorderLevelChanged();
                    }

					this.RaisePropertyChanged(() => this.MinimumReorderLevel);
                }
            }
        }
		/// <summary>IsOperationalCritical - Represents the IsOperationalCritical property of the entity</summary>
		public bool IsOperationalCritical
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsOperationalCritical;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsOperationalCriticalChanging(ref value);
                    if(!object.Equals(this.Entity.IsOperationalCritical, value))
                    {
						this.Entity.IsOperationalCritical = value;
						this.AddConditionalIsDirty();
						this.OnIsOperationalCriticalChanged();
                    }

					this.RaisePropertyChanged(() => this.IsOperationalCritical);
                }
            }
        }
		/// <summary>OperationalMinimumStock - Represents the OperationalMinimumStock property of the entity</summary>
		public int? OperationalMinimumStock
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.OperationalMinimumStock;
                }

                return default(int?);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnOperationalMinimumStockChanging(ref value);
                    if(!object.Equals(this.Entity.OperationalMinimumStock, value))
                    {
						this.Entity.OperationalMinimumStock = value;
						this.AddConditionalIsDirty();
						this.OnOperationalMinimumStockChanged();
                    }

					this.RaisePropertyChanged(() => this.OperationalMinimumStock);
                }
            }
        }
		/// <summary>IsDeleted - Represents the IsDeleted property of the entity</summary>
		public bool IsDeleted
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.IsDeleted;
                }

                return default(bool);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnIsDeletedChanging(ref value);
                    if(!object.Equals(this.Entity.IsDeleted, value))
                    {
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
						this.OnIsDeletedChanged();
                    }

					this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
		/// <summary>PartTypeId - Represents the PartTypeId property of the entity</summary>
		public string PartTypeId
        {
            get
            {
                if(this.Entity != null)
                {
					return this.Entity.PartTypeId;
                }

                return default(string);
            }

            set
            {
                if(this.Entity != null)
                {
					this.OnPartTypeIdChanging(ref value);
                    if(!object.Equals(this.Entity.PartTypeId, value))
                    {
						this.Entity.PartTypeId = value;
						this.AddConditionalIsDirty();
						this.OnPartTypeIdChanged();
                    }

					this.RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }

        public Lookup SelectedMeasurementUnit
        {
            get
            {
                return this._selectedMeasurementUnit;
            }

            set
            {
                // Set returns true only when the selection actually changes. Clearing the
                // selection leaves MeasurementUnit at its last value.
                if (this.Set(() => this.SelectedMeasurementUnit, ref this._selectedMeasurementUnit, value))
                {
                    if (SelectedMeasurementUnit != null)
                    {
                        this.MeasurementUnit = SelectedMeasurementUnit.Identifier;
                    }
                }
            }
        }

        public MaintenanceAttributeLookup SelectedPartTypeId
        {
            get
            {
                return this._selectedPartTypeId;
            }

            set
            {
                // As with the unit, a null selection leaves PartTypeId unchanged.
                if (this.Set(() => this.SelectedPartTypeId, ref this._selectedPartTypeId, value))
                {
                    if (SelectedPartTypeId != null)
                    {
                        this.PartTypeId = SelectedPartTypeId.AttributeId;
                    }
                }
            }
        }

        public bool IsErrorTraingleVisible
        {
            get
            {
                return this._isErrorTraingleVisible;
            }

            set
            {
                this.Set(() => this.IsErrorTraingleVisible, ref this._isErrorTraingleVisible, value);
            }
        }

        public Lookup SelectedCriticality
        {
            get
            {
                return this._selectedCriticality;
            }

            set
            {
                 if (this.Set(() => this.SelectedCriticality, ref this._selectedCriticality, value))
                {
                    // Only a Description of exactly "Yes" makes the part critical, and the
                    // comparison is case-sensitive. Any other text, or a null selection, sets
                    // IsCritical to false. If IsCritical was true, that also clears
                    // TechnicalMinimumStock and removes the MinimumStock rule.
                    this.IsCritical = this.SelectedCriticality != null && this.SelectedCriticality.Description == "Yes";
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                this.Set(() => this.IsSelected, ref this._isSelected, value);
            }
        }

        public bool IsInvalid
        {
            get
            {
                return this._isInvalid;
            }

            set
            {
                this.Set(() => this.IsInvalid, ref this._isInvalid, value);
            }
        }

        public bool ShowDuplicateAlert
        {
            get
            {
                return this._showDuplicateAlert;
            }

            set
            {
                this.Set(() => this.ShowDuplicateAlert, ref this._showDuplicateAlert, value);
            }
        }

        public bool DuplicateInImportedList
        {
            get
            {
                return this._duplicateInImportedList;
            }

            set
            {
                this.Set(() => this.DuplicateInImportedList, ref this._duplicateInImportedList, value);
            }
        }
        #endregion
        #endregion
        #region Constructors (Public)

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="entity">PMSLibraryPartsConsumables instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        public PMSLibraryPartsConsumablesViewModel(PMSLibraryPartsConsumables entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="entity">PMSLibraryPartsConsumables instance to simple bind to the view model.</param>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public PMSLibraryPartsConsumablesViewModel(PMSLibraryPartsConsumables entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // An existing entity is wrapped here, and OnCreated is not called.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        public PMSLibraryPartsConsumablesViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        /// <param name="context">INavigationContext instance.</param>
        /// <param name="isStartMarkingDirty">Constructor parameter to determine to start marking the entity as dirty when instantiating the view model.</param>
        public PMSLibraryPartsConsumablesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PMSLibraryPartsConsumables(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only for a newly created entity, and before the validation rules are
            // added.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the PMSLibraryPartsConsumablesViewModel class.
        /// </summary>
        public PMSLibraryPartsConsumablesViewModel()
        {
        }
        #endregion

        #region Overriden Methods
        public override void Cleanup()
        {
            // The lookup fields are cleared directly. This raises no notification and leaves
            // MeasurementUnit and PartTypeId as they are.
            if (this._selectedMeasurementUnit != null)
			{
				this._selectedMeasurementUnit = null;
			}
            if (this._selectedPartTypeId != null)
			{
				this._selectedPartTypeId = null;
			}

			// Cleared through the property instead, so IsCritical becomes false. If it was true,
			// OnIsCriticalChanged clears TechnicalMinimumStock and drops the MinimumStock rule
			// before base.Cleanup runs.
			if (this.SelectedCriticality != null)
			{
				this.SelectedCriticality = null;
			}

			base.Cleanup();
        }
        #endregion
    }
}
