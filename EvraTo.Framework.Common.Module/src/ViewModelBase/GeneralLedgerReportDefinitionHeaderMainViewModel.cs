/*
 * Wraps a report definition header for a general-ledger chart as six bindable write-through
 * properties, with equality keyed by RdhId. Its only constructor builds a fresh, empty header
 * entity itself and hands it to the base wrapper, together with the caller's context and
 * dirty-marking choice. It also keeps an action supplied by the caller. Setters follow the shared
 * pattern: mark dirty only on a real change, then notify.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using System; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class GeneralLedgerReportDefinitionHeaderMainViewModel : BaseEntityWrapper<GeneralLedgerReportDefinitionHeaderMain>
	{
	    /// <summary>
	    /// Assigned once, in the constructor, from the caller-supplied action.
	    /// </summary>
	    private System.Action _myRaiseCommandChanges;
		
	
		
		public string ChartHeaderId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ChartHeaderId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ChartHeaderId, value))
					{
						this.Entity.ChartHeaderId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ChartHeaderId);
				}
			}
		}
		
		/// <summary>
		/// RdhId is the value the typed Equals compares, so changing it changes which headers this
		/// one equals.
		/// </summary>
		public string RdhId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.RdhId;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RdhId, value))
					{
						this.Entity.RdhId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RdhId);
				}
			}
		}
		
		public string RdmId
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.RdmId;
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
					RaisePropertyChanged(() => this.RdmId);
				}
			}
		}
		
		public string ReportDescription
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ReportDescription;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ReportDescription, value))
					{
						this.Entity.ReportDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ReportDescription);
				}
			}
		}
		
		public string ReportTitle
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ReportTitle;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ReportTitle, value))
					{
						this.Entity.ReportTitle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ReportTitle);
				}
			}
		}
		
		public string ReportType
		{
			get
			{
				if (this.Entity == null) return default(string);
				return this.Entity.ReportType;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ReportType, value))
					{
						this.Entity.ReportType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ReportType);
				}
			}
		}
		/// <summary>
		/// Equality rests on RdhId only. A freshly built header with a null RdhId equals any other
		/// header whose RdhId is also null.
		/// </summary>
		public bool Equals(GeneralLedgerReportDefinitionHeaderMainViewModel vm)
		{
		    return Equals(vm.RdhId, this.RdhId);
		}
		
		/// <summary>
		/// Callers cannot pass in an existing header; the new one is filled in through the
		/// properties. The first and third base flags are fixed to true, while isStartMarkingDirty
		/// is passed through unchanged.
		/// </summary>
		public GeneralLedgerReportDefinitionHeaderMainViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty, Action _raiseCommandChange)
            :
              base( new GeneralLedgerReportDefinitionHeaderMain(),  context, true, isStartMarkingDirty, true)
        {
			_myRaiseCommandChanges = _raiseCommandChange;

}
	}
}
