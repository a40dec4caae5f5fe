/*
 * Exposes two fields of a wrapped report-form entity for data binding, reading them from and
 * writing them straight into that entity. With no entity, both properties read as null.
 */
using EvraTo.Contracts.Custom.Eform;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Eforms
{
	/// <summary>
	/// A thin wrapper for report-form rows. Setters mark the model dirty only when the value
	/// actually changes, but always raise PropertyChanged.
	/// </summary>
	public class ReportEFormDetailResponseViewModel : BaseEntityWrapper<ReportEFormDetailResponse>
	{
	    public ReportEFormDetailResponseViewModel()
	    {
	    }

	    public ReportEFormDetailResponseViewModel(ReportEFormDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
	        : base(entity, context)
	    {
	    }

		public string EtpId
		{
			get { return Entity != null ? Entity.EtpId : default(string); }
			set
			{
				// With no entity the assigned value is dropped and no PropertyChanged is raised.
				if (Entity != null)
				{
					// object.Equals treats two nulls as equal, so setting null over null leaves
					// the model clean.
					if (!object.Equals(Entity.EtpId, value))
					{
						Entity.EtpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EtpId);
				}
			}
		}

		public string FormName
		{
			get { return Entity != null ? Entity.FormName : default(string); }
			set
			{
				if (Entity != null)
				{
					// Same comparison as EtpId: a real change marks the model dirty, while
					// PropertyChanged is raised regardless.
					if (!object.Equals(Entity.FormName, value))
					{
						Entity.FormName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FormName);
				}
			}
		}
	}
}
