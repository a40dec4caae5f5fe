/*
 * Wraps a JSA library job entity for editing. Its job, reason, detail, system-area,
 * passenger-area, reference, active, critical and deleted fields are exposed as change-notifying
 * properties that write through to the entity and mark it dirty only on a real change. At
 * construction it reads the entity's attribute list and copies the communication-protocol
 * attribute into two properties that live only on the view model. CreateValidations registers
 * blank-text rules for name, reason and detail. Cleanup tears down the child collections the class
 * holds, such as task breakdowns, safety precautions, work activities, linked e-permits and vessel
 * types.
 */
using System.Linq;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JsaLibraryJobDetailViewModel:BaseEntityWrapper<JsaLibraryJobDetail>
    {

        #region Fields

        /// <summary>
        /// These collections hold child view models or details, and Cleanup releases each one
        /// before the base cleanup runs.
        /// </summary>
        private SpecialisedObservableCollection<JSALibraryAttributeDetail> _safetyPrecautionList;
        private JSALibraryAttributeDetail _otherSafetyPrecaution;
        private SpecialisedObservableCollection<JSALibraryTaskBreakdownDetailViewModel> _taskBreakdownList;
        private SpecialisedObservableCollection<Framework.Common.Module.ViewModel.CommonMaintainerRA.MaintainerHazardDetailViewModel> _workActivityList;
        private SpecialisedObservableCollection<Framework.Common.Module.ViewModel.EPermitMaintainer.LinkedEPermitMaintainerDetailResponseViewModel> _ePermitsList;

        private int _hazardCount;
        private bool _otherSafetyAvailable;
        private bool _isInEditMode;
        private bool _isInViewMode;
        private string _communicationProtocolId;
        private string _communicationProtocol;
        private int _permitCount;
        private SpecialisedObservableCollection<VesselTypesViewModel> _vesselTypes;

        #endregion

        #region Validations

        /// <summary>
        /// Registers three rules with the base wrapper. Each rule returns an error message when its
        /// text is null, empty or only whitespace, and an empty string when the value is
        /// acceptable. For example, a JobName of "   " yields "Job name cannot be blank."
        /// </summary>
        public void CreateValidations()
        {

            AddPropertyValidation(()=> JobName, () => string.IsNullOrWhiteSpace(JobName) ? "Job name cannot be blank." : string.Empty);
            AddPropertyValidation(() => JobReason, () => string.IsNullOrWhiteSpace(JobReason) ? "Reason cannot be blank." : string.Empty);
            AddPropertyValidation(() => JobDetail, () => string.IsNullOrWhiteSpace(JobDetail) ? "Details cannot be blank." : string.Empty);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Each non-null collection gets its own Cleanup call first, and then its field is cleared
        /// so the wrapper drops the reference. base.Cleanup runs last, after all child collections
        /// are released.
        /// </summary>
        public override void Cleanup()
        {
            if (_workActivityList != null)
            {
                _workActivityList.Cleanup();
                _workActivityList = null;
            }

            // Goes through the property setter rather than the field, so clearing it also raises
            // PropertyChanged for OtherSafetyPrecaution.
            if (OtherSafetyPrecaution != null)
            {
                OtherSafetyPrecaution = null;
            }

            if (_safetyPrecautionList != null)
            {
                _safetyPrecautionList.Cleanup();
                _safetyPrecautionList = null;
            }

            if (_ePermitsList != null)
            {
                _ePermitsList.Cleanup();
                _ePermitsList = null;
            }

            if (_taskBreakdownList != null)
            {
                _taskBreakdownList.Cleanup();
                _taskBreakdownList = null;
            }

            if (_vesselTypes != null)
            {
                _vesselTypes.Cleanup();
                _vesselTypes = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The getter returns null with no entity. The setter does nothing while the entity is
        /// null. PropertyChanged is raised on every write to a present entity, even when the value
        /// is unchanged, but AddConditionalIsDirty runs only when Equals finds a difference.
        /// </summary>
        public string JobId
        {
            get { return Entity == null ? null : Entity.JobId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobReason
        {
            get { return Entity == null ? null : Entity.JobReason; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobReason, value))
                    {
                        Entity.JobReason = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobReason);
                }
            }
        }

        public string JobDetail
        {
            get { return Entity == null ? null : Entity.JobDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDetail, value))
                    {
                        Entity.JobDetail = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDetail);
                }
            }
        }

        /// <summary>
        /// Boolean flags in this class fall back to false when no entity is wrapped, so an unloaded
        /// job reads as inactive, not critical and not deleted.
        /// </summary>
        public bool IsActive
        {
            get { return Entity == null ? false : Entity.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string SystemAreaId
        {
            get { return Entity == null ? null : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaName
        {
            get { return Entity == null ? null : Entity.SystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }


        /// <summary>
        /// JobRefNo follows the same write-through and conditional-dirty rule as the other
        /// entity-backed properties.
        /// </summary>
        public string JobRefNo
        {
            get
            {
                return Entity == null ? null : Entity.JobRefNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobRefNo, value))
                    {
                        Entity.JobRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobRefNo);
                }
            }
        }

        public bool IsCritical
        {
            get { return Entity == null ? false : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// The passenger system-area pair is stored separately from SystemAreaId and SystemAreaName
        /// on the entity. Each is written and marked dirty independently.
        /// </summary>
        public string PassengerSystemAreaId
        {
            get { return Entity == null ? null : Entity.PassengerSystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassengerSystemAreaId, value))
                    {
                        Entity.PassengerSystemAreaId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassengerSystemAreaId);
                }
            }
        }

        public string PassengerSystemAreaName
        {
            get { return Entity == null ? null : Entity.PassengerSystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassengerSystemAreaName, value))
                    {
                        Entity.PassengerSystemAreaName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassengerSystemAreaName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Dereferences Entity directly, so it needs the constructor to have been given an entity.
        /// The match compares each attribute's AttributeType with the description text of the
        /// CommunicationProtocol lookup code.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity.AttributeList != null && Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.CommunicationProtocol)))
            {
                // Takes the first matching attribute. If the list holds several, only the first
                // one's JslId and Other are used.
                var communicationProtocolAttribute = Entity.AttributeList.FirstOrDefault(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.CommunicationProtocol));
                if (communicationProtocolAttribute != null)
                {
                    // These assignments go through the view-model-only setters, so they raise
                    // PropertyChanged but do not touch the entity or its dirty state. With no
                    // match, both values stay null.
                    CommunicationProtocolId = communicationProtocolAttribute.JslId;
                    CommunicationProtocol = communicationProtocolAttribute.Other;
                }
            }
        }

        /// <summary>
        /// Held only in this view model, not on the entity. Setting it raises PropertyChanged
        /// without any dirty marking or equality check.
        /// </summary>
        public JSALibraryAttributeDetail OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecaution; }
            set
            {
                _otherSafetyPrecaution = value;
                RaisePropertyChanged(() => OtherSafetyPrecaution);
            }
        }

        /// <summary>
        /// Filled from the matching attribute's JslId by OnInitialised. Later writes are not copied
        /// back to the entity's attribute list.
        /// </summary>
        public string CommunicationProtocolId
        {
            get { return _communicationProtocolId; }
            set
            {
                _communicationProtocolId = value;
                RaisePropertyChanged(() => CommunicationProtocolId);
            }
        }

        public string CommunicationProtocol
        {
            get { return _communicationProtocol; }
            set
            {
                _communicationProtocol = value;
                RaisePropertyChanged(() => CommunicationProtocol);
            }
        }

        /// <summary>
        /// OnInitialised runs after the base constructor, so the entity is already wrapped when the
        /// attribute list is read.
        /// </summary>
        public JsaLibraryJobDetailViewModel(JsaLibraryJobDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
