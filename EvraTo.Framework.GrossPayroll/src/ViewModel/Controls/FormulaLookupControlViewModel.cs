/*
 * A formula editor's view model that holds the formula text, validates it with bracket counts and
 * regular expression checks, and loads the operand names it can pick from. The owner supplies a
 * callback that receives the text each time it changes. The operand list starts empty and is
 * filled from the payroll service the first time the popup's open state changes. Cleanup releases
 * the list, and after that a popup change no longer triggers a load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Controls
{
    public class FormulaLookupControlViewModel : BaseViewModel
    {
        public Action<string> OnFormulaTextChanged;

        /// <summary>
        /// Stays empty until Refresh adds the service results, and becomes null after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<string> _operandList;
        public SpecialisedObservableCollection<string> OperandList
        {
            get
            {
                return _operandList;
            }
            set
            {
                Set(() => OperandList,
                    ref _operandList,
                    value);
            }
        }

        private bool _isPopupOpen;
        public bool IsPopupOpen
        {
            get
            {
                return _isPopupOpen;
            }
            set
            {
                // Only acts when Set reports an actual change. An empty but non-null list triggers
                // a fire-and-forget Refresh, so operands load lazily on the first toggle.
                if (Set(() => IsPopupOpen,
                    ref _isPopupOpen,
                    value))
                {
                    if (OperandList != null && !OperandList.Any())
                    {
                        _ = Refresh();
                    }
                }
            }
        }

        private string _formulaText;
        public string FormulaText
        {
            get
            {
                return _formulaText;
            }
            set
            {
                if(Set(() => FormulaText,
                    ref _formulaText,
                    value))
                {
                    // Passes the new text to the owner's callback only when the value really
                    // changed.
                    OnFormulaTextChanged.Invoke(value);
                }
            }
        }
        public FormulaLookupControlViewModel(INavigationContext navigationContext, Action<string> formulaTextChanged, string formulaTextValue) : base(navigationContext)
        {
            OnFormulaTextChanged = formulaTextChanged;
            // Writes the backing field rather than the property, so the owner's callback is not
            // called with the initial value during construction.
            _formulaText = formulaTextValue;
            RaisePropertyChanged(() => FormulaText);
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The list is created empty here, which is what lets the first IsPopupOpen change
            // trigger a load.
            OperandList = new SpecialisedObservableCollection<string>();
            AddValidation();
        }

        private void AddValidation()
        {
            AddPropertyValidation(() => FormulaText, () =>
            {
                // An empty string means FormulaText passes, and anything else is shown as the
                // validation error.
                return CheckValidFormula() ? string.Empty : $"{Messages.InvalidFormulaExpressionMessage}";
            });
        }

        public bool CheckValidFormula()
        {
            bool isValid = true;
            if (!string.IsNullOrWhiteSpace(FormulaText))
            {
                // First requires equal counts of '(' and ')', and later of '<' and '>', so "(<A>"
                // fails before any regex runs.
                isValid = FormulaText.Count(x => x == ')') == FormulaText.Count(x => x == '(');
                if (isValid)
                {
                    isValid = FormulaText.Count(x => x == '>') == FormulaText.Count(x => x == '<') & isValid;
                }

                if (isValid)
                {
                    var regEx1 = "(([>|)][<|(])|[\\*|\\/][\\*|\\/]+)|([(][)])|([<][>])" +
                                                                      "|([>][A-Z|[a-z]*[<])|([)][A-Z|[a-z]*[(])" +
                                                                      "|([(|)|<|>][A-Z|a-z]+[\\+|\\-|\\/|\\*])|([\\+|\\-|\\/|\\*][A-Z|a-z]+[(|)|<|>])" +
                                                                      "|([\\+][\\+]+)|([\\-][\\-]+)|([\\/][\\/]+)|([\\*][\\*]+)" +
                                                                      "|([\\+|\\-][\\/|\\*])|([<][A-Z|a-z][)])|([(][A-Z|a-z][>])" +
                                                                      "|([A-Z|a-z][\\*|\\+|\\-|\\/])|([\\*|\\+|\\-|\\/][A-Z|a-z])" +
                                                                      "|([<][A-Z|a-z]*[<])|([>][A-Z|a-z]*[>])|([(][A-Z|a-z]*[(])|([)][A-Z|a-z]*[)])" +
                                                                      "|([<][A-Z|a-z]+[(])|([(][A-Z|a-z]+[<])|([>][A-Z|a-z]+[)])|([)][A-Z|a-z]+[>])";
                    // Any single match of this pattern list of forbidden adjacent character
                    // sequences makes the formula invalid.
                    MatchCollection matches1 = Regex.Matches(FormulaText, regEx1);
                    if (matches1.Count > 0)
                    {
                        isValid = false;
                    }
                }
                if (isValid)
                {
                    var regEx2 = @"([<][A-Z|a-z|0-9]+[A-Z|a-z|0-9|\s]*[>])";
                    // Counts the angle-bracketed operand tokens that start with a letter or digit,
                    // such as <Basic>.
                    MatchCollection matches2 = Regex.Matches(FormulaText, regEx2);
                    if (matches2.Count > 0)
                    {
                        var regEx3 = @"([\+|\-][<|(|])";
                        MatchCollection matches3 = Regex.Matches(FormulaText, regEx3);
                        // For "<Basic>+<Bonus>" there are 2 tokens and 1 "+<" match, so 2 < 1 is
                        // false and the formula stays valid.
                        if (matches2.Count < matches3.Count)
                        {
                            isValid = false;
                        }

                        if (isValid)
                        {
                            var regEx4 = @"([\*|\/][<|(|])|(([\*|\/][\+|\-][<|(|]))";
                            MatchCollection matches4 = Regex.Matches(FormulaText, regEx4);
                            // For "<A>*<B>" there are 2 tokens and 1 "*<" match, so 2 <= 1 is
                            // false and the formula stays valid. For "*<A>" there is 1 token and 1
                            // match, so the formula is rejected.
                            if (matches2.Count <= matches4.Count)
                            {
                                isValid = false;
                            }
                        }

                        if (isValid)
                        {
                            var regEx5 = @"([\+|\-|\/|\*]$)";
                            // Rejects text that ends with an operator, such as "<A>+".
                            MatchCollection matches5 = Regex.Matches(FormulaText, regEx5);
                            if (matches5.Count > 0)
                            {
                                isValid = false;
                            }
                        }
                    }
                    else
                    {
                        // This branch only runs for non-blank text, so a formula with no
                        // angle-bracketed operand is always rejected here.
                        isValid = matches2.Count == 0 ? string.IsNullOrWhiteSpace(FormulaText) : true;
                    }
                }
            }
            return isValid;
        }

        public bool CheckValidSelectedItem()
        {
            // Returns true only when the operand list has a selection.
            return OperandList.SelectedItem == null ? false : true;
        }

        private void ClosePopup()
        {
            IsPopupOpen = false;
        }

        public async Task Refresh()
        {
            List<string> operands = null;
            // The busy flag is cleared in the finally block, so it is also reset when the request
            // is cancelled or throws.
            AddIsBusy();
            try
            {
                operands = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScaleFormulaItems(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled request leaves operands null, so nothing is added. Results are appended
            // to the list without clearing it first.
            if (operands != null)
            {
                OperandList.AddRange(operands);
            }
        }

        public void RaiseOnFormulaTextChanged()
        {
            // Lets the owner receive the current text again on demand, and it is skipped when no
            // callback was supplied.
            if (OnFormulaTextChanged != null)
            {
                OnFormulaTextChanged.Invoke(FormulaText);
            }
        }

        public override void Cleanup()
        {
            if (OperandList != null)
            {
                OperandList.Cleanup();
                // Nulling the list after its own cleanup stops a later IsPopupOpen change from
                // calling Refresh.
                OperandList = null;
            }
            base.Cleanup();
        }
    }
}
