using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Extensions
{
    /// <summary>
    /// Small conversions and helpers over framework types.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Converts <paramref name="value"/> to an int; 0 when it is null or not a number.
        /// </summary>
        public static int ToInt(object value)
        {
            if (value == null)
            {
                return 0;
            }

            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0;
        }

        /// <summary>
        /// Adds the validation rule of the property the expression names.
        /// </summary>
        public static void Add<TProperty>(this IDictionary<string, Func<string>> rules, Expression<Func<TProperty>> property, Func<string> rule)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            rules.Add(((MemberExpression)body).Member.Name, rule);
        }

        /// <summary>
        /// The flag's value; false when it has none.
        /// </summary>
        public static bool ToSafeBool(this bool? value)
        {
            return value ?? false;
        }

        /// <summary>
        /// Parses the text as an int; null when it is not one.
        /// </summary>
        public static int? ToIntSafe(this string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : null;
        }

        /// <summary>
        /// Parses the text as an int; null when it is not one.
        /// </summary>
        public static int? ToInt(this string value)
        {
            return value.ToIntSafe();
        }

        /// <summary>
        /// Parses the text as a decimal; null when it is not one.
        /// </summary>
        public static decimal? ToDecimal(this string value)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : null;
        }

        /// <summary>
        /// Parses the text as a date; null when it is not one.
        /// </summary>
        public static DateTime? ToDateTime(this string value)
        {
            return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var result) ? result : null;
        }

        /// <summary>
        /// Gets the value stored under <paramref name="key"/>, or null.
        /// </summary>
        public static string TryGetValueCustom(this Dictionary<string, string> dictionary, string key)
        {
            if (dictionary == null || key == null)
            {
                return null;
            }

            return dictionary.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>
        /// Copies the list and its items (through JSON), so that changing the copy leaves the original alone.
        /// </summary>
        public static List<T> GetClone<T>(this List<T> list)
        {
            if (list == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<List<T>>(JsonConvert.SerializeObject(list));
        }

        /// <summary>
        /// Copies one object (through JSON), so that changing the copy leaves the original alone.
        /// </summary>
        public static T GetClone<T>(this T source) where T : class
        {
            if (source == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
        }

        /// <summary>
        /// Copies <paramref name="source"/> into a new <typeparamref name="TTarget"/> (through JSON), so that
        /// the properties the two types share by name carry over and the others keep their defaults.
        /// </summary>
        public static TTarget GetMappedEntity<TSource, TTarget>(this TSource source) where TTarget : class
        {
            if (source == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<TTarget>(JsonConvert.SerializeObject(source));
        }

        /// <summary>
        /// Reads the public property <paramref name="propertyName"/> of <paramref name="source"/>.
        /// </summary>
        public static T GetPropValue<T>(this object source, string propertyName)
        {
            var property = source?.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            var value = property?.GetValue(source);
            return value is T typed ? typed : default(T);
        }

        /// <summary>
        /// Adds every item of <paramref name="items"/>.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Removes the items <paramref name="match"/> accepts and returns how many were removed.
        /// </summary>
        public static int RemoveAll<T>(this IList<T> list, Predicate<T> match)
        {
            var removed = 0;
            for (var i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                    removed++;
                }
            }

            return removed;
        }

        /// <summary>
        /// Joins the texts with <paramref name="separator"/>.
        /// </summary>
        public static string JoinStrings(this IEnumerable<string> values, string separator)
        {
            return values == null ? string.Empty : string.Join(separator, values);
        }

        /// <summary>
        /// Formats the string with the given values in the current culture, e.g. "Add {0}" with
        /// "Crew Members" gives "Add Crew Members".
        /// </summary>
        public static string CustomFormat(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Whether the value is of a numeric type (an integer, floating-point or decimal number).
        /// </summary>
        public static bool IsNumericType(this object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value.IsDecimalNumericType();
        }

        /// <summary>
        /// Whether the value is a floating-point or decimal number (float, double or decimal).
        /// </summary>
        public static bool IsDecimalNumericType(this object value)
        {
            return value is float || value is double || value is decimal;
        }

        /// <summary>
        /// The same date and time with an unspecified kind (neither local nor UTC).
        /// </summary>
        public static DateTime WithoutKind(this DateTime value)
        {
            return DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// The date of the first day of the week that contains <paramref name="value"/>.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime value, DayOfWeek startOfWeek)
        {
            var difference = (7 + (value.DayOfWeek - startOfWeek)) % 7;
            return value.AddDays(-difference).Date;
        }

        /// <summary>
        /// Awaits the task, treating its cancellation as completion.
        /// </summary>
        public static async Task WithCatchCancellation(this Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // A cancelled load is not an error.
            }
        }

        /// <summary>
        /// Awaits the task, treating its cancellation as completion with the default result.
        /// </summary>
        public static async Task<T> WithCatchCancellation<T>(this Task<T> task)
        {
            try
            {
                return await task.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // A cancelled load is not an error; it yields no result.
                return default(T);
            }
        }

        /// <summary>
        /// Awaits the task until it ends or the token is cancelled, whichever comes first; a
        /// cancelled token throws OperationCanceledException and leaves the task running.
        /// </summary>
        public static async Task<T> WithWaitCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var cancelled = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                if (task != await Task.WhenAny(task, cancelled.Task).ConfigureAwait(false))
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }

            return await task.ConfigureAwait(false);
        }

        /// <summary>
        /// Lets the task run without awaiting it; its failure is observed so it cannot end the process.
        /// </summary>
        public static void RunAndForget(this Task task)
        {
            task?.ContinueWith(t => GC.KeepAlive(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Lets the task run without awaiting it; a failure goes to <paramref name="onException"/>.
        /// </summary>
        public static async void FireAndForgetSafeAsync(this Task task, Action<Exception> onException = null)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                onException?.Invoke(ex);
            }
        }
    

        /// <summary>
        /// Lets the task run without awaiting it; a failure goes to the error handler.
        /// </summary>
        public static void FireAndForgetSafeAsync(this Task task, EvraTo.Framework.Common.Services.IErrorHandlingService errorHandler)
        {
            task.FireAndForgetSafeAsync(errorHandler == null ? null : errorHandler.HandleError);
        }
    }
}
