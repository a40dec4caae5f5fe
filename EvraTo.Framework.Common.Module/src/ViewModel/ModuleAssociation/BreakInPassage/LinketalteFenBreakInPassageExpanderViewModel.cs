/*
 * Groups up to three linked-record lists for one vessel, holding break-in-passage entries, port
 * calls and port-call breaks, under one expander whose title shows how many non-deleted rows they
 * hold together. Each list is created in the constructor only when its enable flag is true, and
 * each receives OnRefreshComplete so that every load or row change recounts the header. Refresh
 * loads the created lists one after another, and Cleanup tears each list down and drops the shared
 * request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.BreakInPassage
{
    public class LinketalteFenBreakInPassageExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        #region Fields

        /// <summary>
        /// The vessel id and request are passed unchanged to each list the constructor creates.
        /// </summary>
        private string _vesselId;
        private ModuleNavigation.Common.LinkVoyageBreakInPassageParameter _request;

        /// <summary>
        /// Each list stays null unless its enable flag was set; Refresh, SetExpanderHeaderDetails
        /// and Cleanup all allow for a null list.
        /// </summary>
        private LinketalteFenBreakInPassageCollection _voyageBreakInPassages;
        private LinketalteFenPortCallCollection _voyagePortCall;
        private LinketalteFenPortCallCollection _voyagePortCallBreak;

        private bool _isBreakInPassageEnable;
        private bool _isPortCallEnable;
        private bool _isPortCallBreakEnable;
        #endregion Fields

        #region Properties

        public LinketalteFenBreakInPassageCollection VoyageBreakInPassages
        {
            get
            {
                return _voyageBreakInPassages;
            }
            set
            {
                Set(() => VoyageBreakInPassages, ref _voyageBreakInPassages, value);
            }
        }

        public LinketalteFenPortCallCollection VoyagePortCall
        {
            get
            {
                return _voyagePortCall;
            }
            set
            {
                Set(() => VoyagePortCall, ref _voyagePortCall, value);
            }
        }

        public LinketalteFenPortCallCollection VoyagePortCallBreak
        {
            get
            {
                return _voyagePortCallBreak;
            }
            set
            {
                Set(() => VoyagePortCallBreak, ref _voyagePortCallBreak, value);
            }
        }

        public bool IsBreakInPassageEnable
        {
            get
            {
                return _isBreakInPassageEnable;
            }
            set
            {
                Set(() => IsBreakInPassageEnable, ref _isBreakInPassageEnable, value);
            }
        }
        public bool IsPortCallEnable
        {
            get
            {
                return _isPortCallEnable;
            }
            set
            {
                Set(() => IsPortCallEnable, ref _isPortCallEnable, value);
            }
        }
        public bool IsPortCallBreakEnable
        {
            get
            {
                return _isPortCallBreakEnable;
            }
            set
            {
                Set(() => IsPortCallBreakEnable, ref _isPortCallBreakEnable, value);
            }
        }
        #endregion Properties
        #region Constructors
        
        public LinketalteFenBreakInPassageExpanderViewModel(INavigationContext context, string vesselId, ModuleNavigation.Common.LinkVoyageBreakInPassageParameter request,
            bool breakInPassageEnable = false,
            bool portCallEnable = false, bool portCallBreakEnable = false)
          : base(context, "Voyage Reporting - Break In Passage")
        {
            _vesselId = vesselId;
            _request = request;
            // The flags are stored before the Initialize calls below, which read them to decide
            // which lists to create.
            _isPortCallEnable = portCallEnable;
            _isBreakInPassageEnable = breakInPassageEnable;
            _isPortCallBreakEnable = portCallBreakEnable;
            SetInfoIconText(null);
            InitializeVoyageBreakInPassages();
            InitializeVoyagePortCall();
            InitializeVoyagePortCallBreak();
        }

        private void InitializeVoyageBreakInPassages()
        {
            // Assigns the field rather than the property, so no change notification is raised
            // during construction; the null check keeps an existing list from being replaced.
            if (_isBreakInPassageEnable == true  && _voyageBreakInPassages == null)
            {
                _voyageBreakInPassages = new LinketalteFenBreakInPassageCollection(NavigationContext, _vesselId, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }

        private void InitializeVoyagePortCall()
        {
            if (_isPortCallEnable == true && _voyagePortCall == null)
            {
                _voyagePortCall = new LinketalteFenPortCallCollection(NavigationContext, _vesselId, _request)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }
        private void InitializeVoyagePortCallBreak()
        {
            if (_isPortCallBreakEnable == true &&  _voyagePortCallBreak == null)
            {
                // The extra true makes this list use the port-break request from the parameter
                // instead of the port request, so both port-call lists share a type but load
                // different data.
                _voyagePortCallBreak = new LinketalteFenPortCallCollection(NavigationContext, _vesselId, _request,true)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads run in sequence, each awaited before the next starts; every list calls
        /// OnRefreshComplete when it finishes, so the header count updates after each list and not
        /// only at the end.
        /// </summary>
        public async Task Refresh()
        {
            if (_voyageBreakInPassages != null)
            {
                await VoyageBreakInPassages.GetLinketalteFenBreakInPassages();
            }
            if (_voyagePortCall != null)
            {
                await VoyagePortCall.GetLinkedPortCallHeaderDetails();
            }
            if (_voyagePortCallBreak != null)
            {
                await VoyagePortCallBreak.GetLinkedPortCallBreakDetails();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Counts only rows not marked deleted, and a missing list counts as zero; for example,
            // 3 passages with 1 deleted plus 2 port calls and no break list gives a title count of
            // 4.
            var totalCount = VoyageBreakInPassages?.Count(x => x.IsDeleted == false) ?? 0;
            totalCount += VoyagePortCall?.Count(x => x.IsDeleted == false) ?? 0;
            totalCount += VoyagePortCallBreak?.Count(x => x.IsDeleted == false) ?? 0;
            SetTitle(totalCount);

            // The expander is hidden and shown again on every recount, including when the total is
            // zero.
            HideExpander();
            ShowExpander();
        }

        /// <summary>
        /// Each list is cleaned up before its field is set to null, so the expander holds no list
        /// afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_voyageBreakInPassages != null)
            {
                _voyageBreakInPassages.Cleanup();
                _voyageBreakInPassages = null;
            }

            if (_voyagePortCall != null)
            {
                _voyagePortCall.Cleanup();
                _voyagePortCall = null;
            }

            if (_voyagePortCallBreak != null)
            {
                _voyagePortCallBreak.Cleanup();
                _voyagePortCallBreak = null;
            }

            if (_request != null)
            {
                _request = null;
            }
        }

        #endregion Methods

        /// <summary>
        /// Called by the list after each load or unlink, so the header count follows the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            SetExpanderHeaderDetails();
        }
    }
}
