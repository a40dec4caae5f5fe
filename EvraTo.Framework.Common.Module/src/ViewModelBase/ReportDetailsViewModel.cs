/*
 * Wraps a ReportDetails entity so that its text fields, its deletion flag and its update time pass
 * straight through to the entity. Alongside these it keeps state held only in the view model: the
 * selected report type, the selected group, and whether the report needs a file. Each constructor
 * ends in OnInitialised, which registers the validation rules. FileName and SpName are required
 * alternately depending on IsReportFileRequired, while name, description, type and group are
 * always required. Changing FileName also invokes the public OnReportFileNameChanged callback, and
 * Cleanup clears the selections and the callback before handing over to the base class.
 */
using System;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportDetailsViewModel : BaseEntityWrapper<ReportDetails>
    {
        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can assign or
        /// replace it. It is invoked only when FileName actually changes, and it is set to null in
        /// Cleanup.
        /// </summary>
        public Action OnReportFileNameChanged;
        private bool _isReportFileRequired;
        /// <summary>
        /// These selections live only in the view model. Setting them writes nothing to the
        /// entity's ReportGroup or ReportType strings and does not call AddConditionalIsDirty.
        /// </summary>
        private ReportGroupLightViewModel _selectedGroup;
        private Lookup _selectedReportType;
        private string _oldFileName;

        public string Identifier
        {
            get { return Entity?.Identifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        public string ReportName
        {
            get { return Entity?.ReportName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportName, value))
                    {
                        Entity.ReportName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportName);
                }
            }
        }
        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// FileName is the only entity-backed setter here with a side effect beyond dirty tracking.
        /// </summary>
        public string FileName
        {
            get { return Entity?.FileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                        // The callback runs after the new name is stored and before the FileName
                        // notification, so a handler that reads FileName already sees the new
                        // value.
                        OnFileNameChanged();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }
        /// <summary>
        /// The entity's OldFileName is a separate stored field; nothing here copies FileName into
        /// it when FileName changes.
        /// </summary>
        public string OldFileName
        {
            get { return Entity?.OldFileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldFileName, value))
                    {
                        Entity.OldFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldFileName);
                }
            }
        }
        public string SpName
        {
            get { return Entity?.SpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpName, value))
                    {
                        Entity.SpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpName);
                }
            }
        }
        public bool IsDeleted
        {
            // With no entity attached, IsDeleted reads as false. Setting it only updates the flag
            // on the entity.
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public DateTime UpdatedOn
        {
            // Yields default(DateTime) when no entity is attached.
            get { return Entity == null ? default(DateTime) : Entity.UpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        public string ReportType
        {
            get { return Entity?.ReportType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportType, value))
                    {
                        Entity.ReportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportType);
                }
            }
        }
        public string ReportGroup
        {
            get { return Entity?.ReportGroup; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportGroup, value))
                    {
                        Entity.ReportGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportGroup);
                }
            }
        }
        public string ExportType
        {
            get { return Entity?.ExportType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExportType, value))
                    {
                        Entity.ExportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExportType);
                }
            }
        }
        public string ReportTypeIdentifier
        {
            get { return Entity?.ReportTypeIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeIdentifier, value))
                    {
                        Entity.ReportTypeIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTypeIdentifier);
                }
            }
        }

        /// <summary>
        /// The wrapper always starts on a fresh, empty record.
        /// </summary>
        public ReportDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new ReportDetails(), context, true, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has attached the new entity. The rules read
            // properties lazily, so they check whatever entity is current when they run.
            OnInitialised();
        }

        public ReportDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        public ReportDetailsViewModel(ReportDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public ReportDetailsViewModel(ReportDetails entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            // The same registration runs on the entity-supplied path, so both constructor chains
            // end with identical rules.
            OnInitialised();
        }

        private void OnFileNameChanged()
        {
            // An unassigned callback is skipped. After Cleanup this check takes the skip branch
            // until someone reassigns the field.
            if (OnReportFileNameChanged != null)
            {
                OnReportFileNameChanged();
            }
        }

        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // Each rule is a lambda that reads current property values when it is evaluated, not
            // when it is registered, so later changes to IsReportFileRequired are picked up.
            AddPropertyValidation(() => ReportName,
                () => string.IsNullOrWhiteSpace(ReportName) ? "Report name cannot be blank." : null);
            // One of FileName and SpName is demanded. With IsReportFileRequired true, a blank
            // FileName fails and SpName may be blank; with it false, the reverse holds.
            AddPropertyValidation(() => FileName,
                () => string.IsNullOrWhiteSpace(FileName) && IsReportFileRequired ? "File name cannot be blank." : null);
            AddPropertyValidation(() => SpName,
                () => string.IsNullOrWhiteSpace(SpName) && !IsReportFileRequired ? "Stored procedure cannot be blank" : null);
            // This rule and the two after it report a valid value as string.Empty, while the three
            // rules above report it as null.
            AddPropertyValidation(() => Description,
                () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Checks the selected Lookup, not the entity's ReportType string. A ReportType loaded
            // from the entity therefore does not satisfy this rule until SelectedReportType is
            // set.
            AddPropertyValidation(() => SelectedReportType,
                () => SelectedReportType == null ? "Report type is mandatory" : string.Empty);
            AddPropertyValidation(() => SelectedGroup,
                () => SelectedGroup == null ? "Report group is mandatory" : string.Empty);
        }

        public override void Cleanup()
        {
            // Clearing goes through the setters, so change notifications for the selections are
            // raised before base.Cleanup runs.
            SelectedGroup = null;
            // With the callback dropped, FileName changes made after cleanup invoke nothing.
            OnReportFileNameChanged = null;
            SelectedReportType = null;
            base.Cleanup();
        }

        /// <summary>
        /// Setting this flag raises a notification only for itself, not for FileName or SpName,
        /// even though their rules depend on it. It also leaves the entity and the dirty state
        /// untouched.
        /// </summary>
        public bool IsReportFileRequired
        {
            get { return _isReportFileRequired; }
            set
            {
                _isReportFileRequired = value;
                RaisePropertyChanged(() => IsReportFileRequired);
            }
        }
        public Lookup SelectedReportType
        {
            get { return _selectedReportType; }
            // Unlike the entity-backed setters, this one and SelectedGroup always store the value
            // and notify, with no equality check.
            set
            {
                _selectedReportType = value;
                RaisePropertyChanged(() => SelectedReportType);
            }
        }

        public ReportGroupLightViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                _selectedGroup = value;
                RaisePropertyChanged(() => SelectedGroup);
            }
        }
    }
}
