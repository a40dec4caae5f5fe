using System.Globalization;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary
{
	/// <summary>
	/// Interaction logic for AddEditQuestionView.xaml
	/// </summary>
	public partial class AddEditQuestionView : UserControl
	{
		public AddEditQuestionView()
		{
			// Turning off automatic loading before registering means only the HTML and plain text
			// providers below are available; this is process-wide, not per view.
			DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;

			// Register the HTML and plain text format providers
			DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
			DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

			// The providers are registered before InitializeComponent so they exist when the XAML
			// creates the HTML data provider and rich text box.
			this.InitializeComponent();

			if (this.RichTextBoxQuestionRemarks is RadRichTextBox)
			{
				// Set new instance of UI layer to make the paste content more configurable
				this.RichTextBoxQuestionRemarks.UILayersBuilder = new UILayersBuilder();

				// Use the English dictionary for the US, UK and Indian cultures
				DocumentSpellChecker spellChecker = this.RichTextBoxQuestionRemarks.SpellChecker as DocumentSpellChecker;
				// Default dictionaries stay off so the three cultures below all resolve to the one
				// US English dictionary.
				spellChecker.AutomaticallyLoadDefaultDictionaries = false;
				spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
				spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
				spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
			}
		}
	}

}
