/*
 * Holds menu-tree state on MenuDetailViewModel that lives outside the wrapped MenuDetail: child
 * and quick-link lists, a check flag, position and clickability flags, and an icon built from the
 * entity's icon resource name. Only IsLastItem and IsItemClickable go through Set; the other
 * properties read and write their fields directly and raise no change notice.
 */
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

        /// <summary>
        /// The list reference is stored as given. Replacing it raises no notice, so a bound view
        /// shows the new list only when it reads Items again.
        /// </summary>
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






    }
}
