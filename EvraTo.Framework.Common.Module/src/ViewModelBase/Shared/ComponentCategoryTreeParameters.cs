/*
 * Carries the settings for a component category tree as bindable properties. They cover the parent
 * component and system area it starts from, a top-level parent name, whether a final system area
 * check is required, whether the component view is used, and an optional functional area type.
 * Each setter goes through the base Set helper, so all the properties follow the same
 * change-notification path.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Shared
{
    public class ComponentCategoryTreeParameters : BaseViewModel
    {
        #region // Backing Fields //

        private string _parentComponentId;
        private string _parentSystemAreaId;
        private bool _isFinalSystemAreaCheckRequired;
        private string _topLevelParentName;
        private bool _isComponentView;
        /// <summary>
        /// Nullable, so the functional area type can be left unset. Its default is null, while the
        /// two bool fields default to false.
        /// </summary>
        private SystemAreaFunctionalType? _functionalAreaType;

        #endregion

        #region // Properties //

        public string ParentComponentId 
        { 
            get { return _parentComponentId; } 
            // The lambda supplies the property name to Set, so renaming the property keeps the
            // name and the notification in step without a string literal.
            set { Set(() => ParentComponentId, ref _parentComponentId, value); } 
        }

        public string ParentSystemAreaId 
        { 
            get { return _parentSystemAreaId; } 
            set { Set(() => ParentSystemAreaId, ref _parentSystemAreaId, value); } 
        }

        public bool IsFinalSystemAreaCheckRequired 
        { 
            get { return _isFinalSystemAreaCheckRequired; } 
            set { Set(() => IsFinalSystemAreaCheckRequired, ref _isFinalSystemAreaCheckRequired, value); } 
        }

        public string TopLevelParentName 
        { 
            get { return _topLevelParentName; } 
            set { Set(() => TopLevelParentName, ref _topLevelParentName, value); } 
        }

        public bool IsComponentView 
        { 
            get { return _isComponentView; } 
            set { Set(() => IsComponentView, ref _isComponentView, value); } 
        }

        public SystemAreaFunctionalType? FunctionalAreaType 
        { 
            get { return _functionalAreaType; } 
            set { Set(() => FunctionalAreaType, ref _functionalAreaType, value); } 
        }

        #endregion 
    }
}
