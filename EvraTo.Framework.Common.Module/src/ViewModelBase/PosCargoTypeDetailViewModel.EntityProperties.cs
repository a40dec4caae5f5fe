using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using TelerikMessageBox = Telerik.Windows.Controls.RadWindow;
using Telerik.Windows.Controls;
using System.Threading;
using System.Xml.Serialization;
using Aspose.Words;
using EvraTo.DataServices.Shared.Enumerations;
using Helpers = EvraTo.Framework.Common.Helpers;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editable cargo type line that can save itself through the vessel core API. A blank cargo
    /// type name fails validation.
    /// </summary>
    public partial class PosCargoTypeDetailViewModel : BaseEntityWrapper<PosCargoTypeDetail>
    {
              #region Properties

        /// <summary>
		/// Gets or sets the cargoType.
		/// </summary>
		public string CargoType
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.CargoType;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.CargoType, value))
					{
						this.Entity.CargoType = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CargoType);
				}
			}
		}

        /// <summary>
		/// Gets or sets the cgtId.
		/// </summary>
		public string CgtId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.CgtId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.CgtId, value))
					{
						this.Entity.CgtId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CgtId);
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
		/// Gets or sets the vgtId.
		/// </summary>
		public string VgtId
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.VgtId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.VgtId, value))
					{
						this.Entity.VgtId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => VgtId);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PosCargoTypeDetailViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public PosCargoTypeDetailViewModel(PosCargoTypeDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosCargoTypeDetailViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosCargoTypeDetailViewModel(PosCargoTypeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
            // Only constructors taking a context register the blank-name rule. The parameterless
            // constructor leaves the item unvalidated.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PosCargoTypeDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public PosCargoTypeDetailViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosCargoTypeDetailViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosCargoTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PosCargoTypeDetail(), context, true, isStartMarkingDirty, true)
		{
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PosCargoTypeDetailViewModel" /> class.
        /// </summary>
        public PosCargoTypeDetailViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Identity is CgtId alone, and two unsaved items with null ids compare equal. vm must not
        /// be null. This is an overload and does not replace Equals(object), so collections using
        /// default equality ignore it.
        /// </summary>
        public bool Equals(PosCargoTypeDetailViewModel vm)
        {
            return object.Equals(vm.CgtId, CgtId);
        }

        protected override string GetSuccessSaveMessage(PosCargoTypeDetail entity)
        {
            // Fixed text, the same for new and existing cargo types.
            return "Cargo type saved successfully.";
        }
    }
}
