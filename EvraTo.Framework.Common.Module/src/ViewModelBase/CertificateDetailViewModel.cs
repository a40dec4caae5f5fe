namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;

    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Certificate details view model
    /// </summary>
    public partial class CertificateDetailViewModel : BaseEntityWrapper<CertificateDetail>
    {
        /// <summary>
        /// Display text made of the name and the annotation. It is set once, in OnInitialised.
        /// </summary>
        private string _certificateAppenedName;

        #region Public Properties
        /// <summary>
        /// Gets or sets the extended number.
        /// </summary>
        /// <value>
        /// The extended number.
        /// </value>
        public int? ExtendedNumber
        {
            get { return Entity == null ? default(int?) : Entity.ExtendedNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExtendedNumber, value))
                    {
                        Entity.ExtendedNumber = value;
                        // Every certificate field here uses the conditional dirty mark instead of
                        // AddIsDirty.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ExtendedNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the issue date.
        /// </summary>
        /// <value>
        /// The issue date.
        /// </value>
        public DateTime? IssueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.IssueDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on DateTime? compares the full value, time part included, so a
                    // change of time alone marks the record dirty.
                    if (!object.Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IssueDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the expiry date.
        /// </summary>
        /// <value>
        /// The expiry date.
        /// </value>
        public DateTime? ExpiryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ExpiryDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the end of window date.
        /// </summary>
        /// <value>
        /// The end of window date.
        /// </value>
        public DateTime? EndOfWindowDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndOfWindowDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndOfWindowDate, value))
                    {
                        Entity.EndOfWindowDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndOfWindowDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the window before expiry.
        /// </summary>
        /// <value>
        /// The window before expiry.
        /// </value>
        public int? WindowBeforeExpiry
        {
            // A nullable window length. Null stays separate from zero, so clearing the value
            // counts as a change.
            get { return Entity == null ? default(int?) : Entity.WindowBeforeExpiry; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindowBeforeExpiry, value))
                    {
                        Entity.WindowBeforeExpiry = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WindowBeforeExpiry);
                }
            }
        }
        /// <summary>
        /// Gets or sets the window after expiry.
        /// </summary>
        /// <value>
        /// The window after expiry.
        /// </value>
        public int? WindowAfterExpiry
        {
            get { return Entity == null ? default(int?) : Entity.WindowAfterExpiry; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WindowAfterExpiry, value))
                    {
                        Entity.WindowAfterExpiry = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.WindowAfterExpiry);
                }
            }
        }
        #endregion

        #region Private Methods
        private void OnInitialised()
        {
            // The annotation is appended only when it is not blank, for example "Load Line -
            // Interim". With no annotation the plain name is used, so no trailing " - " appears.
            // The text is not rebuilt if the name or annotation changes later.
            this.CertificateAppenedName = !string.IsNullOrWhiteSpace(this.Annotation)
                                             ? this.CertificateName + " - " + this.Annotation
                                             : this.CertificateName;
        }
        #endregion
    }
}
