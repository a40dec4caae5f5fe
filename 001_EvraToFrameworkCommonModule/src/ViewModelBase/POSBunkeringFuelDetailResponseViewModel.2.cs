using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.DataViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using TelerikMessageBox = Telerik.Windows.Controls.RadWindow;
using ButtonSettings = EvraTo.Framework.Common.Services.UI.ButtonSettings;
using Telerik.Windows.Controls;
using System.Xml.Serialization;
using EvraTo.Framework.Common.Services.UI;
using Aspose.Words;
using EvraTo.Entities;
using EvraTo.DataServices.Entities;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// One tank's line in a bunkering or debunkering result. FinalQuantity is derived from
    /// InitialQuantity and BunkeredQuantity, and the validation rules depend on the IsBunkering
    /// direction.
    /// </summary>
    public class POSBunkeringFuelDetailResponseViewModel : BaseEntityWrapper<POSBunkeringFuelDetailResponse>
    {
        /// <summary>
        /// Optional callback run after every FinalQuantity recalculation. Null means no listener,
        /// and it is checked before each call.
        /// </summary>
        public Action RaiseQuantityChanged;
        /// <summary>
        /// Chooses the direction: true adds the bunkered amount to the initial quantity, false
        /// subtracts it.
        /// </summary>
        private bool _isBunkering;

              #region Properties

        /// <summary>
		/// Gets or sets the pbtId.
		/// </summary>
		public string PbtId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.PbtId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.PbtId, value))
					{
						this.Entity.PbtId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => PbtId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the pbnId.
		/// </summary>
		public string PbnId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.PbnId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.PbnId, value))
					{
						this.Entity.PbnId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => PbnId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the vesselId.
		/// </summary>
		public string VesselId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.VesselId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => VesselId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the tankId.
		/// </summary>
		public string TankId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.TankId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.TankId, value))
					{
						this.Entity.TankId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TankId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the tankType.
		/// </summary>
		public string TankType
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.TankType;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.TankType, value))
					{
						this.Entity.TankType = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TankType);
				}
			}
		}

        /// <summary>
		/// Gets or sets the initialQuantity.
		/// </summary>
		public decimal? InitialQuantity
		{
			get
			{
				return this.Entity == null ? default(decimal?) : this.Entity.InitialQuantity;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.InitialQuantity, value))
					{
						this.Entity.InitialQuantity = value;
						this.AddConditionalIsDirty();
                        // The recalculation runs only on a real change, so re-assigning the same
                        // initial quantity does not fire RaiseQuantityChanged.
                        OnInitialQuantityChanged();
                    }

					this.RaisePropertyChanged(() => InitialQuantity);
				}
			}
		}

        /// <summary>
		/// Gets or sets the bunkeredQuantity.
		/// </summary>
		public decimal? BunkeredQuantity
		{
			get
			{
				return this.Entity == null ? default(decimal?) : this.Entity.BunkeredQuantity;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.BunkeredQuantity, value))
					{
						this.Entity.BunkeredQuantity = value;
						this.AddConditionalIsDirty();
                        // Same rule as InitialQuantity: only an actual change recomputes
                        // FinalQuantity and fires the callback.
                        OnBunkeredQuantityChanged();
                    }

					this.RaisePropertyChanged(() => BunkeredQuantity);
				}
			}
		}

        /// <summary>
		/// Gets or sets the finalQuantity.
		/// </summary>
		public decimal? FinalQuantity
		{
			get
			{
				return this.Entity == null ? default(decimal?) : this.Entity.FinalQuantity;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.FinalQuantity, value))
					{
						// A value assigned here directly is replaced the next time the initial or
						// bunkered quantity changes.
						this.Entity.FinalQuantity = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => FinalQuantity);
				}
			}
		}

        /// <summary>
		/// Gets or sets the isDeleted.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				return this.Entity == null ? default(bool) : this.Entity.IsDeleted;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

        /// <summary>
		/// Gets or sets the tankName.
		/// </summary>
		public string TankName
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.TankName;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.TankName, value))
					{
						this.Entity.TankName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TankName);
				}
			}
		}

        /// <summary>
		/// Gets or sets the tankCapacity.
		/// </summary>
		public decimal? TankCapacity
		{
			get
			{
				return this.Entity == null ? default(decimal?) : this.Entity.TankCapacity;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.TankCapacity, value))
					{
						this.Entity.TankCapacity = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TankCapacity);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailResponseViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public POSBunkeringFuelDetailResponseViewModel(POSBunkeringFuelDetailResponse entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailResponseViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public POSBunkeringFuelDetailResponseViewModel(POSBunkeringFuelDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
            // Validation is registered only by the constructors that take a context. An instance
            // built with the parameterless constructor has no rules.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="POSBunkeringFuelDetailResponseViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public POSBunkeringFuelDetailResponseViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailResponseViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public POSBunkeringFuelDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new POSBunkeringFuelDetailResponse(), context, true, isStartMarkingDirty, true)
		{
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="POSBunkeringFuelDetailResponseViewModel" /> class.
        /// </summary>
        public POSBunkeringFuelDetailResponseViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void OnInitialQuantityChanged()
        {
            SetFinalQty();
        }

        private void OnBunkeredQuantityChanged()
        {
            SetFinalQty();
        }

        /// <summary>
        /// Changing the direction does not recompute FinalQuantity. It keeps the value worked out
        /// under the old direction until a quantity changes.
        /// </summary>
        public bool IsBunkering
        {
            get { return _isBunkering; }
            set
            {
                Set(() => IsBunkering, ref _isBunkering, value);
                // InitialQuantity is re-announced because its capacity rule applies only when
                // debunkering.
                this.RaisePropertyChanged(() => InitialQuantity);
            }
        }

        private void CreateValidations()
        {
            // Once an initial quantity exists, a bunkered amount is required and must be above
            // zero. The message wording follows the direction.
            AddPropertyValidation(() => BunkeredQuantity, () =>
            {
                if (InitialQuantity != null && BunkeredQuantity == null)
                {
                    return string.Format("{0} cannot be empty", IsBunkering ? "Bunkered Quantity" : "Debunkered Quantity");
                }
                else if (BunkeredQuantity != null && BunkeredQuantity <= 0)
                {
                    return string.Format("{0} cannot be zero", IsBunkering ? "Bunkered Quantity" : "Debunkered Quantity");
                }
                return null;
            });

            AddPropertyValidation(() => InitialQuantity, () =>
            {
                // A lifted comparison with null is false, so only a positive bunkered amount makes
                // the initial quantity required.
                if ((BunkeredQuantity > 0) && InitialQuantity == null)
                {
                    return string.Format("{0} cannot be empty", "Initial Quantity");
                }
                else if (IsBunkering == false && (InitialQuantity != null && TankCapacity != null) && InitialQuantity > TankCapacity)
                {
                    return "Initial quantity cannot be greater than Tank capacity.";
                }
                return null;
            });

            AddPropertyValidation(() => FinalQuantity, () =>
            {
                if (IsBunkering && (FinalQuantity != null && TankCapacity != null) && FinalQuantity > TankCapacity)
                {
                    return "Final quantity cannot be greater than Tank capacity.";
                }
                else if (FinalQuantity != null && FinalQuantity < 0)
                {
                    return "Final quantity cannot be negative.";
                }
                else if (IsBunkering == false && (FinalQuantity != null && FinalQuantity > InitialQuantity.GetValueOrDefault()))
                {
                    return "Final quantity cannot be more than initial quantity.";
                }
                return null;
            });
        }

        /// <summary>
        /// Null quantities count as zero and the result is rounded to 2 places with Math.Round's
        /// default banker's rounding. Bunkering 100.125 + 0 gives 100.12, and 120.456 + 30.1 gives
        /// 150.56. Debunkering 120 - 150 gives -30, which then fails the negative rule.
        /// </summary>
        private void SetFinalQty()
        {
            if(IsBunkering)
            {
                FinalQuantity = Math.Round(InitialQuantity.GetValueOrDefault() + BunkeredQuantity.GetValueOrDefault(), 2);
            }
            else
            {
                FinalQuantity = Math.Round(InitialQuantity.GetValueOrDefault() - BunkeredQuantity.GetValueOrDefault(), 2);
            }
            // The callback runs after FinalQuantity is assigned, so the listener already sees the
            // new value.
            if (RaiseQuantityChanged != null)
            {
                RaiseQuantityChanged();
            }
        }
    }
}
