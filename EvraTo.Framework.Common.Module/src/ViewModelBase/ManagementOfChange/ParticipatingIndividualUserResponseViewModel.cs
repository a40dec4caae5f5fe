/*
 * Wraps a participating individual's response and turns its comma-separated ReferenceType text
 * into a list of reference view models. SetReferenceAction can later give all of them one shared
 * navigation handler.
 */
using GalaSoft.MvvmLight.Command;
using TelerikUI = Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    public partial class ParticipatingIndividualUserResponseViewModel : BaseEntityWrapper<ParticipatingIndividualUserResponse>
    {
        #region Events
        public Action ExternalChanges;
        #endregion

        #region Private Fields
        private bool _isSelected;
        private bool _isEditable;
        private List<ParticipatingIndividualUserReference> _referenceListing;
        #endregion

        #region Private Methods

        /// <summary>
        /// For example, "A, B" adds two references with the types "A" and "B". Existing entries are
        /// kept and new ones are appended. A null ReferenceType adds nothing, while an empty one
        /// adds a single entry with an empty type.
        /// </summary>
        private void CreateReferenceListing()
        {
            if (ReferenceType != null)
            {
                var referenceList = ReferenceType.Split(',');
                if (this.ReferenceListing == null)
                {
                    this.ReferenceListing = new List<ParticipatingIndividualUserReference>();
                }
                foreach (var reference in referenceList)
                {
                    this.ReferenceListing.Add(new ParticipatingIndividualUserReference(base.NavigationContext) { ReferenceType = reference.Trim() });
                }
            }
        }
        
        private void RaiseExternalChanges()
        {
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }
        #endregion

        #region Public  Methods
        /// <summary>
        /// Only references already in the list receive the handler, so call this after the listing
        /// is built; a null or empty listing is left untouched.
        /// </summary>
        public void SetReferenceAction(Action<string> action)
        {
            if(this.ReferenceListing != null && ReferenceListing.Any())
            {
                this.ReferenceListing.ForEach(x => x.CloseAndNavigateToInvolvement = action);
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Listeners and the listing are dropped before the base cleanup runs.
            this.ExternalChanges = null;

            if (this.ReferenceListing != null)
            {
                this.ReferenceListing = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
