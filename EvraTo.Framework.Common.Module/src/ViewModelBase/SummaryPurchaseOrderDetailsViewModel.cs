/*
 * Presents a purchase-order details summary entity to a view through bindable properties for
 * counts, flags, port, expected date, priority and project text. Three constructors decide how the
 * wrapped Entity arrives: a fresh SummaryPurchaseOrderDetails built here, one passed in, or none
 * set by this class. After that, every property forwards to Entity in the same way. Getters fall
 * back to 0, false or null when it is missing. Setters write only changed values, call
 * AddConditionalIsDirty on a change and raise the change notification on every assignment.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SummaryPurchaseOrderDetailsViewModel : BaseEntityWrapper<SummaryPurchaseOrderDetails>
	{
        /// <summary>
        /// Builds an empty SummaryPurchaseOrderDetails and hands it to the base with the navigation
        /// context and a true flag, so the properties below have an entity to write into from the
        /// start.
        /// </summary>
        public SummaryPurchaseOrderDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new SummaryPurchaseOrderDetails(), context, true)
        {
        }

	    /// <summary>
	    /// Sets no entity itself; whatever the base parameterless constructor leaves in Entity
	    /// decides whether the setters below take effect.
	    /// </summary>
	    public SummaryPurchaseOrderDetailsViewModel()
	    {
	    }

	    /// <summary>
	    /// Wraps a caller-supplied entity through the base's two-argument constructor, without the
	    /// flag the first constructor passes.
	    /// </summary>
	    public SummaryPurchaseOrderDetailsViewModel(SummaryPurchaseOrderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
	        : base(entity, context)
	    {
	    }


		#region Properties

		public int ItemsCount
		{
			get
			{
				// A missing Entity reads as 0, the same as a stored zero count.
				return Entity != null ? Entity.ItemsCount : 0;
			}
			set
			{
				if (Entity != null)
				{
					// The int is boxed for Object.Equals, so setting 3 over a stored 3 skips the
					// write and the dirty call but still notifies.
					if (!Object.Equals(Entity.ItemsCount, value))
					{
						Entity.ItemsCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => ItemsCount);
				}
			}
		}

		public bool HasNotes
		{
			get
			{
				return Entity != null && Entity.HasNotes;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HasNotes, value))
					{
						Entity.HasNotes = value;
						AddConditionalIsDirty();
					}
					// Notification is raised after the write, so a handler reading HasNotes sees
					// the new value.
					RaisePropertyChanged<bool>(() => HasNotes);
				}
			}
		}

		public int MemoCount
		{
			get
			{
				return Entity != null ? Entity.MemoCount : 0;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.MemoCount, value))
					{
						Entity.MemoCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => MemoCount);
				}
			}
		}

		public int AttachmentCount
		{
			get
			{
				return Entity != null ? Entity.AttachmentCount : 0;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.AttachmentCount, value))
					{
						Entity.AttachmentCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => AttachmentCount);
				}
			}
		}

		public bool? HasFlightDetails
		{
			get
			{
				// Nullable, so a missing Entity or an unset value reads as null rather than false,
				// unlike the plain bool flags.
				return Entity != null ? Entity.HasFlightDetails : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HasFlightDetails, value))
					{
						Entity.HasFlightDetails = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool?>(() => HasFlightDetails);
				}
			}
		}

		public string PortName
		{
			get
			{
				return Entity != null ? Entity.PortName : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PortName, value))
					{
						Entity.PortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => PortName);
				}
			}
		}

		public DateTime? ExpectedDate
		{
			get
			{
				return Entity != null ? Entity.ExpectedDate : default(DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					// DateTime equality compares ticks only, so a value with the same ticks but a
					// different Kind is treated as unchanged and is not written.
					if (!Object.Equals(Entity.ExpectedDate, value))
					{
						Entity.ExpectedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<DateTime?>(() => ExpectedDate);
				}
			}
		}

		public bool HasMaterialDeclarationReceived
		{
			get
			{
				return Entity != null && Entity.HasMaterialDeclarationReceived;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HasMaterialDeclarationReceived, value))
					{
						Entity.HasMaterialDeclarationReceived = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool>(() => HasMaterialDeclarationReceived);
				}
			}
		}

		public bool IsHazardousOrder
		{
			get
			{
				// With no Entity this reads false, which a view cannot tell apart from a
				// non-hazardous order.
				return Entity != null && Entity.IsHazardousOrder;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IsHazardousOrder, value))
					{
						Entity.IsHazardousOrder = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool>(() => IsHazardousOrder);
				}
			}
		}

		public string ItsId
		{
			get
			{
				return Entity != null ? Entity.ItsId : null;
			}
			set
			{
				if (Entity != null)
				{
					// String comparison is ordinal and case-sensitive; an empty string over a
					// stored null counts as a change.
					if (!Object.Equals(Entity.ItsId, value))
					{
						Entity.ItsId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => ItsId);
				}
			}
		}

		public string ItsCode
		{
			get
			{
				return Entity != null ? Entity.ItsCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ItsCode, value))
					{
						Entity.ItsCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => ItsCode);
				}
			}
		}

		public bool? ApplicableForDryDock
		{
			get
			{
				return Entity != null ? Entity.ApplicableForDryDock : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ApplicableForDryDock, value))
					{
						Entity.ApplicableForDryDock = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool?>(() => ApplicableForDryDock);
				}
			}
		}

		public string ProjectDescription
		{
			get
			{
				return Entity != null ? Entity.ProjectDescription : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ProjectDescription, value))
					{
						Entity.ProjectDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => ProjectDescription);
				}
			}
		}

		public string PatIdPriorityReason
		{
			get
			{
				return Entity != null ? Entity.PatIdPriorityReason : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PatIdPriorityReason, value))
					{
						Entity.PatIdPriorityReason = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => PatIdPriorityReason);
				}
			}
		}

		public string PriorityReasonShortCode
		{
			get
			{
				return Entity != null ? Entity.PriorityReasonShortCode : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PriorityReasonShortCode, value))
					{
						Entity.PriorityReasonShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => PriorityReasonShortCode);
				}
			}
		}

		public string PriorityReasonDescription
		{
			get
			{
				return Entity != null ? Entity.PriorityReasonDescription : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PriorityReasonDescription, value))
					{
						Entity.PriorityReasonDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => PriorityReasonDescription);
				}
			}
		}

		/// <summary>
		/// The priority text fields are independent: changing the short code leaves the description
		/// and justification as they were.
		/// </summary>
		public string PriorityJustification
		{
			get
			{
				return Entity != null ? Entity.PriorityJustification : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PriorityJustification, value))
					{
						Entity.PriorityJustification = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => PriorityJustification);
				}
			}
		}

		public bool? IsRollingPO
		{
			get
			{
				return Entity != null ? Entity.IsRollingPO : default(bool?);
			}
			set
			{
				if (Entity != null)
				{
					// Null, true and false are three distinct values here, so moving from null to
					// false is a change and marks dirty.
					if (!Object.Equals(Entity.IsRollingPO, value))
					{
						Entity.IsRollingPO = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<bool?>(() => IsRollingPO);
				}
			}
		}

		#endregion

	}
}
