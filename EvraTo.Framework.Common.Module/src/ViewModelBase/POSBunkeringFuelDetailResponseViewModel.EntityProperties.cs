using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using TelerikMessageBox = Telerik.Windows.Controls.RadWindow;
using Telerik.Windows.Controls;
using System.Xml.Serialization;
using Aspose.Words;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// One tank's line in a bunkering or debunkering result. FinalQuantity is derived from
    /// InitialQuantity and BunkeredQuantity, and the validation rules depend on the IsBunkering
    /// direction.
    /// </summary>
    public partial class POSBunkeringFuelDetailResponseViewModel : BaseEntityWrapper<POSBunkeringFuelDetailResponse>
    {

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
    }
}
