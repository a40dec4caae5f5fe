/*
 * Wraps an order communication record whose properties write through to the entity and mark it
 * dirty on change. Saving does not persist those fields. Instead it passes the public parameters
 * object to the purchasing service to start a flight itinerary email and turns the returned string
 * into success or an error alert. Cleanup empties and drops that parameters object before the base
 * cleanup.
 */
using GalaSoft.MvvmLight;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using CefSharp;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class OrderCommunicationDetailViewModel : BaseEntityWrapper<OrderCommunicationDetail>
	{
		/// <summary>
		/// Like every property in this class, it does nothing without an entity, marks dirty only
		/// on a real change, and always raises notification when an entity exists.
		/// </summary>
		public OrderDeliveryDetails DeliveryDetail 
		{ 
			get { return base.Entity != null ? base.Entity.DeliveryDetail : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.DeliveryDetail, value))
					{
						base.Entity.DeliveryDetail = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DeliveryDetail);
				}
			}
		}

		public string SuperintendentFirstName
		{
			get { return base.Entity != null ? base.Entity.SuperintendentFirstName : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SuperintendentFirstName, value))
					{
						base.Entity.SuperintendentFirstName = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SuperintendentFirstName);
				}
			}
		}

		public string SuperintendentLastName
		{
			get { return base.Entity != null ? base.Entity.SuperintendentLastName : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SuperintendentLastName, value))
					{
						base.Entity.SuperintendentLastName = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SuperintendentLastName);
				}
			}
		}

		public string SuperintendenEmailId
		{
			get { return base.Entity != null ? base.Entity.SuperintendenEmailId : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.SuperintendenEmailId, value))
					{
						base.Entity.SuperintendenEmailId = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SuperintendenEmailId);
				}
			}
		}

		public string VesselRecipientName
		{
			get { return base.Entity != null ? base.Entity.VesselRecipientName : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.VesselRecipientName, value))
					{
						base.Entity.VesselRecipientName = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselRecipientName);
				}
			}
		}

		public string VesselEmailId
		{
			get { return base.Entity != null ? base.Entity.VesselEmailId : null; }
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.VesselEmailId, value))
					{
						base.Entity.VesselEmailId = value;
						base.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselEmailId);
				}
			}
		}

		/// <summary>
		/// A public field, so assigning it raises no notification. ExecuteSave reads it and Cleanup
		/// tears it down.
		/// </summary>
		public FlightItineraryEmailParameters parameters = null;

		/// <summary>
		/// The entity argument is ignored; what is sent comes only from parameters.
		/// </summary>
		protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<OrderCommunicationDetail>> ExecuteSave(OrderCommunicationDetail entity, CancellationToken token) 
		{
			var result = await this.VMService.DataService.PurchasingDataserviceAPI.InitiateFlightItineraryEmail(parameters, token);
			// A null or whitespace reply is treated as failure. The error is shown on the UI and
			// null is returned instead of a response.
			if (string.IsNullOrWhiteSpace(result))
			{
				this.VMService.DialogService.AlertOnUI(MessageType.Error, "Issue flight itinerary failed.");
				return null;
			}

			// Reaching here means the reply is non-blank, so OperationSuccess is always true.
			// Result is left unset.
			return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<OrderCommunicationDetail>() {
				OperationSuccess = result != null && !string.IsNullOrWhiteSpace(result),
			};
		}

		public override void Cleanup()
		{
			// Both recipient lists are cleared without null checks, so they must be non-null
			// whenever parameters is set.
			if (parameters != null)
			{
				parameters.CcRecipients.Clear();
				parameters.CcRecipients = null;
				parameters.Recipients.Clear();
				parameters.Recipients = null;
				parameters = null;
			}
			// The base cleanup runs last, after the parameters have been released.
			base.Cleanup();
		}
	}
}
