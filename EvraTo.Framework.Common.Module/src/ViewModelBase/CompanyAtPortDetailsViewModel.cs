/*
 * Wraps a CompanyAtPortDetails entity as bindable string properties, adds two read-only display
 * values derived from them, and offers a command that copies a formatted contact block to the
 * clipboard. Every setter follows one pattern: it writes only when an Entity is wrapped, calls
 * AddConditionalIsDirty only when the value differs, and then raises PropertyChanged. CopyCommand
 * is created on first read and runs CopyAgentDetail, which reads these same properties, puts the
 * joined text on the clipboard and reports success through the dialog service. Nothing happens
 * when every field is blank.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.PictureUpload;
using EvraTo.Framework.Resource.UserControls.MiscUserControls.AttachmentUpload;
using EvraTo.Contracts.Custom.PortPlanning;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalaSoft.MvvmLight.Command;
using System.Windows.Documents.Serialization;
using System.Text;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The entity is supplied by the caller through the constructor, so this wrapper edits that
    /// instance in place rather than a copy it owns.
    /// </summary>
    public class CompanyAtPortDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PortPlanning.CompanyAtPortDetails>
    {
        /// <summary>
        /// Backing field for CopyCommand; it stays null until the property is first read.
        /// </summary>
        private RelayCommand _copyCommand;

        /// <summary>
        /// CompanyId
        /// </summary>
        public string CompanyId
        {
            // Null stands in for every field while no entity is wrapped, which also makes
            // CopyAgentDetail skip that field.
            get { return Entity == null ? null : Entity.CompanyId; }
            set
            {
                // Assignments made before an entity is wrapped are discarded without any
                // notification.
                if (Entity != null)
                {
                    // Only a real change, using object.Equals so that null equals null, updates
                    // the entity and calls AddConditionalIsDirty. Re-setting the same value leaves
                    // the dirty state alone.
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property after every assignment while an entity exists.
                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }
        /// <summary>
        /// PortId
        /// </summary>
        public string PortId
        {
            get { return Entity == null ? null : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }
        /// <summary>
        /// CpoId
        /// </summary>
        public string CpoId
        {
            get { return Entity == null ? null : Entity.CpoId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CpoId, value))
                    {
                        Entity.CpoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CpoId);
                }
            }
        }
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return Entity == null ? null : Entity.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }
        /// <summary>
        /// Address
        /// </summary>
        public string Address
        {
            get { return Entity == null ? null : Entity.Address; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Address);
                }
            }
        }
        /// <summary>
        /// Telephone
        /// </summary>
        public string Telephone
        {
            get { return Entity == null ? null : Entity.Telephone; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Telephone);
                }
            }
        }
        /// <summary>
        /// CountryId
        /// </summary>
        public string CountryId
        {
            get { return Entity == null ? null : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }
        /// <summary>
        /// CountryName
        /// </summary>
        public string CountryName
        {
            get { return Entity == null ? null : Entity.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryName);
                }
            }
        }
        /// <summary>
        /// PostalCode
        /// </summary>
        public string PostalCode
        {
            get { return Entity == null ? null : Entity.PostalCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostalCode, value))
                    {
                        Entity.PostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PostalCode);
                }
            }
        }
        /// <summary>
        /// Email
        /// </summary>
        public string Email
        {
            get { return Entity == null ? null : Entity.Email; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Email);
                }
            }
        }
        /// <summary>
        /// Fax
        /// </summary>
        public string Fax
        {
            get { return Entity == null ? null : Entity.Fax; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Fax);
                }
            }
        }
        /// <summary>
        /// Notes
        /// </summary>
        public string Notes
        {
            get { return Entity == null ? null : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }
        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile
        {
            get { return Entity == null ? null : Entity.Mobile; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Mobile, value))
                    {
                        Entity.Mobile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Mobile);
                }
            }
        }

        public string AgentFullName
        {
            get
            {
                // Blank or whitespace-only names yield null instead of an empty string. Otherwise
                // outer whitespace is trimmed, so "  Acme  " becomes "Acme".
                return !string.IsNullOrWhiteSpace(this.Name) ? this.Name.Trim() : null;
            }
        }

        public string CompanyTypes
        {
            get
            {
                // Joins the entity's Types with a comma and a space, so ["Agent", "Bunker"] gives
                // "Agent, Bunker". It returns null when there is no entity, Types is null or the
                // list is empty.
                return Entity != null && Entity.Types != null && Entity.Types.Any() ? string.Join(", ", Entity.Types.ToList()) : null;
            }
        }

        /// <summary>
        /// Gets the copy command.
        /// </summary>
        ///
        /// <value>
        /// The copy command.
        /// </value>
        public RelayCommand CopyCommand
        {
            get
            {
                // Builds the command once and caches it in _copyCommand, so every binding shares
                // the same RelayCommand instance.
                return this._copyCommand ?? (this._copyCommand = new RelayCommand(this.CopyAgentDetail));
            }
        }

        /// <summary>
        /// Copies the agent detail.
        /// </summary>
        private void CopyAgentDetail()
        {
            // Lines are added in a fixed order: name, address, postal code, country, then the
            // labelled fax, mobile, telephone, email and notes entries. Fields that are null or
            // whitespace are left out.
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(this.Name))
            {
                // The name has no leading line break. If it is blank, the text begins with
                // Environment.NewLine before the first field that is present.
                sb.Append(this.Name);
            }
            if (!string.IsNullOrWhiteSpace(this.Address))
            {
                // Tabs, line feeds and carriage returns are deleted rather than replaced with
                // spaces, which joins a multi-line address into a single line.
                sb.Append(Environment.NewLine + Regex.Replace(this.Address, @"\t|\n|\r", ""));
            }
            // Together with the next check, this puts the postal code on its own line, and does so
            // only when a postal code is present.
            if (!string.IsNullOrWhiteSpace(this.PostalCode))
            {
                sb.Append(Environment.NewLine);
            }
            if (!string.IsNullOrWhiteSpace(this.PostalCode))
            {
                sb.Append(this.PostalCode);
            }
            if (!string.IsNullOrWhiteSpace(this.CountryName))
            {
                sb.Append(Environment.NewLine + this.CountryName);
            }
            // Contact fields get labels. For example, Name "Acme", PostalCode "1234" and Email
            // "a@b" produce "Acme", "1234" and "Email: a@b" on three lines.
            if (!string.IsNullOrWhiteSpace(this.Fax))
            {
                sb.Append(Environment.NewLine + "Fax: " + this.Fax);
            }
            if (!string.IsNullOrWhiteSpace(this.Mobile))
            {
                sb.Append(Environment.NewLine + "Mobile: " + this.Mobile);
            }
            if (!string.IsNullOrWhiteSpace(this.Telephone))
            {
                sb.Append(Environment.NewLine + "Telephone: " + this.Telephone);
            }
            if (!string.IsNullOrWhiteSpace(this.Email))
            {
                sb.Append(Environment.NewLine + "Email: " + this.Email);
            }
            if (!string.IsNullOrWhiteSpace(this.Notes))
            {
                sb.Append(Environment.NewLine + "Notes: " + this.Notes);
            }

            // Each appended field contains at least one non-whitespace character, so this is true
            // whenever any field was included. When all fields are blank, the clipboard and the
            // user see nothing.
            if (!string.IsNullOrWhiteSpace(sb.ToString()))
            {
                // Replaces the current clipboard contents with the plain text that was built.
                Clipboard.SetDataObject(sb.ToString());

                // The success alert appears only after the clipboard call returns, so it is
                // skipped if SetDataObject throws.
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Details copied to clipboard.");
            }
        }


        /// <summary>
        /// Passes the given entity and navigation context straight to BaseEntityWrapper, with no
        /// extra setup.
        /// </summary>
        public CompanyAtPortDetailsViewModel(EvraTo.Contracts.Custom.PortPlanning.CompanyAtPortDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
