/*
 * Registers the validation rules for the contact details wrapper. The name must not be blank. The
 * email must not be blank, and its trimmed text must match the email pattern looked up through
 * EnumsHelper. Each rule returns an error message, or null when the value passes.
 */
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class FRExternalAndClientContactDetailsViewModel : BaseEntityWrapper<FRExternalAndClientContactDetails>
	{
		private void AddValidations()
		{
			AddPropertyValidation(() => FccName, () =>
			 {
				 if (string.IsNullOrWhiteSpace(FccName))
				 {
					 return "Name cannot be blank.";
				 }
				 return null;
			 });

			// The blank check runs first, so an empty email reports the blank message rather than
			// the format message.
			AddPropertyValidation(() => FccEmail, () =>
			{
				if (string.IsNullOrWhiteSpace(FccEmail))
				{
					return "Email cannot be blank.";
				}

				var isMatch = !string.IsNullOrWhiteSpace(FccEmail) ?
					Regex.IsMatch(FccEmail.Trim(), EnumsHelper.GetKeyValue(RegexType.EmailRegex)) : true;
				if (!isMatch)
				{
					return "Enter valid email id.";
				}
				return null;
			});
		}
	}
}
