/*
 * Exposes each field of a MasterChartReportDefinitionDetail entity as a bindable property through
 * BaseEntityWrapper. Each getter reads the wrapped Entity and each setter writes straight back to
 * it. A setter calls AddConditionalIsDirty only when the value really changed, then raises a
 * change notification. The entity is the only state kept, so edits made to it directly appear on
 * the next read, though without a notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class MasterChartReportDefinitionDetailViewModel : BaseEntityWrapper<MasterChartReportDefinitionDetail>
	{
		public string RmhChartId
		{
			get
			{
				// With no entity attached the getter returns null rather than throwing, so
				// bindings can read before an entity is set.
				return (this.Entity == null) ? null : this.Entity.RmhChartId;
			}
			set
			{
				// A set made while Entity is null is dropped entirely: nothing is stored, nothing
				// is marked dirty and no notification is raised.
				if (this.Entity != null)
				{
					// object.Equals compares strings by value, so retyping the same text is not a
					// change, but null and an empty string differ, so clearing a null field to ""
					// marks the wrapper dirty.
					if (!object.Equals(this.Entity.RmhChartId, value))
						{
					this.Entity.RmhChartId = value;
					AddConditionalIsDirty();
				}
				// Raised whenever an entity is attached, even when the value was unchanged and
				// nothing was marked dirty.
				RaisePropertyChanged(() => RmhChartId);
			}
		}
	}
	public string RmhId
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RmhId;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RmhId, value))
						{
					this.Entity.RmhId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmhId);
			}
		}
	}
	public string RmhDescription
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RmhDescription;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RmhDescription, value))
						{
					this.Entity.RmhDescription = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmhDescription);
			}
		}
	}
	public string RmhReportTitle
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RmhReportTitle;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RmhReportTitle, value))
						{
					this.Entity.RmhReportTitle = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmhReportTitle);
			}
		}
	}
	public string RmhRepType
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RmhRepType;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RmhRepType, value))
						{
					this.Entity.RmhRepType = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RmhRepType);
			}
		}
	}
	public string RdmId
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RdmId;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RdmId, value))
						{
					this.Entity.RdmId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RdmId);
			}
		}
	}
	public DateTime UpdatedOn
	{
		get
		{
			// new DateTime() is DateTime.MinValue, which is what the view sees when no entity is
			// attached.
			return (this.Entity == null) ? new DateTime() : this.Entity.UpdatedOn;
		}
		set
		{
			if (this.Entity != null)
			{
				// Boxed DateTime values compare by ticks alone, so two times that differ only in
				// Kind count as equal and the entity keeps its old Kind.
				if (!object.Equals(this.Entity.UpdatedOn, value))
						{
					this.Entity.UpdatedOn = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => UpdatedOn);
			}
		}
	}
	public string UpdatedBy
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.UpdatedBy;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.UpdatedBy, value))
						{
					this.Entity.UpdatedBy = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => UpdatedBy);
			}
		}
	}
	public string RdmDescription
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RdmDescription;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RdmDescription, value))
						{
					this.Entity.RdmDescription = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RdmDescription);
			}
		}
	}
	public string RdmReportType
	{
		get
		{
			return (this.Entity == null) ? null : this.Entity.RdmReportType;
		}
		set
		{
			if (this.Entity != null)
			{
				if (!object.Equals(this.Entity.RdmReportType, value))
						{
					this.Entity.RdmReportType = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => RdmReportType);
			}
		}
	}
}
}
