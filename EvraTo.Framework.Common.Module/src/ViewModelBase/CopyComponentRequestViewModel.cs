/*
 * Wraps a CopyComponentRequest that lists which parts of an existing component to copy into a new
 * one, and exposes each option as a bindable property that writes through to the wrapped entity.
 * Setters ignore writes while no entity is wrapped, mark the record dirty only on a real change,
 * and still raise change notification when the value is unchanged. The only validation requires a
 * non-blank NewComponentName. Switching CopyChildComponents off resets the options that apply only
 * to child components. Saving sends the whole request to the CopyHMMComponentDetails call on
 * VesselHDMService and, on success, reports back the same entity instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CopyComponentRequestViewModel : BaseEntityWrapper<CopyComponentRequest>
	{
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public CopyComponentRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new CopyComponentRequest(), context, true)
        {
            // Validation is registered after the base constructor has created the empty request,
            // so the rule reads NewComponentName from that entity.
            OnInitialised();
        }

		/// <summary>
		/// Save Request
		/// </summary>
		/// <param name="entity"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		protected override async Task<UpdateResponse<CopyComponentRequest>> ExecuteSave(CopyComponentRequest entity, CancellationToken token)
		{
			// The cancellation token is passed straight through to the service call.
			var response = await VMService.DataService.VesselHDMService.CopyHMMComponentDetails(entity, token);

			// A null response and an unsuccessful one both become a null return, so the caller
			// cannot tell them apart from this result.
			if (response != null && response.OperationSuccess)
			{
				// The result is the request that was sent, not anything the service returned, so
				// no values from the response are copied back into the entity.
				return new UpdateResponse<CopyComponentRequest>() { Result = entity, OperationSuccess = response.OperationSuccess };
			}
			else
				return null;
		}

		#region User Interface Bindings

		#region ComponentId

		/// <summary>
		/// Gets or sets the ComponentId
		/// </summary>
		public string ComponentId
		{
			get { return Entity != null ? Entity.ComponentId : null; }
			// With no entity the assignment is dropped entirely and no notification is raised.
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentId);
				}
			}
		}

		#endregion ComponentId	

		#region CopyMaintenance

		/// <summary>
		/// Gets or sets the CopyMaintenance
		/// </summary>
		public bool CopyMaintenance
		{
			// Without an entity every flag reads false.
			get { return Entity != null ? Entity.CopyMaintenance : false; }
			set
			{
				if (Entity != null)
				{
					// Object.Equals compares the boxed bool values, so setting the same flag twice
					// marks the record dirty only once.
					if (!Object.Equals(Entity.CopyMaintenance, value))
					{
						Entity.CopyMaintenance = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyMaintenance);
				}
			}
		}

		#endregion CopyMaintenance	

		#region CopySpares

		/// <summary>
		/// Gets or sets the CopySpares
		/// </summary>
		public bool CopySpares
		{
			get { return Entity != null ? Entity.CopySpares : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopySpares, value))
					{
						Entity.CopySpares = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopySpares);
				}
			}
		}

		#endregion CopySpares	

		#region CopyParameters

		/// <summary>
		/// Gets or sets the CopyParameters
		/// </summary>
		public bool CopyParameters
		{
			get { return Entity != null ? Entity.CopyParameters : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyParameters, value))
					{
						Entity.CopyParameters = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyParameters);
				}
			}
		}

		#endregion CopyParameters	

		#region LastCompletionDate

		/// <summary>
		/// Gets or sets the LastCompletionDate
		/// </summary>
		public DateTime? LastCompletionDate
		{
			// Without an entity this returns null, the default of DateTime?.
			get { return Entity != null ? Entity.LastCompletionDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					// Two nulls compare equal, so clearing a date that is already empty does not
					// mark the record dirty.
					if (!Object.Equals(Entity.LastCompletionDate, value))
					{
						Entity.LastCompletionDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => LastCompletionDate);
				}
			}
		}

		#endregion LastCompletionDate	

		#region CopyPurchaseDetails

		/// <summary>
		/// Gets or sets the CopyPurchaseDetails
		/// </summary>
		public bool CopyPurchaseDetails
		{
			get { return Entity != null ? Entity.CopyPurchaseDetails : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyPurchaseDetails, value))
					{
						Entity.CopyPurchaseDetails = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyPurchaseDetails);
				}
			}
		}

		#endregion CopyPurchaseDetails	

		#region CopyWarrentyDetails

		/// <summary>
		/// Gets or sets the CopyWarrentyDetails
		/// </summary>
		public bool CopyWarrentyDetails
		{
			get { return Entity != null ? Entity.CopyWarrentyDetails : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyWarrentyDetails, value))
					{
						Entity.CopyWarrentyDetails = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyWarrentyDetails);
				}
			}
		}

		#endregion CopyWarrentyDetails	

		#region CopyChildComponents

		/// <summary>
		/// Gets or sets the CopyChildComponents
		/// </summary>
		public bool CopyChildComponents
		{
			get { return Entity != null ? Entity.CopyChildComponents : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyChildComponents, value))
					{
						Entity.CopyChildComponents = value;
						AddConditionalIsDirty();
						// Runs only when the flag actually changes, and before the notification
						// below, so the dependent options are already reset when bindings learn of
						// the new CopyChildComponents value.
						OnCopyChildComponentsChanged();
					}

					RaisePropertyChanged(() => CopyChildComponents);
				}
			}
		}

		#endregion CopyChildComponents	

		#region CopyChildComponentSpares

		/// <summary>
		/// Gets or sets the CopyChildComponentSpares
		/// </summary>
		public bool CopyChildComponentSpares
		{
			// OnCopyChildComponentsChanged resets this to false whenever child copying is switched
			// off.
			get { return Entity != null ? Entity.CopyChildComponentSpares : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyChildComponentSpares, value))
					{
						Entity.CopyChildComponentSpares = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyChildComponentSpares);
				}
			}
		}

		#endregion CopyChildComponentSpares	

		#region CopyChildComponentWarrantyDate

		/// <summary>
		/// Gets or sets the CopyChildComponentWarrantyDate
		/// </summary>
		public bool CopyChildComponentWarrantyDate
		{
			// OnCopyChildComponentsChanged also resets this to false when child copying is
			// switched off.
			get { return Entity != null ? Entity.CopyChildComponentWarrantyDate : false; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CopyChildComponentWarrantyDate, value))
					{
						Entity.CopyChildComponentWarrantyDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CopyChildComponentWarrantyDate);
				}
			}
		}

		#endregion CopyChildComponentWarrantyDate	

		#region NewComponentName

		/// <summary>
		/// Gets or sets the NewComponentName
		/// </summary>
		public string NewComponentName
		{
			get { return Entity != null ? Entity.NewComponentName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.NewComponentName, value))
					{
						Entity.NewComponentName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => NewComponentName);
				}
			}
		}

		#endregion NewComponentName	

		#region VesselId

		/// <summary>
		/// Gets or sets the VesselId
		/// </summary>
		public string VesselId
		{
			get { return Entity != null ? Entity.VesselId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		#endregion VesselId	
		
		#region PgrId

		/// <summary>
		/// Gets or sets the PgrId
		/// </summary>
		public string PgrId
		{
			get { return Entity != null ? Entity.PgrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PgrId);
				}
			}
		}

		#endregion PgrId

		#region ParentPtrId

		/// <summary>
		/// Gets or sets the ParentPtrId
		/// </summary>
		public string ParentPtrId
		{
			get { return Entity != null ? Entity.ParentPtrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ParentPtrId, value))
					{
						Entity.ParentPtrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ParentPtrId);
				}
			}
		}

		#endregion ParentPtrId

		#region ParentComponentPosition

		/// <summary>
		/// Gets or sets the ParentComponentPosition
		/// </summary>
		public string ParentComponentPosition
		{
			get { return Entity != null ? Entity.ParentComponentPosition : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ParentComponentPosition, value))
					{
						Entity.ParentComponentPosition = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ParentComponentPosition);
				}
			}
		}

		#endregion ParentComponentPosition

		#region ChildComponentPosition

		/// <summary>
		/// Gets or sets the ChildComponentPosition
		/// </summary>
		public string ChildComponentPosition
		{
			get { return Entity != null ? Entity.ChildComponentPosition : null; }
			set
			{
				if (Entity != null)
				{
					// OnCopyChildComponentsChanged sets this to null when child copying is
					// switched off; that call passes through this check and marks the record dirty
					// only if a position was set.
					if (!Object.Equals(Entity.ChildComponentPosition, value))
					{
						Entity.ChildComponentPosition = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ChildComponentPosition);
				}
			}
		}

		#endregion ChildComponentPosition

		#region CanCopyOdsContainingDetails

		/// <summary>
		/// Gets or sets the CanCopyOdsContainingDetails
		/// </summary>
		public bool CanCopyOdsContainingDetails
		{
			get { return Entity != null ? Entity.CanCopyOdsContainingDetails : false; }
			set
			{
				if (Entity != null)
				{
					// As in every setter here, an unchanged value skips dirty marking but still
					// raises the notification.
					if (!Object.Equals(Entity.CanCopyOdsContainingDetails, value))
					{
						Entity.CanCopyOdsContainingDetails = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CanCopyOdsContainingDetails);
				}
			}
		}

		#endregion CanCopyOdsContainingDetails

		#endregion User Interface Bindings

		#region Private Methods

		/// <summary>
		/// Called after complete initialization
		/// </summary>
		private void OnInitialised()
		{
			// The rule returns string.Empty for a valid name; a null, empty or whitespace-only
			// name such as "  " gives the blank message.
			AddPropertyValidation(() => NewComponentName, () => string.IsNullOrWhiteSpace(NewComponentName) ? "Component name cannot be blank." : string.Empty);
		}

		/// <summary>
		/// Called when CopyChildComponents is changed
		/// </summary>
		private void OnCopyChildComponentsChanged()
		{
			// Turning child copying off clears all three child options through their own setters,
			// each of which marks the record dirty and notifies only if its value changes; turning
			// it on leaves them as they were.
			if (!CopyChildComponents)
			{
				CopyChildComponentSpares = false;
				CopyChildComponentWarrantyDate = false;
				ChildComponentPosition = null;
			}
		}

		#endregion Private Methods
	}
}
