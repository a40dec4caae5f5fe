/*
 * Shows error descriptions for a selected set of crew cells in a details pane, switching between a
 * hint text and a list. The runtime constructor starts in the hint state. Refresh switches to the
 * list state and appends the entity's items to ErrorDescriptionList. Reset empties that list, and
 * Cleanup releases it and then the base class. Every path that sets IsDefaultMessage and
 * IsErrorDescription sets them to opposite values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class ErrorDescriptionViewModel :
        BaseDetailsViewModel<CrewErrorsCollectionViewModel>
    {
        #region Fields

        /// <summary>
        /// Null until the first Refresh or the design-time constructor; Refresh creates it on
        /// demand and Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<CrewErrorsViewModel> _errorDescriptionList;
        private string _defaultMessage;
        private bool _isDefaultMessage;
        private bool _isErrorDescription;

        #endregion Fields

        #region Properties

        public SpecialisedObservableCollection<CrewErrorsViewModel> ErrorDescriptionList
        {
            get { return _errorDescriptionList; }
            set
            {
                Set(() => ErrorDescriptionList, ref _errorDescriptionList, value);
            }
        }

        public string DefaultMessage
        {
            get { return _defaultMessage; }
            set
            {
                Set(() => DefaultMessage, ref _defaultMessage, value);
            }
        }

        public bool IsDefaultMessage
        {
            get { return _isDefaultMessage; }
            set
            {
                Set(() => IsDefaultMessage, ref _isDefaultMessage, value);
            }
        }

        public bool IsErrorDescription
        {
            get { return _isErrorDescription; }
            set
            {
                Set(() => IsErrorDescription, ref _isErrorDescription, value);
            }
        }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// The pane starts with the hint text and no list, so a view bound to the two flags shows
        /// only DefaultMessage until Refresh runs.
        /// </summary>
        public ErrorDescriptionViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
            IsDefaultMessage = true;
            IsErrorDescription = false;
            DefaultMessage = @"Click on warning icon to get more information.";
        }

        /// <summary>
        /// Outside design mode this constructor sets nothing, so both flags stay false and the list
        /// and message stay null.
        /// </summary>
        public ErrorDescriptionViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsDefaultMessage = false;
                DefaultMessage = @"Click on warning icon to get more information.";
                IsErrorDescription = true;
                ErrorDescriptionList = new SpecialisedObservableCollection<CrewErrorsViewModel>();
                ErrorDescriptionList.Add(new CrewErrorsViewModel()
                {
                    TimeSpan = new TimeSpan(13, 0, 0),
                    ErrorDescription =
                        "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours"
                });

                ErrorDescriptionList.Add(new CrewErrorsViewModel()
                {
                    TimeSpan = new TimeSpan(13, 30, 0),
                    ErrorDescription =
                        "The seafarer has not received the minimum required continuous rest period of 6 hours in the past 24 hours"
                });
            }
        }

        #endregion Constructor

        /// <summary>
        /// Switches to the list state and appends the entity's items without clearing, so two
        /// Refresh calls with no Reset between them show both sets. A null or empty entity still
        /// flips the flags, leaving an empty list visible. The returned task is already completed.
        /// </summary>
        protected override Task Refresh(CrewErrorsCollectionViewModel entity, CancellationToken token)
        {
            IsDefaultMessage = false;
            IsErrorDescription = true;
            if (ErrorDescriptionList == null)
            {
                ErrorDescriptionList = new SpecialisedObservableCollection<CrewErrorsViewModel>();
            }
            if (entity != null && entity.Any())
            {
                ErrorDescriptionList.AddRange(entity);
            }
            return Task.FromResult(entity);
        }

        /// <summary>
        /// CleanupItems runs before Clear so the items are released while the collection still
        /// holds them; the two flags are left unchanged.
        /// </summary>
        protected override void Reset()
        {
            if (ErrorDescriptionList != null)
            {
                ErrorDescriptionList.CleanupItems();
                ErrorDescriptionList.Clear();
            }
        }

        /// <summary>
        /// Releases the collection before base.Cleanup and drops the reference, so a later Refresh
        /// would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (ErrorDescriptionList != null)
            {
                ErrorDescriptionList.Cleanup();
                ErrorDescriptionList = null;
            }
            base.Cleanup();
        }
    }
}
