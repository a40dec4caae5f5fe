/*
 * Wraps a SEEMP header entity so a WPF view can bind to and edit it. Each entity-backed property
 * reads from and writes to the wrapped Entity, marks the wrapper dirty when a value really
 * changes, and raises change notifications. The constructors that take an entity run OnInitialised
 * once, after the base wrapper is set up. OnInitialised fills three display-only properties from
 * the entity's values: a combined SEEMP number, a parsed status enum, and a KPI colour for that
 * status.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Ship;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Native;
using Enums = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for <see cref="SeempHeaderResponse"/>.
    /// </summary>
    public partial class SeempHeaderResponseViewModel : BaseEntityWrapper<SeempHeaderResponse>
    {
        /// <summary>
        /// Backing store for SEEMPStatusColor, which OnInitialised sets from the parsed status.
        /// </summary>
        private KPI _seempStatusColor;

        #region Fields
        UserMenuItem _selectedVessel;
        KPI _SEEMPStatusColor;
        /// <summary>
        /// Holds the "Originator/ReferenceNumber" text built in OnInitialised; it is not stored on
        /// the entity.
        /// </summary>
        private string _seempNumber;
        /// <summary>
        /// Null until OnInitialised parses a non-blank SalIdStatus, so the parameterless
        /// constructor leaves it null.
        /// </summary>
        private SeempStatus? _seempStatus;
        #endregion

        /// <summary>
        /// Every entity-backed property below follows the same pattern. When there is no Entity,
        /// the getter returns null or the type's default and the setter does nothing, raising no
        /// notification. When there is an Entity, the setter writes and calls AddConditionalIsDirty
        /// only if Equals finds a difference, but raises PropertyChanged in both cases.
        /// </summary>
        public string SphId
        {
            get => this.Entity != null ? this.Entity.SphId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SphId, value))
                    {
                        this.Entity.SphId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while the dirty flag stays untouched.
                    RaisePropertyChanged(() => this.SphId);
                }
            }
        }

        public string VesId
        {
            get => this.Entity != null ? this.Entity.VesId : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public DateTime FromDate
        {
            // Without an entity this yields DateTime.MinValue, not null, because the property is
            // non-nullable.
            get => this.Entity != null ? this.Entity.FromDate : default(DateTime);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime ToDate
        {
            get => this.Entity != null ? this.Entity.ToDate : default(DateTime);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public DateTime? NextEvaluationDate
        {
            // Unlike FromDate and ToDate, this returns null when there is no entity, since the
            // type is nullable.
            get => this.Entity != null ? this.Entity.NextEvaluationDate : default(DateTime?);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NextEvaluationDate, value))
                    {
                        this.Entity.NextEvaluationDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextEvaluationDate);
                }
            }
        }

        public string SalIdStatus
        {
            get => this.Entity != null ? this.Entity.SalIdStatus : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SalIdStatus, value))
                    {
                        this.Entity.SalIdStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SalIdStatus);
                }
            }
        }

        public string StatusShortCode
        {
            get => this.Entity != null ? this.Entity.StatusShortCode : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatusShortCode, value))
                    {
                        this.Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }

        public string StatusDescription
        {
            get => this.Entity != null ? this.Entity.StatusDescription : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string Originator
        {
            get => this.Entity != null ? this.Entity.Originator : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Originator, value))
                    {
                        this.Entity.Originator = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Originator);
                }
            }
        }

        public int ReferenceNumber
        {
            // Without an entity this reads as 0, which also feeds "/0" into the SEEMP number built
            // in OnInitialised.
            get => this.Entity != null ? this.Entity.ReferenceNumber : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReferenceNumber, value))
                    {
                        this.Entity.ReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReferenceNumber);
                }
            }
        }

        public string Comment
        {
            get => this.Entity != null ? this.Entity.Comment : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }

        public string CreatorRoleIdentifier
        {
            get => this.Entity != null ? this.Entity.CreatorRoleIdentifier : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CreatorRoleIdentifier, value))
                    {
                        this.Entity.CreatorRoleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatorRoleIdentifier);
                }
            }
        }

        public int NoOfVoyages
        {
            get => this.Entity != null ? this.Entity.NoOfVoyages : default(int);
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.NoOfVoyages, value))
                    {
                        this.Entity.NoOfVoyages = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfVoyages);
                }
            }
        }

        public string Reason
        {
            get => this.Entity != null ? this.Entity.Reason : null;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Reason, value))
                    {
                        this.Entity.Reason = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="BaseEntityWrapper{TEntity}.Initialised"/> event.
        /// </summary>
        private void OnInitialised()
        {
            // Null Originator concatenates as empty text, so Originator "ABC" with ReferenceNumber
            // 42 gives "ABC/42", and a null Originator with 0 gives "/0". Later edits to either
            // property do not rebuild this value in this code.
            SeempNumber = Originator + "/" + ReferenceNumber.ToString();
            // A blank status key is skipped, so SeempStatus keeps its previous value, which is
            // null at construction, and no parse exception can occur.
            if (!string.IsNullOrWhiteSpace(SalIdStatus))
            {
                // The key is turned into enum text by the helper, and Enum.Parse then throws if
                // that text matches no SeempStatus member.
                SeempStatus = GetEnumByKeyValue<SeempStatus>(SalIdStatus);
            }
            // Normal is the fallback colour, so a null status or any status not tested below keeps
            // it.
            SEEMPStatusColor = KPI.Normal;
            // Saved, InProcess, Approved and InComplete map to Bad. Locked maps to Normal and
            // Rejected to Warning. For example, a key that parses to Rejected ends with
            // SEEMPStatusColor equal to KPI.Warning.
            if(SeempStatus == Enums.Vessel.SeempStatus.Saved)
            {
                SEEMPStatusColor = KPI.Bad;
            }
            else if (SeempStatus == Enums.Vessel.SeempStatus.InProcess)
            {
                SEEMPStatusColor = KPI.Bad;
            }
            else if (SeempStatus == Enums.Vessel.SeempStatus.Locked)
            {
                SEEMPStatusColor = KPI.Normal;
            }
            else if (SeempStatus == Enums.Vessel.SeempStatus.Approved)
            {
                SEEMPStatusColor = KPI.Bad;
            }
            else if (SeempStatus == Enums.Vessel.SeempStatus.Rejected)
            {
                SEEMPStatusColor = KPI.Warning;
            }
            else if (SeempStatus == Enums.Vessel.SeempStatus.InComplete)
            {
                SEEMPStatusColor = KPI.Bad;
            }
        }

        /// <summary>
        /// Takes a stored key value and looks up, through EnumsHelper, the text of the matching
        /// item of enum type T. It then parses that text into T.
        /// </summary>
        private T GetEnumByKeyValue<T>(string keyValue)
        where T : struct, IConvertible
        {
            // Enum.Parse is case-sensitive here, and it throws ArgumentException when the text is
            // not a name or number of T.
            return (T)Enum.Parse(typeof(T), Enums.EnumsHelper.GetEnumItemFromKeyValue(typeof(T), keyValue));
        }

        /// <summary>
        /// Display-only value with no dirty tracking: setting it does not call
        /// AddConditionalIsDirty and does not touch the entity.
        /// </summary>
        public string SeempNumber
        {
            get { return _seempNumber; }
            set
            {
                _seempNumber = value;
                RaisePropertyChanged(() => SeempNumber);
            }
        }

        /// <summary>
        /// Nullable so that "no status key" can be told apart from any real status. It raises
        /// PropertyChanged on every set, even with an equal value.
        /// </summary>
        public SeempStatus? SeempStatus
        {
            get { return _seempStatus; }
            set
            {
                _seempStatus = value;
                RaisePropertyChanged(() => SeempStatus);
            }
        }

        /// <summary>
        /// KPI colour derived from SeempStatus in OnInitialised. Changing SeempStatus later does
        /// not recompute it in this code.
        /// </summary>
        public KPI SEEMPStatusColor
        {
            get { return _seempStatusColor; }
            set
            {
                _seempStatusColor = value;
                RaisePropertyChanged(() => SEEMPStatusColor);
            }
        }

        /// <summary>
        /// The isNew flag is passed through to the base wrapper. The derived properties are built
        /// after base construction, so they see the entity the base holds.
        /// </summary>
        public SeempHeaderResponseViewModel(SeempHeaderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Must run after the base constructor has assigned Entity, because it reads
            // Originator, ReferenceNumber and SalIdStatus through that entity.
            OnInitialised();
        }

        /// <summary>
        /// Same initialisation as the other entity constructor, without passing an isNew flag to
        /// the base.
        /// </summary>
        public SeempHeaderResponseViewModel(SeempHeaderResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Without this call, SeempNumber and SeempStatus would stay null and the colour would
            // keep KPI's default value.
            OnInitialised();
        }

        /// <summary>
        /// Creates an empty row, as the side list's item type requires.
        /// </summary>
        public SeempHeaderResponseViewModel()
        {
        }
    }
}
