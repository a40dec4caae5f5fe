/*
 * Keeps a side list of allowance template headers that are fetched from the gross payroll service,
 * filtered by the side-list search text and by an active or inactive status. Editing the search
 * text or picking a status from the filter menu calls Refresh. Entity change messages on the
 * default messenger then add, update or remove rows in place without a fetch. Every non-null
 * selection broadcasts the selected row's pay scale id. Cleanup unregisters from the messenger and
 * releases the filter, menu and commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.AllowanceMaintainer
{
    class AllowanceMaintainerStartItemsViewModel : SideListViewModel<PayAllowanceTemplateHeaderViewModel>
    {
        private string allowanceDescription;
        /// <summary>
        /// Copy of the status used by the latest GetItems call, taken at fetch time so the service
        /// call gets one fixed value.
        /// </summary>
        private StatusFilter _fetchStatus;
        private AllowanceMaintainerSideListFilterViewModel _sideListFilter;
        private StatusFilter _selectedAllowanceTemplateStatus;
        /// <summary>
        /// Scratch id shared by the EntityUpdatedMessage lambdas, reset to empty on every handled
        /// message.
        /// </summary>
        private string _allowanceHeaderId;
        private INavigationContext navigationContext;
        private MenuItem _allowanceTemplateFilterMenuActions;
        private MenuItemMultiSelection _cellTypes;
        private RelayCommand _activeStatusDetailsCommand;
        private RelayCommand _inactivectiveStatusDetailsCommand;

        #region Public Properties

        public AllowanceMaintainerSideListFilterViewModel SideListFilter => _sideListFilter;

        /// <summary>
        /// Assigning a different value triggers Refresh; Set returns false for an equal value, so
        /// choosing the same status again does not refresh.
        /// </summary>
        public StatusFilter SelectedAllowanceTemplateStatus
        {
            get => _selectedAllowanceTemplateStatus;
            set
            {
                if (Set(() => SelectedAllowanceTemplateStatus, ref _selectedAllowanceTemplateStatus, value))
                {
                    Refresh();
                }
            }
        }

        public MenuItem AllowanceTemplateFilterMenuActions => _allowanceTemplateFilterMenuActions ?? (_allowanceTemplateFilterMenuActions = CreateAllowanceTemplateGroupFilterMenu());

        #region Dynamic Columns Properities
        public MenuItemMultiSelection CellTypes
        {
            get => _cellTypes;
            set
            {
                Set(() => CellTypes, ref _cellTypes, value);
            }
        }
        /// <summary>
        /// Both commands are created lazily and only change SelectedAllowanceTemplateStatus, so the
        /// refresh comes from that property's setter.
        /// </summary>
        public RelayCommand ActiveStatusDetailsCommand => _activeStatusDetailsCommand ?? (_activeStatusDetailsCommand = new RelayCommand(GetActiveTemplateDetails));
        public RelayCommand InactiveStatusDetailsCommand => _inactivectiveStatusDetailsCommand ?? (_inactivectiveStatusDetailsCommand = new RelayCommand(GetInactiveTemplateDetails));
        #endregion

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Parameterless constructor built on a design context; it creates no side-list filter and
        /// does not register for messages.
        /// </summary>
        public AllowanceMaintainerStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
        }

        public AllowanceMaintainerStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Allowance Maintainer")
        {
            // The filter must exist before the handler is attached, because its FilterChanged
            // event is what refreshes the list when the search text changes.
            this._sideListFilter = new AllowanceMaintainerSideListFilterViewModel(NavigationContext);
            this._sideListFilter.FilterChanged += SideListFilter_FilterChanged;

            // Registration is tied to this instance and is undone in Cleanup with the same message
            // type and handler.
            Messenger.Default.Register<EntityChangedMessage<PayAllowanceTemplateHeaderViewModel>>(this, EntityUpdatedMessage);
        }

        #endregion Constructors

        #region Private Methods

        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }

        /// <summary>
        /// Applies another view's add or update of a template to this list; rows are matched by
        /// AllowanceHeaderId.
        /// </summary>
        private void EntityUpdatedMessage(EntityChangedMessage<PayAllowanceTemplateHeaderViewModel> message)
        {
            if (message != null && message.Entity!=null)
            {
                // An entity with a blank id leaves the match key empty, so only rows whose id is
                // an empty string can match it.
                _allowanceHeaderId = string.Empty;

                if (!string.IsNullOrWhiteSpace(message.Entity.AllowanceHeaderId))
                {
                    _allowanceHeaderId = message.Entity.AllowanceHeaderId;
                }

                if (message.ChangeType == ChangeTypes.Update)
                {
                    // An update that moves a template out of the current filter drops its row. For
                    // example, under ActiveOnly an entity saved with IsActive false is removed.
                    if (SelectedAllowanceTemplateStatus == StatusFilter.ActiveOnly && !message.Entity.IsActive)
                    {
                        Remove(Items.Where(item => item.AllowanceHeaderId == _allowanceHeaderId).FirstOrDefault());
                    }
                    else if (SelectedAllowanceTemplateStatus == StatusFilter.InActiveOnly && message.Entity.IsActive)
                    {
                        Remove(Items.Where(item => item.AllowanceHeaderId == _allowanceHeaderId).FirstOrDefault());
                    }
                    else
                    {
                        // Copies each shown field onto every matching row and then clears its
                        // dirty flag, so the copied values do not count as unsaved edits.
                        Items.Where(item => item.AllowanceHeaderId == _allowanceHeaderId).ToList().ForEach(x =>
                        {
                            x.AllowanceHeaderId = message.Entity.AllowanceHeaderId;
                            x.AllowanceDescription = message.Entity.AllowanceDescription;
                            x.AllRanks = message.Entity.AllRanks;
                            x.CurrencyDescription = message.Entity.CurrencyDescription;
                            x.CurrencyId = message.Entity.CurrencyId;
                            x.EndDate = message.Entity.EndDate;
                            x.IsActive = message.Entity.IsActive;
                            x.PayScaleId = message.Entity.PayScaleId;
                            x.PayScaleName = message.Entity.PayScaleName;
                            x.StartDate = message.Entity.StartDate;
                            x.ClearIsDirty();
                        });
                        
                        // Selects the message's own instance, not the row that was just updated in
                        // the list.
                        SelectedItem = message.Entity;
                    }
                }
                else if (message.ChangeType == ChangeTypes.Add)
                {
                    // A new template is listed only if it matches the current filter. Under any
                    // other status value the add is ignored.
                    if (SelectedAllowanceTemplateStatus == StatusFilter.ActiveOnly && message.Entity.IsActive)
                    {
                        Add(message.Entity);
                        SelectedItem = Items.Where(item => item.AllowanceHeaderId == _allowanceHeaderId).FirstOrDefault();
                    }
                    else if (SelectedAllowanceTemplateStatus == StatusFilter.InActiveOnly && !message.Entity.IsActive)
                    {
                        Add(message.Entity);
                        SelectedItem = Items.Where(item => item.AllowanceHeaderId == _allowanceHeaderId).FirstOrDefault();

                    }
                }
            }
        }

        /// <summary>
        /// Selects the first row whose PayScaleId equals the argument, or else the first row; with
        /// an empty list the selection becomes null. Blank ids are excluded, so the default empty
        /// argument always falls back to the first row.
        /// </summary>
        public void SetSelectedAllowance(string payscaleId="")
        {
            if(Items != null)
            {
                if (Items.Any(x => !string.IsNullOrWhiteSpace(x.PayScaleId) && x.PayScaleId.Equals(payscaleId)))
                {
                    this.SelectedItem = Items.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PayScaleId) && x.PayScaleId.Equals(payscaleId));
                }
                else
                {
                    this.SelectedItem = Items.FirstOrDefault();
                }
            }
        }
        #endregion Private Methods

        #region Menu Commands
        /// <summary>
        /// Builds one Status drop-down with an Active and an Inactive entry, whose labels come from
        /// the enum descriptions; it is built on first access to
        /// AllowanceTemplateFilterMenuActions.
        /// </summary>
        private MenuItem CreateAllowanceTemplateGroupFilterMenu()
        {
            var menu = new MenuItem();
            var listDrownMenuItem = new MenuItemDropDownButton(EnumsHelper.GetDescription(AllowanceMaintainerFilterType.Status), "FilterGeometry", new[]
            {
                new MenuItem(EnumsHelper.GetDescription(AllowanceMaintainerStatus.ActiveTemplate), EnumsHelper.GetDescription(AllowanceMaintainerStatus.ActiveTemplate), "FilterGeometry", ActiveStatusDetailsCommand),
                new MenuItem(EnumsHelper.GetDescription(AllowanceMaintainerStatus.InactiveTemplate), EnumsHelper.GetDescription(AllowanceMaintainerStatus.InactiveTemplate), "FilterGeometry",  InactiveStatusDetailsCommand),
            }
            )
            {
                DisplaySize = DisplaySize.MenuList
            };

            menu.Items.Add(listDrownMenuItem);

            return menu;
        }

        private void GetActiveTemplateDetails()
        {
            SelectedAllowanceTemplateStatus = StatusFilter.ActiveOnly;
        }

        private void GetInactiveTemplateDetails()
        {
            SelectedAllowanceTemplateStatus = StatusFilter.InActiveOnly;
        }

        #endregion Menu Commands

        #region Protected Methods

        /// <summary>
        /// Loads the whole filtered set in one call and reports it as a single page: TotalPages 1,
        /// PageSize 1 and TotalRecords set to the item count. For example, 7 headers give 1 page
        /// and 7 records.
        /// </summary>
        protected override async Task<ScrollResult<List<PayAllowanceTemplateHeaderViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var data = new PagedResponse<List<PayAllowanceTemplateHeaderViewModel>>();
            var payAllowanceHeaders = new List<PayAllowanceTemplateHeader>();

            // Reads the current search text and status into fields first, so the request uses the
            // values from the start of the fetch.
            this.allowanceDescription = this.SideListFilter.SearchText;
            this._fetchStatus = SelectedAllowanceTemplateStatus;

            this.AddIsBusy();

            try
            {
                // On cancellation the exception is swallowed and payAllowanceHeaders keeps its
                // initial empty list, so the method returns the empty result.
                payAllowanceHeaders = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAllowanceTemplateHeader(this.allowanceDescription, this._fetchStatus, null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            this.RemoveIsBusy();

            data.TotalPages = 1;
            data.TotalRecords = payAllowanceHeaders != null ? payAllowanceHeaders.Count() : 0;
            data.PageSize = 1;

            if (payAllowanceHeaders != null && payAllowanceHeaders.Any())
            {
                // Wraps each service header in a view model that shares this list's navigation
                // context.
                var items = payAllowanceHeaders.Select(x => new PayAllowanceTemplateHeaderViewModel(x, NavigationContext)).ToList();
                // Selects the first fetched item before the result is handed back, which also
                // broadcasts its pay scale id.
                this.SelectedItem = items.FirstOrDefault();
                return new ScrollResult<List<PayAllowanceTemplateHeaderViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<PayAllowanceTemplateHeaderViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            if (this.SelectedItem != null)
            {                
                // Sends the pay scale id under the "PayscaleIdUpdated" token, so it reaches only
                // recipients registered for string messages with that token.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(this.SelectedItem.PayScaleId, "PayscaleIdUpdated");
            }

            base.OnSelectedItemChanged();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Each owned object is cleaned up and then set to null, and the null checks make a second
        /// call do nothing for these members.
        /// </summary>
        public override void Cleanup()
        {
            if(_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_allowanceTemplateFilterMenuActions != null)
            {
                _allowanceTemplateFilterMenuActions.Cleanup();
                _allowanceTemplateFilterMenuActions = null;
            }

            if(_cellTypes != null)
            {
                _cellTypes.Cleanup();
                _cellTypes = null;
            }

            _activeStatusDetailsCommand = null;
            _inactivectiveStatusDetailsCommand = null;

            // Stops the default messenger from calling EntityUpdatedMessage on this instance after
            // cleanup.
            Messenger.Default.Unregister<EntityChangedMessage<PayAllowanceTemplateHeaderViewModel>>(this, EntityUpdatedMessage);

            base.Cleanup();
        }
        #endregion Overrides
    }
}
