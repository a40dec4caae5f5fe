/*
 * Loads the crew meeting guidelines document on each refresh and exposes it as
 * CrewMeetingGuidelines for display. The fetch releases the previous token, creates a new one and
 * runs under the busy count, and a cancellation is swallowed. Cleanup releases the loaded view
 * model.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.MarineDocumentMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
	public class CrewMeetingGuidelinesDialogViewModel : BaseNavigationViewModel
	{
		private MarineDocumentMaintainerResponseViewModel _crewMeetingGuidelines;
		public MarineDocumentMaintainerResponseViewModel CrewMeetingGuidelines
		{
			get { return _crewMeetingGuidelines; }
			set { Set(() => CrewMeetingGuidelines, ref _crewMeetingGuidelines, value); }
		}

		public CrewMeetingGuidelinesDialogViewModel() 
			: base("Crew Meeting Guidelines", "Crew Meeting Guidelines", null)
		{
		}

		public override async Task RefreshAsync(object parameter)
		{
			await GetCrewMeetingGuidelines();
		}

		async Task GetCrewMeetingGuidelines()
		{
			AddIsBusy();

			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();

			MarineDocumentMaintainerResponse crewMeetingGuidelines = null;

			try
			{
				crewMeetingGuidelines = await VMService.DataService.MaintainerService.GetCrewMeetingGuidelines(token);
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}
			
			// A null result, including one left by a cancellation, still produces an empty view
			// model, so the property is non-null after every completed refresh.
			if(crewMeetingGuidelines != null)
			{
				CrewMeetingGuidelines = new MarineDocumentMaintainerResponseViewModel(crewMeetingGuidelines, NavigationContext);
			}
			else
			{
				CrewMeetingGuidelines = new MarineDocumentMaintainerResponseViewModel(NavigationContext);
			}
		}

		/// <summary>
		/// Cleans up all managed and unmanaged resources.
		/// </summary>
		public override void Cleanup()
		{
			// The backing field is cleared directly before base cleanup runs.
			if (_crewMeetingGuidelines != null)
			{
				_crewMeetingGuidelines.Cleanup();
				_crewMeetingGuidelines = null;
			}

			base.Cleanup();
		}
	}
}
