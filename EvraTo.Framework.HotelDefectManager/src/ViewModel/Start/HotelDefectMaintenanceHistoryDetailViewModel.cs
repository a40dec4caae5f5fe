/*
 * A detail view model for one maintenance history entry, holding the chosen entry in
 * SelectedDefect and a fixed list of five spare parts in SparePartsCollection, each exposed
 * through the base class Set helper. The runtime constructor takes a navigation context and a
 * visibility flag. The parameterless constructor runs on a design context and fills a sample entry
 * only when IsInDesignMode is true. Refresh overrides the base hook and replaces both properties
 * with the given entity and a newly built parts list. Reset is empty, so earlier values stay in
 * place until the next Refresh.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    /// <summary>
    /// The generic argument is the entity type that Refresh receives for display.
    /// </summary>
    public class HotelDefectMaintenanceHistoryDetailViewModel: BaseDetailsViewModel<HotelDefectMaintenanceHistoryResponseViewModel>
    {
        
        private HotelDefectMaintenanceHistoryResponseViewModel _selectedDefect;
        public HotelDefectMaintenanceHistoryResponseViewModel SelectedDefect 
        {
            get => _selectedDefect;
            // Set is given an expression naming the property along with the field, so the change
            // is reported under the name SelectedDefect.
            set => Set(() => SelectedDefect, ref _selectedDefect, value);
        }
        
        
        /// <summary>
        /// Holds the parts list shown for the selected entry; it is replaced as a whole rather than
        /// edited item by item.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel> _sparePartsCollection;

        public SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel> SparePartsCollection
        {
            get => _sparePartsCollection;
            // Assigning a new collection goes through Set, so bindings move to the new instance
            // instead of watching the old one.
            set => Set(() => SparePartsCollection, ref _sparePartsCollection, value);
        }
        
        public HotelDefectMaintenanceHistoryDetailViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            // IsVisible belongs to the base class; this constructor only copies the caller's flag
            // into it.
            IsVisible = isVisible;
            // The same five parts are built here, in the design constructor and in Refresh, so a
            // change to the list has to be made in all three places. Stock literals such as 07 and
            // 08 are plain decimal in C#, meaning 7 and 8.
            SparePartsCollection = new SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel>
            {
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="Electric Pencil",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
             
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 507",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=07
                },
                
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 508",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=08
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 509",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=05
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 510",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
            };
        }
        
        public HotelDefectMaintenanceHistoryDetailViewModel() : base(NavigationContext.DesignContext())
        {
            // SelectedDefect is filled only on the design surface; at runtime through this
            // constructor it stays null until Refresh assigns it.
            if (IsInDesignMode)
            {
                // The wrapped entry gets its own design context as the second argument, separate
                // from the one passed to base.
                SelectedDefect = new HotelDefectMaintenanceHistoryResponseViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectMaintenanceHistoryResponse
                {
                    HotelDefectNumber = "CP/01/17",
                    CabinName = "Cabin1001",
                    EquipmentName = "Nespresso",
                    DefectDescription = "Coffee Machine Not Working",
                    DueDate = new DateTime(2018, 8, 4),
                    StatusDescription = "Open",
                    StatusShortCode ="O",
                    CrewFirstName = "Master",
                    CrewLastName = "Master",
                }, NavigationContext.DesignContext());
            }
            // Unlike SelectedDefect, the parts list is filled whether or not design mode is on.
            SparePartsCollection = new SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel>
            {
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="Electric Pencil",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
             
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 507",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=07
                },
                
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 508",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=08
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 509",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=05
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 510",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
            };
        }

        /// <summary>
        /// Completes synchronously and never reads the token, so cancellation has no effect on it.
        /// </summary>
        protected override Task Refresh(HotelDefectMaintenanceHistoryResponseViewModel entity, CancellationToken token)
        {
            SelectedDefect = entity;
            // Each refresh builds new part objects, so any changes made to items in the previous
            // list do not carry over.
            SparePartsCollection = new SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel>
            {
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="Electric Pencil",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
             
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 507",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=07
                },
                
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 508",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=08
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 509",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=05
                },
                
                new HotelDefectManagerMapppedSparesViewModel
                {
                    PartName="NOR 510",
                    MakerReferenceNumber="Statens Kartverk SJO",
                    Stock=0
                },
            };
            // Task.FromResult wraps the entity in an already completed Task, which is returned as
            // a plain Task.
            return Task.FromResult(SelectedDefect);
        }

        /// <summary>
        /// Nothing is cleared here, so both properties keep their last values.
        /// </summary>
        protected override void Reset()
        {
            
        }
    }
}
