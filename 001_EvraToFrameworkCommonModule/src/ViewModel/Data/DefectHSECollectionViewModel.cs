using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	/// <summary>
	/// Lists the safety and environment assessments of a defect. Add and edit both open the same
	/// screen, with a null entity and false for a new one.
	/// </summary>
	public class DefectHSECollectionViewModel 
		: BaseEntityCollection<DefectReportWorkOrderHSEViewModel>
	{
		public DefectHSECollectionViewModel(INavigationContext context, List<DefectReportWorkOrderHSE> hSEAssessmentList)
			: base(context)
		{
			if (hSEAssessmentList != null && hSEAssessmentList.Any())
			{
				AddRange(hSEAssessmentList.Select(x => new DefectReportWorkOrderHSEViewModel(x, NavigationContext)).ToList());
			}
		}

		#region Methods

		protected override void ExecuteAdd()
		{
			VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, null, false, "HSEStepOrigin");
		}

		protected override bool CanEdit()
		{
			// Edit passes SelectedItem.Entity, so it is only allowed when both exist.
			return SelectedItem != null && SelectedItem.Entity != null;
		}

		protected override void ExecuteEdit(DefectReportWorkOrderHSEViewModel item)
		{
			VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, item.Entity, true, "HSEStepOrigin");
		}

		#endregion
	}
}
