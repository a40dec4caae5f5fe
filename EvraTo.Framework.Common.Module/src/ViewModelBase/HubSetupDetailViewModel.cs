/*
 * Wraps a hub setup record so its schedule, mail and delay settings can be edited, writing each
 * change straight through to the record and marking it dirty only when the value differs. The five
 * schedule values are stored as time spans on the record. On construction, each is mirrored into a
 * date-time of today plus that span, kept in the Selected* fields of this class. OnInitialised
 * must run after the base wrapper has taken the record, because both the conversion and the rule
 * setup read it. The schedule rules are keyed by the Selected* names but test the record's time
 * spans, while the mail and delay rules test their own properties.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HUBSetupDetailViewModel : BaseEntityWrapper<HUBSetupDetail>
    {
        #region private fields

        /// <summary>
        /// Only OnInitialised fills these fields; their setters store the value and raise a change,
        /// and nothing shown writes them back to the record's spans.
        /// </summary>
        private DateTime? _selectedTransporterFrequency;

        private DateTime? _selectedWriteStatusFrequency;

        private DateTime? _selectedReadStatusFrequency;

        private DateTime? _selectedArchiveFrequency;

        private DateTime? _selectedChangeLogFrequency;

        #endregion

        #region propreties


        /// <summary>
        /// As with the other record-backed properties here, a read returns null or a default when
        /// there is no Entity, a write is then ignored, and notification is raised even when the
        /// value is unchanged.
        /// </summary>
        public TimeSpan? TransporterFrequency
        {
            get { return Entity?.TransporterFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransporterFrequency, value))
                    {
                        Entity.TransporterFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransporterFrequency);
                }
            }
        }

        public TimeSpan? ReadStatusFrequency
        {
            get { return Entity?.ReadStatusFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadStatusFrequency, value))
                    {
                        Entity.ReadStatusFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadStatusFrequency);
                }
            }
        }

        public TimeSpan? WriteStatusFrequency
        {
            get { return Entity?.WriteStatusFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WriteStatusFrequency, value))
                    {
                        Entity.WriteStatusFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WriteStatusFrequency);
                }
            }
        }

        public TimeSpan? ArchiveFrequency
        {
            get { return Entity?.ArchiveFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ArchiveFrequency, value))
                    {
                        Entity.ArchiveFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ArchiveFrequency);
                }
            }
        }

        public TimeSpan? ChangeLogFrequency
        {
            get { return Entity?.ChangeLogFrequency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChangeLogFrequency, value))
                    {
                        Entity.ChangeLogFrequency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChangeLogFrequency);
                }
            }
        }

        /// <summary>
        /// Returns 0 without an Entity, which the delay rule then reports as invalid.
        /// </summary>
        public int ManualReplicationDelayHrs
        {
            get { return Entity != null ? Entity.ManualReplicationDelayHrs : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManualReplicationDelayHrs, value))
                    {
                        Entity.ManualReplicationDelayHrs = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManualReplicationDelayHrs);
                }
            }
        }



        public string MailAddress
        {
            get { return Entity != null ? Entity.MailAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MailAddress, value))
                    {
                        Entity.MailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MailAddress);
                }
            }
        }

        public string MailPassword
        {
            get { return Entity != null ? Entity.MailPassword : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MailPassword, value))
                    {
                        Entity.MailPassword = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MailPassword);
                }
            }
        }


        #endregion

        #region private method
        private void OnInitialised()
        {
            // For example, a span of 02:30 gives today's date at 02:30, and a span of 26 hours
            // rolls over to tomorrow at 02:00; a null span stays null instead of being cast.
            SelectedTransporterFrequency = TransporterFrequency == null ? null : DateTime.Today.Date + (TimeSpan)TransporterFrequency;
            SelectedChangeLogFrequency = ChangeLogFrequency == null ? null : DateTime.Today.Date + (TimeSpan)ChangeLogFrequency;
            SelectedWriteStatusFrequency = WriteStatusFrequency == null ? null : DateTime.Today.Date + (TimeSpan)WriteStatusFrequency;
            SelectedReadStatusFrequency = ReadStatusFrequency == null ? null : DateTime.Today.Date + (TimeSpan)ReadStatusFrequency;
            SelectedArchiveFrequency = ArchiveFrequency == null ? null : DateTime.Today.Date + (TimeSpan)ArchiveFrequency;

            // Rules are added after the conversion, so they exist only for constructors that call
            // this; the parameterless constructor adds none.
            CreateValidationRules();
        }

        /// <summary>
        /// No rule is added for ArchiveFrequency, so only the other four schedules are reported
        /// when empty.
        /// </summary>
        private void CreateValidationRules()
        {
            // Each schedule rule returns a message while its span is null, and null once a span is
            // set.
            AddPropertyValidation(() => SelectedChangeLogFrequency, () =>
            {
                return ChangeLogFrequency == null ? "Change Log Process is mandatory." : null;
            });

            AddPropertyValidation(() => SelectedWriteStatusFrequency, () =>
            {
                return WriteStatusFrequency == null ? "Write Status Process is mandatory." : null;
            });

            AddPropertyValidation(() => SelectedReadStatusFrequency, () =>
            {
                return ReadStatusFrequency == null ? "Read Status Process is mandatory." : null;
            });

            AddPropertyValidation(() => SelectedTransporterFrequency, () =>
            {
                return TransporterFrequency == null ? "Email Process is mandatory." : null;
            });

            AddPropertyValidation(() => MailAddress, () =>
            {

                // A valid address returns an empty string rather than null, unlike the other rules
                // here.
                string validationMessage = string.Empty;

                if (string.IsNullOrWhiteSpace(MailAddress))
                {
                    validationMessage = "Email Id is mandatory.";
                }
                else
                {
                    // The pattern comes from the shared enumeration helper and is matched
                    // case-insensitively.
                    var regex = new System.Text.RegularExpressions.Regex(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(RegexType.EmailRegex), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    var match = regex.Match(MailAddress ?? "");
                    // The first match must cover the whole address: if the pattern matches only
                    // part of the text, match.Value differs and the address is rejected.
                    if (match.Value != MailAddress)
                    {
                        validationMessage = "Enter valid email id.";
                    }
                }

                return validationMessage;
            });

            AddPropertyValidation(() => ManualReplicationDelayHrs, () =>
            {
                // Zero or any negative count fails, so 1 is the smallest accepted delay.
                return ManualReplicationDelayHrs <= 0 ? "Manual Replication Delay hours should be grater than zero." : null;
            });
        }
        #endregion

        public DateTime? SelectedTransporterFrequency
        {
            get { return _selectedTransporterFrequency; }
            set
            {
                _selectedTransporterFrequency = value;
                RaisePropertyChanged(() => SelectedTransporterFrequency);
            }
        }

        public DateTime? SelectedWriteStatusFrequency
        {
            get { return _selectedWriteStatusFrequency; }
            set
            {
                _selectedWriteStatusFrequency = value;
                RaisePropertyChanged(() => SelectedWriteStatusFrequency);
            }
        }

        public DateTime? SelectedReadStatusFrequency
        {
            get { return _selectedReadStatusFrequency; }
            set
            {
                _selectedReadStatusFrequency = value;
                RaisePropertyChanged(() => SelectedReadStatusFrequency);
            }
        }

        public DateTime? SelectedArchiveFrequency
        {
            get { return _selectedArchiveFrequency; }
            set
            {
                _selectedArchiveFrequency = value;
                RaisePropertyChanged(() => SelectedArchiveFrequency);
            }
        }

        public DateTime? SelectedChangeLogFrequency
        {
            get { return _selectedChangeLogFrequency; }
            set
            {
                _selectedChangeLogFrequency = value;
                RaisePropertyChanged(() => SelectedChangeLogFrequency);
            }
        }

        #region Constructors

        public HUBSetupDetailViewModel(HUBSetupDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The existing-record constructors run OnInitialised after the base call, so the Selected*
        /// values reflect the supplied record.
        /// </summary>
        public HUBSetupDetailViewModel(HUBSetupDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public HUBSetupDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created record, and the Selected* values are derived from that new
        /// record's spans.
        /// </summary>
        public HUBSetupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HUBSetupDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Sets up no validation rules, and the Selected* values stay null.
        /// </summary>
        public HUBSetupDetailViewModel()
        {
        }

        #endregion
    }
}
