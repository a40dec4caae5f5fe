namespace EvraTo.Framework.CrewHOB.ViewModel
{
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Represents the HOB start view-model.
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartViewModel"/> class.
        /// </summary>
        public StartViewModel()
            : base("HOB", "HOB", new ResourceIcon("SelectForPaymentGeometry"))
        {
        }
    }
}
