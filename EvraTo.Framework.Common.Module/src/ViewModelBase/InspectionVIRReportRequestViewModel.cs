/*
 * Wraps an InspectionVIRReportRequest in a bindable view model whose properties each forward to
 * the wrapped entity. A write marks the wrapper dirty only on a real change and raises a
 * notification after every assignment while an entity is present. When no entity is wrapped, reads
 * return defaults and writes are ignored.
 */
using System;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionVIRReportRequestViewModel : BaseEntityWrapper<InspectionVIRReportRequest>
    {

		public string InspectionId
		{
			get { return (null != Entity ? Entity.InspectionId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.InspectionId, value))
					{
						Entity.InspectionId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectionId);
				}
			}
		}
		public string VesselId
		{
			get { return (null != Entity ? Entity.VesselId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public string ImageDownloadForRptTempPath
		{
			get { return (null != Entity ? Entity.ImageDownloadForRptTempPath : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.ImageDownloadForRptTempPath, value))
					{
						Entity.ImageDownloadForRptTempPath = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ImageDownloadForRptTempPath);
				}
			}
		}
		public ReportExportTypes ReportExportType
		{
			// With no entity the getter returns default(ReportExportTypes), the enum value whose
			// underlying number is 0.
			get { return (null != Entity ? Entity.ReportExportType : default(ReportExportTypes)); }
			set
			{
				if (null != Entity)
				{
					// object.Equals boxes both enum values and compares them by value, so
					// re-selecting the current export type raises a notification but does not mark
					// the wrapper dirty.
					if (!object.Equals(Entity.ReportExportType, value))
					{
						Entity.ReportExportType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ReportExportType);
				}
			}
		}




        #region Constructors

        public InspectionVIRReportRequestViewModel(InspectionVIRReportRequest entity, INavigationContext context)
            : this(entity, context, true)
		{ }

		public InspectionVIRReportRequestViewModel(InspectionVIRReportRequest entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{ }

		public InspectionVIRReportRequestViewModel(INavigationContext context)
			: this(context, true)
		{ }

		/// <summary>
		/// Builds a new request entity itself, passing true for the third base argument where the
		/// entity-taking constructors pass false.
		/// </summary>
		public InspectionVIRReportRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new InspectionVIRReportRequest(), context, true, isStartMarkingDirty, true)
		{ }

        /// <summary>
        /// Assigns no entity itself; construction is left to the base default constructor.
        /// </summary>
        public InspectionVIRReportRequestViewModel() { }

        #endregion
    }
}
