/*
 * Holds an old and a new job description for a planned maintenance request and keeps both in HTML
 * form. On initialisation it records whether the two texts are identical, then converts any
 * description not already starting with an HTML doctype through SharedFunctions. The validity
 * check turns each description into plain text via the Telerik HTML importer and text exporter.
 * Two parameterless callbacks let an owner react to description changes and external changes.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PMSRequestViewModel : BaseEntityWrapper<PMSRequest>
    {
        public Action ExternalChanges;
        public Action NewJobDescriptionChanged;
        private bool _hasSameJobDescription;

        #region Initialize

        private void OnInitialised()
        {
            // The equality check runs before the conversion below, so it compares the descriptions
            // as stored, not their converted HTML forms.
            CheckIfHasSameJobDescription();

            // A description already beginning with "<!DOCTYPE html" is taken as HTML and left
            // alone; blank descriptions are not converted.
            if (!string.IsNullOrWhiteSpace(OldJobDescription) && !OldJobDescription.StartsWith("<!DOCTYPE html"))
            {
                Entity.OldJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.OldJobDescription);
            }

            if (!string.IsNullOrWhiteSpace(NewJobDescription) && !NewJobDescription.StartsWith("<!DOCTYPE html"))
            {
                Entity.NewJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(Entity.NewJobDescription);
            }
        }

        #endregion

        #region [Helpers]

        /// <summary>
        /// Check if the new job description is valid
        /// </summary>
        /// <returns>Boolean</returns>
        public bool CheckIfNewJobDescriptionIsValid()
        {
            if(!string.IsNullOrWhiteSpace(OldJobDescription))
            {
                var fileFormat = new TxtFormatProvider();
                var htmlFormat = new HtmlFormatProvider();
                // Importing the HTML and exporting it as text strips the markup, so the check
                // below judges the visible text; a blank new description becomes string.Empty
                // before import.
                var oldDescription = fileFormat.Export(htmlFormat.Import(GetHtmlFormatDescription(OldJobDescription)));
                var newDescription = fileFormat.Export(htmlFormat.Import(GetHtmlFormatDescription(NewJobDescription)));
                // old description should be valid, new description should not be empty
                if (!string.IsNullOrWhiteSpace(oldDescription) && string.IsNullOrWhiteSpace(newDescription)) 
                {
                    return false;
                }
            }
            // Returns true when the old description is blank, when its visible text is empty, or
            // when the new text has content; only clearing a description that had text makes it
            // invalid.
            return true;
        }

        /// <summary>
        /// Get html format of the description
        /// </summary>
        /// <param name="description">Description</param>
        /// <returns>Html string</returns>
        private string GetHtmlFormatDescription(string description)
        {
            if (!string.IsNullOrWhiteSpace(description))
            {
                return SharedFunctions.GetJobDescriptionInHtmlFormat(description);
            }
            return string.Empty;
        }

        /// <summary>
        /// Check old description and new description is the same
        /// </summary>
        private void CheckIfHasSameJobDescription()
        {
            // When either side is blank HasSameJobDescription keeps its previous value instead of
            // being set to false. The comparison is ordinal and case-sensitive.
            if (!string.IsNullOrWhiteSpace(OldJobDescription) && !string.IsNullOrWhiteSpace(NewJobDescription))
            {
                HasSameJobDescription = OldJobDescription.Equals(NewJobDescription);
            }
        }

        /// <summary>
        /// Raise new job description changed event
        /// </summary>
        private void RaiseNewJobDescriptionChanged()
        {
            NewJobDescriptionChanged?.Invoke();
        }

        /// <summary>
        /// Raise external changes event
        /// </summary>
        private void RaiseExternalChanges()
        {
            if(ExternalChanges != null)
            {
                ExternalChanges.Invoke();
            }
        }

        #endregion
    }
}
