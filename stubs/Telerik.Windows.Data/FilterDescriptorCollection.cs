// Stand-in for Telerik UI for WPF's FilterDescriptorCollection: the filters of a data control; an item passes when it passes them all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Data
{
    public class FilterDescriptorCollection : RadObservableCollection<IFilterDescriptor>
    {
        public bool SatisfiesAll(object item)
        {
            return this.All(filter => filter.SatisfiesFilter(item));
        }
    }
}
