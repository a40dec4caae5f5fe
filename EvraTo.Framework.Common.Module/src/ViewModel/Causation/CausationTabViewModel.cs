/*
 * Builds a causation tab from three sub-tabs (direct cause, root cause, investigation findings)
 * and saves the direct and root cause entries for a defect in one request. Validity depends on the
 * sub-tabs only when causation is mandatory. Each sub-tab reports edits through
 * RaiseCommandChanges, which refreshes IsTabValid and then calls the ExternalChanges callback
 * supplied by the owner. The constructor must store its arguments before InitialiseTabs runs,
 * because the sub-tabs are built from those fields. Cleanup detaches the callback before it
 * releases the sub-tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Causation
{
	public class CausationTabViewModel : TabItemViewModel
	{
		/// <summary>
		/// Owner's callback, invoked after any sub-tab change; it is nulled in Cleanup, so a later
		/// sub-tab notification reaches nobody.
		/// </summary>
		public Action ExternalChanges;

		private bool _isViewMode;
		DirectCauseSubTabViewModel _directCause;
		RootCauseSubTabViewModel _rootCause;
		InvestigationFindingsSubTabViewModel _investigationFindings;
		readonly string _defectWorkOrderId;
		readonly string _vesId;
		/// <summary>
		/// When false, IsValid and Validate both return true without asking the sub-tabs or the
		/// base class.
		/// </summary>
		readonly bool _isDefectCausationMandatory = false;
		private TabCollectionViewModel _tabItems;

		/// <summary>
		/// Direct cause, root cause and investigation findings sub-tabs.
		/// </summary>
		public TabCollectionViewModel TabItems
		{
			get => _tabItems;
			set => Set(() => TabItems, ref _tabItems, value);
		}

		public override bool IsValid {
			get {
				bool isValid = true;

				if (!_isDefectCausationMandatory)
					return isValid;

				if (TabItems != null && TabItems.Any())
				{
					TabItems.ForEach(tab => {
						// Putting tab.IsValid first means every sub-tab is read even after one is
						// invalid; for results true, false, true, isValid ends false but the third
						// tab is still evaluated.
						isValid = tab.IsValid && isValid;
					});
				}
				// The getter updates IsTabValid as a side effect, so simply reading IsValid
				// refreshes the tab's flag.
				IsTabValid = isValid;
				return base.IsValid && isValid;
			}
		}

		public CausationTabViewModel(INavigationContext context, string defectWorkOrderId, string vesId, bool isViewMode, Action raiseCommandChanges, bool isDefectCausationMandatory = false) 
			: base(context, "CAUSATION", true, false)
        {
            _isViewMode = isViewMode;
            ExternalChanges = raiseCommandChanges;
            _defectWorkOrderId = defectWorkOrderId;
            _vesId = vesId;
            _isDefectCausationMandatory = isDefectCausationMandatory;

			InitialiseTabs();
		}

		public override bool Validate()
		{
			bool isValid = true;

			if (!_isDefectCausationMandatory)
				return isValid;

			if (TabItems != null && TabItems.Any())
			{
				TabItems.ForEach(tab => {
					// Same operand order as in IsValid: every sub-tab's Validate runs, not only
					// those before the first failure.
					isValid = tab.Validate() && isValid;
				});
			}
			IsTabValid = isValid;
			return base.Validate() && isValid;
		}

		public void InitialiseInvFindingsComments(string investigationAnalysis, string investigationConclusion)
        {
			if (_investigationFindings != null)
            {
				_investigationFindings.InitialiseInvFindingsComments(investigationAnalysis, investigationConclusion);
            }
        }

        void InitialiseTabs()
		{
			// Each sub-tab's ExternalChanges points at this tab's RaiseCommandChanges, so an edit
			// in any sub-tab re-evaluates this tab before the owner is told.
			_directCause = new DirectCauseSubTabViewModel(NavigationContext, _defectWorkOrderId, _vesId, _isViewMode, _isDefectCausationMandatory) { ExternalChanges = RaiseCommandChanges };
			_rootCause = new RootCauseSubTabViewModel(NavigationContext, _defectWorkOrderId, _vesId, _isViewMode, _isDefectCausationMandatory) { ExternalChanges = RaiseCommandChanges };
			_investigationFindings = new InvestigationFindingsSubTabViewModel(NavigationContext, _isViewMode, _isDefectCausationMandatory) { ExternalChanges = RaiseCommandChanges };
			TabItems = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[] { _directCause, _rootCause, _investigationFindings });
		}

		public async Task<bool> SaveCausations(string dwoId)
		{
			bool res = false;
			// A null, empty or whitespace id returns false without building or sending a request.
			if (!string.IsNullOrWhiteSpace(dwoId))
			{
				List<MarineCausationDetail> causationDetails = new List<MarineCausationDetail>();
				if (_directCause != null)
					causationDetails.AddRange(_directCause.GetCausationDetailsList());
				if (_rootCause != null)
					causationDetails.AddRange(_rootCause.GetCausationDetailsList());
				// Investigation Findings are not saved here

				if (causationDetails != null && causationDetails.Any())
				{
					// Paired with RemoveIsBusy in the finally block, so the busy state is released
					// on success, on cancellation and on any exception.
					AddIsBusy();
					var request = new SaveMarineCausationRequest
					{
						VesId = _vesId,
						SourceId = dwoId,
						VlkIdSourceType = EnumsHelper.GetKeyValue(CausationSource.Defect),
						CausationDetails = causationDetails
					};
					// A cancelled call is swallowed and leaves the result false; other exceptions
					// propagate after the busy state is cleared.
					try
					{
						var result = await VMService.DataService.SSMarineAPI.SaveMarineCausationDetail(request, GetCurrentCancellationToken());

						// Only a non-null response whose Result is true counts as saved.
						if (result != null && result.Result)
						{
							res = true;
						}
					}
					catch (OperationCanceledException) { }
					finally
					{
						RemoveIsBusy();
					}
				}
			}
			return res;
		}

		void RaiseCommandChanges()
		{
			// When causation is mandatory, the IsValid getter has already set IsTabValid;
			// otherwise IsValid is true and this assignment sets it to true.
			IsTabValid = IsValid;
            ExternalChanges?.Invoke();
        }

		public override void Cleanup()
		{
			// Cleared first so that notifications raised while TabItems is cleaned up are not
			// forwarded to the owner.
			ExternalChanges = null;

			if (TabItems != null)
			{
				TabItems.Cleanup();
				TabItems = null;
			}
			base.Cleanup();
		}

	}
}
