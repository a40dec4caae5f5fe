// Stand-in for the DevExpress MVVM library's null-propagating helpers (With, Return, Do).
using System;

namespace DevExpress.Mvvm.Native
{
    public static class MayBe
    {
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class where TR : class
        {
            return input == null ? null : evaluator(input);
        }

        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback) where TI : class
        {
            return input != null ? evaluator(input) : (fallback != null ? fallback() : default(TR));
        }

        public static TI Do<TI>(this TI input, Action<TI> action) where TI : class
        {
            if (input != null)
                action(input);
            return input;
        }
    }
}
