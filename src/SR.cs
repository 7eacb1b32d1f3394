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

        /// <summary>
        /// Formats the message for a conversion that the value does not support.
        /// </summary>
        internal static string InvalidCast_FromToFormat(string from, string to)
        {
            return string.Format("Cannot convert {0} to {1}.", from, to);
        }

        /// <summary>
        /// Formats the message for a file whose constructs do not load.
        /// </summary>
        internal static string Environment_FailedLoadFormat(string filename)
        {
            return string.Format("Cannot load the constructs of file {0}.", filename);
        }

        /// <summary>
        /// Formats the message for a file whose facts do not load.
        /// </summary>
        internal static string Environment_LoadFactsFormat(string filename)
        {
            return string.Format("Cannot load the facts of file {0}.", filename);
        }

        /// <summary>
        /// Formats the message for an expression that does not evaluate.
        /// </summary>
        internal static string Environment_FailedEvalFormat(string expression)
        {
            return string.Format("Cannot evaluate expression {0}.", expression);
        }

        /// <summary>
        /// Formats the message for a construct that does not build.
        /// </summary>
        internal static string Environment_FailedBuildFormat(string construct)
        {
            return string.Format("Cannot build construct {0}.", construct);
        }

        /// <summary>
        /// Formats the message for an instance that is not made.
        /// </summary>
        internal static string Environment_FailedMakeInstanceFormat(string makeCommand)
        {
            return string.Format("Cannot make instance {0}.", makeCommand);
        }
    }
}
