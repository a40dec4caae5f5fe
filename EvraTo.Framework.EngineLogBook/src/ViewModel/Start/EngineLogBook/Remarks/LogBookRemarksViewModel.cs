/*
 * Loads the default engine log book remarks for a vessel and date from the vessel service and
 * reshapes the flat rows into a three-level tree: time slot, then equipment tab, then numbered
 * component rows. The owning collection view model calls GetEngineLogBookDefaultRemarks before it
 * loads its own remarks, then reads LogBookRemarksTimeSlot to match rows by display text. Cleanup
 * walks the same tree from the top down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class LogBookRemarksViewModel : BaseViewModel
    {
        private List<LogBookRemarksTimeSlot> _logBookRemarksTimeSlot;

        public List<LogBookRemarksTimeSlot> LogBookRemarksTimeSlot
        {
            get { return _logBookRemarksTimeSlot; }
            set { Set(() => LogBookRemarksTimeSlot, ref _logBookRemarksTimeSlot, value); }
        }

        /// <summary>
        /// Design-time constructor; it skips Initialise, so LogBookRemarksTimeSlot stays null here.
        /// </summary>
        public LogBookRemarksViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        public LogBookRemarksViewModel(INavigationContext context) : base(context)
        {
            Initialise();
        }

        private void Initialise()
        {
            LogBookRemarksTimeSlot = new List<LogBookRemarksTimeSlot>();
        }

        public async Task GetEngineLogBookDefaultRemarks(string vesselId, DateTime logDate, CancellationToken canceltoken)
        {
            List<EngineLogBookDefaultRemarks> listOfDefaultRemarks = null;
            AddIsBusy();
            try
            {
                listOfDefaultRemarks = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookDefaultRemarks(new Framework.Common.Model.EngineLogBook.EngineLogDetailsRequest
                {
                    VesselId = vesselId,
                    LogDate = logDate
                }, canceltoken);
            }
            catch (OperationCanceledException)
            {

            }


            // The value is null here either when the call was cancelled or when the service
            // returned nothing; in both cases the previous tree is kept and only the busy marker
            // is removed.
            if (listOfDefaultRemarks != null)
            {
                // Distinct on an anonymous type compares by property value, so each display text
                // yields one time slot, in order of first appearance; rows (A, Tab1), (A, Tab1),
                // (A, Tab2), (B, Tab1) give slots A and B.
                LogBookRemarksTimeSlot = listOfDefaultRemarks.Select(x => new
                {
                    x.TimeSlotDisplayText
                }).Distinct().Select(x => new LogBookRemarksTimeSlot(NavigationContext)
                {
                    TimeSlotDisplayText = x.TimeSlotDisplayText
                }).ToList();

                LogBookRemarksTimeSlot.ForEach(x =>
                {
                    // The same deduplication is done per slot on tab names: in the example, slot A
                    // gets tabs Tab1 and Tab2, and slot B gets Tab1.
                    x.ListOfEquipments = listOfDefaultRemarks.Where(i => i.TimeSlotDisplayText.Equals(x.TimeSlotDisplayText)).Select(y => new
                    {
                        y.TabName
                    }).Distinct().Select(j => new LogBookRemarksEquipments(NavigationContext)
                    {
                        TabName = j.TabName
                    }).ToList();

                });

                LogBookRemarksTimeSlot.ForEach(x =>
                {

                    x.ListOfEquipments.ForEach(y =>
                    {
                        // The counter is declared inside the per-tab lambda, so numbering restarts
                        // at 1 for each tab; ToList runs the Select at once, so A/Tab1 gets rows
                        // numbered 1 and 2 in service order.
                        int count = 0;
                        // Rows with a blank tab name are skipped here, so a tab created from such
                        // a row ends up with an empty component list.
                        y.ListOfComponentsGroupData = listOfDefaultRemarks.Where(i => i.TimeSlotDisplayText.Equals(x.TimeSlotDisplayText) 
                        && !string.IsNullOrWhiteSpace(i.TabName) 
                        && i.TabName.Equals(y.TabName)).Select(j =>
                        {
                            return new LogBookRemarksComponentsGroupData(NavigationContext)
                            {
                                CompononentSerialNumber = ++count,
                                ComponentGroupName = j.ComponentGroupName,
                                ComponentName = j.ComponentName,
                                ParameterName =j.ParameterName,
                                Remarks = j.Remarks
                            };
                        }).ToList();
                    });
                });
            }

            RemoveIsBusy();

        }

        public override void Cleanup()
        {
            if(_logBookRemarksTimeSlot != null)
            {
                _logBookRemarksTimeSlot.ForEach(x => x.Cleanup());
                _logBookRemarksTimeSlot.Clear();
                _logBookRemarksTimeSlot = null;
            }

            base.Cleanup();
        }
    }
}
