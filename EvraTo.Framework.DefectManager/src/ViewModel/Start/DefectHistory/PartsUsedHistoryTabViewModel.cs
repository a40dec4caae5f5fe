/*
 * Shows the spare parts used on a defect work order as a tab. The runtime constructor wraps each
 * PartsUsed entry of the summary in its own view model, inside a collection bound to the given
 * context. It does this only when that list has entries, so PartsUsed stays null for a missing
 * summary or an empty list. The parameterless constructor adds two sample parts for the designer,
 * and Cleanup releases the collection before the base cleanup.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    public class PartsUsedHistoryTabViewModel : TabItemViewModel<DefectReportWorkOrderSummaryViewModel>
    {
        #region Fields
        private SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel> _partsUsed;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel> PartsUsed
        {
            get { return this._partsUsed; }
            set { Set(() => PartsUsed, ref this._partsUsed, value); }
        }
        #endregion

        #region Constructors
        public PartsUsedHistoryTabViewModel(INavigationContext context, DefectReportWorkOrderSummaryViewModel sharedObject)
            : base(context, "PARTS USED", true, false)
        {
            // The checks run left to right, so Entity and PartsUsed are read only when the earlier
            // parts exist.
            if (sharedObject?.Entity != null && sharedObject.Entity.PartsUsed != null && sharedObject.Entity.PartsUsed.Any())
            {
                // The same context is passed to the collection and to each item view model, one
                // item per source part.
                this.PartsUsed = new SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel>(context,  sharedObject.Entity.PartsUsed.Select(x => new DefectReportWorkOrderPartsUsedViewModel(x, context)));
            }
        }

        /// <summary>
        /// Calls a different base constructor overload from the runtime one, on a design context.
        /// It fills sample rows only in design mode, so at runtime PartsUsed stays null.
        /// </summary>
        public PartsUsedHistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "PATS USED", false)
        {
            if (IsInDesignMode)
            {
                this.PartsUsed = new SpecialisedObservableCollection<DefectReportWorkOrderPartsUsedViewModel>(NavigationContext.DesignContext());
                // Two fixed sample parts, with quantities 10 and 5, give the designer rows to lay
                // out.
                this.PartsUsed.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed() { SpareType = "", PartName = "Diaphragm", MakerReferenceNumber = "Fig. 793, Pos. 8", PlateSheetNumber = "", DrawingPositionNumber = "IMPA 5th Ed", Location = "", Condition = "New", QuantityUsed = 10 },  NavigationContext.DesignContext()));

                this.PartsUsed.Add(new DefectReportWorkOrderPartsUsedViewModel(new DefectReportWorkOrderPartsUsed() { SpareType = "", PartName = "SPRING WASHER", MakerReferenceNumber = "TE 156", PlateSheetNumber = "", DrawingPositionNumber = "PORTABLE CGO PUMP TK 150", Location = "", Condition = "Recondition", QuantityUsed = 5 }, NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Load Data

        #endregion

        #region Additional methods
        /// <summary>
        /// The collection is cleaned before its reference is dropped, and only then does the base
        /// cleanup run.
        /// </summary>
        public override void Cleanup()
        {
            if (this.PartsUsed != null)
            {
                this.PartsUsed.Cleanup();
                this.PartsUsed = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
