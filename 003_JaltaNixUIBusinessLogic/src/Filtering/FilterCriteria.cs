using System;
using System.Collections.Generic;
using System.Linq;

namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Consultable view over ALL of the active filter criteria, so that callers can
    /// produce a description of the current filter or read single criteria by key.
    /// </summary>
    public class FilterCriteria
    {
        /// <summary>
        /// This single shared empty list is returned by Codes for every absent key, so callers must
        /// treat the result as read-only. Mutating it through a cast would leak into every other
        /// caller's result.
        /// </summary>
        private static readonly IReadOnlyList<string> EmptyCodes = new List<string>();

        /// <summary>
        /// Lookups are case-sensitive and ordinal, because the dictionary is built with the default
        /// string comparer.
        /// </summary>
        private readonly Dictionary<string, FilterCriterion> byKey;

        /// <summary>Builds the view over the supplied criteria.</summary>
        /// <param name="criteria">Active criteria, in panel order.</param>
        public FilterCriteria(IEnumerable<FilterCriterion> criteria)
        {
            // The criteria are copied into a list once, so a lazy sequence is enumerated only a
            // single time. Later changes to the caller's source do not change this view.
            All = criteria.ToList();
            // ToDictionary throws ArgumentException when two criteria share a key, and also when a
            // key is null, so keys must be unique and non-null. All keeps panel order for
            // Describe, while byKey only serves the lookups.
            byKey = All.ToDictionary(c => c.Key);
        }

        /// <summary>Every active criterion, in panel order.</summary>
        public IReadOnlyList<FilterCriterion> All { get; }

        /// <summary>How many criteria are active.</summary>
        public int Count => All.Count;

        /// <summary>The keyed criterion, or null when absent.</summary>
        public FilterCriterion Find(string key) => byKey.GetValueOrDefault(key);

        /// <summary>Whether a criterion with that key is part of this view.</summary>
        /// <param name="key">Criterion key.</param>
        public bool Has(string key) => byKey.ContainsKey(key);

        /// <summary>Comparison mode of a keyed criterion, or the fallback when absent.</summary>
        /// <param name="key">Criterion key.</param>
        /// <param name="fallback">Returned when the criterion is absent.</param>
        public FilterOperator OperatorOf(string key, FilterOperator fallback) =>
            byKey.TryGetValue(key, out FilterCriterion c) ? c.Operator : fallback;

        /// <summary>Selected codes of a keyed criterion, or empty when absent.</summary>
        /// <param name="key">Criterion key.</param>
        public IReadOnlyList<string> Codes(string key) =>
            byKey.TryGetValue(key, out FilterCriterion c) ? c.Codes : EmptyCodes;

        /// <summary>Text of a keyed criterion, or null when absent.</summary>
        /// <param name="key">Criterion key.</param>
        public string Text(string key) => byKey.TryGetValue(key, out FilterCriterion c) ? c.Value as string : null;

        /// <summary>Generic value of a keyed criterion, or default when absent or of another type.</summary>
        /// <typeparam name="T">Expected value type.</typeparam>
        /// <param name="key">Criterion key.</param>
        public T Value<T>(string key) =>
            byKey.TryGetValue(key, out FilterCriterion c) && c.Value is T v ? v : default;

        /// <summary>Whether a boolean criterion is true; false when absent or unchecked.</summary>
        /// <param name="key">Criterion key.</param>
        public bool Flag(string key) =>
            byKey.TryGetValue(key, out FilterCriterion c) && c.Value is bool b && b;

        /// <summary>From/To of a date-range criterion, or nulls when absent.</summary>
        /// <param name="key">Criterion key.</param>
        public (DateOnly? From, DateOnly? To) Range(string key) =>
            byKey.TryGetValue(key, out FilterCriterion c) && c.Value is DateRangeValue r ? (r.From, r.To) : (null, null);

        /// <summary>From/To of a numeric-range criterion, or nulls when absent.</summary>
        /// <param name="key">Criterion key.</param>
        public (decimal? From, decimal? To) NumberRange(string key) =>
            byKey.TryGetValue(key, out FilterCriterion c) && c.Value is NumberRangeValue r ? (r.From, r.To) : (null, null);

        /// <summary>Full description sentence joining every criterion.</summary>
        public string Describe() =>
            string.Join("   |   ", All.Select(c => c.Description));

        /// <summary>Description sentence of one criterion, or the fallback when absent.</summary>
        /// <param name="key">Criterion key.</param>
        /// <param name="whenEmpty">Text used when the criterion is absent.</param>
        public string DescribeOf(string key, string whenEmpty = "Todos...") =>
            byKey.TryGetValue(key, out FilterCriterion c) ? c.Description : whenEmpty;

        /// <summary>Display value of one criterion, or the fallback when absent.</summary>
        /// <param name="key">Criterion key.</param>
        /// <param name="whenEmpty">Text used when the criterion is absent.</param>
        public string ValueOf(string key, string whenEmpty = "Todos...") =>
            byKey.TryGetValue(key, out FilterCriterion c) ? c.ValueText : whenEmpty;

        /// <summary>Detail display value of one criterion, or the fallback when absent.</summary>
        /// <param name="key">Criterion key.</param>
        /// <param name="whenEmpty">Text used when the criterion is absent.</param>
        public string DetailOf(string key, string whenEmpty = "Todos...") =>
            byKey.TryGetValue(key, out FilterCriterion c) ? c.DetailText : whenEmpty;
    }
}
