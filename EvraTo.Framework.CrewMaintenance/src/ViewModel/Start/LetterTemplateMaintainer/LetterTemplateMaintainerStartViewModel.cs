/*
 * Hosts the letter template maintainer as a list/detail screen: it builds the side list and detail
 * view models, fetches the form template type list, and pushes that list to both children on each
 * Refresh. A "Manage" menu entry, shown only when a security key grants permission, opens the
 * template type management view. When that view saves, it calls back into RefreshOnSaveExecuted,
 * which refetches the list and hands it to the children again. The Manage command is enabled only
 * while the navigation context is clean; Initialise subscribes to IsDirtyChanged so the button
 * state follows edits made in the detail pane.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    public class LetterTemplateMaintainerStartViewModel : ListDetailViewModel<CrewFormTemplateSummaryViewModel>
    {
        #region Properties
        /// <summary>
        /// The menu is built on first read and kept, so the permission check runs once until
        /// Cleanup clears the field.
        /// </summary>
        private MenuItem _typeMenuActions;
        public MenuItem TypeMenuActions
        {
            get { return _typeMenuActions ?? (_typeMenuActions = CreateTypeMenu()); }
        }

        #region Commands
        /// <summary>
        /// Static, so every instance of this view model reads and replaces the same list.
        /// </summary>
        private static List<CrewFormTemplateTypeLookup> _templateTypeList;
        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(ViewTemplateType, CanViewTemplateType));
            }
        }

        #endregion
        #endregion

        #region Constructors

        public LetterTemplateMaintainerStartViewModel()
            : base("Letter Template Maintainer", "Letter Template Maintainer", new ResourceIcon("SubmitForApprovalJobGeometry"))
        {
        }

        #endregion

        #region Initialise
        /// <summary>
        /// The IsDirtyChanged subscription is what lets edits in the child views enable and disable
        /// the Manage command.
        /// </summary>
        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
            RaiseCommandChanges();
            base.Initialise();
        }
        #endregion

        #region Data Load Methods
        /// <summary>
        /// The type list is fetched before base.Refresh, so both children already hold the current
        /// list when the base refresh runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            await FetchTemplateTypeListAsync(GetCurrentCancellationToken());
            if (SideList != null && SideList is LetterTemplateMaintainerStartItemsViewModel)
            {
                ((LetterTemplateMaintainerStartItemsViewModel)SideList).SetTemplateTypeList(_templateTypeList);
            }
            if (Detail != null && Detail is LetterTemplateMaintainerStartItemViewModel)
            {
                ((LetterTemplateMaintainerStartItemViewModel)Detail).SetTemplateTypeList(_templateTypeList);
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Factory Methods
        protected override INavigationChild CreateDetail()
        {
            return new LetterTemplateMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new LetterTemplateMaintainerStartItemsViewModel(NavigationContext);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Passed to the manage type view as its callback; it updates the type lists without
        /// running a full Refresh of this screen.
        /// </summary>
        async void RefreshOnSaveExecuted()
        {
            await FetchTemplateTypeListAsync(GetCurrentCancellationToken());
            if (Detail != null && Detail is LetterTemplateMaintainerStartItemViewModel)
            {
                ((LetterTemplateMaintainerStartItemViewModel)Detail).SetTemplateTypeList(_templateTypeList);
            }
            if (SideList != null && SideList is LetterTemplateMaintainerStartItemsViewModel)
            {
                ((LetterTemplateMaintainerStartItemsViewModel)SideList).SetTemplateTypeList(_templateTypeList);
            }
        }
        void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (ViewCommand != null)
            {
                ViewCommand.RaiseCanExecuteChanged();
            }
        }



        private MenuItem CreateTypeMenu()
        {
            MenuItem menu = new MenuItem();

            // The Manage entry is added only when the permission is granted; otherwise the
            // returned menu has no items.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "5D4A63BF-C06A-4B66-B53E-557AE97CA91B").Permission)
            {
                var menuManageArchive = new MenuItem("Manage", "Manage", "DocumentGeometry", ViewCommand)
                {
                    DisplaySize = Common.ViewModel.Menu.DisplaySize.IconAndText
                };
                menu.Items.Add(menuManageArchive);
            }

            return menu;
        }

        private void ViewTemplateType()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateLetterMaintainerManageTypeView(NavigationContext, RefreshOnSaveExecuted);
        }
        /// <summary>
        /// Opening the manage view is blocked while there are unsaved changes in this context.
        /// </summary>
        private bool CanViewTemplateType()
        {
            return NavigationContext != null && !NavigationContext.IsDirty;
        }
        #endregion

        #region Get Methods
        /// <summary>
        /// Cancellation is swallowed, which leaves the earlier list in the static field in place.
        /// </summary>
        private async Task FetchTemplateTypeListAsync(CancellationToken cancellationToken)
        {
            try
            {
                AddIsBusy();
                _templateTypeList = await VMService.DataService.SSCrewingAPI.GetFormTemplateTypeLookup(true, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_templateTypeList != null)
            {
                _templateTypeList.Clear();
                _templateTypeList = null;
            }
            _typeMenuActions = null;
            _viewCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
