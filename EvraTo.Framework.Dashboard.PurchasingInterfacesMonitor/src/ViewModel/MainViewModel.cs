/*
 * Shows, for six file channels (MTML, ShipServ and Freight, each sent and received), the name and
 * time of the latest file and an alarm colour for how old that file is. The constructor sets the
 * starting colours, starts a DispatcherTimer whose ticks go through Process to Update, and runs
 * Update once straight away. Update awaits the six fetch methods one at a time. Each fetch asks
 * the purchasing data service about its channel and copies the file name and date into bindable
 * properties. Update then turns the age of that date, in whole hours, into GREEN, ORANGE or RED.
 * All state lives in these properties, which notify the bound view through MvvmLight's Set, and
 * each fetch brackets its work with AddIsBusy and RemoveIsBusy.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using System.Threading;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Contracts.Custom.Purchasing;
using System.Windows.Threading;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    /// <summary>
    /// View model for the main dashboard. Every 30 seconds it fetches the last file sent or
    /// received on each channel and colours that channel by how many hours ago the file arrived.
    /// </summary>
    public class MainViewModel : BaseNavigationViewModel
    {
        #region Alarm
        /// <summary>
        /// Every property in this class uses the MvvmLight pattern. Set compares the new value with
        /// the backing field and raises PropertyChanged only when they differ, so writing the same
        /// colour again on each refresh does not notify the view.
        /// </summary>
        private decimal _HoursMTMLExported;
        public decimal HoursMTMLExported
        {
            get { return _HoursMTMLExported; }
            set { Set(() => HoursMTMLExported, ref _HoursMTMLExported, value); }
        }

        private decimal _HoursMTMLImported;
        public decimal HoursMTMLImported
        {
            get { return _HoursMTMLImported; }
            set { Set(() => HoursMTMLImported, ref _HoursMTMLImported, value); }
        }

        private decimal _HoursFreightExported;
        public decimal HoursFreightExported
        {
            get { return _HoursFreightExported; }
            set { Set(() => HoursFreightExported, ref _HoursFreightExported, value); }
        }

        private decimal _HoursFreightImported;
        public decimal HoursFreightImported
        {
            get { return _HoursFreightImported; }
            set { Set(() => HoursFreightImported, ref _HoursFreightImported, value); }
        }

        /// <summary>
        /// The Blink flags are never set in the code shown, so BlinkButtons would always reset the
        /// buttons to "Green".
        /// </summary>
        private bool BlinkMTMLExported;

        private bool BlinkMTMLImported;


        private bool BlinkFreightExported;
        private bool BlinkFreightImported;

        int ThreshHold;


        #endregion

        #region EMail Report Settings

        private string _lastEmailToMTML;
        public string LastEmailToMTML
        {
            get { return _lastEmailToMTML; }
            set { Set(() => LastEmailToMTML, ref _lastEmailToMTML, value); }
        }

        private string _lastEmailToFreight;
        public string LastEmailToFreight
        {
            get { return _lastEmailToFreight; }
            set { Set(() => LastEmailToFreight, ref _lastEmailToFreight, value); }
        }

        private string _lastWebTypeMTMLExported;
        public string LastWebTypeMTMLExported
        {
            get { return _lastWebTypeMTMLExported; }
            set { Set(() => LastWebTypeMTMLExported, ref _lastWebTypeMTMLExported, value); }
        }

        private string _lastWebTypeMTMLImported;
        public string LastWebTypeMTMLImported
        {
            get { return _lastWebTypeMTMLImported; }
            set { Set(() => LastWebTypeMTMLImported, ref _lastWebTypeMTMLImported, value); }
        }

        private string _lastWebTypeFreightExported;
        public string LastWebTypeFreightExported
        {
            get { return _lastWebTypeFreightExported; }
            set { Set(() => LastWebTypeFreightExported, ref _lastWebTypeFreightExported, value); }
        }

        private string _lastWebTypeFreightImported;
        public string LastWebTypeFreightImported
        {
            get { return _lastWebTypeFreightImported; }
            set { Set(() => LastWebTypeFreightImported, ref _lastWebTypeFreightImported, value); }
        }

        #endregion

        #region LAST FILENAME PROPERTIES
        /// <summary>
        /// Only the matching fetch method writes these, after a non-null response. A cancelled or
        /// null fetch leaves the previous name in place, so the view keeps showing the last known
        /// file.
        /// </summary>
        private string _lastfilenameMTMLExported;
        public string LastFilenameMTMLExported
        {
            get { return _lastfilenameMTMLExported; }
            set { Set(() => LastFilenameMTMLExported, ref _lastfilenameMTMLExported, value); }
        }
        private string _lastfilenameMTMLImported;
        public string LastFilenameMTMLImported
        {
            get { return _lastfilenameMTMLImported; }
            set { Set(() => LastFilenameMTMLImported, ref _lastfilenameMTMLImported, value); }
        }
        private string _lastfilenameShipServExported;
        public string LastFilenameShipServExported
        {
            get { return _lastfilenameShipServExported; }
            set { Set(() => LastFilenameShipServExported, ref _lastfilenameShipServExported, value); }
        }
        private string _lastfilenameShipServImported;
        public string LastFilenameShipServImported
        {
            get { return _lastfilenameShipServImported; }
            set { Set(() => LastFilenameShipServImported, ref _lastfilenameShipServImported, value); }
        }
        private string _lastfilenameFreightExported;
        public string LastFilenameFreightExported
        {
            get { return _lastfilenameFreightExported; }
            set { Set(() => LastFilenameFreightExported, ref _lastfilenameFreightExported, value); }
        }
        private string _lastfilenameFreightImported;
        public string LastFilenameFreightImported
        {
            get { return _lastfilenameFreightImported; }
            set { Set(() => LastFilenameFreightImported, ref _lastfilenameFreightImported, value); }
        }
        #endregion


        #region LAST DATETIME PROPERTIES
        /// <summary>
        /// Update subtracts these from the local DateTime.Now without looking at DateTimeKind, so
        /// the service's dates must be local time. For example, at UTC+2 a UTC date for a file
        /// written 19 hours ago would count as 21 hours and show ORANGE.
        /// </summary>
        private DateTime _lastdatetimefileMTMLExported;
        public DateTime LastDateTimeFileMTMLExported
        {
            get { return _lastdatetimefileMTMLExported; }
            set { Set(() => LastDateTimeFileMTMLExported, ref _lastdatetimefileMTMLExported, value); }
        }
        private DateTime _lastdatetimefileMTMLImported;
        public DateTime LastDateTimeFileMTMLImported
        {
            get { return _lastdatetimefileMTMLImported; }
            set { Set(() => LastDateTimeFileMTMLImported, ref _lastdatetimefileMTMLImported, value); }
        }
        private DateTime _lastdatetimefileShipServExported;
        public DateTime LastDateTimeFileShipServExported
        {
            get { return _lastdatetimefileShipServExported; }
            set { Set(() => LastDateTimeFileShipServExported, ref _lastdatetimefileShipServExported, value); }
        }
        private DateTime _lastdatetimefileShipServImported;
        public DateTime LastDateTimeFileShipServImported
        {
            get { return _lastdatetimefileShipServImported; }
            set { Set(() => LastDateTimeFileShipServImported, ref _lastdatetimefileShipServImported, value); }
        }
        private DateTime _lastdatetimefileFreightExported;
        public DateTime LastDateTimeFileFreightExported
        {
            get { return _lastdatetimefileFreightExported; }
            set { Set(() => LastDateTimeFileFreightExported, ref _lastdatetimefileFreightExported, value); }
        }
        private DateTime _lastdatetimefileFreightImported;
        public DateTime LastDateTimeFileFreightImported
        {
            get { return _lastdatetimefileFreightImported; }
            set { Set(() => LastDateTimeFileFreightImported, ref _lastdatetimefileFreightImported, value); }
        }
        #endregion

        /// <summary>
        /// The refresh timer is built and enabled in the constructor, and its Tick is routed to
        /// Process, which starts a new Update.
        /// </summary>
        DispatcherTimer _RefreshIncrementTimer;
        DispatcherTimer _AlarmIncrementTimer;
        #region Private Variables

        #region AlarmTimer Properties
        /// <summary>
        /// The alarm colours are plain strings. Update writes "GREEN", "ORANGE" or "RED", and C#
        /// string equality is case-sensitive, so anything that compares these values must use
        /// exactly the same spelling and case.
        /// </summary>
        private string _AlarmButtonColourMTMLExported;
        public string AlarmButtonColourMTMLExported
        {
            get { return _AlarmButtonColourMTMLExported; }
            set { Set(() => AlarmButtonColourMTMLExported, ref _AlarmButtonColourMTMLExported, value); }
        }
        private string _AlarmButtonColourMTMLImported;
        public string AlarmButtonColourMTMLImported
        {
            get { return _AlarmButtonColourMTMLImported; }
            set { Set(() => AlarmButtonColourMTMLImported, ref _AlarmButtonColourMTMLImported, value); }
        }
        private string _AlarmButtonColourShipServExported;
        public string AlarmButtonColourShipServExported
        {
            get { return _AlarmButtonColourShipServExported; }
            set { Set(() => AlarmButtonColourShipServExported, ref _AlarmButtonColourShipServExported, value); }
        }
        private string _AlarmButtonColourShipServImported;
        public string AlarmButtonColourShipServImported
        {
            get { return _AlarmButtonColourShipServImported; }
            set { Set(() => AlarmButtonColourShipServImported, ref _AlarmButtonColourShipServImported, value); }
        }
        private string _AlarmButtonColourFreightExported;
        public string AlarmButtonColourFreightExported
        {
            get { return _AlarmButtonColourFreightExported; }
            set { Set(() => AlarmButtonColourFreightExported, ref _AlarmButtonColourFreightExported, value); }
        }
        private string _AlarmButtonColourFreightImported;
        public string AlarmButtonColourFreightImported
        {
            get { return _AlarmButtonColourFreightImported; }
            set { Set(() => AlarmButtonColourFreightImported, ref _AlarmButtonColourFreightImported, value); }
        }
        #endregion

        #region Text display properties
        private string _HowLongAgoLastLDateTimeFileMTMLExported;
        private string _HowLongAgoLastDateTimeFileMTMLImported;
        private string _HowLongAgoLastLDateTimeFileFreightExported;
        private string _HowLongAgoLastDateTimeFileFreightImported;
        private string _ExceededTextMTMLExported;
        private string _ExceededTextMTMLImported;
        private string _ExceededTextFreightExported;
        private string _ExceededTextFreightImported;
        private string _VisibilityMTMLExported;
        private string _VisibilityMTMLImported;
        private string _VisibilityFreightExported;
        private string _VisibilityFreightImported;
        #endregion

        /// <summary>
        /// The age bands are: under 20 hours is GREEN, 20 to under 40 hours is ORANGE, and 40 hours
        /// or more is RED.
        /// </summary>
        private int ThreshHoldORANGE = 20;
        private int ThreshHoldRed = 40;

        #endregion

        /// <summary>
        /// The base constructor receives the dashboard title text twice and the icon's resource
        /// key. All six colours are set before the timer starts and before the first Update, so the
        /// view reads a value from the start.
        /// </summary>
        public MainViewModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            // "Light Green" is only the starting value and is replaced by "GREEN", "ORANGE" or
            // "RED" after the first Update.
            AlarmButtonColourMTMLExported = "Light Green";
            AlarmButtonColourMTMLImported = "Light Green";
            AlarmButtonColourShipServExported = "Light Green";
            AlarmButtonColourShipServImported = "Light Green";
            AlarmButtonColourFreightExported = "Light Green";
            AlarmButtonColourFreightImported = "Light Green";

            // A DispatcherTimer fires on the UI thread, so Update can set bound properties
            // directly without marshalling.
            _RefreshIncrementTimer = new DispatcherTimer(DispatcherPriority.Render);
            // 30000 ms is the 30-second refresh interval.
            _RefreshIncrementTimer.Interval = TimeSpan.FromMilliseconds(30000);
            // A DispatcherTimer belongs to the dispatcher of the thread that creates it, so this
            // view model must be built on the UI thread for the ticks, and Update's property
            // writes, to run there.
            _RefreshIncrementTimer.Tick += Process;
            _RefreshIncrementTimer.IsEnabled = true;
            
            // Runs one update at once so the colours do not wait 30 seconds for the first timer
            // tick.
            Update();
        }

        /// <summary>
        /// async void, so an exception thrown here (for example a null response) is not caught by
        /// the timer. The channels are fetched one after another, and each is coloured right after
        /// its own fetch.
        /// </summary>
        async void Update()
        {
            #region MTML Exported
            // Control returns to the caller at this first await, so the constructor finishes
            // before any data arrives. After each await the rest of Update resumes on the UI
            // thread, because await captures the dispatcher's synchronization context.
            await GetLastRFQSent();
            // If the fetch failed or was cancelled, the date keeps its earlier value. Until a
            // first value arrives it stays DateTime.MinValue, which colours the channel RED.
            var ts = DateTime.Now.Subtract(LastDateTimeFileMTMLExported);
            // TimeSpan.Hours is only the 0 to 23 hour part of the span, which is why the day part
            // is added back in the checks. For a date in the future both parts are negative: a
            // file dated 2 hours ahead gives 0*24 + -2 = -2, which is GREEN.
            int hours = ts.Hours;
            int mins = ts.Minutes;
            int secs = ts.Seconds;

            // The number of days since DateTime.MinValue stays under a million for any current
            // clock, so Days*24 stays far within int range.
            int days = ts.Days;

            // Whole hours only: Days*24 + Hours drops minutes. For example, 1 day, 3 h and 59 min
            // counts as 27 hours, which is ORANGE.
            if ((days*24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourMTMLExported = "GREEN";
            }

            // The three checks cover every value with no gap or overlap, so exactly one colour is
            // written. For example, 19 hours gives GREEN, 20 gives ORANGE, 39 gives ORANGE and 40
            // gives RED.
            if ((days*24 + hours)>= ThreshHoldORANGE && (days*24 + hours) < ThreshHoldRed)
            {
                AlarmButtonColourMTMLExported = "ORANGE";
            }

            if ((days*24 + hours) >= ThreshHoldRed)
            {
                AlarmButtonColourMTMLExported = "RED";
            }
            #endregion

            #region ShipServ Exported

            // Each block repeats the same steps with its own fetch and properties. Because the
            // fetches are awaited in turn, a slow service call delays the colours of every later
            // channel in this pass.
            await GetLastShipServSent();
            // ts, hours and days are reused from the previous block, and each is fully overwritten
            // here before it is read.
            ts = DateTime.Now.Subtract(LastDateTimeFileShipServExported);
            hours = ts.Hours;
            mins = ts.Minutes;
            secs = ts.Seconds;

            days = ts.Days;

            if ((days * 24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourShipServExported = "GREEN";
            }

            if ((days * 24 + hours) >= ThreshHoldORANGE && (days*24 + hours) < ThreshHoldRed)
            {
                AlarmButtonColourShipServExported = "ORANGE";
            }

            if ((days * 24 + hours) >= ThreshHoldRed)
            {
                AlarmButtonColourShipServExported = "RED";
            }
            #endregion

            #region MTML Imported
            // If a fetch throws anything other than a cancellation, Update stops at that await.
            // The later channels then keep their earlier colours until a later tick gets past the
            // failing call.
            await GetLastQuoteReceived();
            ts = DateTime.Now.Subtract(LastDateTimeFileMTMLImported);
            hours = ts.Hours;
            mins = ts.Minutes;
            secs = ts.Seconds;

            days = ts.Days;

            if ((days * 24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourMTMLImported = "GREEN";
            }

            if ((days * 24 + hours) >= ThreshHoldORANGE && (days * 24 + hours) < ThreshHoldRed)
            {
                AlarmButtonColourMTMLImported = "ORANGE";
            }

            if ((days * 24 + hours) >= ThreshHoldRed)
            {
                AlarmButtonColourMTMLImported = "RED";
            }
            #endregion
            #region ShipServ Imported

            await GetLastShipServReceived();
            ts = DateTime.Now.Subtract(LastDateTimeFileShipServImported);
            hours = ts.Hours;
            mins = ts.Minutes;
            secs = ts.Seconds;

            days = ts.Days;

            if ((days * 24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourShipServImported = "GREEN";
            }

            if ((days * 24 + hours) >= ThreshHoldORANGE && (days * 24 + hours) < ThreshHoldRed)
            {
                AlarmButtonColourShipServImported = "ORANGE";
            }

            if ((days * 24 + hours) >= ThreshHoldRed)
            {
                AlarmButtonColourShipServImported = "RED";
            }
            #endregion

            #region Freight Exported

            await GetLastFreightSent();
            ts = DateTime.Now.Subtract(LastDateTimeFileFreightExported);
            hours = ts.Hours;
            mins = ts.Minutes;
            secs = ts.Seconds;

            days = ts.Days;

            if ((days * 24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourFreightExported = "GREEN";
            }

            // ts.Hours and hours hold the same value here, so this block picks its colour exactly
            // as the other blocks do.
            if ((days * 24 + hours) >= ThreshHoldORANGE && (days*24 + ts.Hours) < ThreshHoldRed)
            {
                AlarmButtonColourFreightExported = "ORANGE";
            }

            if ((days * 24 + ts.Hours) >= ThreshHoldRed)
            {
                AlarmButtonColourFreightExported = "RED";
            }
            #endregion
            #region Freight Imported

            // Freight imported is the last channel in the pass. Once it is coloured Update
            // returns, and the next pass starts only from a timer tick.
            await GetLastFreightReceived();
            ts = DateTime.Now.Subtract(LastDateTimeFileFreightImported);
            hours = ts.Hours;
            mins = ts.Minutes;
            secs = ts.Seconds;

            days = ts.Days;

            if ((days * 24 + hours) < ThreshHoldORANGE)
            {
                AlarmButtonColourFreightImported = "GREEN";
            }

            if ((days * 24 + hours) >= ThreshHoldORANGE && (days*24 + hours) < ThreshHoldRed)
            {
                AlarmButtonColourFreightImported = "ORANGE";
            }

            if ((days * 24 + hours) >= ThreshHoldRed)
            {
                AlarmButtonColourFreightImported = "RED";
            }
            #endregion
        }

        /// <summary>
        /// Timer handler. If the timer ticks again before the previous Update has finished, a
        /// second Update starts alongside it.
        /// </summary>
        private
        void Process(object sender, EventArgs e)
        {
            // Update is async void, so this call returns at Update's first await and the tick
            // handler never waits for the fetches to finish.
            Update();
        }

 
        /// <summary>
        /// This handler is not attached to any timer in the code shown. It uses the colours "Green"
        /// and "Red", which differ from the "GREEN" and "RED" that Update writes.
        /// </summary>
        private void BlinkButtons(object sender, EventArgs e)
        {
            // Only MTML imported and the two Freight channels are handled here. MTML exported and
            // both ShipServ colours are left as Update set them.
            if (BlinkMTMLImported)
            {
                // While the flag is set, the colour changes on every call. "Green" becomes "Red",
                // and any other value, such as the "RED" that Update writes, becomes "Green". Two
                // calls therefore go from "RED" to "Green" to "Red".
                if (AlarmButtonColourMTMLImported == "Green")
                    AlarmButtonColourMTMLImported = "Red";
                else
                    AlarmButtonColourMTMLImported = "Green";
            }
            else AlarmButtonColourMTMLImported = "Green";

            if (BlinkFreightExported)
            {
                if (AlarmButtonColourFreightExported == "Green")
                    AlarmButtonColourFreightExported = "Red";
                else
                    AlarmButtonColourFreightExported = "Green";
            }
            else AlarmButtonColourFreightExported = "Green";

            if (BlinkFreightImported)
            {
                if (AlarmButtonColourFreightImported == "Green")
                    AlarmButtonColourFreightImported = "Red";
                else
                    AlarmButtonColourFreightImported = "Green";
            }
            else AlarmButtonColourFreightImported = "Green";
        }

        /// <summary>
        /// Only this fetch releases the previous token and checks the response for null. The other
        /// fetches create a new token without releasing the old one.
        /// </summary>
        async Task GetLastRFQSent() 
        {
            // RemoveIsBusy sits in finally, so each AddIsBusy is matched exactly once on every
            // exit path, including cancellation and any other exception.
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastMTMLFileExported(CreateCurrentCancelationToken());
                // A null response leaves both the previous name and the previous date in place, so
                // Update colours this channel by the older date.
                if (Response != null)
                {
                    // The name is written before the date. If LastFileDate turns out to be null,
                    // the new name is already shown next to the old date.
                    LastFilenameMTMLExported = string.Format("{0}", Response.LastFilename);
                    // .Value throws if LastFileDate is null. Only OperationCanceledException is
                    // caught, so any other exception reaches Update.
                    LastDateTimeFileMTMLExported = Response.LastFileDate.Value;
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Response is used without a null check. A null result throws NullReferenceException,
        /// which the OperationCanceledException handler does not catch.
        /// </summary>
        async Task GetLastShipServSent()
        {
            AddIsBusy();
            try
            {
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastShipServFileExported(CreateCurrentCancelationToken());
                // string.Format turns a null file name into an empty string.
                if (Response != null)
                {
                    LastFilenameShipServExported = string.Format("{0}", Response.LastFilename);
                    // The date is taken only after the file name above has been updated. A null
                    // LastFileDate therefore throws with the new name already set, and the name
                    // and date disagree until the next good fetch.
                    LastDateTimeFileShipServExported = Response.LastFileDate.Value;
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// This fetch fills the MTML imported name and date. Update reads that date right after
        /// this call returns to choose the MTML imported colour.
        /// </summary>
        async Task GetLastQuoteReceived() 
        {
            AddIsBusy();
            try
            {
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastMTMLFileImported(CreateCurrentCancelationToken());
                if (Response != null)
                {
                    LastFilenameMTMLImported = string.Format("{0}", Response.LastFilename);
                    LastDateTimeFileMTMLImported = Response.LastFileDate.Value;
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// This fetch fills the ShipServ imported name and date. The service call, the null check
        /// and the exception handling follow the same steps as the other fetches.
        /// </summary>
        async Task GetLastShipServReceived()
        {
            AddIsBusy();
            try
            {
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastShipServFileImported(CreateCurrentCancelationToken());
                if (Response != null)
                {
                    // The name and the date are taken from one response object, so after a
                    // successful fetch they always describe the same file.
                    LastFilenameShipServImported = string.Format("{0}", Response.LastFilename);
                    LastDateTimeFileShipServImported = Response.LastFileDate.Value;
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// This fetch fills the Freight exported name and date. Update runs it fifth, after both
        /// ShipServ channels, and colours Freight exported from the date set here.
        /// </summary>
        async Task GetLastFreightSent() 
        {
            AddIsBusy();
            try
            {
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastFreightFileExported(CreateCurrentCancelationToken());
                if (Response != null)
                {
                    LastFilenameFreightExported = string.Format("{0}", Response.LastFilename);
                    // Nothing else in this class writes this date, so its age alone decides the
                    // Freight exported colour on every pass.
                    LastDateTimeFileFreightExported = Response.LastFileDate.Value;
                }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// This fetch fills the Freight imported name and date. It is the last fetch that Update
        /// awaits, so its colour is the last to change in each pass.
        /// </summary>
        async Task GetLastFreightReceived() 
        {
            AddIsBusy();
            try
            {
                LastFileResponse
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetLastFreightFileImported(CreateCurrentCancelationToken());

                    if (Response != null)
                    {
                        LastFilenameFreightImported = string.Format("{0}", Response.LastFilename);
                        // If LastFileDate is null, .Value throws here. The exception leaves
                        // through finally and ends the current Update pass, because the last block
                        // has nothing after it to skip.
                        LastDateTimeFileFreightImported = Response.LastFileDate.Value;
                    }
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                // RemoveIsBusy runs only after the properties have been set, so the busy state
                // ends once the new result is already visible.
                RemoveIsBusy();
            }
        }
    }
}
