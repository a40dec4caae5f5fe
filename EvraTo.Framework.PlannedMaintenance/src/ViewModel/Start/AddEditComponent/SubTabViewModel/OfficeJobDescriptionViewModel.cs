/*
 * Shows a job description as HTML in a navigation view model titled "Job Description". Refresh
 * takes the description as its parameter and converts plain text into HTML with SharedFunctions,
 * while text that already starts with an HTML doctype is kept as it is.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class OfficeJobDescriptionViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _officeJobDescription;

        #endregion

        #region Properties

        public string OfficeJobDescription
        {
            get
            {
                return _officeJobDescription;
            }
            set
            {
                this.Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        #endregion

        #region Constructor

        public OfficeJobDescriptionViewModel()
            : base("Job Description", "Job Description", null)
        {
            if (IsInDesignMode)
            {
                OfficeJobDescription = "*ALL THE DATA IS NECESSARY!!*";
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// A null parameter leaves the current description unchanged. Any other value is turned
        /// into a string, so a non-string parameter uses its ToString text.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                OfficeJobDescription = Convert.ToString(parameter);

                // Blank text and text that already begins with "<!DOCTYPE html" skip the
                // conversion. For example, "Check oil level" is converted, while a full HTML
                // document is shown unchanged.
                if (!string.IsNullOrWhiteSpace(OfficeJobDescription) && !OfficeJobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
                }
            }

            // The base refresh runs for every parameter, including null.
            base.Refresh(parameter);
        }

        #endregion
    }
}
