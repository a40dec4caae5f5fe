/*
 * Wraps a CertificateIssueDetail entity as a bindable view model whose properties read and write
 * straight through to the entity. A setter stores the value and calls AddConditionalIsDirty only
 * when it differs, and raises a change notification on every write while an entity is present.
 * ExpiryDateForm is a separate nullable copy of ExpiryDate held by the view model, not by the
 * entity. OnInitialised fills it once when the object is built, and later changes to either date
 * are not carried over to the other.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CertificateIssueDetailViewModel : BaseEntityWrapper<CertificateIssueDetail>
    {
        #region For Validation
        /// <summary>
        /// Backing field for ExpiryDateForm, which lives only in the view model and is never
        /// written to the entity.
        /// </summary>
        DateTime? _expiryDateForm;
        /// <summary>
        /// The setter goes through the base Set helper and does not touch Entity.ExpiryDate or call
        /// AddConditionalIsDirty, so edits here are not stored by this code.
        /// </summary>
        public DateTime? ExpiryDateForm
        {
            get
            {
                return _expiryDateForm;
            }
            set 
            {
                Set(() => ExpiryDateForm, ref _expiryDateForm, value);
            }
        }

        #endregion

        #region Partial Codes

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="CertificateIssueDetailViewModel"/> class.</summary>
        /// <param name="entity">The source CertificateIssueDetail.</param>
        public CertificateIssueDetailViewModel(CertificateIssueDetail entity, INavigationContext context)
             : this(entity, context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CertificateIssueDetailViewModel"/> class.</summary>
        /// <param name="entity">The source CertificateIssueDetail.</param>
        public CertificateIssueDetailViewModel(CertificateIssueDetail entity, INavigationContext context, bool isStartMarkingDirty)
             : base(entity, context, false, isStartMarkingDirty)
        {
            // An existing entity's ExpiryDate is copied into ExpiryDateForm here.
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the <see cref="CertificateIssueDetailViewModel"/> class.</summary>
        public CertificateIssueDetailViewModel(INavigationContext context)
             : this(context, true)
        {

        }

        /// <summary>Initializes a new instance of the <see cref="CertificateIssueDetailViewModel"/> class.</summary>
        public CertificateIssueDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
             : base(new CertificateIssueDetail(), context, true, isStartMarkingDirty)
        {
            // A freshly created CertificateIssueDetail starts with its ExpiryDate at its default
            // value, so ExpiryDateForm starts as null.
            OnInitialised();
        }

        /// <summary>Initializes a new instance of the <see cref="CertificateIssueDetailViewModel"/> class.</summary>
        public CertificateIssueDetailViewModel()
        {
        }

        /// <summary>
        /// Called only from the entity and context constructors. The parameterless constructor
        /// leaves ExpiryDateForm unset.
        /// </summary>
        private void OnInitialised()
        {
            // default(DateTime) is DateTime.MinValue and stands for "not set". If the stored
            // expiry has that value, or there is no entity and the getter returns the default, the
            // form gets null; any other date is copied as is.
            ExpiryDateForm = ExpiryDate == default(DateTime) ? null : ExpiryDate;
        }
        #endregion

        #region Properties

        /// <summary>
        /// These setters have no changing or changed hooks: they only compare, store, call
        /// AddConditionalIsDirty and notify.
        /// </summary>
        public string CertificateLogId
        {
            get
            {
                return Entity != null ? Entity.CertificateLogId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateLogId, value))
                    {
                        Entity.CertificateLogId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateLogId);
                }
            }
        }

        /// <summary>
        /// IssueDate is not nullable, so with no entity it reads as default(DateTime), not null.
        /// </summary>
        public DateTime IssueDate
        {
            get
            {
                return Entity != null ? Entity.IssueDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssueDate, value))
                    {
                        Entity.IssueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssueDate);
                }
            }
        }

        /// <summary>
        /// Writing ExpiryDate does not refresh ExpiryDateForm, because the copy is made only once
        /// in OnInitialised.
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                return Entity != null ? Entity.ExpiryDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime values are boxed and compared by value, so assigning the same date
                    // does not mark the wrapper dirty.
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiryDate);
                }
            }
        }

        public string IssuedBy
        {
            get
            {
                return Entity != null ? Entity.IssuedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IssuedBy, value))
                    {
                        Entity.IssuedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssuedBy);
                }
            }
        }

        public string Location
        {
            get
            {
                return Entity != null ? Entity.Location : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// UpdatedOn and UpdatedOnUTC are separate fields, and neither setter derives or changes
        /// the other.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public DateTime? UpdatedOnUTC
        {
            get
            {
                return Entity != null ? Entity.UpdatedOnUTC : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOnUTC, value))
                    {
                        Entity.UpdatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOnUTC);
                }
            }
        }

        public string UserRole
        {
            get
            {
                return Entity != null ? Entity.UserRole : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }

        /// <summary>
        /// Reads as false when there is no entity, which cannot be told apart from a stored false.
        /// </summary>
        public bool IsDocumentsAvailable
        {
            get
            {
                return Entity != null ? Entity.IsDocumentsAvailable : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDocumentsAvailable, value))
                    {
                        Entity.IsDocumentsAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDocumentsAvailable);
                }
            }
        }


        #endregion

        #region Validations

        #endregion

        #region Attachments

        #endregion

        #region Extra Codes

        #endregion

        #region Methods


        #endregion

        #region Life Cycle Methods

        #endregion

        #region Functionalities

        #endregion

        #region On Changed Methods

        #endregion

        #endregion
    }
}
