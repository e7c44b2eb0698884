/*
 * Adds a toUri extension that parses a string into a Uri, throwing on null or malformed input.
 */
using System;

namespace Zalvalor
{
    static class StringExtension
    {
        public static Uri toUri (this string arg)
        {
            return new Uri(arg); 
        }
    }
}
