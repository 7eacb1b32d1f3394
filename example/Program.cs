using System;

namespace Zallarel.ExpertSystem.Example
{
    /// <summary>
    /// Loads the .clp files named on the command line, resets, runs, prints how many rules fired,
    /// then hands the same environment to the CLIPS command loop.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (Environment environment = new Environment())
            {
                foreach (string filename in args)
                {
                    environment.Load(filename);
                }

                environment.Reset();
                Console.WriteLine(string.Format("{0} rules fired.", environment.Run()));
                environment.CommandLoop();
            }
        }
    }
}
