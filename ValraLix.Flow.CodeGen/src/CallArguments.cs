/*
 * Collects the argument texts for one generated function call and joins them, ordered by position,
 * into a comma-separated list. Each argument is stored under a position, either given explicitly
 * or taken as one past the highest position seen so far, and by-reference arguments carry a
 * prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.CodeGen
{
    public class CallArguments
    {
        /// <summary>
        /// Highest position used so far; starting at 1 means the first argument added without a
        /// position lands at 2.
        /// </summary>
        int maxPos = 1;

        /// <summary>
        /// Prepended to an argument added as ByReference, so "x" becomes "&amp;x".
        /// </summary>
        public static string ByReferencePrefix = "&"; 

        /// <summary>
        /// Keyed by position, so adding a second argument at a position already used throws from
        /// Dictionary.Add.
        /// </summary>
        Dictionary<int, string> args = new Dictionary<int, string>();
        public void Add(int pos, string arg, AddCallArgumentType addingType)
        {
            string argumentText;
            switch (addingType)
            {
                case AddCallArgumentType.Value:
                    argumentText = arg;
                    break;
                case AddCallArgumentType.ByValue:
                    argumentText = arg;
                    break;
                case AddCallArgumentType.ByReference:
                    argumentText = ByReferencePrefix + arg;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("addingType");
            }

            // maxPos is raised before the insert, so the later append-style overload continues
            // after explicit positions: Add(5, "a", ...) then Add("b", ...) puts "b" at 6.
            maxPos = Math.Max(maxPos, pos);
            args.Add(pos, argumentText);
        }

        public void Add(string arg, AddCallArgumentType addingType)
        {
            Add(maxPos + 1, arg, addingType);
        }

        public string GetArgumentList()
        {
            // Gaps between positions are not filled; positions 2 and 6 simply give "x, y".
            var sortedArgs = from p in args orderby p.Key select p.Value;
            return string.Join(", ", sortedArgs.ToArray());
        }
    }

    public enum AddCallArgumentType
    {
        /// <summary>
        /// Value and ByValue both leave the argument text unchanged; only ByReference alters it.
        /// </summary>
        Value = 0,
        ByValue = 1,
        ByReference = 2,
    }
}
