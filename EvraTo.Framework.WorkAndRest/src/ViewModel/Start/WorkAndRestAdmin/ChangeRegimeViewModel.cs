/*
 * Backs one tab of a regime-change dialog. It loads a vessel's current regime and the full list of
 * regimes, then builds the choices offered for the new regime. Refresh receives the vessel id and
 * starts RefreshDeatils, which runs GetAvailableRegiemeDetails and GetRegiemeDetails together
 * under one cancellation token and then removes the current regime from the choices. The NewRegime
 * object passed to the constructor is shared with the caller. The IsExtended setter writes the
 * extended flag into it and clears its end date, but only once a non-empty regime list has set
 * _isInitialLoad. The _selectedTab callback receives (true, "Cancel") when the tab is selected or
 * refreshed, and Cleanup releases every object the tab holds before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Default = EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
 
    /// <summary>
    /// Tab where the user picks a regime other than the current one, its start date and whether it
    /// is open-ended.
    /// </summary>
    public class ChangeRegimeViewModel : TabItemViewModel 
    {
        #region Properties
        #region Member Variables
        /// <summary>
        /// Callback supplied by the owner and invoked with (true, "Cancel") from OnSelected and
        /// Refresh. Cleanup sets it to null, after which OnSelected skips it.
        /// </summary>
        private System.Action<bool, string> _selectedTab;
        /// <summary>
        /// False until GetAvailableRegiemeDetails receives a non-empty regime list. While it is
        /// false, the IsExtended setter only stores the flag and leaves NewRegime alone. Nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Regime currently assigned to the vessel, as returned by GetRegimeDetail. RefreshDeatils
        /// reads its RegimeId to drop that regime from the choices.
        /// </summary>
        private RegimeDetailViewModel _currentRegime;
        /// <summary>
        /// Every regime the service offers, in the order returned; it is the source that
        /// NewRegimeList is built from.
        /// </summary>
        private List<Lookup> _availbleRegime;
        /// <summary>
        /// Wrapper view models built from AvailableRegime, each around a new RegimeDetail. Cleanup
        /// calls Cleanup on each one before releasing the list.
        /// </summary>
        private List<RegimeDetailViewModel> _newRegimeList;
        /// <summary>
        /// Reset to the first entry of AvailableRegime after each successful load.
        /// </summary>
        private Lookup _selectedRegime;
        private bool _isExtended;
        /// <summary>
        /// The regime being edited. It comes from the constructor's caller rather than being
        /// created here, except for the design-time sample.
        /// </summary>
        private RegimeDetailViewModel _newRegime;
        #endregion

        #region Public Properties

        /// <summary>
        /// The filter in RefreshDeatils reads this once, after both loads finish. Assigning it
        /// later does not rebuild NewRegimeList until the next refresh.
        /// </summary>
        public RegimeDetailViewModel CurrentRegime
        {
            get { return _currentRegime; }
            set
            {
                Set(() => CurrentRegime, ref _currentRegime, value);
            }
        }

        /// <summary>
        /// Outside design mode it is only assigned a non-empty list, because
        /// GetAvailableRegiemeDetails skips null and empty results.
        /// </summary>
        public List<Lookup> AvailableRegime
        {
            get { return _availbleRegime; }
            set
            {
                Set(() => AvailableRegime, ref _availbleRegime, value);
            }
        }

        /// <summary>
        /// Replaced as a whole on each refresh. It holds every available regime, or every one
        /// except the current regime when a current regime is known.
        /// </summary>
        public List<RegimeDetailViewModel> NewRegimeList
        {
            get { return _newRegimeList; }
            set
            {
                Set(() => NewRegimeList, ref _newRegimeList, value);
            }
        }

        /// <summary>
        /// Whenever a non-empty regime list arrives, it is reset to that list's first entry, so a
        /// later refresh replaces the user's pick.
        /// </summary>
        public Lookup SelectedRegime
        {
            get { return _selectedRegime; }
            set
            {
                Set(() => SelectedRegime, ref _selectedRegime, value);
            }
        }

        /// <summary>
        /// Checkbox state for an open-ended regime. Example: after the list has loaded, with
        /// NewRegime.RegimeEndDate set, assigning true sets the end date to null and
        /// IsRegimeExtended to true. Assigning false afterwards only sets IsRegimeExtended to
        /// false, so the end date stays null until the user enters one.
        /// </summary>
        public bool IsExtended
        {
            get { return _isExtended; }
            set
            {
                // Changes to the flag are only pushed into NewRegime after the available regimes
                // have loaded, so the constructor assignment and design data leave the regime
                // untouched.
                Set(() => IsExtended, ref _isExtended, value);
                if (_isInitialLoad)
                {
                    // Covers the null that Cleanup leaves behind, or a null assigned later to
                    // NewRegime.
                    if (NewRegime != null)
                    {
                        if (IsExtended)
                        {
                            // An open-ended regime has no end date, so any end date entered
                            // earlier is dropped.
                            NewRegime.RegimeEndDate = null;
                            NewRegime.IsRegimeExtended = true;
                        }
                        else
                        {
                            // Only the flag is cleared here. No end date is restored, so a date
                            // dropped by an earlier true stays null.
                            NewRegime.IsRegimeExtended = false;
                        }
                    }
                }
            }
        }

        #region RegimeDetail

        /// <summary>
        /// The same instance the constructor received. Validate, the IsExtended setter and Cleanup
        /// all act on it directly.
        /// </summary>
        public RegimeDetailViewModel NewRegime
        {
            get
            {
                return _newRegime;
            }
            set
            {
                Set(() => NewRegime, ref _newRegime, value);
            }
        }

        /// <summary>
        /// Earliest allowed start date: the first day of the previous month. Example: on 15 March
        /// the minimum is 1 February; on 10 January it is 1 December of the prior year.
        /// </summary>
        public DateTime MinRegimeStartDate
        {
            get
            {
                // Uses the local clock on every read, so the minimum moves forward if the month
                // changes while the tab is open.
                var date = DateTime.Now;
                date = date.AddMonths(-1);
                // The day is forced to 1 after the month shift, which also hides the day clamping
                // that AddMonths does. Example: 31 March minus one month gives 28 or 29 February,
                // which then becomes 1 February.
                return new DateTime(date.Year, date.Month, 1);
            }
        }
        #endregion

        #endregion

        #region Property Change Implementation

        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// The regime object is shared with the dialog, which saves it; edits made here are what
        /// gets sent.
        /// </summary>
        public ChangeRegimeViewModel(INavigationContext navigationContext, RegimeDetailViewModel newRegime, Action<bool, string> selectedTab): base(navigationContext, "CHANGE REGIME", true, true)
        {
            // newRegime must not be null, because the next line reads its flag. It is assigned
            // first so that read sees it.
            NewRegime = newRegime;
            // Mirrors the regime's extended flag into the checkbox; a null flag counts as not
            // extended.
            IsExtended = NewRegime.IsRegimeExtended.GetValueOrDefault();
            // Stored last, so the callback is never invoked during construction.
            _selectedTab = selectedTab;
        }

        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only in design mode.
        /// </summary>
        public ChangeRegimeViewModel()
            : base(Default.NavigationContext.DesignContext(), "CHANGE REGIME", false)
        {
            // Outside design mode this constructor leaves every property at its default, including
            // a null NewRegime.
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }
        #endregion




        #region Private Methods

        /// <summary>
        /// Design-time sample data only; it is never used at runtime.
        /// </summary>
        private void LoadDummyData()
        {
            // Sample current regime for the designer preview only.
            CurrentRegime = new RegimeDetailViewModel
            {
                IsRegimeExtended = false,
                RegimeEndDate = new DateTime(2017, 01, 18),
                RegimeDescription = "Test",
                RegimeId = "GS000045",
                RegimeName = "ILO REST",
                RegimeStartOnDate = new DateTime(2017, 12, 18)
            };

            AvailableRegime = new List<Lookup>()
            {
                new Lookup()
                {
                    Description = "ILO REST",
                    LongDescription =
                        @"International Labour Organisation Convention (No. 180) concerning Seafarers Hours of Work and the Manning of Ships 1996 Article 5 Part B

                                            1.

                                            Minimum hours of rest shall not be less than:

                                            i) 10 hours in any 24-hour period; and

                                            ii) 77 hours in any seven-day period.

                                            2.

                                            Hours of rest may be divided into no more than two periods, one of which shall be at least six  hours in length, and the interval between consecutive periods of rest shall not exceed 14 hours.

                                            3.

                                            Musters, fire - fighting and lifeboat drills, and drills prescribed by national laws and regulations and by international instruments shall be conducted in a manner that minimizes the disturbance of rest periods and does not induce fatigue.

                                            4.

                                            In respect of situations when a seafarer is on call, such as when a machinery space is unattended, the seafarer shall have an adequate compensatory rest period if the normal period of rest is disturbed by call-outs to work.

                                            5.

                                            If no collective agreement or arbitration award exists or if the competent authority determines that the provisions in the agreement or award in respect of paragraph 3 or 4 are inadequate, the competent authority shall determine such provisions to ensure the seafarers concerned have sufficient rest.

                                            6.

                                            Nothing in paragraphs 1 and 2 shall prevent the Member from having national laws or regulations or a procedure for the competent authority to authorize or register collective agreements permitting exceptions to the limits set out. Such exceptions shall, as far as possible, follow the standards set out but may take account of more frequent or longer leave periods or the granting of compensatory leave for watch keeping seafarers or seafarers working on board ships on short voyages.

                                            7.

                                            The Member shall require the posting, in an easily accessible place, of a table with the shipboard working arrangements, which shall contain for every position at least:

                                            i) The schedule of service at sea and service in port; and

                                            ii) The maximum hours of work or the minimum hours of rest required by the laws, regulations or collective agreements in force in the flag State.

                                            8.

                                            The table referred to in paragraph 7 shall be established in a standardized format in the working language or languages of the ship and in English.

                                            More Info (as of 05 MAR 2009) At:
                                            http://www.admiraltylawguide.com/conven/seafarershours1996.html",
                    Identifier = "GS000041"
                },
                new Lookup()
                {
                    Description = "ILO Work",
                    LongDescription =
                        @"International Labour Organisation Convention (No. 180) concerning Seafarers Hours of Work and the Manning of Ships 1996  Article 5 Part A

                                            1.

                                            Maximum hours of work shall not exceed:

                                            i) 14 hours in any 24-hour period; and

                                            ii) 72 hours in any seven-day period;

                                            2.

                                            Hours of rest may be divided into no more than two periods, one of which shall be at least six hours in length, and the interval between consecutive periods of rest shall not exceed 14 hours.

                                            3.

                                            Musters, fire-fighting and lifeboat drills, and drills prescribed by national laws and regulations and by international instruments shall be conducted in a manner that minimizes the disturbance of rest periods and does  not induce fatigue.

                                            4.

                                            In respect of situations when a seafarer is on call, such as when a machinery space is unattended, the seafarer shall have an adequate compensatory rest period if the normal period of rest is disturbed by call-outs to work.

                                            5.

                                            If no collective agreement or arbitration award exists or if the competent authority determines that the provisions in the agreement or award in respect of paragraph 3 or 4 are inadequate, the competent authority shall determine such provisions to ensure the seafarers concerned have sufficient rest.

                                            6.

                                            Nothing in paragraphs 1 and 2 shall prevent the Member from having national laws or regulations or a procedure for the competent authority to authorize or register collective agreements permitting exceptions to the limits set out. Such exceptions shall, as far as possible, follow the standards set out but may take account of more frequent or longer leave periods or the granting of compensatory leave for watchkeeping seafarers or seafarers working on board ships on short voyages.

                                            7.

                                            The Member shall require the posting, in an easily accessible place, of a table with the shipboard working arrangements, which shall contain for every position at least:

                                            i)  The schedule of service at sea and service in port; and

                                            ii) The maximum hours of work or the minimum hours of rest required by the laws, regulations or collective agreements in force in the flag State.

                                            8.

                                            The table referred to in paragraph 7 shall be established in a standardized format in the working language or languages of the ship and in English.

                                            More Info (as of 05 MAR 2009) At:
                                            http://www.admiraltylawguide.com/conven/seafarershours1996.html",
                    Identifier = "GS000042"
                },
                new Lookup()
                {
                    Description = "ILO STCW",
                    LongDescription =
                        @"International Convention on Standards of Training, Certification and Watchkeeping for Seafarers (STCW) 2010 Manilla 2010 Amendments

                                        Section A-VIII/1

                                        1.

                                        Fitness for duty

                                        2.

                                        All persons who are assigned duty as officer in charge of a watch or as a rating forming part of a watch and those whose duties involve designated safety, prevention of pollution and security duties shall be provided with a rest period of not less than:

                                        i)  A minimum of 10 hours of rest in any 24-hour period; and

                                        ii)  77 hours in any 7-day period.

                                        3.

                                        The hours of rest may be divided into no more than two periods, one of which shall be at least 6 hours  in length, and the intervals between consecutive periods of rest shall not exceed 14 hours.

                                        4.

                                        The requirements for rest periods laid down in paragraphs 2 and 3 need not be maintained in the case of an emergency or in other overriding operational conditions. Musters, fire-fighting and lifeboat drills, and drills prescribed by national laws and regulations and by international instruments, shall be conducted in a manner that minimizes the disturbance of rest periods and does not induce fatigue.

                                        5.

                                        Parties may allow exceptions from the required hours of rest in paragraphs 2.2 and 3 above provided that the rest period is not less than 70 hours in any 7-day period.

                                        6.

                                        Exceptions from the weekly rest period provided for in paragraph 2.2 shall not be allowed for more than two consecutive weeks. The intervals between two periods of exceptions on board shall not be less than twice the duration of the exception.

                                        7.

                                        The hours of rest provided for in paragraph 2.1 may be divided into no more than three periods, one of which shall be at least 6 hours in length and neither of the other two periods shall be less than one hour in length. The intervals between consecutive periods of rest shall not exceed 14 hours. Exceptions shall not extend beyond two 24-hour periods in any 7- day period.

                                        8.

                                        Exceptions shall, as far as possible, take into account the guidance regarding prevention of fatigue in section B-VIII/1.

                                        Section B-VIII/1

                                        Guidance regarding fitness for duty Prevention of fatigue

                                        1.

                                        In observing the rest period requirements, ""overriding operational conditions"" should be construed to mean only essential shipboard work which cannot be delayed for safety, security or environmental reasons or which could not reasonably have been anticipated at the commencement of the voyage.

                                        2.

                                        Although there is no universally accepted technical definition of fatigue, everyone involved in ship operations should be alert to the factors which can contribute to fatigue, including, but not limited to, those identified by the Organization, and take them into account when making decisions on ship operations.

                                        3.

                                        In applying regulation VIII/1, the following should be taken into account:

                                        i)  Provisions made to prevent fatigue should ensure that excessive or unreasonable overall working hours are not undertaken. In particular, the minimum rest periods specified in section A-VIII/1 should not be interpreted as implying that all other hours may be devoted to watch-keeping or other duties;

                                                        ii) The frequency and length of leave periods, and the granting of compensatory leave, are material factors in preventing fatigue from building up over a period of time;

                                                        iii) The provisions may be varied for ships on short sea voyages, provided special safety arrangements are put in place.
                

                                                        4.

                                                            Exceptions provided for in section A - VIII / 1, paragraph 9, should be construed to mean the exceptions laid down by the ILO Convention on Seafarers' Hours of Work and the Manning of Ships, 1996 (No.180) or the Maritime Labour Convention, 2006, when it enters into force.
                

                                                        The circumstances under which such exceptions are applied should be defined by the Parties.
                

                                                        5.

                                                        Based on information received as a result of investigating maritime casualties, Administrations should keep their provisions on prevention of fatigue under review.",
                    Identifier = "GS0000423"
                }
            };

            // Matches the runtime behaviour of selecting the first available regime after a load.
            SelectedRegime = AvailableRegime.FirstOrDefault();

            // Built directly rather than derived from AvailableRegime, so these entries need not
            // match the lookup list or exclude the current regime.
            NewRegimeList = new List<RegimeDetailViewModel>()
            {
                new RegimeDetailViewModel()
                {
                    RegimeName = "ILO REST",
                    RegimeId = "GS0000423"
                },
                new RegimeDetailViewModel()
                {
                    RegimeName = "ILO WORK",
                    RegimeId = "GS0000424"
                }
            };

            // Runs while _isInitialLoad is still false, so it only sets the checkbox. NewRegime is
            // assigned after this and is not touched.
            IsExtended = true;
            // Random dates give the designer a varying start up to 50 months back and an end 60 to
            // 99 days ahead.
            var random = new Random();
            // The sample pairs an extended flag with an end date, a combination that the
            // IsExtended setter would clear at runtime.
            NewRegime = new RegimeDetailViewModel()
            {
                RegimeStartOnDate = DateTime.Now.AddMonths(-random.Next(1, 50)),
                RegimeEndDate = DateTime.Now.AddDays(random.Next(60, 100)),
                IsRegimeExtended = true
            };
        }

        /// <summary>
        /// Loads the current and available regimes in parallel, then offers every available regime
        /// except the current one.
        /// </summary>
        private async Task RefreshDeatils(string vesselId)
        {
            try
            {
                // The busy indicator is raised first and lowered in finally, so it is released on
                // success, on cancellation or on any other exception.
                AddIsBusy();
                // Runs before a new token is created, so the previous refresh's token is handled
                // before it is replaced.
                ReleaseCurrentCancelationToken();
                // Both loads share one token, so a later refresh cancels both requests together.
                var token = CreateCurrentCancelationToken();
                // Each load assigns its properties as it finishes. The filter below runs only
                // after both have completed, so it sees the final CurrentRegime and
                // AvailableRegime. Matching uses exact, case-sensitive string equality between
                // Identifier and RegimeId. Example: current regime id A with available A, B, C
                // gives a NewRegimeList of B and C.
                await Task.WhenAll(GetAvailableRegiemeDetails(token), GetRegiemeDetails(token, vesselId));
                // With no current regime, every available regime can be chosen.
                if (CurrentRegime != null)
                {
                    // AvailableRegime stays null if the regime list came back empty, which makes
                    // these queries throw.
                    NewRegimeList =
                        AvailableRegime.ToList()
                            .Where(x => x.Identifier != CurrentRegime.RegimeId)
                            .ToList()
                            .Select(x => new RegimeDetailViewModel(new RegimeDetail { RegimeId = x.Identifier, RegimeName = x.Description, RegimeDescription = x.LongDescription }, NavigationContext))
                            .ToList();
                }
                else
                {
                    // Each lookup becomes a view model around a new RegimeDetail: Identifier maps
                    // to RegimeId, Description to RegimeName, and LongDescription to
                    // RegimeDescription.
                    NewRegimeList =
                        AvailableRegime.ToList().Select(x => new RegimeDetailViewModel(new RegimeDetail { RegimeId = x.Identifier, RegimeName = x.Description, RegimeDescription = x.LongDescription }, NavigationContext))
                            .ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy. It still runs when the cancellation exception is
                // swallowed above.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The current regime is left unchanged when the service returns null or the call is
        /// cancelled.
        /// </summary>
        private async Task GetRegiemeDetails(System.Threading.CancellationToken token, string vesselId)
        {
            try
            {
                // Runs at the same time as GetAvailableRegiemeDetails, using the token passed in
                // from RefreshDeatils.
                var currentRegime = await VMService.DataService.VesselServiceCoreAPI.GetRegimeDetail(vesselId, token);
                if (currentRegime != null)
                {
                    // A non-null result replaces CurrentRegime with a fresh wrapper, which the
                    // filter in RefreshDeatils then reads.
                    CurrentRegime = new RegimeDetailViewModel(currentRegime, NavigationContext);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Fetches the full regime list. Only a non-empty result updates AvailableRegime and
        /// SelectedRegime and sets _isInitialLoad. Cancellation is swallowed here, and any other
        /// exception passes through Task.WhenAll into RefreshDeatils.
        /// </summary>
        private async Task GetAvailableRegiemeDetails(System.Threading.CancellationToken token)
        {
            // Starts as an empty list so a cancelled call is treated the same as no data.
            List<Lookup> data = new List<Lookup>();
            try
            {
                // A null return from the service replaces the empty default, and the check below
                // handles that case as well.
                data = await VMService.DataService.VesselServiceCoreAPI.GetRegimes(token);
            }
            catch (OperationCanceledException)
            {
                
            }

            // An empty or null result keeps the previous list and leaves IsExtended changes
            // unapplied to NewRegime.
            if (data!=null && data.Any())
            {
                // The list returned by the service is stored as it is, not copied.
                AvailableRegime = data;
                // Overwrites any earlier selection on every successful load.
                SelectedRegime = AvailableRegime.FirstOrDefault();
                // From here on, toggling IsExtended updates NewRegime.
                _isInitialLoad = true;
            }
        }


        #endregion

        #region Implementation of TabItemViewModel
        /// <summary>
        /// Delegates to the shared regime, so the rules on the regime itself decide whether saving
        /// proceeds.
        /// </summary>
        public override bool Validate()
        {
            // Requires NewRegime to be set. After Cleanup it is null.
            return NewRegime.Validate();
        }

        /// <summary>
        /// Selecting this tab enables sending and labels the close button "Cancel".
        /// </summary>
        protected override void OnSelected()
        {
            // The null check makes selecting the tab after Cleanup do nothing.
            if (_selectedTab != null)
                _selectedTab(true, "Cancel");
        }

        /// <summary>
        /// The callback is invoked without a null check, so Refresh must not run after Cleanup.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _selectedTab(true, "Cancel");
            // Data loads only when a vessel id is supplied; the task is started without awaiting
            // and handles its own errors.
            if (parameter != null)
            {
                // The as cast turns a non-string parameter into null, which is still passed on as
                // the vessel id.
                var param = parameter as string;
                // The returned task is not awaited, so Refresh returns before loading finishes,
                // and a second Refresh can start while the first is still running.
                var task = RefreshDeatils(param);
            }
        }
        #endregion

       

        #region IDisposable

        /// <summary>
        /// The shared regime is cleaned up here as well as in the dialog; both release their
        /// references to it.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback first makes OnSelected do nothing from here on.
            if (_selectedTab != null)
            {
                _selectedTab = null;
            }
            if (_currentRegime != null)
            {
                // Each held view model is cleaned up before its reference is cleared.
                _currentRegime.Cleanup();
                _currentRegime = null;
            }
            if (_availbleRegime != null)
            {
                // The lookups are only removed from the list, not cleaned up one by one.
                _availbleRegime.Clear();
                _availbleRegime = null;
            }
            if (_newRegimeList != null)
            {
                // Every generated option is cleaned up before the list is released.
                _newRegimeList.ForEach(x => x.Cleanup());
                // The list is emptied after every item has been cleaned up, then released.
                _newRegimeList.Clear();
                _newRegimeList = null;
            }
            if (_selectedRegime != null)
            {
                _selectedRegime = null;
            }
            if (_newRegime != null)
            {
                // After this, Validate and the IsExtended setter find NewRegime null. The caller
                // that shares this object sees it cleaned up too.
                _newRegime.Cleanup();
                _newRegime = null;
            }
            if (_availbleRegime != null)
            {
                _availbleRegime.Clear();
                _availbleRegime = null;
            }
            // The base cleanup runs last, after every field of this class has been released.
            base.Cleanup();
        }
        #endregion
    }
}
