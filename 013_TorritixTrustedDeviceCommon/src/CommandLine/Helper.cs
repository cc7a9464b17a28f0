namespace Torritix.TrustedDevice.Common.CommandLine
{
    public class Helper
    {
        /// <summary>
        /// Strips one dash of a leading double dash, so "--help" becomes "-help" and is then
        /// handled like "-help".
        /// </summary>
        public static void FormatArg(ref string arg)
        {
            if (string.IsNullOrWhiteSpace(arg))
            {
                return;
            }

            // remove dashes if found
            if (arg.StartsWith("--"))
            {
                arg = arg.Substring(1);
            }
        }

        /// <summary>
        ///     Determines whether the specified specifier is a command-line flag specifier
        /// </summary>
        /// <param name="specifier">The character used to specify a command-line flag</param>
        /// <returns>
        ///     <c>true</c> if it is a command-line flag specifier; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFlagSpecifier(char specifier)
        {
            if (specifier == '-' || specifier == '/')
            {
                return true;
            }

            return false;
        }

        public static bool ParseFlag(string arg, out string flag)
        {
            flag = null;

            if (string.IsNullOrWhiteSpace(arg))
            {
                return false;
            }

            FormatArg(ref arg);

            // Tokens not starting with '-' or '/' are not flags; ProcessArgs skips them silently.
            if (!IsFlagSpecifier(arg[0]))
            {
                return false;
            }

            var flagText = arg.Substring(1);

            // A lone "-" or "/" is not a flag.
            if (flagText.Length == 0)
            {
                return false;
            }

            flag = flagText;

            return true;
        }

        public static bool IsFlag(string arg)
        {
            return ParseFlag(arg, out _);
        }
    }
}
