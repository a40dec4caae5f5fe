/*
 * Wraps an InventoryDetailResponse entity for a WPF view built on MvvmLight, passing most
 * properties straight through to the entity and marking it dirty when a value really changes.
 * Editing the new, reconditioned or used stock quantity recomputes that kind's adjustment against
 * the value captured when the wrapper was built, then recomputes the location total and invokes
 * the host's PropertiesChanged callback. Only the constructor taking an entity and a context
 * captures those original values and registers the comment validations, so the other two
 * constructors leave originals null and add no validations. A 999,999 vessel-stock limit is
 * applied only while IsValidateVesselStock is on.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Reflection;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
		public partial class InventoryDetailResponseViewModel : BaseEntityWrapper<InventoryDetailResponse>
		{
		    /// <summary>
		    /// Runs no initialisation, so the original stock values stay null and later adjustments
		    /// are measured from 0; no comment validations are registered. While Entity is null,
		    /// the pass-through getters return null and their setters do nothing.
		    /// </summary>
		    public InventoryDetailResponseViewModel()
		    {
		    }

		    /// <summary>
		    /// Only this constructor calls OnInitialised. It runs after the base constructor has
		    /// taken the entity, so the originals are read from the loaded data and not from
		    /// defaults.
		    /// </summary>
		    public InventoryDetailResponseViewModel(InventoryDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
		        : base(entity, context, false, true, true)
		    {
		        OnInitialised();
		    }


			/// <summary>
			/// Invoked after the location total is recomputed so the host can refresh notifications
			/// raised outside this wrapper; cleared in Cleanup.
			/// </summary>
			public Action PropertiesChanged;
			/// <summary>
			/// Host-supplied callback; within this class it is only cleared, in Cleanup.
			/// </summary>
			public Action OnSelected;
			/// <summary>
			/// Stock values captured in OnInitialised; adjustments are measured against these, not
			/// against the previous edit.
			/// </summary>
			private int? _originalNewStock;
			private int? _originalReconditionedStock;
			private int? _originalUsedStock;
			/// <summary>
			/// Location total at initialisation, null read as 0.
			/// </summary>
			private long _locationStock;
			/// <summary>
			/// Gates the 999,999 limit in IsCriticalTriangleVisible, GetCriticalMessage and
			/// ValidateVesselStock; written through IsValidateVesselStock.
			/// </summary>
			private bool _isValidateVesselStock;
			private bool _isTotalSpareZero;
			/// <summary>
			/// This field and the next two are overwritten by their computed getters on every read,
			/// so each holds whatever was last returned.
			/// </summary>
			private bool _isCriticalTriangleVisible;
			private bool _isLocationAvailable;
			private bool _isStockReadOnly;
			private string _criticalityMessage;
			/// <summary>
			/// Read by the three stock change handlers and by IsStockReadOnly.
			/// </summary>
			private bool _isSetToZero;
			private bool _isSelected;
			private bool _isLocationReadOnly;
			/// <summary>
			/// Turns both comment validations on or off; written through IsCommentsRequired.
			/// </summary>
			private bool _isCommentsRequired;
			private string _mlaIdComment;
			private MaintenanceAttributeLookup _selectedCommentCategory;
			private bool _isBatchProcessed;
			private RelayCommand<string> _navigateStockDetailCommand;
			public bool? IsTechnicalCritical
			{
				get
			{
				return Entity?.IsTechnicalCritical;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsTechnicalCritical, value))
					{
						Entity.IsTechnicalCritical = value;
						// The setters write the entity, mark dirty only on a real change, and
						// raise PropertyChanged even when the value is unchanged.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsTechnicalCritical);
				}
			}
			}
			public bool? IsOperationalCritical
			{
				get
			{
				return Entity?.IsOperationalCritical;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsOperationalCritical, value))
					{
						Entity.IsOperationalCritical = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsOperationalCritical);
				}
			}
			}
			/// <summary>
			/// Compared with RemainingOnBoard for items that are not critical; a null value skips
			/// every check that needs it.
			/// </summary>
			public int? MinimumStock
			{
				get
			{
				return Entity?.MinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MinimumStock, value))
					{
						Entity.MinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MinimumStock);
				}
			}
			}
			/// <summary>
			/// Limit for critical items; while null, both checks that use it are skipped.
			/// </summary>
			public int? TechnicalMinimumStock
			{
				get
			{
				return Entity?.TechnicalMinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TechnicalMinimumStock, value))
					{
						Entity.TechnicalMinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TechnicalMinimumStock);
				}
			}
			}
			public int? OperationalMinimumStock
			{
				get
			{
				return Entity?.OperationalMinimumStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OperationalMinimumStock, value))
					{
						Entity.OperationalMinimumStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OperationalMinimumStock);
				}
			}
			}
			public int? RecommendedROB
			{
				get
			{
				return Entity?.RecommendedROB;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RecommendedROB, value))
					{
						Entity.RecommendedROB = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RecommendedROB);
				}
			}
			}
			/// <summary>
			/// The value every minimum is compared against. A null ROB makes each lifted comparison
			/// false, so no ROB message is produced.
			/// </summary>
			public int? RemainingOnBoard
			{
				get
			{
				return Entity?.RemainingOnBoard;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RemainingOnBoard, value))
					{
						Entity.RemainingOnBoard = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RemainingOnBoard);
				}
			}
			}
			/// <summary>
			/// Null counts as not critical and sends GetCriticalMessage to the non-critical branch.
			/// </summary>
			public bool? IsCritical
			{
				get
			{
				return Entity?.IsCritical;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCritical, value))
					{
						Entity.IsCritical = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCritical);
				}
			}
			}
			public int? MinimumReorderLevel
			{
				get
			{
				return Entity?.MinimumReorderLevel;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MinimumReorderLevel, value))
					{
						Entity.MinimumReorderLevel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MinimumReorderLevel);
				}
			}
			}
			public int? NewInventoryStock
			{
				get
			{
				return Entity?.NewInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.NewInventoryStock, value))
					{
						Entity.NewInventoryStock = value;
						AddConditionalIsDirty();
						// Runs only on a real change, after the entity holds the new value, so the
						// adjustment and total use it.
						OnNewInventoryStockChanged();
					}
					RaisePropertyChanged(() => NewInventoryStock);
				}
			}
			}
			/// <summary>
			/// Normally written by OnNewInventoryStockChanged. Setting it directly changes neither
			/// the stock nor the total.
			/// </summary>
			public int? AdjustNewInventoryStock
			{
				get
			{
				return Entity?.AdjustNewInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AdjustNewInventoryStock, value))
					{
						Entity.AdjustNewInventoryStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AdjustNewInventoryStock);
				}
			}
			}
			public int? ReconditionedInventoryStock
			{
				get
			{
				return Entity?.ReconditionedInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReconditionedInventoryStock, value))
					{
						Entity.ReconditionedInventoryStock = value;
						AddConditionalIsDirty();
						// Same order as the new-stock setter: the entity already holds the value
						// when the handler reads it.
						OnReconditionedInventoryStockChanged();
					}
					RaisePropertyChanged(() => ReconditionedInventoryStock);
				}
			}
			}
			public int? AdjustReconditionedInventoryStock
			{
				get
			{
				return Entity?.AdjustReconditionedInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AdjustReconditionedInventoryStock, value))
					{
						Entity.AdjustReconditionedInventoryStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AdjustReconditionedInventoryStock);
				}
			}
			}
			public int? UsedInventoryStock
			{
				get
			{
				return Entity?.UsedInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UsedInventoryStock, value))
					{
						Entity.UsedInventoryStock = value;
						AddConditionalIsDirty();
						// Same order as the new-stock setter: the entity already holds the value
						// when the handler reads it.
						OnUsedInventoryStockChanged();
					}
					RaisePropertyChanged(() => UsedInventoryStock);
				}
			}
			}
			public int? AdjustUsedInventoryStock
			{
				get
			{
				return Entity?.AdjustUsedInventoryStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AdjustUsedInventoryStock, value))
					{
						Entity.AdjustUsedInventoryStock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AdjustUsedInventoryStock);
				}
			}
			}
			/// <summary>
			/// Long so the vessel total can pass 999,999 and be caught by the limit check.
			/// </summary>
			public long? TotalQuantity
			{
				// Compared with 999,999; a null total makes the comparison false and so never
				// breaks the limit.
				get
			{
				return Entity?.TotalQuantity;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TotalQuantity, value))
					{
						Entity.TotalQuantity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalQuantity);
				}
			}
			}
			/// <summary>
			/// Normally the sum written by SetNewTotalStock. A value set directly from outside
			/// stays until one of the three stock quantities next changes.
			/// </summary>
			public long? TotalLocationStock
			{
				get
			{
				return Entity?.TotalLocationStock;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TotalLocationStock, value))
					{
						Entity.TotalLocationStock = value;
						AddConditionalIsDirty();
						// Setting TotalLocationStock from SetNewTotalStock lands here again only
						// if the sum differs.
						OnTotalLocationStockChanged();
					}
					RaisePropertyChanged(() => TotalLocationStock);
				}
			}
			}
			public int? PendingOrders
			{
				get
			{
				return Entity?.PendingOrders;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PendingOrders, value))
					{
						Entity.PendingOrders = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PendingOrders);
				}
			}
			}
			private void OnInitialised()
			{
				// Null and zero total both count as no spare stock.
				IsTotalSpareZero = TotalQuantity == 0 || TotalQuantity == null;
				_originalNewStock = NewInventoryStock;
				_originalReconditionedStock = ReconditionedInventoryStock;
				_originalUsedStock = UsedInventoryStock;
				_locationStock = TotalLocationStock ?? 0;
				// Location is locked once any of the three stock kinds has a PilId.
				IsLocationReadOnly = !string.IsNullOrWhiteSpace(PilId) || !string.IsNullOrWhiteSpace(ReconditionedPilId) || !string.IsNullOrWhiteSpace(UsedStockPilId);
				// Validations are added after the original stock values are captured.
				CreateValidations();
			}
			/// <summary>
			/// Both getters are derived from PltId and have no setters, so they must be raised by
			/// hand whenever PltId changes.
			/// </summary>
			private void OnPltIdChanged()
			{
				RaisePropertyChanged(() => IsLocationAvailable);
				RaisePropertyChanged(() => IsStockReadOnly);
			}
			/// <summary>
			/// With a PilId the adjustment is the difference from the loaded value, e.g. loaded 5,
			/// entered 8 gives +3; without one it is reset to 0 unless IsSetToZero is on, which
			/// leaves the adjustment as it is.
			/// </summary>
			private void OnNewInventoryStockChanged()
			{
				if (!string.IsNullOrWhiteSpace(PilId))
				{
					// Nulls count as 0 on both sides, e.g. loaded null and entered 3 gives +3, and
					// clearing a loaded 5 gives -5.
					AdjustNewInventoryStock = NewInventoryStock.GetValueOrDefault() - _originalNewStock.GetValueOrDefault();
				}
				else if (!IsSetToZero)
				{
					// With no PilId the adjustment is forced to 0; with IsSetToZero on, whatever
					// value it already holds is kept.
					AdjustNewInventoryStock = 0;
				}
				// The total is always recomputed, whichever branch ran.
				SetNewTotalStock();
			}
			/// <summary>
			/// Same rules as the new-stock handler, keyed to ReconditionedPilId and measured
			/// against the reconditioned value captured at initialisation.
			/// </summary>
			private void OnReconditionedInventoryStockChanged()
			{
				if (!string.IsNullOrWhiteSpace(ReconditionedPilId))
				{
					AdjustReconditionedInventoryStock = ReconditionedInventoryStock.GetValueOrDefault() - _originalReconditionedStock.GetValueOrDefault();
				}
				else if (!IsSetToZero)
				{
					AdjustReconditionedInventoryStock = 0;
				}
				SetNewTotalStock();
			}
			/// <summary>
			/// Same rules as the new-stock handler, keyed to UsedStockPilId and measured against
			/// the used value captured at initialisation.
			/// </summary>
			private void OnUsedInventoryStockChanged()
			{
				if (!string.IsNullOrWhiteSpace(UsedStockPilId))
				{
					AdjustUsedInventoryStock = UsedInventoryStock.GetValueOrDefault() - _originalUsedStock.GetValueOrDefault();
				}
				else if (!IsSetToZero)
				{
					AdjustUsedInventoryStock = 0;
				}
				SetNewTotalStock();
			}
			public bool IsCriticalTriangleVisible
			{
				get
			{
				// Also true with no message when vessel-stock checking is on and the total exceeds
				// 999,999; the getter refreshes the backing field on each read.
				return _isCriticalTriangleVisible = (!string.IsNullOrWhiteSpace(CriticalityMessage)) || (_isValidateVesselStock && TotalQuantity > 999999);
			}
			}
			/// <summary>
			/// to check for PLT ID
			/// used to enable and disable  Stock control textboxes
			/// </summary>
			public bool IsLocationAvailable
			{
				get
			{
				return _isLocationAvailable = !string.IsNullOrWhiteSpace(PltId);
			}
			}
			public bool IsStockReadOnly
			{
				get
			{
				// Stock is read-only with no PltId, and also with a PltId while IsSetToZero is on.
				return _isStockReadOnly = !IsLocationAvailable || IsLocationAvailable && IsSetToZero;
			}
			}
			/// <summary>
			/// The view binds to this property and supplies the inventory id as the command
			/// parameter.
			/// </summary>
			public RelayCommand<string> NavigateStockDetailCommand
			{
				get
				{
				// The command is created on first read and reused after.
				return _navigateStockDetailCommand ?? (_navigateStockDetailCommand = new RelayCommand<string>(NavigateStockDetail));
			}
			}
			/// <summary>
			/// The inventory id comes from the command parameter supplied by the view.
			/// </summary>
			private void NavigateStockDetail(string vesselInventoryId)
			{
				// The third argument is passed as null.
				VMService.ModuleNavigationService.PlannedMaintenance
					.NavigateStockLocationDetails(NavigationContext, vesselInventoryId, null);
			}
			/// <summary>
			/// Called from each of the three stock change handlers after the adjustment has been
			/// updated.
			/// </summary>
			private void SetNewTotalStock()
			{
				// Nulls count as 0, e.g. new 4, reconditioned null, used 2 gives 6.
				TotalLocationStock = NewInventoryStock.GetValueOrDefault() + ReconditionedInventoryStock.GetValueOrDefault() + UsedInventoryStock.GetValueOrDefault();
				// Invoked after TotalLocationStock has been written, so the host reads the new
				// total.
				RaisePropertiesChanged();
			}
			/// <summary>
			/// used to raise propertychanged for notifications that are manually applied
			/// </summary>
			private void RaisePropertiesChanged()
			{
				// With no host callback attached, nothing happens.
				if (PropertiesChanged != null)
				{
					PropertiesChanged();
				}
			}
			private string GetCriticalMessage()
			{
				// An empty result means there is nothing to warn about. The branches are exclusive
				// and the first match wins, so the vessel limit is reported only when no ROB check
				// matched.
				var message = string.Empty;
				// Critical items are checked against technical and operational minimums, others
				// against minimum stock and recommended ROB.
				if (IsCritical.HasValue && IsCritical.Value)
				{
					// Both minimums must be set; being below the smaller of the two means below
					// both, e.g. minimums 5 and 3 with ROB 2.
					if (TechnicalMinimumStock != null && OperationalMinimumStock != null && RemainingOnBoard < Math.Min(OperationalMinimumStock.GetValueOrDefault(), TechnicalMinimumStock.GetValueOrDefault()))
					{
						message = "ROB below Technical Minimum and Operational Minimum.";
					}
					else if (TechnicalMinimumStock != null && RemainingOnBoard < TechnicalMinimumStock.GetValueOrDefault())
					{
						// Example: critical item, technical 5, operational 3, ROB 4; 4 is not
						// below 3, so the first branch fails, and 4 < 5 gives this message.
						message = "ROB below Technical Minimum.";
					}
					else if (OperationalMinimumStock != null && RemainingOnBoard < OperationalMinimumStock.GetValueOrDefault())
					{
						// Reached only when the technical check did not match, e.g. technical
						// null, operational 3, ROB 2.
						message = "ROB below Operational Minimum.";
					}
					else if (_isValidateVesselStock && TotalQuantity > 999999)
					{
						// Uses the same rule as IsCriticalTriangleVisible, so the message and the
						// triangle agree for totals above 999,999.
						message = "Vessel stock cannot be greater than 999,999.";
					}
				}
				else
				{
					// Same order as the critical branch: both limits, then each alone, then the
					// vessel limit.
					if (MinimumStock != null && RecommendedROB != null && RemainingOnBoard < Math.Min(MinimumStock.GetValueOrDefault(), RecommendedROB.GetValueOrDefault()))
					{
						// Example: not critical, minimum 2, recommended 6, ROB 4; the first two
						// checks fail because 4 is not below 2, and the third gives "ROB below
						// Recommended ROB."
						message = "ROB below Minimum in stock and Recommended ROB.";
					}
					else if (MinimumStock != null && RemainingOnBoard < MinimumStock.GetValueOrDefault())
					{
						message = "ROB below Minimum in stock.";
					}
					else if (RecommendedROB != null && RemainingOnBoard < RecommendedROB.GetValueOrDefault())
					{
						message = "ROB below Recommended ROB.";
					}
					else if (_isValidateVesselStock && TotalQuantity > 999999)
					{
						message = "Vessel stock cannot be greater than 999,999.";
					}
				}
				return message;
			}
			/// <summary>
			/// Called only from OnInitialised. Each rule returns an empty string to mean the
			/// property is valid.
			/// </summary>
			private void CreateValidations()
			{
				// Both checks apply only while IsCommentsRequired is on; whitespace counts as
				// blank.
				AddPropertyValidation(() => MlaIdComment, () =>
				{
					if (IsCommentsRequired && string.IsNullOrWhiteSpace(MlaIdComment))
					{
						return "Please select reason for adjustment.";
					}
					return string.Empty;
				});
				// Validates the entity's AdjustComment, unlike the rule above, which checks the
				// viewmodel-only MlaIdComment.
				AddPropertyValidation(() => AdjustComment, () =>
				{
					if (IsCommentsRequired && string.IsNullOrWhiteSpace(AdjustComment))
					{
						return "Please enter comments.";
					}
					return string.Empty;
				});
			}
			/// <summary>
			/// Used to validate Vessel stock
			/// </summary>
			public bool ValidateVesselStock()
			{
				// Without vessel-stock checking the result is always true.
				bool valiationResult = true;
				if (_isValidateVesselStock)
				{
					// True here means the total is within 999,999.
					valiationResult = !(TotalQuantity > 999999);
				}
				// Raised in every case so the bound message refreshes.
				RaisePropertyChanged(() => CriticalityMessage);
				return valiationResult;
			}
		public override void Cleanup()
		{
			// Dropping the callbacks stops the host being invoked after cleanup.
			if (PropertiesChanged != null)
			{
				PropertiesChanged = null;
			}
			if (OnSelected != null)
			{
				OnSelected = null;
			}
			// The callbacks are dropped before the base cleanup runs.
			base.Cleanup();
		}
		/// <summary>
		/// Called from the TotalLocationStock setter on a real change; if no other part of the
		/// class implements it, C# removes the call.
		/// </summary>
		partial void OnTotalLocationStockChanged();

        /// <summary>
        /// Set once in OnInitialised; it is not recomputed when TotalQuantity changes.
        /// </summary>
        public bool IsTotalSpareZero
        {
            get { return _isTotalSpareZero; }
            set
            {
                _isTotalSpareZero = value;
                RaisePropertyChanged(() => IsTotalSpareZero);
            }
        }

        /// <summary>
        /// A non-blank value makes IsCriticalTriangleVisible true. ValidateVesselStock raises a
        /// change for this property without altering its value.
        /// </summary>
        public string CriticalityMessage
        {
            get { return _criticalityMessage; }
            set
            {
                _criticalityMessage = value;
                RaisePropertyChanged(() => CriticalityMessage);
            }
        }

        /// <summary>
        /// Setting it does not recompute the existing adjustments; it only affects the next stock
        /// change and the result of IsStockReadOnly.
        /// </summary>
        public bool IsSetToZero
        {
            get { return _isSetToZero; }
            set
            {
                _isSetToZero = value;
                RaisePropertyChanged(() => IsSetToZero);
            }
        }

        /// <summary>
        /// Set in OnInitialised from the three PilIds; later changes to those ids do not recompute
        /// it.
        /// </summary>
        public bool IsLocationReadOnly
        {
            get { return _isLocationReadOnly; }
            set
            {
                _isLocationReadOnly = value;
                RaisePropertyChanged(() => IsLocationReadOnly);
            }
        }

        public bool IsCommentsRequired
        {
            get { return _isCommentsRequired; }
            set
            {
                _isCommentsRequired = value;
                RaisePropertyChanged(() => IsCommentsRequired);
            }
        }

        /// <summary>
        /// Held on the viewmodel only: its setter neither writes the entity nor marks it dirty.
        /// </summary>
        public string MlaIdComment
        {
            get { return _mlaIdComment; }
            set
            {
                _mlaIdComment = value;
                RaisePropertyChanged(() => MlaIdComment);
            }
        }

        /// <summary>
        /// The only string pass-through with a follow-up step, which refreshes the two
        /// PltId-derived flags on a real change.
        /// </summary>
        public string PltId
        {
            get { return Entity != null ? Entity.PltId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                        OnPltIdChanged();
                    }
                    RaisePropertyChanged(() => this.PltId);
                }
            }
        }

        public string AdjustComment
        {
            get { return Entity != null ? Entity.AdjustComment : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustComment, value))
                    {
                        Entity.AdjustComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AdjustComment);
                }
            }
        }

        /// <summary>
        /// A non-blank value switches the new-stock handler to difference mode. Changing it does
        /// not recompute the current adjustment, which waits for the next stock edit.
        /// </summary>
        public string PilId
        {
            get { return Entity != null ? Entity.PilId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PilId, value))
                    {
                        Entity.PilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PilId);
                }
            }
        }

        /// <summary>
        /// Controls the reconditioned handler in the same way PilId controls the new-stock handler.
        /// </summary>
        public string ReconditionedPilId
        {
            get { return Entity != null ? Entity.ReconditionedPilId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReconditionedPilId, value))
                    {
                        Entity.ReconditionedPilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReconditionedPilId);
                }
            }
        }

        /// <summary>
        /// Controls the used-stock handler in the same way PilId controls the new-stock handler.
        /// </summary>
        public string UsedStockPilId
        {
            get { return Entity != null ? Entity.UsedStockPilId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsedStockPilId, value))
                    {
                        Entity.UsedStockPilId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UsedStockPilId);
                }
            }
        }

	    public string ComponentId
	    {
	        get { return Entity != null ? Entity.ComponentId : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.ComponentId, value))
	                {
	                    Entity.ComponentId = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.ComponentId);
	            }
	        }
	    }

	    public string ComponentName
	    {
	        get { return Entity != null ? Entity.ComponentName : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.ComponentName, value))
	                {
	                    Entity.ComponentName = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.ComponentName);
	            }
	        }
	    }

	    public string DrawingPosition
	    {
	        get { return Entity != null ? Entity.DrawingPosition : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.DrawingPosition, value))
	                {
	                    Entity.DrawingPosition = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.DrawingPosition);
	            }
	        }
	    }

	    /// <summary>
	    /// Turning it on makes a total above 999,999 show the triangle, add the vessel message and
	    /// fail ValidateVesselStock.
	    /// </summary>
	    public bool IsValidateVesselStock
	    {
	        get { return _isValidateVesselStock; }
	        set { Set(() => IsValidateVesselStock, ref _isValidateVesselStock, value); }
	    }

	    public string LocationName
	    {
	        get { return Entity != null ? Entity.LocationName : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.LocationName, value))
	                {
	                    Entity.LocationName = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.LocationName);
	            }
	        }
	    }

	    public string MakerReferenceNumber
	    {
	        get { return Entity != null ? Entity.MakerReferenceNumber : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.MakerReferenceNumber, value))
	                {
	                    Entity.MakerReferenceNumber = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.MakerReferenceNumber);
	            }
	        }
	    }

	    public string MeasurementUnit
	    {
	        get { return Entity != null ? Entity.MeasurementUnit : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.MeasurementUnit, value))
	                {
	                    Entity.MeasurementUnit = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.MeasurementUnit);
	            }
	        }
	    }

	    public string PlateSheetNumber
	    {
	        get { return Entity != null ? Entity.PlateSheetNumber : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.PlateSheetNumber, value))
	                {
	                    Entity.PlateSheetNumber = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.PlateSheetNumber);
	            }
	        }
	    }

	    public string VesselInventoryName
	    {
	        get { return Entity != null ? Entity.VesselInventoryName : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.VesselInventoryName, value))
	                {
	                    Entity.VesselInventoryName = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.VesselInventoryName);
	            }
	        }
	    }

	    public string VivId
	    {
	        get { return Entity != null ? Entity.VivId : default(string); }
	        set
	        {
	            if (Entity != null)
	            {
	                if (!object.Equals(Entity.VivId, value))
	                {
	                    Entity.VivId = value;
	                    AddConditionalIsDirty();
	                }
	                RaisePropertyChanged(() => this.VivId);
	            }
	        }
	    }

	    private bool _isBatchProcessedValue;

	    /// <summary>
	    /// Viewmodel-only flag, backed by _isBatchProcessedValue and never written to the entity.
	    /// </summary>
	    public bool IsBatchProcessed
	    {
	        get { return _isBatchProcessedValue; }
	        set { Set(() => IsBatchProcessed, ref _isBatchProcessedValue, value); }
	    }

        /// <summary>
        /// Creates a fresh entity, so the pass-through properties work, but OnInitialised is
        /// skipped: originals stay null, adjustments are measured from 0, and no validations are
        /// added.
        /// </summary>
        public InventoryDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new InventoryDetailResponse(), context, true)
        {
        }

	    private bool _isCommentsReadOnly;

	    /// <summary>
	    /// Viewmodel-only flag that is not stored on the entity.
	    /// </summary>
	    public bool IsCommentsReadOnly
	    {
	        get { return _isCommentsReadOnly; }
	        set { Set(() => IsCommentsReadOnly, ref _isCommentsReadOnly, value); }
	    }
	}
}
