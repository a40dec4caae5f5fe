/*
 * Shows one hotel defect alongside its closed history, for a given vessel. The main constructor
 * stores the defect and vessel id, and GetDetails then runs two fetches at once. One reloads the
 * full defect and replaces SelectedDefect. The other loads closed defects for the same component
 * and fills DefectHistoryList. Both fetches raise and lower the shared busy counter, and a
 * cancelled fetch leaves its target unchanged or empty. Reset empties the view model for reuse,
 * while Cleanup releases everything.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails
{
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;
    using HotelDefectWorkBasketRequest = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketRequest;
    public class HdmDefectSideDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// The vessel key passed to both service calls. It stays null when the designer constructor
        /// is used.
        /// </summary>
        private string _vesId;

        /// <summary>
        /// Starts as the entity given to the constructor and is replaced after the detail fetch.
        /// Its type is the one imported above, not the fully qualified type used for history rows.
        /// </summary>
        private HotelDefectWorkBasketResponseViewModel _selectedDefect;

        public HotelDefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return this._selectedDefect; }
            set
            {
                this.Set(() => this.SelectedDefect, ref this._selectedDefect, value);
            }
        }

        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel> _defectHistoryList;

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel> DefectHistoryList
        {
            get { return this._defectHistoryList; }
            set
            {
                this.Set(() => this.DefectHistoryList, ref this._defectHistoryList, value);
            }
        }

        public HdmDefectSideDetailsViewModel(INavigationContext context, HotelDefectWorkBasketResponseViewModel entity, string VesselId)
            : base(context)
        {
            this.SelectedDefect = entity;
            this._vesId = VesselId;
        }

        /// <summary>
        /// Constructor for the designer. It fills the history with one sample row only in design
        /// mode and leaves SelectedDefect and the vessel id null.
        /// </summary>
        public HdmDefectSideDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                this.DefectHistoryList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel>()
                {
                    new EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse{ HotelDefectNumber="CP/01/17",
                         CabinName="Cabin1001",
                         EquipmentName="Nespresso",
                         DefectDescription="Coffee Machine Not Working",
                         SiteTypeDescription="Not Working",
                         DueDate=new System.DateTime(2018,8,4),
                         StatusDescription="Open",
                         StatusShortCode="O",
                         WorkDoneDate=new System.DateTime(2018,8,4),
                         CrewFirstName="Alex",
                         CrewLastName="Sample" },NavigationContext.DesignContext())
                };
            }
        }

        /// <summary>
        /// Both methods read SelectedDefect before their first await, so both requests use the
        /// defect passed in, even though GetDefectDetailAsync later replaces it. Any exception
        /// other than cancellation surfaces here.
        /// </summary>
        public async Task GetDetails(CancellationToken token)
        {
            await Task.WhenAll(
                this.GetDefectHistoryDetails(token),
                this.GetDefectDetailAsync(token));
        }

        private async Task GetDefectDetailAsync(CancellationToken token)
        {
            EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse response = null;
            // The busy count is lowered in finally, so it stays balanced on success, cancellation
            // or any other exception.
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.SSMarineAPI.GetHotelDefectDetailById(this._vesId, this.SelectedDefect.HdwId, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // On cancellation the response stays null and SelectedDefect is left as it was.
            if (response != null)
            {
                this.SelectedDefect = new HotelDefectWorkBasketResponseViewModel(response, this.NavigationContext, false);
            }
        }

        private async Task GetDefectHistoryDetails(CancellationToken token)
        {
            this.AddIsBusy();
            // Requests defects on the same component (PtrId) of this vessel, filtered to the
            // single status key for Close.
            HotelDefectWorkBasketRequest request = new HotelDefectWorkBasketRequest()
            {
                VesselId = this._vesId,
                ComponentId = this.SelectedDefect.PtrId,
                Status = new System.Collections.Generic.List<string>(new string[] { EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Close) })
            };
            System.Collections.Generic.List<HotelDefectWorkBasketResponse> history = null;
            try
            {
                history = await this.VMService.DataService.VesselHDMService.GetHotelDefectHistory(request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Cancellation, null and empty results all lead to an empty collection, never a null
            // list.
            if (history != null && System.Linq.Enumerable.Any(history))
            {
                // The result can include the selected defect itself. The first entry with the same
                // HdwId is removed, so ids A, B, C with B selected leave A and C.
                var currentDefect = System.Linq.Enumerable.FirstOrDefault(history, x => x.HdwId == this.SelectedDefect.HdwId);

                if (currentDefect != null)
                {
                    history.Remove(currentDefect);
                }
                this.DefectHistoryList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel>(this.NavigationContext, System.Linq.Enumerable.Select(history, x => new EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.DefectHistoryList = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWorkBasketResponseViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Cleans up and empties the contents but keeps both objects for reuse. Cleanup, by
        /// contrast, releases them and sets them to null.
        /// </summary>
        public void Reset()
        {
            if (this.SelectedDefect != null)
            {
                this.SelectedDefect.Cleanup();
            }
            if (this.DefectHistoryList != null)
            {
                this.DefectHistoryList.CleanupItems();
                this.DefectHistoryList.Clear();
            }
        }

        public override void Cleanup()
        {
            // Writes the backing fields directly, so teardown raises no property change
            // notifications.
            if (this._selectedDefect != null)
            {
                this._selectedDefect.Cleanup();
                this._selectedDefect = null;
            }
            if (this._defectHistoryList != null)
            {
                this._defectHistoryList.Cleanup();
                this._defectHistoryList = null;
            }
            base.Cleanup();
        }
    }
}
