/*
 * Exposes five fields of a wrapped TrackedOrderDetailsResponse as bindable properties. Each getter
 * reads from Entity and falls back to null, or the enum default, when Entity is null. Each setter
 * writes to Entity, calls AddConditionalIsDirty only when the value differs, and then raises a
 * change notification. Constructors either wrap an existing entity with isNew false or a newly
 * created one with isNew true, and both enable validation on property change.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	public partial class TrackedOrderDetailsResponseViewModel : BaseEntityWrapper<TrackedOrderDetailsResponse>
	{
		public string AccountingCompanyId
		{
			get { return Entity != null ? Entity.AccountingCompanyId : null; }
			set
			{
				// With no Entity, the assignment is dropped: nothing is stored and no notification
				// is raised.
				if (Entity != null)
				{
					// object.Equals handles null on either side, so setting null over null, or the
					// same string again, skips AddConditionalIsDirty. The notification below still
					// fires on every set while Entity exists.
					if (!object.Equals(Entity.AccountingCompanyId, value))
					{
						Entity.AccountingCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyId);
				}
			}
		}
		public string OrderNumber
		{
			get { return Entity != null ? Entity.OrderNumber : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OrderNumber, value))
					{
						Entity.OrderNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderNumber);
				}
			}
		}
		public string OrderTitle
		{
			get { return Entity != null ? Entity.OrderTitle : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OrderTitle, value))
					{
						Entity.OrderTitle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderTitle);
				}
			}
		}
		public PurchaseOrderStatus OrderStatus
		{
			// With no Entity this returns the zero value of PurchaseOrderStatus, since the enum is
			// a value type and cannot be null.
			get { return Entity != null ? Entity.OrderStatus : default(PurchaseOrderStatus); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.OrderStatus, value))
					{
						Entity.OrderStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderStatus);
				}
			}
		}
		public string TrackComment
		{
			get { return Entity != null ? Entity.TrackComment : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TrackComment, value))
					{
						Entity.TrackComment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TrackComment);
				}
			}
		}

		public TrackedOrderDetailsResponseViewModel(TrackedOrderDetailsResponse entity, INavigationContext context)
							: this(entity, context, true)
		{
		}

		public TrackedOrderDetailsResponseViewModel(TrackedOrderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
							: base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public TrackedOrderDetailsResponseViewModel(INavigationContext context)
							: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new, empty TrackedOrderDetailsResponse and flags it to the base as new.
		/// </summary>
		public TrackedOrderDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
							: base(new TrackedOrderDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public TrackedOrderDetailsResponseViewModel()
		{
		}
	}
}
