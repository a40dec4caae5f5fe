/*
 * A tab item that also carries a targets category and a count; both properties store their values
 * through the base class's Set helper, so bound views can see the changes like the tab item's
 * other properties.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets.Enumerations;
using System.Windows;
using Sdcontracts.Enums.Inspections;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets
{
    internal class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isHighlighted;
        private TargetsCategoryType _contentType;

        public TargetsCategoryType ContentType
        {
            get { return _contentType; }
            set
            {
                Set(ref _contentType, value);
            }
        }

        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value); }
        }
    }
}
