/*
 * Wraps an AttributeGroupDetail entity so it can be edited and saved. Each bound property reads
 * through to Entity and, on a real change, writes back, calls AddConditionalIsDirty and raises the
 * change notification. The constructors that take a navigation context register the blank-name
 * rule through OnInitialised. ExecuteSave sends the entity to
 * SSCrewingAPI.SaveAttributeGroupDetail between AddIsBusy and RemoveIsBusy. It turns a cancelled
 * or empty result into a warning alert and a null return.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class AttributeGroupDetailViewModel : BaseEntityWrapper<AttributeGroupDetail>
    {
        /// <summary>
        /// Plain auto-property: it is not stored in Entity, does not call AddConditionalIsDirty and
        /// raises no change notification.
        /// </summary>
        public bool? IsActiveAttributeTypeSelected { get; set; }
        private void CreateValidationRules()
        {
            // A name that is null, empty or only whitespace yields the message; any other name
            // yields string.Empty.
            AddPropertyValidation(() => AttributeGroupName, () =>
            {
                if (string.IsNullOrWhiteSpace(AttributeGroupName))
                {
                    return "Name cannot be blank";
                }
                return string.Empty;
            });
        }

        protected override string GetSuccessSaveMessage(AttributeGroupDetail entity)
        {
            return "Attribute type has been saved successfully";
        }

        protected override async Task<UpdateResponse<AttributeGroupDetail>> ExecuteSave(AttributeGroupDetail entity, CancellationToken token)
        {
            // Stays null when the call is cancelled, which sends the flow into the warning branch
            // below.
            UpdateResponse<AttributeGroupDetail> result = null;
            // AddIsBusy is called before the try and RemoveIsBusy in finally, so the two stay
            // paired whether the save completes, is cancelled or throws.
            AddIsBusy();

            try
            {
                // Only OperationCanceledException is swallowed; any other exception propagates to
                // the caller after RemoveIsBusy has run.
                result = await VMService.DataService.SSCrewingAPI.SaveAttributeGroupDetail(entity, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A missing response and a response whose Result is null both count as failure: the
            // user gets a warning and the caller gets null instead of the response.
            if (result == null || result.Result == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save attribute type details");
                return null;
            }
            return result;


        }

        /// <summary>
        /// The identifier and name setters follow one pattern. With no Entity the setter does
        /// nothing, not even notify. An equal value notifies without calling AddConditionalIsDirty.
        /// A different value is stored, then AddConditionalIsDirty is called, then the notification
        /// is raised.
        /// </summary>
        public string AttributeGroupId
        {

            get
            {
                return Entity?.AttributeGroupId;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeGroupId, value))
                    {
                        Entity.AttributeGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeGroupId);
                }

            }
        }


        public string AttributeGroupName
        {

            get
            {
                return Entity?.AttributeGroupName;
            }
            set
            {
                if (Entity != null)
                {

                    if (!object.Equals(Entity.AttributeGroupName, value))
                    {
                        Entity.AttributeGroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeGroupName);
                }

            }
        }


        public bool IsForOptimiser
        {

            get
            {
                // With no Entity the flag reads as false.
                return Entity?.IsForOptimiser ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsForOptimiser.Equals(value))
                    {
                        Entity.IsForOptimiser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForOptimiser);
                }

            }
        }


        public bool IsActive
        {

            get
            {
                return Entity?.IsActive ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {

                    if (!Entity.IsActive.Equals(value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }

            }
        }



        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true; the base receives false
        /// as its third argument, whereas the new-item constructor below passes true.
        /// </summary>
        public AttributeGroupDetailViewModel(AttributeGroupDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public AttributeGroupDetailViewModel(AttributeGroupDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AttributeGroupDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public AttributeGroupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AttributeGroupDetail(), context, true, isStartMarkingDirty, true) // To use when creating a new item
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so an instance built this way has no validation rules.
        /// </summary>
        public AttributeGroupDetailViewModel()
        {
        } // To use at DESIGN-TIME and not at run-time

        private void OnInitialised()
        {
            CreateValidationRules();
        }
    }

}
