/*
 * Lists the HSE assessments of a defect work order, seeded from the given list. Add and edit both
 * open the add/edit screen with the "HSEStepOrigin" token, and the saved assessment comes back as
 * a message on that token. Cleanup unregisters so messages stop arriving.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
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

			// The add/edit screen sends the saved assessment back on its origin token.
			Messenger.Default.Register<DefectReportWorkOrderHSE>(this, "HSEStepOrigin", SetHSEAssessment);
		}

		#region Methods

		/// <summary>
		/// An edited assessment keeps its number and replaces the row with that number; an added one
		/// is numbered one past the highest and added.
		/// </summary>
		private void SetHSEAssessment(DefectReportWorkOrderHSE hseAssessment)
		{
			// An assessment with no number is always treated as new.
			var edited = hseAssessment.HSENumber.HasValue ? this.FirstOrDefault(x => x.HSENumber == hseAssessment.HSENumber) : null;
			if (edited != null)
			{
				// The row is replaced by a new view model at the same position, not updated in
				// place.
				this[IndexOf(edited)] = new DefectReportWorkOrderHSEViewModel(hseAssessment, NavigationContext);
			}
			else
			{
				// Max skips rows with no number and gives null on an empty list, so the first
				// assessment gets 1; with numbers 2 and 5 the next is 6.
				hseAssessment.HSENumber = (this.Max(x => x.HSENumber) ?? 0) + 1;
				Add(new DefectReportWorkOrderHSEViewModel(hseAssessment, NavigationContext));
			}
		}

		protected override void ExecuteAdd()
		{
			VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, null, false, "HSEStepOrigin");
		}

		protected override bool CanEdit()
		{
			return SelectedItem != null && SelectedItem.Entity != null;
		}

		protected override void ExecuteEdit(DefectReportWorkOrderHSEViewModel item)
		{
			VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, item.Entity, true, "HSEStepOrigin");
		}

		public override void Cleanup()
		{
			Messenger.Default.Unregister<DefectReportWorkOrderHSE>(this, "HSEStepOrigin", SetHSEAssessment);
			base.Cleanup();
		}

		#endregion
	}
}
