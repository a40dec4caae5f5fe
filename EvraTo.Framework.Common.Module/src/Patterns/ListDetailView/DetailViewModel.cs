/*
 * Base for a detail pane that builds its child collection, passes each new navigation parameter
 * down to it, and can attach chat panels for the record it shows. Initialise first takes the
 * collection InitialiseItems builds at once, then awaits InitialiseItemsAsync and either merges
 * that result into it or uses it alone. Refresh stores the parameter before handing it to the
 * collection. The two chat set-up methods act only when the user holds the matching security keys,
 * and both share the record-level navigation view model, creating it once and reusing it
 * afterwards. Cleanup releases the collection, chat and navigation view models before the base
 * class.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.Patterns.ListDetailView
{
    public abstract partial class DetailViewModel : BaseViewModel, INavigationChild
    {
        protected DetailViewModel()
        {
        }

        protected DetailViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// True until the detail's first search has run.
        /// </summary>
        public bool IsInitialLoad { get; set; } = true;

        /// <summary>
        /// The child collection built at once; null when the detail builds it asynchronously.
        /// </summary>
        protected virtual INavigationChildCollection InitialiseItems()
        {
            return null;
        }

        private RecordLevelChatViewModel _recordLevelNavigation;
        #region Fields

        private INavigationChildCollection _items;
        private object _parameter;
        private VChatViewModel _chatDetails;
        private SpecialisedObservableCollection<VChatViewModel> _vupdatesList;

        #endregion Fields

        /// <summary>
        /// Builds and loads a single chat panel for the given record identifiers when the security
        /// key grants permission; without it nothing changes, and any earlier ChatDetails stays.
        /// </summary>
        public void InitializeChatDetails(MessageCategoryEnum category, string recordIdentifiers, INavigationContext navigationContext)
        {
            if (VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission)
            {
                ChatDetails = new VChatViewModel();
                ChatDetails.Category = category;
                ChatDetails.ReferenceIds = recordIdentifiers;
                ChatDetails.OnLoad();

                // A navigation view model made earlier is reused and hidden instead of replaced;
                // either way it is pointed at the same record identifiers below.
                if (RecordLevelNavigation == null)
                    RecordLevelNavigation = new RecordLevelChatViewModel(navigationContext) { IsEnabled = true };
                else
                    RecordLevelNavigation.IsVisible = false;

                RecordLevelNavigation.SetNavigationRequestDetails(recordIdentifiers);
            }
        }

        public void InitializeVUpdatesList(MessageCategoryEnum category, string recordIdentifiers, bool vesselHasAccessToVLink, INavigationContext navigationContext)
        {
            // The list is rebuilt on every call, so entries for an earlier record are dropped.
            VUpdatesList = new SpecialisedObservableCollection<VChatViewModel>();


            if (VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission)
            {
                var vlessLive = new VChatViewModel(VUpdateMessageType: UpdatesType.VLess);

                vlessLive.Category = category;
                vlessLive.ReferenceIds = recordIdentifiers;
                vlessLive.IsCreateButtonVisible = true;
                VUpdatesList.Add(vlessLive);
            }
            

            // The VLink entry needs both the vessel's access flag and its own security key; the
            // VLess entry above needs only the first key.
            if(vesselHasAccessToVLink && VMService.ModuleService.GetSecurityKey(null, "0950669F-27EF-4B51-BB97-8192A7495211").Permission)
            {
                var vLinkLive = new VChatViewModel(VUpdateMessageType: UpdatesType.VLink);
                vLinkLive.Category = category;
                vLinkLive.ReferenceIds = recordIdentifiers;
                vLinkLive.IsCreateButtonVisible = true;
                VUpdatesList.Add(vLinkLive);
            }

            // When neither entry was added, the list is set back to null so the view sees no list
            // at all, and the record-level navigation is left as it was.
            if (VUpdatesList != null && VUpdatesList.Any())
            {
                // Each entry is loaded only after all permitted entries are in the list.
                VUpdatesList.ToList().ForEach(x => x.OnLoad());

                if (RecordLevelNavigation == null)
                    RecordLevelNavigation = new RecordLevelChatViewModel(navigationContext) { IsEnabled = true };
                else
                    RecordLevelNavigation.IsVisible = false;

                RecordLevelNavigation.SetNavigationRequestDetails(recordIdentifiers);
            }
            else
            {
                VUpdatesList = null;
                return;
            }
        }
        #region Properties

        #endregion Properties

        #region Initialisation / Data Loading

        /// <summary>
        /// async void, so callers cannot await it and the async items arrive later. Example: if
        /// InitialiseItems returns A and InitialiseItemsAsync returns B, B is initialised and its
        /// items are appended to A; if the first returns null, B itself becomes Items.
        /// </summary>
        public virtual async void Initialise()
        {
            Items = InitialiseItems();

            if (Items != null)
            {
                Items.Initialise();
            }

            var asyncItems = await InitialiseItemsAsync();

            if (asyncItems != null)
            {
                asyncItems.Initialise();

                if (Items != null)
                {
                    Items.AddRange(asyncItems);
                }
                else
                {
                    Items = asyncItems;
                }
            }
        }

        /// <summary>
        /// The default returns null, which Initialise treats as no extra items.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<INavigationChildCollection> InitialiseItemsAsync()
        {
            return null;
        }

        /// <summary>
        /// The parameter is kept even when there is no collection yet, so it is available to
        /// whatever reads Parameter later.
        /// </summary>
        public virtual void Refresh(object parameter)
        {
            Parameter = parameter;

            if (Items != null)
            {
                Items.Refresh(parameter);
            }
        }

        #endregion Initialisation / Data Loading

        #region Helper Methods

        #endregion Helper Methods

        #region IDispose

        /// <summary>
        /// Fields are cleared directly, so no property-change notifications are raised during
        /// teardown; the base class is cleaned up last.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                _items = null;
            }

            if (_chatDetails != null)
            {
                _chatDetails.Cleanup();
                _chatDetails = null;
            }

            if (_vupdatesList != null)
            {
                _vupdatesList = null;
            }
            if (_recordLevelNavigation != null)
            {
                _recordLevelNavigation.Cleanup();
                _recordLevelNavigation = null;
            }

            base.Cleanup();
        }

        #endregion IDispose

        public RecordLevelChatViewModel RecordLevelNavigation
        {
            get { return _recordLevelNavigation; }
            set
            {
                _recordLevelNavigation = value;
                RaisePropertyChanged(() => RecordLevelNavigation);
            }
        }

        /// <summary>
        /// Replaced as a whole by Initialise when only the async collection exists; the setter
        /// raises a change notification so the view rebinds.
        /// </summary>
        public INavigationChildCollection Items
        {
            get { return _items; }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public VChatViewModel ChatDetails
        {
            get { return _chatDetails; }
            set
            {
                _chatDetails = value;
                RaisePropertyChanged(() => ChatDetails);
            }
        }

        public SpecialisedObservableCollection<VChatViewModel> VUpdatesList
        {
            get { return _vupdatesList; }
            set
            {
                _vupdatesList = value;
                RaisePropertyChanged(() => VUpdatesList);
            }
        }

        /// <summary>
        /// Points the page address of the detail's screen at the given page, so the page can be
        /// opened again on the same record. Nothing is set without a screen to hold the address.
        /// </summary>
        protected void SetURL(PageSourceParameters pageSourceParameters)
        {
            if (NavigationContext == null || NavigationContext.PageSourceDetails == null)
            {
                return;
            }

            NavigationContext.PageSourceDetails.SetURL(pageSourceParameters);
        }
    }
}
