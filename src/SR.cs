namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// The messages of the library's exceptions.
    /// </summary>
    internal static class SR
    {
        /// <summary>
        /// Gets the message for an argument of an unexpected kind.
        /// </summary>
        internal static string Argument_Unexpected
        {
            get { return "The argument is of an unexpected kind."; }
        }

        /// <summary>
        /// Gets the message for a native call that gave no pointer.
        /// </summary>
        internal static string SystemHandle_NullPointer
        {
            get { return "The native call gave no pointer."; }
        }

        internal static string InvalidCast_FromToFormat(string from, string to)
        {
            return string.Format("Cannot convert {0} to {1}.", from, to);
        }

        internal static string Environment_FailedLoadFormat(string filename)
        {
            return string.Format("Cannot load the constructs of file {0}.", filename);
        }

        internal static string Environment_LoadFactsFormat(string filename)
        {
            return string.Format("Cannot load the facts of file {0}.", filename);
        }

        internal static string Environment_FailedEvalFormat(string expression)
        {
            return string.Format("Cannot evaluate expression {0}.", expression);
        }

        internal static string Environment_FailedBuildFormat(string construct)
        {
            return string.Format("Cannot build construct {0}.", construct);
        }

        internal static string Environment_FiledMakeInstanceFormat(string makeCommand)
        {
            return string.Format("Cannot make instance {0}.", makeCommand);
        }
    }
}
