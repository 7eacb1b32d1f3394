using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// The base of a router: derive it to take CLIPS's input and output for the logical names
    /// that <see cref="Query"/> claims, and add it with <see cref="Environment.AddRouter"/>.
    /// </summary>
    public abstract class Router
    {
        #region Fields

        /// <summary>
        /// The name of the router.
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// The priority of the router; CLIPS asks routers of higher priority first.
        /// </summary>
        private readonly int _priority;

        // The native callbacks, kept alive as long as the router is.
        private QueryDelegate _query;
        private PrintDelegate _print;
        private GetcDelegate _getc;
        private UngetcDelegate _ungetc;
        private ExitDelegate _exit;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Router"/> class.
        /// </summary>
        /// <param name="name">The name of the router.</param>
        /// <param name="priority">The priority of the router.</param>
        protected Router(string name, int priority)
        {
            this._name = name;
            this._priority = priority;
        }

        #endregion

        /// <summary>
        /// Gets the name of the router.
        /// </summary>
        public string Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// Gets the priority of the router.
        /// </summary>
        public int Priority
        {
            get { return this._priority; }
        }

        #region Public methods

        /// <summary>
        /// Tells whether the router takes the specified logical name.
        /// </summary>
        /// <param name="logicalName">The logical name, such as stdout or stdin.</param>
        /// <returns>True when the router takes the name.</returns>
        public abstract bool Query(string logicalName);

        /// <summary>
        /// Takes text printed to a logical name that the router claims.
        /// </summary>
        /// <param name="logicalName">The logical name.</param>
        /// <param name="message">The text.</param>
        public abstract void Print(string logicalName, string message);

        /// <summary>
        /// Gives the next character read from a logical name that the router claims.
        /// </summary>
        /// <param name="logicalName">The logical name.</param>
        /// <returns>The character, or -1 at the end of the input.</returns>
        public abstract int Getc(string logicalName);

        /// <summary>
        /// Takes back a character that was read from a logical name that the router claims.
        /// </summary>
        /// <param name="ch">The character.</param>
        /// <param name="logicalName">The logical name.</param>
        /// <returns>The character.</returns>
        public abstract int Ungetc(int ch, string logicalName);

        /// <summary>
        /// Called when CLIPS exits.
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        public abstract void Exit(int exitCode);

        #endregion

        #region Implementation

        /// <summary>
        /// Registers the router with the native environment.
        /// </summary>
        /// <param name="theEnv">The environment.</param>
        internal void Add(Environment theEnv)
        {
            this._query = (env, logicalName) => this.Query(logicalName) ? 1 : 0;
            this._print = (env, logicalName, message) =>
            {
                this.Print(logicalName, message);
                return 1;
            };
            this._getc = (env, logicalName) => this.Getc(logicalName);
            this._ungetc = (env, ch, logicalName) => this.Ungetc(ch, logicalName);
            this._exit = (env, exitCode) =>
            {
                this.Exit(exitCode);
                return 1;
            };

            UnsafeNativeMethods.CLIPS_AddRouter(theEnv.Handle, this._name, this._priority, this._query, this._print, this._getc, this._ungetc, this._exit);
        }

        #endregion
    }
}
