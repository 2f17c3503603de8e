using System;
using System.Diagnostics;
using Xunit;

namespace MAS345_GUI.Tests
{
    public class AboutTests
    {
        //the build stamps the program with the commit it is built from
        [Fact]
        public void BuildCarriesGitCommit()
        {
            var Git = Process.Start(new ProcessStartInfo("git", "rev-parse HEAD") { RedirectStandardOutput = true, UseShellExecute = false });
            var Head = Git.StandardOutput.ReadToEnd().Trim();
            var Stamp = (AssemblyGitBuild)Attribute.GetCustomAttribute(typeof(MainForm).Assembly, typeof(AssemblyGitBuild));
            Assert.Equal(Head, Stamp.gitBuild);
        }
    }
}
