/*
 * Holds the state of one content tab that extends TabItemViewModel: the office category it shows,
 * a count, tooltip text and a visibility flag. Each setter passes its backing field, the new value
 * and the property name as a literal string to the inherited Set, so renaming a property means
 * changing that string as well.
 */
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD.Enumerations;


namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD
{
    class ContentTabItemViewModel : TabItemViewModel
    {
        private int _count;
        private string _tooltip;
        private OfficeCategoryType _contentType;
        private bool _isVisible;

        public OfficeCategoryType ContentType
        {
            get { return _contentType; }
            set { Set(ref _contentType, value, "ContentType"); }
        }
        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value, "Count"); }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set { Set(ref _tooltip, value, "Tooltip"); }
        }
    
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(ref _isVisible, value, "IsVisible"); }

        }
    }
}
