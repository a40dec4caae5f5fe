namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Enumerations.Vessel;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for UnsyncedCertificateCategories.
    /// </summary>		
    public class UnsyncedCertificateCategoriesViewModel : BaseEntityWrapper<UnsyncedCertificateCategories>
    {
		
        #region ctors

        /// <summary>
        /// Initializes a new instance of the UnsyncedCertificateCategoriesViewModel class.
        /// </summary>
        public UnsyncedCertificateCategoriesViewModel(UnsyncedCertificateCategories entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnsyncedCertificateCategoriesViewModel class.
        /// </summary>
        public UnsyncedCertificateCategoriesViewModel(UnsyncedCertificateCategories entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
		{
        }

        /// <summary>
        /// Initializes a new instance of the UnsyncedCertificateCategoriesViewModel class.
        /// </summary>
        public UnsyncedCertificateCategoriesViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnsyncedCertificateCategoriesViewModel class.
        /// </summary>
        public UnsyncedCertificateCategoriesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnsyncedCertificateCategories(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Default constructor, used by the IoC.
        /// </summary>
        public UnsyncedCertificateCategoriesViewModel() { }

        #endregion

    }

}
