/*
 * Installs a test router that owns the `stdout` and `stdin` names in an `Environment`. It then
 * checks two things: `printout` text is appended to the router's buffer, and `(read)` takes its
 * tokens from the router's preset input.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace Zallarel.ExpertSystem.Tests
{
    public sealed class RouterTests
    {
        private sealed class ConsoleRouter : Router
        {
            public readonly StringBuilder Output = new StringBuilder();
            public readonly Stack<int> Input = new Stack<int>();

            public ConsoleRouter(string input)
                : base("test-console", 20)
            {
                // Characters are pushed last to first so `Pop` yields them in string order, e.g.
                // "hi" pushes 'i' then 'h', so `Getc` returns 'h' first.
                for (int i = input.Length - 1; i >= 0; i--)
                {
                    this.Input.Push(input[i]);
                }
            }

            public override bool Query(string logicalName)
            {
                return logicalName == "stdout" || logicalName == "stdin";
            }

            public override void Print(string logicalName, string message)
            {
                this.Output.Append(message);
            }

            public override int Getc(string logicalName)
            {
                // An empty stack returns -1 as end of input.
                return this.Input.Count == 0 ? -1 : this.Input.Pop();
            }

            public override int Ungetc(int ch, string logicalName)
            {
                // The pushed-back character becomes the next one `Getc` returns.
                this.Input.Push(ch);
                return ch;
            }

            public override void Exit(int exitCode)
            {
            }
        }

        [Fact]
        public void AddRouter_TakesPrintedTextAndFeedsRead()
        {
            using (Environment env = new Environment())
            {
                ConsoleRouter router = new ConsoleRouter("hello\n42\n");
                env.AddRouter(router);

                env.Eval("(printout t \"hi \" 3 crlf)");
                // `crlf` is expected to arrive as "\n" in the captured text.
                Assert.Equal("hi 3\n", router.Output.ToString());
                // The first `read` yields the symbol hello from the first input line, leaving "42"
                // for the next `read`.
                Assert.Equal("hello", env.Eval("(read)").ToString());
                Assert.Equal(42L, (IntegerValue)env.Eval("(read)"));
            }
        }
    }
}
