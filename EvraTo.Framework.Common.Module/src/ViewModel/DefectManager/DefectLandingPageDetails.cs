using System;
using System.Windows.Media;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
	/// <summary>
	/// One landing-page tile, extended with a text colour and a SecondaryType that identifies which
	/// count the tile shows.
	/// </summary>
	public class DefectLandingPageDetails : LandingPageDetails
	{
		#region Methods

		/// <summary>CleanUp Observable Collection, EntityModel etc.</summary>
		public override void Cleanup()
		{
			// Only this view model's reference to the brush is dropped; the brush object itself is
			// not modified.
			if (_foregroundColor != null)
				_foregroundColor = null;

			base.Cleanup();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Represents the property called 'Foreground Color' that gives information on landingPage.
		/// </summary>
		private SolidColorBrush _foregroundColor;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public SolidColorBrush ForegroundColor
		{
			get
			{
				return _foregroundColor;
			}
			set
			{
				Set(() => ForegroundColor, ref _foregroundColor, value);
			}
		}

		/// <summary>
		/// Represents the property called 'SecondaryType' that gives information on Handlers.
		/// </summary>
		private System.Enum _secondaryType;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public System.Enum SecondaryType
		{
			get
			{
				return _secondaryType;
			}
			set
			{
				Set(() => SecondaryType, ref _secondaryType, value);
			}
		}

		#endregion
	}
}
