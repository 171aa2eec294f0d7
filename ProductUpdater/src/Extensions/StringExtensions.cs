/*
 * Extension that returns true for null and for strings made only of whitespace; an empty string
 * also returns true, because All is true when there are no characters.
 */
using System;
using System.Linq;

namespace ProductUpdater.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhiteSpace(this string source)
        {
            return source == null || source.All(char.IsWhiteSpace);
        }
    }
}
