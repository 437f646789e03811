/*
 * Loads ConsoleApplication1 and runs its entry point with no arguments; any exception it throws
 * fails the test.
 */
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fennoro.Tests
{
    [TestClass]
    public class ConsoleApplicationTests
    {
        [TestMethod]
        public void EntryPointCastsEveryShippedInstance()
        {
            Assembly console = Assembly.Load("ConsoleApplication1");
            console.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
    }
}
