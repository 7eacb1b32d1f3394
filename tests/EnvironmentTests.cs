/*
 * Runs xUnit tests of the Environment wrapper against the native library. Each test builds
 * constructs or loads temporary files, then checks results through Eval, AssertString,
 * MakeInstance and the value types they return. They also check which bad inputs raise
 * ExpertSystemException and which raise ArgumentNullException. The last test checks that fact
 * values outlive both their retraction and their environment.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zallarel.ExpertSystem.Interop;

namespace Zallarel.ExpertSystem.Tests
{
    public sealed class EnvironmentTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test starts with a fresh
        /// environment and Dispose releases it afterwards.
        /// </summary>
        private readonly Environment _env = new Environment();

        public void Dispose()
        {
            this._env.Dispose();
        }

        /// <summary>
        /// GetTempFileName creates an empty file that is then overwritten; the files are not
        /// deleted.
        /// </summary>
        private static string WriteFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// For "ready" this evaluates (length$ (find-all-facts ((?f ready)) TRUE)), and the
        /// IntegerValue result converts implicitly to long.
        /// </summary>
        private long CountFacts(string template)
        {
            return (IntegerValue)this._env.Eval(string.Format("(length$ (find-all-facts ((?f {0})) TRUE))", template));
        }

        [Fact]
        public void Build_DefinesConstructs_AndRejectsBadOrBlankOnes()
        {
            this._env.Build("(deftemplate point (slot x))");
            Assert.Equal("3", this._env.AssertString("(point (x 3))").GetFactSlot("x").ToString());

            Assert.Throws<ExpertSystemException>(() => this._env.Build("(defrule broken =>"));
            // A blank construct is rejected as if it were null, before any native call.
            Assert.Throws<ArgumentNullException>(() => this._env.Build(" "));
        }

        [Fact]
        public void Load_ReadsConstructs_AndFailsWithTheNativeCode()
        {
            string file = WriteFile("(deffacts start (ready))");
            this._env.Load(file);
            this._env.Reset();
            Assert.Equal(1, this.CountFacts("ready"));

            // A missing file gives code 0, while a file that parses badly gives -1.
            var missing = Assert.Throws<ExpertSystemException>(() => this._env.Load(file + ".missing"));
            Assert.Equal(0, missing.Code);
            var broken = Assert.Throws<ExpertSystemException>(() => this._env.Load(WriteFile("(defrule broken =>")));
            Assert.Equal(-1, broken.Code);
            Assert.Throws<ArgumentNullException>(() => this._env.Load(""));
        }

        [Fact]
        public void LoadFacts_AssertsTheFactsOfAFile()
        {
            this._env.LoadFacts(WriteFile("(color red) (color blue)"));
            Assert.Equal(2, this.CountFacts("color"));
            Assert.Throws<ExpertSystemException>(() => this._env.LoadFacts("/nonexistent/facts.txt"));
        }

        [Fact]
        public void ClearAndReset_RemoveEverything_AndAssertTheDeffactsAgain()
        {
            this._env.Build("(deffacts start (ready))");
            this._env.AssertString("(extra)");
            // Reset retracts the asserted (extra) fact and asserts the deffacts again, leaving one
            // (ready).
            this._env.Reset();
            Assert.Equal(1, this.CountFacts("ready"));
            Assert.Equal(0, this.CountFacts("extra"));

            this._env.Clear();
            // After Clear only the initial-fact deffacts remains, and exactly one fact is
            // asserted.
            Assert.Equal("(initial-fact)", this._env.Eval("(get-deffacts-list)").ToString());
            Assert.Equal(1L, (IntegerValue)this._env.Eval("(length$ (get-fact-list))"));
        }

        [Fact]
        public void Run_FiresAllRulesOrAtMostTheLimit()
        {
            // Starting from (n 0) the rule fires for x = 0 through 4, five times in all. Run(2)
            // takes two of them, Run() the other three, and a third run finds nothing to fire.
            this._env.Build("(defrule count ?f <- (n ?x&:(< ?x 5)) => (retract ?f) (assert (n (+ ?x 1))))");
            this._env.AssertString("(n 0)");
            Assert.Equal(2, this._env.Run(2));
            Assert.Equal(3, this._env.Run());
            Assert.Equal(0, this._env.Run());
        }

        [Fact]
        public void Eval_ReturnsEachValueType()
        {
            this._env.Build("(defclass POINT (is-a USER) (slot x))");
            this._env.MakeInstance("(p of POINT (x 1))");

            Assert.Equal(3.5, (FloatValue)this._env.Eval("(+ 1.5 2)"));
            Assert.Equal(42L, (IntegerValue)this._env.Eval("(* 6 7)"));
            Assert.Equal("abc", Assert.IsType<SymbolValue>(this._env.Eval("(sym-cat ab c)")).ToString());
            Assert.Equal("\"abc\"", Assert.IsType<StringValue>(this._env.Eval("(str-cat ab c)")).ToString());
            Assert.Equal("[p]", Assert.IsType<InstanceNameValue>(this._env.Eval("[p]")).ToString());
            Assert.Equal("<Instance-p>", Assert.IsType<InstanceAddressValue>(this._env.Eval("(instance-address [p])")).ToString());
            Assert.Equal("<Fact-1>", Assert.IsType<FactAddressValue>(this._env.Eval("(assert (a))")).ToString());
            Assert.IsType<VoidValue>(this._env.Eval("(printout t \"\")"));

            // rest$ drops the leading x, leaving a, 2, 3.5 and "s", one field of each of four
            // types.
            var fields = Assert.IsType<MultifieldValue>(this._env.Eval("(rest$ (create$ x a 2 3.5 \"s\"))"));
            Assert.Equal(new[] { typeof(SymbolValue), typeof(IntegerValue), typeof(FloatValue), typeof(StringValue) }, fields.Select(f => f.GetType()));
            Assert.Equal("(a 2 3.5 \"s\")", fields.ToString());
            Assert.Empty(Assert.IsType<MultifieldValue>(this._env.Eval("(create$)")));

            Assert.Throws<ExpertSystemException>(() => this._env.Eval("(no-such-function)"));
            Assert.Throws<ArgumentNullException>(() => this._env.Eval(null));
        }

        [Fact]
        public void AssertString_ReturnsTheFact_OrThrows()
        {
            this._env.Build("(deftemplate person (slot name) (multislot tags))");
            FactAddressValue fact = this._env.AssertString("(person (name \"Fred\") (tags a b))");
            // The first fact asserted in this environment gets index 1.
            Assert.Equal(1, fact.FactIndex);
            Assert.Equal("<Fact-1>", fact.ToString());
            Assert.Equal("\"Fred\"", fact.GetFactSlot("name").ToString());
            Assert.Equal("(a b)", fact.GetFactSlot("tags").ToString());
            Assert.Throws<ExpertSystemException>(() => fact.GetFactSlot("age"));

            Assert.Throws<ExpertSystemException>(() => this._env.AssertString("(person (age 3))"));
            // Unlike Build, Load and Eval, an empty fact string reaches the native call and fails
            // there instead of raising ArgumentNullException.
            Assert.Throws<ExpertSystemException>(() => this._env.AssertString(""));
        }

        [Fact]
        public void MakeInstance_ReturnsTheInstance_OrThrows()
        {
            this._env.Build("(defclass POINT (is-a USER) (slot x))");
            InstanceAddressValue instance = this._env.MakeInstance("(origin of POINT (x 7))");
            // InstanceName has no brackets, while ToString wraps the name as <Instance-origin>.
            Assert.Equal("origin", instance.InstanceName);
            Assert.Equal("<Instance-origin>", instance.ToString());
            Assert.Equal(7L, (IntegerValue)instance.DirectGetSlot("x"));

            Assert.Throws<ExpertSystemException>(() => this._env.MakeInstance("(q of NOCLASS)"));
            Assert.Throws<ArgumentNullException>(() => this._env.MakeInstance(" "));
        }

        [Fact]
        public void Values_PrintAndConvert()
        {
            FloatValue number = (FloatValue)this._env.Eval("2.5");
            Assert.Equal(2.5, (double)number);
            Assert.Equal("3.0", this._env.Eval("(float 3)").ToString());
            // FloatValue converts through Convert.ToDecimal but throws InvalidCastException for a
            // DateTime.
            Assert.Equal(2.5m, Convert.ToDecimal(number));
            Assert.Throws<InvalidCastException>(() => Convert.ToDateTime(number));
            Assert.Equal(-7L, (long)(IntegerValue)this._env.Eval("-7"));

            MultifieldValue fields = (MultifieldValue)this._env.Eval("(create$ 1 2 3)");
            Assert.Equal(3, fields.Count);
            Assert.Equal("2", fields[1].ToString());
            Assert.Equal(new[] { "1", "2", "3" }, fields.Select(f => f.ToString()));
        }

        [Fact]
        public void Facts_OutliveRetractionAndTheirEnvironment()
        {
            // A separate environment is used so that it can be disposed before the facts taken
            // from it.
            Environment env = new Environment();
            FactAddressValue fact = env.AssertString("(gone)");
            FactAddressValue evaluated = (FactAddressValue)env.Eval("(assert (gone too))");
            // Both facts are retracted while the test still holds their values.
            env.Eval("(retract 1 2)");
            // Fifty fresh asserts and a run follow, and both retracted facts must still report
            // indices 1 and 2.
            for (int i = 0; i < 50; i++)
            {
                env.AssertString(string.Format("(filler {0})", i));
            }

            env.Run();
            Assert.Equal(1, fact.FactIndex);
            Assert.Equal(2, evaluated.FactIndex);

            // The environment is disposed first and the facts after it, the order that the test
            // name says must work.
            env.Dispose();
            fact.Dispose();
            evaluated.Dispose();
        }
    }
}
