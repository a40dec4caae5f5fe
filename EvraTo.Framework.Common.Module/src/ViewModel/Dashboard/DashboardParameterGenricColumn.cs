/*
 * Lets code set the column's selection flag and notify bindings of the change.
 */
using System;
using Telerik.Windows.Controls.GridView;
using System.Reflection;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Dashboard
{
    public partial class DashboardParameterGenricColumn : GenericColumn
    {
        public Action OnIsSelectedChanged;
        string _vesselId;

        /// <summary>
        /// Writes the backing field rather than the IsSelected property, then raises the change
        /// notification for it.
        /// </summary>
        public void SetIsSelected(bool value)
        {
            this._isSelected = value;
            this.RaisePropertyChanged(() => this.IsSelected);
        }
    }
}
