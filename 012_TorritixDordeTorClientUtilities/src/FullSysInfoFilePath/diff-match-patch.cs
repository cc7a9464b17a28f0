using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Diagnostics.CodeAnalysis;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities.FullSysInfoFilePath
{
    [ExcludeFromCodeCoverage]
    internal static class CompatibilityExtensions
    {
        // JScript splice function
        public static List<T> Splice<T>(
            this List<T> input, int start, int count, params T[] objects)
        {
            // Removes count items at start, inserts objects there and returns the removed items.
            // For [a,b,c,d], Splice(1, 2, x) leaves [a,x,d] and returns [b,c].
            List<T> deletedRange = input.GetRange(start, count);
            input.RemoveRange(start, count);
            input.InsertRange(start, objects);

            return deletedRange;
        }

        // Java substring function
        public static string JavaSubstring(this string s, int begin, int end)
        {
            // end is exclusive, as in Java, so "hello".JavaSubstring(1, 3) gives "el".
            return s.Substring(begin, (end - begin));
        }
    }

    [ExcludeFromCodeCoverage]
    public class Diff
    {
        public Operation operation;
        // One of: INSERT, DELETE or EQUAL.

        public string text;
        // The text associated with this diff operation.

        [ExcludeFromCodeCoverage]
        public Diff(Operation operation, string text)
        {
            // Constructor.  Initializes the diff with the provided values.
            this.operation = operation;
            this.text = text;
        }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // Display a human-readable version of this Diff.
            string prettyText = this.text.Replace('\n', '\u00b6');
            // Newlines show as pilcrows so each diff prints on one line.
            return "Diff(" + this.operation + ",\"" + prettyText + "\")";
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            // Equals operator
            if (obj == null)
            {
                return false;
            }

            Diff diff = obj as Diff;

            if (diff == null)
            {
                return false;
            }
            else
            {
                // Return true if the fields match.
                return diff.operation == this.operation && diff.text == this.text;
            }
        }

        /// <summary>
        /// The typed overload applies the same rule as Equals(object) without a cast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool Equals(Diff obj)
        {
            // Equals operator
            if (obj == null)
            {
                return false;
            }
            else
            {
                // Return true if the fields match.
                return obj.operation == this.operation && obj.text == this.text;
            }
        }

        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            // This hashes the same two fields that Equals compares, so equal diffs get equal
            // hashes.
            return this.text.GetHashCode() ^ this.operation.GetHashCode();
        }
    }
}
