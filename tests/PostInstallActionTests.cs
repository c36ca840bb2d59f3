/*
 * Tests a post-install program run as a separate mono process. Each test builds a throwaway
 * registry and Windows folder under its own temp root, then starts the program with environment
 * variables pointing there. Afterwards it reads the registry values or font files the program
 * left. The constructor creates both Fonts folders and Dispose deletes the whole root. WriteKey
 * and ReadValue share KeyDir's mapping from key path to folder, so a value the program writes
 * under the uninstall key is read back from the same values.xml.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    // Runs PostInstallAction.exe under mono against a file-backed registry and a SystemRoot in temp
    // folders. Mono keeps a key as a lower-case folder below MONO_REGISTRY_PATH/LocalMachine with its
    // values in values.xml, so the tests write and read those files directly.
    public class PostInstallActionTests : IDisposable
    {
        private const string PRODUCT_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\FE1189F374670914A8C8965227D000C2\InstallProperties";
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3F9811EF-7647-4190-8A8C-6925720D002C}";

        /// <summary>
        /// xUnit makes one instance per test, so the fresh GUID gives each test its own root, and
        /// tests never share registry or font files.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "pia-" + Guid.NewGuid().ToString("N"));

        private string RegistryDir { get { return Path.Combine(mRoot, "registry"); } }
        private string WindowsDir { get { return Path.Combine(mRoot, "windows"); } }
        /// <summary>
        /// The trailing separator is part of the InstallLocation value written by the tests and of
        /// the expected DisplayIcon, which is built by plain concatenation.
        /// </summary>
        private string AppDir { get { return Path.Combine(mRoot, "app") + Path.DirectorySeparatorChar; } }

        public PostInstallActionTests()
        {
            Directory.CreateDirectory(Path.Combine(WindowsDir, "Fonts"));
            Directory.CreateDirectory(Path.Combine(AppDir, "Fonts"));
        }

        public void Dispose()
        {
            Directory.Delete(mRoot, true);
        }

        private string KeyDir(string key)
        {
            // For example, the uninstall key becomes
            // registry/LocalMachine/software/microsoft/…/uninstall/{…}, all lower case, with one
            // folder per key segment.
            return Path.Combine(RegistryDir, "LocalMachine", key.ToLowerInvariant().Replace('\\', Path.DirectorySeparatorChar));
        }

        private void WriteKey(string key, string name, string value)
        {
            Directory.CreateDirectory(KeyDir(key));
            // A null name writes an empty values element, so the key exists without values. Escape
            // keeps characters such as & or < in the path from breaking the XML.
            string lValues = name == null ? "" : string.Format("<value name=\"{0}\" type=\"string\">{1}</value>", name, SecurityElement.Escape(value));
            File.WriteAllText(Path.Combine(KeyDir(key), "values.xml"), "<values>" + lValues + "</values>");
        }

        private string ReadValue(string key, string name)
        {
            // Yields null when no value of that name exists; Load throws if the key's values.xml
            // is absent.
            XElement lValue = XDocument.Load(Path.Combine(KeyDir(key), "values.xml")).Root.Elements("value").FirstOrDefault(v => (string)v.Attribute("name") == name);
            return lValue == null ? null : lValue.Value;
        }

        private void RunProgram()
        {
            string lExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PostInstallAction.exe");
            ProcessStartInfo lInfo = new ProcessStartInfo("mono", "\"" + lExe + "\"");
            lInfo.UseShellExecute = false;
            lInfo.RedirectStandardOutput = true;
            lInfo.RedirectStandardError = true;
            lInfo.EnvironmentVariables["MONO_REGISTRY_PATH"] = RegistryDir;
            lInfo.EnvironmentVariables["SystemRoot"] = WindowsDir;
            // MONO_IOMAP lets mono resolve Windows-style paths, with backslashes and mismatched
            // case, against the Unix file system.
            lInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process lProcess = Process.Start(lInfo))
            {
                // Both pipes are drained before WaitForExit, so a full output buffer cannot stall
                // the child and hang the test.
                lProcess.StandardOutput.ReadToEnd();
                lProcess.StandardError.ReadToEnd();
                lProcess.WaitForExit();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DisplayIconComesFromTheInstallLocationFoundBelowInstaller(bool hasLocation)
        {
            // With hasLocation false the product key exists but has no InstallLocation, and the
            // uninstall key must then end without a DisplayIcon.
            WriteKey(PRODUCT_KEY, hasLocation ? "InstallLocation" : null, AppDir);
            // Created empty, so any DisplayIcon read afterwards was written by the program.
            WriteKey(UNINSTALL_KEY, null, null);

            RunProgram();

            Assert.Equal(hasLocation ? AppDir + "SolneVanIcon0.ico" : null, ReadValue(UNINSTALL_KEY, "DisplayIcon"));
        }

        [Fact]
        public void FontsAreCopiedWithoutOverwritingInstalledOnes()
        {
            WriteKey(PRODUCT_KEY, "InstallLocation", AppDir);
            File.WriteAllText(Path.Combine(AppDir, "Fonts", "New.ttf"), "new");
            File.WriteAllText(Path.Combine(AppDir, "Fonts", "Old.ttf"), "shipped");
            // Old.ttf sits in both folders with different text, so its contents afterwards show
            // whether the installed copy was replaced.
            File.WriteAllText(Path.Combine(WindowsDir, "Fonts", "Old.ttf"), "installed");

            RunProgram();

            Assert.Equal("new", File.ReadAllText(Path.Combine(WindowsDir, "Fonts", "New.ttf")));
            Assert.Equal("installed", File.ReadAllText(Path.Combine(WindowsDir, "Fonts", "Old.ttf")));
        }
    }
}
