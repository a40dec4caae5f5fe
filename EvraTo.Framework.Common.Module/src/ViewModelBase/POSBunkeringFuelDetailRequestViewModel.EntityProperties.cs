using System;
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
    /// Wraps a POSBunkeringFuelDetailRequest for binding. It holds the vessel, oil type and the ids
    /// a bunkering detail query needs, and declares no validation rules.
    /// </summary>
    public partial class POSBunkeringFuelDetailRequestViewModel : BaseEntityWrapper<POSBunkeringFuelDetailRequest>
    {
              #region Properties

        /// <summary>
		/// Gets or sets the vesselId.
		/// </summary>
		public string VesselId
		{
			get
			{
				// Without an entity this and the other string members read as null.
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
		/// Gets or sets the lubeOilGradeTypeId.
		/// </summary>
		public string LubeOilGradeTypeId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.LubeOilGradeTypeId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.LubeOilGradeTypeId, value))
					{
						this.Entity.LubeOilGradeTypeId = value;
						// Assigning the same id again leaves the dirty state untouched.
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => LubeOilGradeTypeId);
				}
			}
		}

        /// <summary>
		/// Gets or sets the fuelTypeId.
		/// </summary>
		public string FuelTypeId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.FuelTypeId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.FuelTypeId, value))
					{
						this.Entity.FuelTypeId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => FuelTypeId);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public POSBunkeringFuelDetailRequestViewModel(POSBunkeringFuelDetailRequest entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public POSBunkeringFuelDetailRequestViewModel(POSBunkeringFuelDetailRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public POSBunkeringFuelDetailRequestViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailRequestViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public POSBunkeringFuelDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new POSBunkeringFuelDetailRequest(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="POSBunkeringFuelDetailRequestViewModel" /> class.
		/// </summary>
		public POSBunkeringFuelDetailRequestViewModel()
		{
		}
    }
}
