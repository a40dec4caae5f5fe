/*
 * Editable collection of inspection schedule rows for one vessel and inspection, loaded from the
 * vessel service. The owner can pass start and end dates through SetInspectionStartAndEndDates
 * before the rows exist. RefreshItems caches those dates and writes them into the matching rows
 * after each load, so the order of calls does not matter. Edits to items notify the owner through
 * the ExternalChanges callback. CheckIsDirty reports pending changes at either the collection or
 * the item level.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class ScheduleDetailsEditableCollection : BaseEditableCollection<InspectionScheduleDetailViewModel>
    {
        public Action ExternalChanges;
        private string _vesselId;
        private string _inspectionId;
        private DateTime? _inspectionStartDate;
        private DateTime? _inspectionEndDate;
        private decimal? _totalTimeSpent;

        public decimal? TotalTimeSpent
        {
            get { return _totalTimeSpent; }
            set { Set(() => TotalTimeSpent, ref _totalTimeSpent, value); }
        }

        public ScheduleDetailsEditableCollection(INavigationContext context, string vesselId, string inspectionId)
            : base(context)
        {
            _vesselId = vesselId;
            _inspectionId = inspectionId;
        }

        /// <summary>
        /// Designer constructor: only in design mode does it add seven sample rows, which carry
        /// descriptions only. At run time it stays empty and has no vessel id, so RefreshItems
        /// never calls the service.
        /// </summary>
        public ScheduleDetailsEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Departure from office"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Arrival boarding port"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Inspection Start Date"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Inspection End Date"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Departure date to Office"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Arrival back in office"
                }, context));
                Add(new InspectionScheduleDetailViewModel(new InspectionScheduleDetail
                {
                    VlkDescription = "Report Completed date"
                }, context));
            }
        }

        public async override Task RefreshItems(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionScheduleDetail> scheduleDetails = null;
            // The request is always created here, so the null check below never fails. The real
            // guard is the vessel id.
            var request = new InspectionScheduleRequest { VesselId = _vesselId, InspectionId = _inspectionId };
            try
            {
                // A missing or whitespace vessel id skips the service call entirely and leaves
                // scheduleDetails null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    scheduleDetails = await VMService.DataService.VesselServiceCoreAPI.GetInspectionScheduleDetails(request, token);
                }
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }

            if (scheduleDetails != null && scheduleDetails.Any())
                this.AddRange(scheduleDetails.Select(x => new InspectionScheduleDetailViewModel(x, NavigationContext)));

            // The dates are applied after the rows are added, because SetInspectionStartDate and
            // SetInspectionEndDate only touch rows that already exist.
            if (_inspectionStartDate.HasValue)
            {
                SetInspectionStartDate(_inspectionStartDate.Value);
            }

            if (_inspectionEndDate.HasValue)
            {
                SetInspectionEndDate(_inspectionEndDate.Value);
            }
        }

        /// <summary>
        /// Accepts every item unconditionally.
        /// </summary>
        protected override bool ValidateItem(InspectionScheduleDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool result = true;

            return result;
        }

        /// <summary>
        /// Each committed item update is forwarded to the owner through ExternalChanges.
        /// </summary>
        protected override void UpdateItem(InspectionScheduleDetailViewModel item)
        {
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }

        /// <summary>
        /// True if the collection itself is dirty or any single row is, for example when only one
        /// row's date was edited.
        /// </summary>
        public bool CheckIsDirty()
        {
            return IsDirty || (Items != null && Items.Any(item => item.IsDirty));
        }

        private void OnScheduleDateChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// Writes to the first row whose Reference is "InspectionStartDate" by setting the entity's
        /// ScheduleDate. If no rows are loaded yet or none match, nothing happens.
        /// </summary>
        public void SetInspectionStartDate(DateTime startDate)
        {
            if (Items != null && Items.Any())
            {
                var inspectionStartDate = Items.FirstOrDefault(x => x.Reference == "InspectionStartDate");
                if (inspectionStartDate != null)
                    inspectionStartDate.Entity.ScheduleDate = startDate;
            }
        }

        /// <summary>
        /// Same lookup as SetInspectionStartDate, keyed on the "InspectionEndDate" reference.
        /// </summary>
        public void SetInspectionEndDate(DateTime endDate)
        {
            if (Items != null && Items.Any())
            {
                var inspectionEndDate = Items.FirstOrDefault(x => x.Reference == "InspectionEndDate");
                if (inspectionEndDate != null)
                    inspectionEndDate.Entity.ScheduleDate = endDate;
            }
        }

        /// <summary>
        /// Only caches the dates, with null meaning leave the row untouched; they take effect on
        /// the next RefreshItems.
        /// </summary>
        public void SetInspectionStartAndEndDates(DateTime? startDate, DateTime? endDate)
        {
            _inspectionStartDate = startDate;
            _inspectionEndDate = endDate;
        }

        public override void Cleanup()
        {
            // Dropped before base cleanup so the collection no longer references the owner's
            // handler.
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
