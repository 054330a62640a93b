// Stand-ins for the maker's analytics, logging and string helpers; analytics and logging
// write a line to the console.
using System;

namespace UC.Common.Analytics
{
    public class Analyst
    {
        public static Analyst Current { get; } = new Analyst();

        public void TrackEvent(string name) => Console.WriteLine($"Analytics: {name}");
    }
}

namespace UC.Common.Logging
{
    public static class Logger
    {
        public static void Exception(Exception ex) => Console.WriteLine($"Error: {ex}");
    }
}

namespace UC.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
