/*
 * Wraps a new CompanySettingDetails entity for editing and adds one check: a correspondence email,
 * when one is entered, must match a case-insensitive address pattern. The constructor gives the
 * base wrapper a fresh entity and the navigation context, then calls OnInitialised.
 */
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer.Accounts
{
    /// <summary>
    /// ViewModel for all the Properties for CompanySettingDetails.
    /// </summary>
    public partial class CompanySettingDetailsViewModel : BaseEntityWrapper<CompanySettingDetails>
    {
        #region Init Methods
        /// <summary>
        /// The pattern is built once for each view model and reused on every validation pass;
        /// IgnoreCase makes upper and lower case letters match alike.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
        RegexOptions.IgnoreCase);

        public CompanySettingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
         base(new CompanySettingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => CorrespondenceEmail, () =>
            {
                // A blank or whitespace-only email passes, so the field is optional and only a
                // non-blank value is tested against the pattern.
                if (!string.IsNullOrWhiteSpace(CorrespondenceEmail))
                    if (!_emailRegex.IsMatch(CorrespondenceEmail))
                    {
                        return "Entered email address is invalid.";
                    }

                // Null means no error for this property.
                return null;
            });
        }
    }
}
