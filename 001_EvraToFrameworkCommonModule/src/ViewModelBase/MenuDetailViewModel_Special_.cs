using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MenuDetailViewModel
    {
        INavigationService _navigationService;
        string _parameter;
        /// <summary>
        /// Items, QuickLinks and IsChecked raise no PropertyChanged, so a replacement made after
        /// the view has bound is not seen.
        /// </summary>
        private List<MenuDetailViewModel> _items;
        private List<MenuDetailViewModel> _quickLinks;
        private bool _isChecked;
        private RelayCommand _command;
        private bool _isLastItem;
        private bool _isItemClickable;

        public List<MenuDetailViewModel> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public List<MenuDetailViewModel> QuickLinks
        {
            get { return _quickLinks; }
            set { _quickLinks = value; }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public RelayCommand Command
        {
            // Created on first read and cached. Cleanup drops it, so a later read builds a new
            // one.
            get { return _command ?? (_command = new RelayCommand(NavigateToView)); }
        }

        public object Icon
        {
            // A new ResourceIcon is built on every read.
            get { return new ResourceIcon(WPFIconGeometryResourceName); }
        }    
        
        
        public bool IsLastItem
        {
            get { return _isLastItem; }
            set { Set(() => IsLastItem, ref _isLastItem, value); }
        }
        public bool IsItemClickable
        {
            get { return _isItemClickable; }
            set { Set(() => IsItemClickable, ref _isItemClickable, value); }
        }



        /// <summary>
        /// Navigation relies on this constructor. The other constructors leave _navigationService
        /// null, so only instances built here can run Command. The base constructor that takes a
        /// context is not run.
        /// </summary>
        public MenuDetailViewModel(MenuDetail entity, INavigationService navigationService, string parameter)
        {
            Entity = entity;
            _navigationService = navigationService;
            if (parameter != null)
            {
                // Turns backslash-escaped quotes into plain ones, so {\"id\":1} becomes {"id":1}.
                // A null parameter stays null and selects the overloads without a parameter.
                _parameter = parameter.Replace("\\\"", "\"");
            }
        }

        public void NavigateToView()
        {
            // VGRP00000003 opens a dialog over the active context and VGRP00000001 opens a new
            // page. Any other value, null included, goes to the existing page.
            if (this.NavigationType == "VGRP00000003")
            {
                // This is null when no open context is active, and it is passed on as null.
                var navigationContext = _navigationService.OpenContexts.OfType<NavigationContext>().FirstOrDefault(x => x.IsActive);
                if (_parameter != null)
                {
                    _navigationService.NavigateDialog(this.WPFModuleName, this.WPFViewName, navigationContext, _parameter);
                }
                else
                {
                    _navigationService.NavigateDialog(this.WPFModuleName, this.WPFViewName, navigationContext);
                }
            }
            else
            {
                if (_parameter != null)
                {
                    if (this.NavigationType == "VGRP00000001")
                    {
                        _navigationService.NavigateNew(this.WPFModuleName, this.WPFViewName, _parameter);
                    }
                    else
                    {
                        _navigationService.NavigateExisting(this.WPFModuleName, this.WPFViewName, _parameter);
                    }
                }
                else
                {
                    if (this.NavigationType == "VGRP00000001")
                    {
                        _navigationService.NavigateNew(this.WPFModuleName, this.WPFViewName);
                    }
                    else
                    {
                        _navigationService.NavigateExisting(this.WPFModuleName, this.WPFViewName);
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // Clear also empties the list for anyone else holding the same reference.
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

            _command = null;

            base.Cleanup();
        }

    }
}
