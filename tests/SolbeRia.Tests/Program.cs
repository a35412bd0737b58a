using System;

namespace SolbeRia.Tests
{
    /// <summary>
    /// Lets a test run a scenario in a domain of its own, with this assembly as the program.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args[0] == "update")
                FormsTests.UpdateScenario(args[1], args[2], bool.Parse(args[3]), args[4]);
        }
    }
}
