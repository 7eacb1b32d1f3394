using System;
using System.Collections.Generic;
using System.Linq;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem
{
    /// <summary>
    /// This is entry class for AI system facade layer.
    /// </summary>
    public sealed class Environment : IDisposable
    {
        #region Fields

        /// <summary>
        /// The unmanaged handle.
        /// </summary>
        private EnvironmentSystemHandle _handle;

        /// <summary>
        /// The associated routers.
        /// </summary>
        private List<Router> _routers = new List<Router>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Environment"/> class.
        /// </summary>
        public Environment()
        {
            // The handle owns the native environment; every other member passes it to native
            // calls, so it must outlive all values created from this instance.
            this._handle = new EnvironmentSystemHandle();
        }

        #endregion

        /// <summary>
        /// Exposed internally so value wrappers can make native calls against the same environment
        /// that produced them.
        /// </summary>
        internal EnvironmentSystemHandle Handle
        {
            get { return this._handle; }
        }

        #region Public methods

        /// <summary>
        /// Clears the expert system and returns it to a pristine state by removing constructs and associated data.
        /// </summary>
        public void Clear()
        {
            UnsafeNativeMethods.CLIPS_Clear(this._handle);
        }

        /// <summary>
        /// Resets the knowledge base to its initial state by first removing all partial matches and activations, removing all facts from the fact-list, then adding the initial-fact to the fact-list, and finally asserting all facts corresponding to deffacts constructs.
        /// </summary>
        public void Reset()
        {
            UnsafeNativeMethods.CLIPS_Reset(this._handle);
        }

        /// <summary>
        /// Loads a set of constructs from the specified file.
        /// </summary>

        public void Load(string filename)
        {
            // Blank names are rejected with ArgumentNullException, not only null, so an empty path
            // never reaches the native loader.
            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException("filename");
            }

            var exceptionCode = UnsafeNativeMethods.CLIPS_Load(this._handle, filename);
            // Any code other than TRUE counts as failure here, and the native code is kept in the
            // exception.
            if (exceptionCode != (int)RETCODE.TRUE)
            {
                throw new ExpertSystemException(exceptionCode, SR.Environment_FailedLoadFormat(filename));
            }
        }

        /// <summary>
        /// Loads a set of facts from the specified file.
        /// </summary>
        /// <exception cref="Zallarel.ExpertSystem.Interop.ExpertSystemException"/>
        /// <param name="filename"></param>
        public void LoadFacts(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException("filename");
            }
            RETCODE returnValue = UnsafeNativeMethods.CLIPS_LoadFacts(this._handle, filename);

            // Only FALSE is treated as failure, so any other nonzero code from the native loader
            // passes silently.
            if (returnValue == RETCODE.FALSE)
            {
                throw new ExpertSystemException((int)returnValue, SR.Environment_LoadFactsFormat(filename));
            }
        }

        /// <summary>
        ///  Execute rule engine for limited number of rule activation.
        /// </summary>
        /// <param name="runLimit">Given number to limit times of rule firing.</param>
        /// <returns>The number of rules fired.</returns>
        public long Run(long runLimit)
        {
            // The native call receives the limit unchanged; the return value is passed straight
            // back.
            return UnsafeNativeMethods.CLIPS_Run(this._handle, runLimit);
        }

        /// <summary>
        ///  Execute rule engine for all rule activation.
        /// </summary>
        /// <returns>The number of rules fired.</returns>
        public long Run()
        {
            // A limit of -1 is passed to request a run with no firing limit.
            return this.Run(-1);
        }

        /// <summary>
        /// Succeeding router searches go to the router.
        /// </summary>
        /// <param name="router">The router to add.</param>
        public void AddRouter(Router router)
        {
            if (router == null)
            {
                throw new ArgumentNullException("router");
            }

            // The router registers itself with this environment first; it is only recorded locally
            // once that succeeds, so a throwing Add leaves the list unchanged.
            router.Add(this);
            // Routers are held in a managed list so their native callbacks stay reachable for the
            // life of the environment.
            this._routers.Add(router);
        }

        /// <summary>
        /// Evaluates an expression without any side-effects. 
        /// </summary>
        /// <param name="expressionString">The string of the expression.</param>
        /// <returns>Value of the expression.</returns>
        public PrimitiveValue Eval(String expressionString)
        {
            if (string.IsNullOrWhiteSpace(expressionString))
            {
                throw new ArgumentNullException("expressionString");
            }

            DATA_OBJECT outObjectValue;
            // A FALSE return means the expression failed to parse or evaluate; the out value is
            // then not converted.
            RETCODE retValue = UnsafeNativeMethods.CLIPS_Eval(this._handle, expressionString, out outObjectValue);
            if (retValue == RETCODE.FALSE)
            {
                throw new ExpertSystemException((int)retValue, SR.Environment_FailedEvalFormat(expressionString));
            }

            return ConvertDataObject(outObjectValue);
        }

        /// <summary>
        /// Parses a construct from the constructString string.
        /// </summary>
        /// <param name="constructString">Construct string.</param>
        public void Build(string constructString)
        {
            if (string.IsNullOrWhiteSpace(constructString))
            {
                throw new ArgumentNullException("constructString");
            }

            RETCODE retValue = UnsafeNativeMethods.CLIPS_Build(this._handle, constructString);
            if (RETCODE.TRUE != retValue)
            {
                throw new ExpertSystemException((int)retValue, SR.Environment_FailedBuildFormat(constructString));
            }
        }

        /// <summary>
        /// Parses a fact from the factString string, asserts it, and returns the address of the asserted fact.
        /// </summary>
        /// <param name="text">The <see cref="System.String"/> value of the text, eg: "(business-is-poor)" "(person is Fred)".</param>
        /// <returns>The fact address.</returns>
        public FactAddressValue AssertString(string text)
        {
            // No blank check here: the text goes straight to the native assert inside the handle
            // constructor.
            FactSystemHandle factHandle = new FactSystemHandle(text, this._handle);
            return new FactAddressValue(factHandle, this);
        }

        /// <summary>
        /// Creates an instance from a make-instance command; a zero pointer from native code is
        /// reported as failure with code 0.
        /// </summary>
        public InstanceAddressValue MakeInstance(string makeCommand)
        {
            if (string.IsNullOrWhiteSpace(makeCommand))
            {
                throw new ArgumentNullException("makeCommand");
            }

            IntPtr instance = UnsafeNativeMethods.CLIPS_MakeInstance(this._handle, makeCommand);
            if (IntPtr.Zero == instance)
            {
                throw new ExpertSystemException(0, SR.Environment_FailedMakeInstanceFormat(makeCommand));
            }

            return new InstanceAddressValue(instance, this);
        }

        /// <summary>
        /// Runs the CLIPS command loop on the console; it never returns, and (exit) ends the process.
        /// </summary>
        public void CommandLoop()
        {
            UnsafeNativeMethods.CLIPS_CommandLoop(this._handle);
        }

        /// <summary>
        /// Releases the unmanaged environment handle.
        /// </summary>
        public void Dispose()
        {
            // Dispose is idempotent: the handle is cleared after release so a second call does
            // nothing.
            if (this._handle != null)
            {
                this._handle.Dispose();
                this._handle = null;
            }
            
            // No finalizer is declared here; the handle type is responsible for its own release.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Converts DATA_OBJECT to a PrimitiveValue type instance.
        /// </summary>
        /// <param name="dataObject">The DATA_OBJECT instance.</param>
        /// <returns>A subtype of <see cref="Zallarel.ExpertSystem.PrimitiveValue"/>.</returns>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.NotImplementedException"/>
        internal PrimitiveValue ConvertDataObject(DATA_OBJECT dataObject)
        {
            // Multifields expand into a list; single-field types and RVOID go to
            // ConvertSingleFieldValue; anything else throws ArgumentException.
            switch (dataObject.type)
            {
                case DATA_OBJECT_TYPE.MULTIFIELD:
                    // begin and end are inclusive, so begin 2 and end 4 yield three fields; end
                    // below begin yields an empty list.
                    List<PrimitiveValue> fields = new List<PrimitiveValue>();
                    // Walk from begin to end.
                    for (long i = dataObject.begin; i <= dataObject.end; ++i)
                    {
                        @field clipsField = UnsafeNativeMethods.GetMF(dataObject.value, i);

                        // Each field's type is stored as a 16-bit value and cast back to the byte
                        // enum before conversion.
                        PrimitiveValue primitiveField = ConvertSingleFieldValue((DATA_OBJECT_TYPE)clipsField.type, clipsField.value);
                        fields.Add(primitiveField);
                    }

                    return new MultifieldValue(fields);

                case DATA_OBJECT_TYPE.FLOAT:
                case DATA_OBJECT_TYPE.INTEGER:
                case DATA_OBJECT_TYPE.SYMBOL:
                case DATA_OBJECT_TYPE.STRING:
                case DATA_OBJECT_TYPE.EXTERNAL_ADDRESS:
                case DATA_OBJECT_TYPE.FACT_ADDRESS:
                case DATA_OBJECT_TYPE.INSTANCE_ADDRESS:
                case DATA_OBJECT_TYPE.INSTANCE_NAME:
                case DATA_OBJECT_TYPE.RVOID:
                    return ConvertSingleFieldValue(dataObject.type, dataObject.value);
                
                default:
                    throw new ArgumentException(SR.Argument_Unexpected, "dataObject");
            }
        }

        /// <summary>
        /// Gets the corresponding type instance value.
        /// </summary>
        /// <param name="type">Type name of the field value.</param>
        /// <param name="value">Value in the unmanaged memory.</param>
        /// <returns>PrimitiveValue instance created.</returns>
        /// <exception cref="System.NotImplementedException"/>
        private PrimitiveValue ConvertSingleFieldValue(DATA_OBJECT_TYPE type, IntPtr value)
        {
            // EXTERNAL_ADDRESS reaches the default branch and throws NotImplementedException even
            // though ConvertDataObject accepts it.
            switch (type)
            {
                #region Primitive types conversion

                case DATA_OBJECT_TYPE.FLOAT:
                    return new FloatValue(value);

                case DATA_OBJECT_TYPE.INTEGER:
                    return new IntegerValue(value);

                case DATA_OBJECT_TYPE.SYMBOL:
                    return new SymbolValue(value);

                case DATA_OBJECT_TYPE.STRING:
                    return new StringValue(value);

                #endregion

                #region Address types conversion

                case DATA_OBJECT_TYPE.FACT_ADDRESS:
                    // Each fact address gets a new handle, so the handle is released when this
                    // wrapper is disposed.
                    return new FactAddressValue(new FactSystemHandle(value, this._handle), this);

                case DATA_OBJECT_TYPE.INSTANCE_ADDRESS:
                    return new InstanceAddressValue(value, this);

                #endregion

                #region Misc types conversion

                case DATA_OBJECT_TYPE.INSTANCE_NAME:
                    return new InstanceNameValue(value);

                // A void result, such as printout's.
                case DATA_OBJECT_TYPE.RVOID:
                    return new VoidValue();

                #endregion

                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
