/*
 * Turns Entity Framework change-tracker entries into text for a change history. Primary keys and
 * property values are written as "Name=value" pairs joined by ", ". The single-entry overloads
 * compare an entry's original values with its own current values. The two-entry overloads compare
 * the original values of two entries: the other entry supplies the "before" values and the first
 * entry's current values are the "new" ones. Every formatting method returns an empty string
 * instead of throwing.
 */
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Npgsql;
using System;
using System.Data;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using System.Diagnostics;

namespace JaltaNix.Data.Data
{
    public class History
    {
        /// <summary>
        /// Used only by GetPrimaryKey, to read key metadata from the model.
        /// </summary>
        private readonly JaltanixContext context;

        public History(JaltanixContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Finds the entity's CLR type in the context model, takes the primary key properties and
        /// reads each one's current value from the entry, so a composite key gives "Id=5, Lang=en".
        /// If the type is not in the model, FindEntityType returns null and the exception is
        /// caught, giving an empty string.
        /// </summary>
        public string GetPrimaryKey(EntityEntry entry)
        {
            string result;

            try
            {
                var entityType = entry.Entity.GetType();

                var keyProperties = context.Model
                    .FindEntityType(entityType)
                    .FindPrimaryKey()
                    .Properties;

                var keyValues = keyProperties
                    .Select(property => $"{property.Name}={entry.Property(property.Name).CurrentValue}")
                    .ToList();

                result = string.Join(", ", keyValues);

                return result;
            }
            catch
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// With all set, lists the original value of every property. Otherwise it keeps only the
        /// properties whose original and current values differ by object.Equals, which also treats
        /// two nulls as equal. A Price changed from 10 to 12 gives "Price=10", and an unchanged
        /// entity gives an empty string.
        /// </summary>
        public string GetValuesBefore(EntityEntry entry, bool all = false)
        {
            try
            {
                if (all)
                {
                    var values = entry.OriginalValues.Properties
                        .Select(property => $"{property.Name}={entry.OriginalValues[property]}")
                        .ToList();
                    return string.Join(", ", values);
                }
                else
                {
                    var valuesBefore = entry.OriginalValues.Properties
                        .Where(property => !object.Equals(entry.OriginalValues[property], entry.CurrentValues[property]))
                        .Select(property => $"{property.Name}={entry.OriginalValues[property]}")
                        .ToList();
                    return string.Join(", ", valuesBefore);
                }
            }
            catch (Exception ex)
            {
                // Errors go only to debug output; callers see just the empty string.
                Debug.WriteLine($"History.GetValuesBefore error: {ex}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same property list and filter as GetValuesBefore, so both strings name the same
        /// properties in the same order, here "Price=12" against "Price=10".
        /// </summary>
        public string GetNewValues(EntityEntry entry, bool all = false)
        {
            try
            {
                if (all)
                {
                    var values = entry.OriginalValues.Properties
                        .Select(property => $"{property.Name}={entry.CurrentValues[property]}")
                        .ToList();
                    return string.Join(", ", values);
                }
                else
                {
                    var newValues = entry.OriginalValues.Properties
                        .Where(property => !object.Equals(entry.OriginalValues[property], entry.CurrentValues[property]))
                        .Select(property => $"{property.Name}={entry.CurrentValues[property]}")
                        .ToList();
                    return string.Join(", ", newValues);
                }
            }    
            catch (Exception ex)
            {
                Debug.WriteLine($"History.GetNewValues error: {ex}");
                return string.Empty;
            }    
        }

        /// <summary>
        /// With all set, otherEntry is ignored and the entry's own original values are listed.
        /// Otherwise a property is kept when its original value differs between the two entries.
        /// Any failure to read a property through otherEntry is caught and yields an empty string.
        /// </summary>
        public string GetValuesBefore(EntityEntry entry, EntityEntry otherEntry, bool all = false)
        {
            string result;
            try
            {
                if (all)
                {
                    var values = entry.OriginalValues.Properties
                        .Select(property => $"{property.Name}={entry.OriginalValues[property]}")
                        .ToList();
                    return string.Join(", ", values);
                }
                else
                {
                    // The printed values come from otherEntry, so if entry's original Name is B
                    // and otherEntry's is A, the result is "Name=A".
                    var valuesBefore = entry.OriginalValues.Properties
                        .Where(property =>
                        {
                            var value1 = entry.OriginalValues[property];
                            var value2 = otherEntry.OriginalValues[property];
                            return !object.Equals(value1, value2);
                        })

                        .Select(property => $"{property.Name}={otherEntry.OriginalValues[property]}")
                        .ToList();

                    result = string.Join(", ", valuesBefore);

                    return result;
                }
            }
            catch
            {
                result = string.Empty;
            }


            return result;
        }

        /// <summary>
        /// The filter matches the two-entry GetValuesBefore, so both results name the same
        /// properties. The values printed, however, are entry's current values: continuing the
        /// example, an unchanged Name of B gives "Name=B".
        /// </summary>
        public string GetNewValues(EntityEntry entry, EntityEntry otherEntry, bool all = false)
        {
            string result;
            try
            {
                if (all)
                {
                    var values = entry.OriginalValues.Properties
                        .Select(property => $"{property.Name}={entry.CurrentValues[property]}")
                        .ToList();
                    return string.Join(", ", values);
                }
                else
                {
                    var newValues = entry.OriginalValues.Properties
                        .Where(property =>
                        {
                            var value1 = entry.OriginalValues[property];
                            var value2 = otherEntry.OriginalValues[property];
                            return !object.Equals(value1, value2);
                        })

                        .Select(property => $"{property.Name}={entry.CurrentValues[property]}")
                        .ToList();

                    result = string.Join(", ", newValues);

                    return result;
                }
            }
            catch
            {
                result = string.Empty;
            }


            return result;
        }
    }
}
