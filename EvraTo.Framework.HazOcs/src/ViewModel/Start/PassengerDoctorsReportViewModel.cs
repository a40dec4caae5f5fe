/*
 * Wraps a PassengerDoctorsReport entity so that the view can edit and save it. Both constructors
 * hand the entity to BaseEntityWrapper: the first passes a new, empty report with true as the
 * third argument, and the second passes the caller's report with false. Every property getter
 * reads from the wrapped entity and falls back to the type default when there is no entity. Every
 * setter writes through to the entity, calls AddConditionalIsDirty only when the stored value
 * really differs, and raises PropertyChanged even when it does not. ExecuteSave provides the save
 * call, passing the entity and token to VesselHazoccService.SavePassengerDoctorsReport and
 * returning its UpdateResponse.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Edits the doctor's report of a passenger accident or illness. Each setter writes straight
    /// to the wrapped entity and marks the wrapper dirty only when the value actually changes.
    /// </summary>
    public class PassengerDoctorsReportViewModel : BaseEntityWrapper<PassengerDoctorsReport>
    {
        #region Constructor

        /// <summary>
        /// Starts from a new, empty PassengerDoctorsReport. Apart from the entity, the only
        /// difference from the other constructor is the third base argument, which is true here.
        /// </summary>
        public PassengerDoctorsReportViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new PassengerDoctorsReport(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Wraps a report the caller already holds. isStartMarkingDirty is passed to the base
        /// unchanged and defaults to true.
        /// </summary>
        public PassengerDoctorsReportViewModel(PassengerDoctorsReport entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        #region Properties

        public bool IsFirstAidAdministered
        {
            // With no entity the getter returns false instead of throwing, so bindings stay valid
            // while Entity is null.
            get { return Entity != null ? Entity.IsFirstAidAdministered : default(bool); }
            set
            {
                // When Entity is null the setter does nothing: the value is dropped and no change
                // notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares the two boxed bools by value. Assigning the current
                    // value again skips AddConditionalIsDirty, but the notification below still
                    // fires.
                    if (!object.Equals(Entity.IsFirstAidAdministered, value))
                    {
                        Entity.IsFirstAidAdministered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsFirstAidAdministered);
                }
            }
        }

        public string FirstAidAdministeredBy
        {
            // The string default is null, so bindings see null until an entity exists.
            get { return Entity != null ? Entity.FirstAidAdministeredBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null leaves
                    // the dirty state alone. An empty string and null count as different, so
                    // switching between "" and null marks the wrapper dirty.
                    if (!object.Equals(Entity.FirstAidAdministeredBy, value))
                    {
                        Entity.FirstAidAdministeredBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstAidAdministeredBy);
                }
            }
        }

        public string FirstAidAdministeredByCrwIdTp
        {
            get { return Entity != null ? Entity.FirstAidAdministeredByCrwIdTp : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstAidAdministeredByCrwIdTp, value))
                    {
                        // The remaining properties repeat this write-through pattern. Only the
                        // entity member they read and write differs.
                        Entity.FirstAidAdministeredByCrwIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstAidAdministeredByCrwIdTp);
                }
            }
        }

        public string FirstAidAdministeredByForename
        {
            get { return Entity != null ? Entity.FirstAidAdministeredByForename : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstAidAdministeredByForename, value))
                    {
                        Entity.FirstAidAdministeredByForename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstAidAdministeredByForename);
                }
            }
        }

        public string FirstAidAdministeredBySurname
        {
            get { return Entity != null ? Entity.FirstAidAdministeredBySurname : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstAidAdministeredBySurname, value))
                    {
                        Entity.FirstAidAdministeredBySurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstAidAdministeredBySurname);
                }
            }
        }

        public bool IsResuscitationEquipmentAvailable
        {
            get { return Entity != null ? Entity.IsResuscitationEquipmentAvailable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsResuscitationEquipmentAvailable, value))
                    {
                        Entity.IsResuscitationEquipmentAvailable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsResuscitationEquipmentAvailable);
                }
            }
        }

        public bool HasConsumedDrugOrAlcohol
        {
            get { return Entity != null ? Entity.HasConsumedDrugOrAlcohol : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasConsumedDrugOrAlcohol, value))
                    {
                        Entity.HasConsumedDrugOrAlcohol = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasConsumedDrugOrAlcohol);
                }
            }
        }

        public bool HasSpectacle
        {
            get { return Entity != null ? Entity.HasSpectacle : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasSpectacle, value))
                    {
                        Entity.HasSpectacle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasSpectacle);
                }
            }
        }

        #endregion

        protected override async Task<UpdateResponse<PassengerDoctorsReport>> ExecuteSave(PassengerDoctorsReport entity, CancellationToken token)
        {
            // The entity parameter is saved, not the Entity property, so whatever the caller
            // passes in is what gets persisted. The token is forwarded so the service call can be
            // cancelled.
            return await VMService.DataService.VesselHazoccService.SavePassengerDoctorsReport(entity, token);
        }
    }
}
