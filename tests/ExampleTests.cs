/*
 * Starts the example program as a separate `dotnet` process on animals.clp, pipes three commands
 * to its standard input, and checks its captured output. The test looks for the rule-firing
 * summary, the result of an arithmetic command after the prompt, and a derived fact in the
 * `(facts)` listing.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Zallarel.ExpertSystem.Tests
{
    public sealed class ExampleTests
    {
        [Fact]
        public void Example_RunsTheRulesThenTheCommandLoop()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            start.ArgumentList.Add("Zallarel.ExpertSystem.Example.dll");
            start.ArgumentList.Add("animals.clp");

            using (Process example = Process.Start(start))
            {
                example.StandardInput.Write("(+ 1 2)\n(facts)\n(exit)\n");
                // Closing input marks end of input for the child process after `(exit)`.
                example.StandardInput.Close();
                // Reading all output before waiting keeps a full output pipe from blocking the
                // child while the test waits.
                string output = example.StandardOutput.ReadToEnd();
                Assert.True(example.WaitForExit(30000));

                Assert.Contains("4 rules fired.", output);
                // `(+ 1 2)` should print 3 right after the `CLIPS> ` prompt.
                Assert.Contains("CLIPS> 3", output);
                Assert.Contains("(mammal rex)", output);
            }
        }
    }
}
