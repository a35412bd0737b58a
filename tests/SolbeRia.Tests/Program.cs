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
            try
            {
                Run(args);
            }
            catch (Exception e)
            {
                // An assertion's own exception can't cross to the test's domain; its text can.
                throw new Exception(e.ToString());
            }
        }

        static void Run(string[] args)
        {
            if (args[0] == "update")
                FormsTests.UpdateScenario(args[1], args[2], bool.Parse(args[3]), args[4]);
            else if (args[0] == "settings-change")
                ProgramTests.ChangeSettings(args[1]);
            else if (args[0] == "settings-check")
                ProgramTests.CheckSettings(args[1]);
            else if (args[0] == "manual")
                ProgramTests.OpenManual();
            else if (args[0] == "crash")
                ProgramTests.Crash();
        }
    }
}
