using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.CommandLine
{
    public class Parser
    {
        #region Constants/Static/Readonly/Variables

        public const string HelpCommandLineFlag = "help";
        public const string HelpQuestionMarkCommandLineFlag = "?";

        private const string HelpDescription = "Show help information";

        /// <summary>
        /// Flag lookup ignores case, so "-Headless" and "-headless" match the same handler.
        /// </summary>
        private readonly Dictionary<string, IArgument> _argHandlers = new Dictionary<string, IArgument>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Longest registered name, used to align the help columns.
        /// </summary>
        private int _maxFlagLength = 0;

        #endregion

        #region Public Methods

        public IDictionary<string, string> ExamplesWithExplanations { get; set; }
        /// <summary>
        /// When false, unknown flags are skipped instead of aborting the parse.
        /// </summary>
        public bool AbortOnUnknownArg { get; set; } = true;

        /// <summary>
        /// Adds a flag/arg to the parser that takes a value.
        /// </summary>
        /// <param name="name">The name of the arg (without the dash) that will be used to set the flag.  'quiet' makes parser react to '-quiet'.</param>
        /// <param name="description">The description of the arg that will be provided in the help command.</param>
        /// <param name="setValueDelegate">Lambda expression.  This is called only if the flag was set.  The string provided is the flag's value.  Use this to set your variable.</param>
        /// <param name="hidden">whether this should show up in the help or not</param>
        /// <returns>True if the flag/arg was successfully added and there isn't already one with the specified name.</returns>
        public bool AddValueArgument(string name, string description, ArgumentWithValue.SetValue setValueDelegate, bool hidden = false)
        {
            // Validate
            if (string.IsNullOrWhiteSpace(name) ||
                string.IsNullOrWhiteSpace(description) ||
                (setValueDelegate == null))
            {
                return false;
            }

            return AddArgument(name, new ArgumentWithValue(name, description, hidden, setValueDelegate));
        }

        /// <summary>
        /// Adds a flag/arg to the parser that does not take a value.
        /// </summary>
        /// <param name="name">The name of the arg (without the dash) that will be used to set the flag.  'quiet' makes parser react to '-quiet'.</param>
        /// <param name="description">The description of the arg that will be provided in the help command.</param>
        /// <param name="notifyDelegate">Lambda expression.  This is called only if the flag was set.</param>
        /// <param name="hidden">whether this should show up in the help or not</param>
        /// <returns>True if the flag/arg was successfully added and there isn't already one with the specified name.</returns>
        public bool AddNoValueArgument(string name, string description, ArgumentNoValue.Notify notifyDelegate, bool hidden = false)
        {
            // Validate
            if (string.IsNullOrWhiteSpace(name) ||
                string.IsNullOrWhiteSpace(description) ||
                (notifyDelegate == null))
            {
                return false;
            }

            return AddArgument(name, new ArgumentNoValue(name, description, hidden, notifyDelegate));
        }

        public void ProcessArgs(string[] args, out bool wasHelpPrinted)
        {
            wasHelpPrinted = false;

            // Get a queue that contains the command line args
            var argsQ = new Queue<string>(args ?? new string[0]);

            while (argsQ.Count != 0)
            {
                var arg = argsQ.Dequeue();

                if (Helper.ParseFlag(arg, out var flag))
                {
                    // Print help if flag is help
                    if (flag == HelpCommandLineFlag || flag == HelpQuestionMarkCommandLineFlag)
                    {
                        // Help does not end parsing; later flags are still processed.
                        PrintHelp();
                        wasHelpPrinted = true;
                        continue;
                    }

                    bool shouldAbort = false;

                    IArgument value;
                    // The handler may dequeue its value from the same queue, so the loop resumes
                    // after it.
                    if (_argHandlers.TryGetValue(flag, out value))
                    {
                        shouldAbort = !value.Handle(ref argsQ);
                    }
                    else
                    {
                        // invalid flags
                        shouldAbort = AbortOnUnknownArg;
                    }

                    if (shouldAbort)
                    {
                        // print help
                        string errorMsg = $"Invalid argument - {flag}";
                        // Avoids printing the usage text twice when help was already shown.
                        if (!wasHelpPrinted)
                        {
                            PrintHelp(errorMsg);
                        }

                        wasHelpPrinted = true;
                        // Thrown after help is printed so the caller can map it to an
                        // invalid-argument code.
                        throw new ArgumentException(errorMsg);
                    }
                }
            }
        }

        #endregion

        #region Helpers

        private bool AddArgument(string name, IArgument argHandler)
        {
            // Validate
            if (_argHandlers.ContainsKey(name))
            {
                return false;
            }

            _argHandlers.Add(name, argHandler);

            // Update max flag length
            if (name.Length > _maxFlagLength)
            {
                _maxFlagLength = name.Length;
            }
            return true;
        }

        private void PrintHelp(string error = null)
        {
            if (!string.IsNullOrWhiteSpace(error))
            {
                const string title = "  ERROR: ";
                var message = $"{title}{error}  ";
                string top_bottom = new string('#', message.Length);

                Console.WriteLine(top_bottom + "\n" + message + "\n" + top_bottom + "\n");
            }

            Console.WriteLine($"Usage: {AppDomain.CurrentDomain.FriendlyName} [options]\n");

            Console.WriteLine("Options:");

            // A negative width left-aligns; with a longest name of 12 this gives "{0,-12}",
            // padding names to 12 characters.
            int maxLepNum = _maxFlagLength * -1;
            string fmtSpec = $"  -{{0,{maxLepNum}}}  {{1}}";

            {
                // Help is listed first and is not in the handler table, so its text is not counted
                // in the column width.
                string flag = "?|-help";
                Console.WriteLine(fmtSpec, flag, HelpDescription);
            }

            // Actual args
            foreach (var handler in _argHandlers.Values)
            {
                // Check hidden value
                if (handler.Hidden)
                {
                    continue;
                }

                Console.WriteLine(fmtSpec, handler.Name, handler.Description);
            }

            // Print examples if any exist
            if (ExamplesWithExplanations != null)
            {
                Console.WriteLine();
                Console.WriteLine("Examples:");
                foreach (var example in ExamplesWithExplanations)
                {
                    Console.WriteLine($"\t{example.Key}");
                    Console.WriteLine($"\t\t{example.Value}");
                }
            }

            Console.WriteLine();
        }

        #endregion
    }
}
