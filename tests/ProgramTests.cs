/*
 * Checks two build outputs: that the main form's resources hold an Icon under "$this.Icon", and
 * that the informational version splits on dots into four parts.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Simplicity_Dashboard;
using Xunit;

namespace SimplicityDashboard.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainWindowIconResolves()
        {
            object icon = new ComponentResourceManager(typeof(MainForm)).GetObject("$this.Icon");
            Assert.IsType<Icon>(icon);
        }

        [Fact]
        public void VersionHasTheFourPartsTheAboutBoxReads()
        {
            string version = typeof(AltFile).Assembly
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal(new[] { "1", "0", "0", "0" }, version.Split('.'));
        }
    }
}
