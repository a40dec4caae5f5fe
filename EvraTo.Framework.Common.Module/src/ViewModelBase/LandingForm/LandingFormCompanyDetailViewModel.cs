#region Using

using System.Text.RegularExpressions;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase.LandingForm
{
	/// <summary>
	/// The view model for a CompanyDetail entity.
	/// </summary>
	public partial class LandingFormCompanyDetailViewModel : BaseEntityWrapper<LandingFormCompanyDetail>
	{
		#region Fields

		/// <summary>
		/// Regex check to make sure email id is in correct format.
		/// </summary>
		private readonly Regex _emailRegex =
			new Regex(
				"^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$",
				RegexOptions.IgnoreCase);

		#endregion

		// This operation is executed to update the exernal view model from the Original View Model
		public System.Action ExternalChanges;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LandingFormCompanyDetailViewModel" /> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public LandingFormCompanyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new LandingFormCompanyDetail(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before OnInitialised, so anything set in OnCreated is available to
			// initialisation.
			this.OnCreated();
			OnInitialised();
		}

		#endregion

		public void CreateValidations()
		{
            // All six fields are mandatory. Email also has to match the case-insensitive pattern,
            // with quoted local parts and bracketed IPv4 domains accepted.
            this.AddPropertyValidation(() => this.LfcName, () => string.IsNullOrWhiteSpace(this.LfcName) ? "Company name cannot be blank" : string.Empty);
			this.AddPropertyValidation(() => this.LfcAddr, () => string.IsNullOrWhiteSpace(this.LfcAddr) ? "Address is missing." : string.Empty);
			this.AddPropertyValidation(() => this.CntId, () => string.IsNullOrWhiteSpace(this.CntId) ? "Country cannot be blank." : string.Empty);
			this.AddPropertyValidation(() => this.LfcTown, () => string.IsNullOrWhiteSpace(this.LfcTown) ? "Town is missing." : string.Empty);
			this.AddPropertyValidation(() => this.LfcPostCode, () => string.IsNullOrWhiteSpace(this.LfcPostCode) ? "Postal / Zip code cannot be blank." : string.Empty);
			this.AddPropertyValidation(() => this.LfcEmail, () =>
			{
				if (string.IsNullOrWhiteSpace(this.LfcEmail))
				{
					return "Email Id is mandatory.";
				}
				// The blank check above already returned, so this only tests format.
				if (!string.IsNullOrWhiteSpace(LfcEmail) && !this._emailRegex.IsMatch(this.LfcEmail))
				{
					return "Entered email address is invalid.";
				}
				return string.Empty;
			});
		}

        private void RaiseExternalChanges()
		{
			if (this.ExternalChanges != null)
			{
				this.ExternalChanges();
			}
		}
	}
}
