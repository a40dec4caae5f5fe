/*
 * Wraps a CrewMidTermReviewRequest entity so a view can edit one mid-term review request. Every
 * property reads from the entity. Its setter writes only when an entity exists, marks the wrapper
 * dirty only on a real change, and raises PropertyChanged even for an equal value.
 * CreateValidations registers rules for ReviewDate and Notes through AddPropertyValidation. Each
 * rule is a lambda that reads the current property value whenever it is invoked and returns either
 * an error text or an empty string.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMidTermReviewRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.AppraisalManagement.CrewMidTermReviewRequest>
    {
        #region Entity wrapper properties

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares their contents, so assigning an equal
                    // but separate string does not mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string CmrId
        {
            get => Entity?.CmrId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmrId, value))
                    {
                        Entity.CmrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmrId);
                }
            }
        }

        public string SetIdReviewee
        {
            get => Entity?.SetIdReviewee;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetIdReviewee, value))
                    {
                        Entity.SetIdReviewee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetIdReviewee);
                }
            }
        }
        public string Notes
        {
            get => Entity?.Notes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public DateTime? ReviewDate
        {
            get => Entity?.ReviewDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewDate, value))
                    {
                        Entity.ReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewDate);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no entity; setting it goes through the same dirty tracking
        /// as every other field, with no extra side effect.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion

        /// <summary>
        /// The base receives a new empty CrewMidTermReviewRequest, so ReviewDate and Notes both
        /// fail validation until they are filled in.
        /// </summary>
        public CrewMidTermReviewRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewMidTermReviewRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Neither rule depends on any other state, so both apply at all times, unlike rules gated
        /// by a selection flag.
        /// </summary>
        private void CreateValidations()
        {
            // The rule is passed as a lambda, so it reads ReviewDate each time it is invoked
            // rather than the value at registration.
            AddPropertyValidation(() => ReviewDate, () =>
            {
                // An empty string is returned when the value is valid; the cash advance
                // validations return null in the same case.
                var errMsg = string.Empty;

                // Only presence is checked; any date, past or future, passes.
                if (!ReviewDate.HasValue)
                {
                    // This text comes from the shared Messages class, while the Notes rule uses an
                    // inline string.
                    return Messages.ReviewDateBlankMessage;
                }

                return errMsg;
            });

            AddPropertyValidation(() => Notes, () =>
            {
                var errMsg = string.Empty;

                // A note made only of whitespace counts as blank.
                if (string.IsNullOrWhiteSpace(Notes))
                {
                    // For example "  " fails and " ok " passes; the value is checked but not
                    // trimmed, so the surrounding spaces stay in the entity.
                    return $"Notes cannot be blank.";
                }

                // An empty string here means there is no error for this property.
                return errMsg;
            });
        }
    }
}
