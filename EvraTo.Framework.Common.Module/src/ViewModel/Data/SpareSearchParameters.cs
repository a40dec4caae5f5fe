/*
 * Holds the criteria for a spare part search and reports each real change to one subscriber
 * through the ExternalChanges delegate. Every criterion setter goes through the base Set and
 * raises the delegate only when Set reports that the value changed. The constructor first ties
 * IsInComponent to whether the component checkbox is shown, then registers a PartName rule that
 * depends on IsInComponent.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SpareSearchParameters : BaseViewModel
    {
        /// <summary>
        /// Starts as true, but the constructor immediately assigns IsComponentCheckboxVisible,
        /// which copies its value here, so the effective starting value is the constructor
        /// argument.
        /// </summary>
        private bool _isInComponent = true;

        /// <summary>
        /// Public delegate field, so assigning it replaces any earlier handler; it is still null
        /// while the constructor runs, so the setter calls made there notify nobody.
        /// </summary>
        public Action ExternalChanges;

        private string _partName;

        public string PartName
        {
            get { return _partName; }
            set
            {
                // Set returns true only when the value differs, so assigning the same text twice
                // raises ExternalChanges once.
                if (Set(() => PartName, ref _partName, value))
                {
                    RaiseExternalChanges();
                }
            }
        }

        private string _makerReference;

        public string MakerReference
        {
            get { return _makerReference; }
            set
            {
                if (Set(() => MakerReference, ref _makerReference, value))
                {
                    RaiseExternalChanges();
                }
            }
        }

        private string _drawingPosition;

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                if (Set(() => DrawingPosition, ref _drawingPosition, value))
                {
                    RaiseExternalChanges();
                }
            }
        }

        private string _plateSheetNumber;

        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set
            {
                if (Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
                {
                    RaiseExternalChanges();
                }
            }
        }

        public bool IsInComponent
        {
            get { return _isInComponent; }
            set
            {
                if (Set(() => IsInComponent, ref _isInComponent, value))
                {
                    RaiseExternalChanges();
                }
            }
        }

        private bool _isComponentCheckboxVisible;

        public bool IsComponentCheckboxVisible
        {
            get { return _isComponentCheckboxVisible; }
            set
            {
                // The result of Set is ignored, so IsInComponent follows every assignment: showing
                // the checkbox checks it and hiding it clears it.
                Set(() => IsComponentCheckboxVisible, ref _isComponentCheckboxVisible, value);
                // IsInComponent's own setter raises ExternalChanges when this actually changes it.
                IsInComponent = value;
            }
        }

        /// <summary>
        /// VM for SpareSearchParameters
        /// </summary>
        /// <param name="context">(Mandatory) View navigation context data object</param>
        /// <param name="isComponentCheckboxVisible">True/False based on whether the component checkbox needs to be displayed.</param>
        public SpareSearchParameters(INavigationContext context, bool isComponentCheckboxVisible)
            : base(context)
        {
            // Runs before CreateValidations, so the PartName rule is registered only after the
            // initial IsInComponent value is settled.
            IsComponentCheckboxVisible = isComponentCheckboxVisible;
            CreateValidations();
        }

        private void CreateValidations()
        {
            // The condition reduces to "not in component and PartName blank": with IsInComponent
            // false and PartName "  " the message is returned; with IsInComponent true any
            // PartName passes, and an empty string means no error.
            AddPropertyValidation(() => PartName, () => !((IsInComponent) || !string.IsNullOrWhiteSpace(PartName))
                                                        ? "Part name cannot be blank."
                                                        : string.Empty);
        }

        private void RaiseExternalChanges()
        {
            // Without a subscriber, changes are silently ignored.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
    }
}
