/*
 * Exposes fields of a wrapped VarianceReportResponse as bindable properties: each getter reads
 * through to Entity, and each setter writes to it, calls AddConditionalIsDirty only when the value
 * differs, then raises a change notification. The constructors either wrap a supplied entity or
 * create a new one, passing false or true respectively as the base's third argument.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VarianceReportResponseViewModel : BaseEntityWrapper<VarianceReportResponse>
    {
        #region Properties

	#region  WktId
		
        public string WktId
        {
			get { return Entity == null ? default(string) : Entity.WktId; }
            // With no Entity the value is dropped and no notification is raised. Setting the same
            // string, for example "W1" over "W1", skips AddConditionalIsDirty but still raises
            // PropertyChanged.
            set
			{
				if (Entity != null)
				{
				  if (!Equals(Entity.WktId, value))
				  {
					Entity.WktId = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => WktId);
				}
            }
        }

		#endregion
		#region  TransactionDate
		#endregion
		#region  IsWeekError
		
        public bool IsWeekError
        {
			get { return Entity == null ? default(bool) : Entity.IsWeekError; }
            set
			{
				if (Entity != null)
				{
				  // Equals here is object.Equals, so both bools are boxed and compared by value.
				  // Setting true over true notifies without a dirty call.
				  if (!Equals(Entity.IsWeekError, value))
				  {
					Entity.IsWeekError = value;
					AddConditionalIsDirty();
				  }
				  RaisePropertyChanged(() => IsWeekError);
				}
            }
        }

		#endregion
		#region  Status
		#endregion
		#endregion

        #region Constructors

        public VarianceReportResponseViewModel(VarianceReportResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Forwards isStartMarkingDirty unchanged, while the last base argument is fixed at true.
        /// </summary>
        public VarianceReportResponseViewModel(VarianceReportResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public VarianceReportResponseViewModel(INavigationContext context) : this(context, true) { }

        public VarianceReportResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VarianceReportResponse(), context, true, isStartMarkingDirty, true) { }
        public VarianceReportResponseViewModel()
        {
        }

        #endregion
    }
}
