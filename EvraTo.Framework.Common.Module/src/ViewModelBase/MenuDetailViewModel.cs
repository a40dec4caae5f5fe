/*
 * Wraps one menu entry and turns a click on it into navigation. The constructor stores the entity,
 * the navigation service and an optional parameter string. Command is created lazily on first use
 * and calls NavigateToView. NavigateToView uses the NavigationType code to open the entry's module
 * and view as a dialog, as a new navigation or as an existing one, and passes the parameter along
 * when there is one. Cleanup clears the child and quick-link lists and drops the cached command.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    /// <summary>
    /// This is the Viewmodel for <see cref="MenuDetail"/>.
    /// </summary>
    public partial class MenuDetailViewModel : BaseEntityWrapper<MenuDetail>
    {
        /// <summary>
        /// The _navigation service
        /// </summary>
        INavigationService _navigationService;

        /// <summary>
        /// The _parameter
        /// </summary>
        string _parameter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuDetailViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="parameter">The parameter.</param>
        public MenuDetailViewModel(MenuDetail entity, INavigationService navigationService, string parameter)
        {
            // The entity is set directly here rather than through any setter, so building the
            // wrapper does not mark it dirty.
            this.Entity = entity;
            _navigationService = navigationService;

            if (parameter != null)
            {
                // Escaped quotes are unescaped. For example, a parameter {\"id\":5} is stored as
                // {"id":5}. A null parameter leaves _parameter null, and NavigateToView then uses
                // the overloads that take no parameter.
                this._parameter = parameter.Replace("\\\"", "\"");
            }
        }
        /// <summary>
        /// The _items
        /// </summary>
        List<MenuDetailViewModel> _items;

        /// <summary>
        /// The _quick links
        /// </summary>
        List<MenuDetailViewModel> _quickLinks;

        /// <summary>
        /// The _is checked
        /// </summary>
        bool _isChecked;

        /// <summary>
        /// Gets or sets the MenuSequence.
        /// </summary>
        public Nullable<int> MenuSequence
        {
            get
            {
                // With no entity the getter returns null instead of throwing.
                return Entity == null ? default(Nullable<int>) : Entity.MenuSequence;
            }

            set
            {
                // With no entity the setter does nothing, not even a change notification.
                if (Entity != null)
                {
                    // The entity is marked dirty only when the value really changes.
                    // PropertyChanged is still raised on every set, including setting the same
                    // value again.
                    if (!Equals(this.Entity.MenuSequence, value))
                    {
                        this.Entity.MenuSequence = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MenuSequence);
                }
            }
        }

        /// <summary>
        /// Gets or sets the MenuSequenceDec.
        /// </summary>
        public Nullable<decimal> MenuSequenceDec
        {
            get
            {
                return Entity == null ? default(Nullable<decimal>) : Entity.MenuSequenceDec;
            }

            set
            {
                if (Entity != null)
                {
                    // Same pattern as MenuSequence: dirty only on a real change, notification on
                    // every set while an entity exists.
                    if (!Equals(this.Entity.MenuSequenceDec, value))
                    {
                        this.Entity.MenuSequenceDec = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MenuSequenceDec);
                }
            }
        }


        /// <summary>
        /// The _command
        /// </summary>
        RelayCommand _command;

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public RelayCommand Command
        {
            get
            {
                // The command is built once and cached. Cleanup resets the cache, so the next
                // access after cleanup builds a new command.
                return _command ?? (_command = new RelayCommand(NavigateToView));
            }
        }

        /// <summary>
        /// Navigates to view.
        /// </summary>
        public void NavigateToView()
        {
            // This NavigationType code opens the view as a dialog. The dialog is anchored to the
            // first open NavigationContext that is active. If none is active, FirstOrDefault gives
            // null and that null is passed on.
            if (NavigationType == "VGRP00000003")
            {

                NavigationContext navContext = _navigationService.OpenContexts.OfType<NavigationContext>().FirstOrDefault(x => x.IsActive);
                if (_parameter != null)
                {
                    _navigationService.NavigateDialog(WPFModuleName, WPFViewName, navContext, _parameter);
                }
                else
                {
                    _navigationService.NavigateDialog(WPFModuleName, WPFViewName, navContext);
                }
            }
            else
            {
                // For every other NavigationType, including null, one code selects NavigateNew and
                // any other value falls through to NavigateExisting.
                if (_parameter != null)
                {
                    if (NavigationType == "VGRP00000001")
                    {
                        _navigationService.NavigateNew(WPFModuleName, WPFViewName, _parameter);
                    }
                    else
                    {
                        _navigationService.NavigateExisting(WPFModuleName, WPFViewName, _parameter);
                    }
                }
                else
                {
                    if (NavigationType == "VGRP00000001")
                    {
                        _navigationService.NavigateNew(WPFModuleName, WPFViewName);
                    }
                    else
                    {
                        _navigationService.NavigateExisting(WPFModuleName, WPFViewName);
                    }
                }
            }
        }

        /// <summary>
        /// The _is last item
        /// </summary>
        bool _isLastItem;

        /// <summary>
        /// The _is item clickable
        /// </summary>
        bool _isItemClickable;

        /// <summary>
        /// This method is called to clean up the viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            // Each list is emptied before its reference is dropped, so any other holder of the
            // same list also sees it empty.
            if (Items != null)
            {
                Items.Clear();
                Items = null;
            }
            if (QuickLinks != null)
            {
                QuickLinks.Clear();
                QuickLinks = null;
            }

            // Dropping the cached command releases its delegate to NavigateToView.
            _command = null;
            base.Cleanup();
        }
    }
}
