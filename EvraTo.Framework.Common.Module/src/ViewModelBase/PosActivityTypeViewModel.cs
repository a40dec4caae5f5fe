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
    /// Exposes the wrapped PosActivityType's fields for binding. Every setter follows one rule:
    /// write into the entity, mark dirty only on a real change, then always notify.
    /// </summary>
    public class PosActivityTypeViewModel : BaseEntityWrapper<PosActivityType>
    {
              #region Properties

        /// <summary>
		/// Gets or sets the id.
		/// </summary>
		public string Id
		{
			get
			{
				// With no entity, Id and the other string members read as null.
				return this.Entity == null ? default(string) : this.Entity.Id;
			}
			set
			{
				// When there is no entity, every setter in this class ignores the value and raises
				// nothing.
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.Id, value))
					{
						this.Entity.Id = value;
						// The comparison uses Object.Equals, so null and an empty string count as
						// different values and switching between them marks the wrapper dirty.
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Id);
				}
			}
		}

        /// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.Description;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Description);
				}
			}
		}

        /// <summary>
		/// Gets or sets the type.
		/// </summary>
		public string Type
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.Type;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.Type, value))
					{
						this.Entity.Type = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Type);
				}
			}
		}

        /// <summary>
		/// Gets or sets the param1.
		/// </summary>
		public string Param1
		{
			get
			{
				return this.Entity == null ? default(string) : this.Entity.Param1;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.Param1, value))
					{
						this.Entity.Param1 = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Param1);
				}
			}
		}

        /// <summary>
		/// Gets or sets the equipmentMandatory.
		/// </summary>
		public bool EquipmentMandatory
		{
			get
			{
				// With no entity this reads false, the same as an entity whose flag is not set, so
				// the two cases cannot be told apart here.
				return this.Entity == null ? default(bool) : this.Entity.EquipmentMandatory;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!global::System.Object.Equals(this.Entity.EquipmentMandatory, value))
					{
						this.Entity.EquipmentMandatory = value;
						// Boxed bools compare by value, so assigning the current flag again does
						// not mark the wrapper dirty.
						this.AddConditionalIsDirty();
					}

					// The notification is raised even when nothing changed.
					this.RaisePropertyChanged(() => EquipmentMandatory);
				}
			}
		}

               #endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PosActivityTypeViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		public PosActivityTypeViewModel(PosActivityType entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosActivityTypeViewModel" /> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosActivityTypeViewModel(PosActivityType entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosActivityTypeViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public PosActivityTypeViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosActivityTypeViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public PosActivityTypeViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PosActivityType(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PosActivityTypeViewModel" /> class.
		/// </summary>
		public PosActivityTypeViewModel()
		{
		}
    }
}
