/*
 * Holds one time slot, a quarter remarks text and an editable collection of slot remarks.
 * GetEngineLogBookTimeSlotRemarks reloads that collection for a vessel and date while marking it
 * busy, and Cleanup tears the collection down. The collection must be assigned through
 * TimeSlotRemarks before loading, since no constructor creates it.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    public class LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel : BaseViewModel
    {
        #region [Fields]

        private Enumerations.TimeSlot _timeSlot;
        private LogBookTimeSlotRemarksEditableCollectionViewModel _timeSlotRemarks;
        private string _quarterRemarks;
        private Action _parentRaiseCommandChanges;

        #endregion

        #region [Properties]
        public Enumerations.TimeSlot TimeSlot
        {
            get
            {
                return this._timeSlot;
            }
            set
            {
                this.Set(() => this.TimeSlot, ref _timeSlot, value);
            }
        }

        /// <summary>
        /// used to access the collection view for binding
        /// </summary>
        public LogBookTimeSlotRemarksEditableCollectionViewModel TimeSlotRemarks
        {
            get
            {
                return this._timeSlotRemarks;
            }
            set
            {
                this.Set(() => this.TimeSlotRemarks, ref _timeSlotRemarks, value);
            }
        }

        public string QuarterRemarks
        {
            get
            {
                return this._quarterRemarks;
            }
            set
            {                
                this.Set(() => this.QuarterRemarks, ref _quarterRemarks, value);
            }
        }

        #endregion
        public LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel()
            : base(NavigationContext.DesignContext())
        {
        }
        /// <summary>
        /// The timeSlot argument sets the initial value of TimeSlot.
        /// </summary>
        public LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel(INavigationContext context, Enumerations.TimeSlot timeSlot)
            : base(context)
        {
            // Writes the field directly rather than through Set.
            this._timeSlot = timeSlot;
        }
        /// <summary>
        /// This constructor leaves TimeSlot at its default, Time0to4, and keeps the parent's
        /// callback, which Cleanup later clears.
        /// </summary>
        public LogBookTimeSlotCheifEngineerTestingRemarksDataViewModel(INavigationContext context, Action parentRaiseCommandChanges)
            : base(context)
        {
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        public async Task GetEngineLogBookTimeSlotRemarks(string vesselId, DateTime logDate, CancellationToken canceltoken)
        {
            // Throws NullReferenceException if TimeSlotRemarks was never assigned or has already
            // been released by Cleanup.
            TimeSlotRemarks.VesselId = vesselId;
            TimeSlotRemarks.LogDate = logDate;
            // The busy marker is added before the try, so the finally block removes it exactly
            // once, whether loading finishes, is cancelled or throws.
            this.TimeSlotRemarks.AddIsBusy();
            try
            {

                // Existing items are cleaned up before they are removed, so they are still in the
                // collection when CleanupItems runs.
                this.TimeSlotRemarks.CleanupItems();
                this.TimeSlotRemarks.Clear();
                // Cancellation is swallowed and the method completes normally; any other exception
                // reaches the caller after the busy marker is removed.
                await this.TimeSlotRemarks.RefreshItems(canceltoken);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.TimeSlotRemarks.RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            // After Cleanup, TimeSlotRemarks is null, so a later GetEngineLogBookTimeSlotRemarks
            // call fails at its first line.
            if (this._timeSlotRemarks != null)
            {
                this._timeSlotRemarks.Cleanup();
                this._timeSlotRemarks = null;
            }
            _parentRaiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
