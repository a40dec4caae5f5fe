using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{

    /// <summary>
    /// The inspection closure document type view model.
    /// </summary>
    public partial class InspectionClosureDocumentTypeViewModel : BaseViewModel
    {
        #region fields

        /// <summary>
        /// The _type name.
        /// </summary>
        private string _typeName;

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets the type name.
        /// </summary>
        public string TypeName
        {
            get
            {
                return this._typeName;
            }

            set
            {
                // Setting TypeName triggers no further hook, unlike the interval view model.
                Set(() => TypeName, ref this._typeName, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A closure document type with no name yet; the name is validated from the start.
        /// </summary>
        public InspectionClosureDocumentTypeViewModel(INavigationContext context)
            : base(context)
        {
            CreateValidations();
        }

        // <summary>
        // Initializes a new instance of the <see cref="InspectionClosureDocumentTypeViewModel"/> class.
        // </summary>
        // <param name="context">
        // The context.
        // </param>
        // <param name="typeName">
        // The type name.
        // </param>
        public InspectionClosureDocumentTypeViewModel(INavigationContext context, string typeName)
            : this(context)
        {
            // Setting the field directly and notifying afterwards lets validation see the initial
            // name at once.
            this._typeName = typeName;
            this.RaisePropertyChanged(() => this.TypeName);
        }

        #endregion

        /// <summary>
        /// Create validations.
        /// </summary>
        private void CreateValidations()
        {
            // TypeName
            AddPropertyValidation(() => this.TypeName, () => string.IsNullOrWhiteSpace(this.TypeName) ? "Type cannot be blank." : string.Empty);
        }
    }
}
