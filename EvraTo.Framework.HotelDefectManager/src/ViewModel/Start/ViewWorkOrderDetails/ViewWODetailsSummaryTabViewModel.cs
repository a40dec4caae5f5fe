/*
 * Backs the summary tab of the work order details screen. It holds a collection of mapped spare
 * parts, an attachment collection, and a summary entity carrying a due date, a closed date and a
 * reason. The navigation-context constructor fills all three with fixed values, while the
 * parameterless constructor fills none. Cleanup tears them down in declaration order and then
 * cleans up the base tab.
 */
using System;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.View.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class ViewWODetailsSummaryTabViewModel : TabItemViewModel
    {
        #region Properties
        #region SparePartsCollection

        /// <summary>
        /// Owned by this tab and torn down through its own Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel> _sparePartsCollection;

        /// <summary>
        /// Gets or Sets SparePartsCollection
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel> SparePartsCollection
        {
            get { return _sparePartsCollection; }
            set { Set(() => SparePartsCollection, ref _sparePartsCollection, value); }
        }
        #endregion

        #region AttachmentsData

        /// <summary>
        /// Attachment list for this tab, created with default AttachmentParameters.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachmentsData;

        /// <summary>
        /// Gets or Sets AttachmentsData
        /// </summary>
        public DocumentDetailCollectionViewModel AttachmentsData
        {
            get { return _attachmentsData;}
            set { Set(() => AttachmentsData, ref _attachmentsData, value); }
        }
        #endregion

        #region ViewWODetailsSummary

        /// <summary>
        /// Summary fields for the tab. Cleanup calls into this without a null check, so it expects
        /// the navigation-context constructor to have set it.
        /// </summary>
        private DummyEntityViewModel _viewWODetailsSummary;

        /// <summary>
        /// Gets or Sets ViewWODetailsSummary
        /// </summary>
        public DummyEntityViewModel ViewWODetailsSummary
        {
            get { return _viewWODetailsSummary; }
            set { Set(() => ViewWODetailsSummary, ref _viewWODetailsSummary, value); }
        }
        #endregion

        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ViewWODetailsSummaryTabViewModel()
            : base()
        { }

        /// <summary>
        /// Navigation Context constructor
        /// </summary>
        /// <param name="navigationContext">INavigationContext</param>
        public ViewWODetailsSummaryTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "SUMMARY", true, /*canCloseTab*/ true)
        {
            // Stock values are 0, 7, 8, 5 and 0, so two of the five rows show no stock.
            SparePartsCollection = new SpecialisedObservableCollection<HotelDefectManagerMapppedSparesViewModel>
            {
                new HotelDefectManagerMapppedSparesViewModel{  PartName = "Electric Pencil", MakerReferenceNumber = "Statens Kartverk SJO", Stock = 0 },
                new HotelDefectManagerMapppedSparesViewModel{  PartName = "NOR 507", MakerReferenceNumber = "Statens Kartverk SJO", Stock = 7 },
                new HotelDefectManagerMapppedSparesViewModel{  PartName = "NOR 508", MakerReferenceNumber = "Statens Kartverk SJO", Stock = 8 },
                new HotelDefectManagerMapppedSparesViewModel{  PartName = "NOR 509", MakerReferenceNumber = "Statens Kartverk SJO", Stock = 5 },
                new HotelDefectManagerMapppedSparesViewModel{  PartName = "NOR 510", MakerReferenceNumber = "Statens Kartverk SJO", Stock = 0 }
            };
            // Shares the tab's NavigationContext, which the base constructor has set by this
            // point.
            AttachmentsData = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
            // Starts from an empty entity; the dates and reason are then set on the view model,
            // not on the entity.
            ViewWODetailsSummary = new DummyEntityViewModel(new DummyEntity(), false, this.NavigationContext);
            // The ClosedDate set below falls one month after this DueDate.
            ViewWODetailsSummary.DueDate = new DateTime(2018,08,08);
            ViewWODetailsSummary.ClosedDate = new DateTime(2018, 09, 08);
            ViewWODetailsSummary.Reason = "Permanant";
        }

        #endregion
        #region IDisposable Support

        /// <summary>
        /// Implementation of the IDisposable Pattern
        /// Can be overridden in derrived classes to dispose of extra objects and/or set non inteneded for
        /// garbage collection but won't use this function unless there is an under lying error (has to be done in code).
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is cleared, so it can release its own
            // items first.
            if (SparePartsCollection != null)
            {
                SparePartsCollection.Cleanup();
                SparePartsCollection = null;
            }
            if (AttachmentsData != null)
            {
                AttachmentsData.Cleanup();
                AttachmentsData = null;
            }
            ViewWODetailsSummary.Cleanup();
            ViewWODetailsSummary = null;
            // Base cleanup runs last, after all three children are gone.
            base.Cleanup();
        }
        #endregion
    }
}
