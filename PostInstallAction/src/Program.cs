/*
 * Finishes an installation from the registry. It finds the product's install folder by searching
 * the Windows Installer registry tree for the product key, then sets the icon shown in its
 * uninstall entry, copies bundled fonts into the Windows Fonts folder and adds two executables to
 * the firewall's authorized applications. Main runs these steps in order, and the InstallLocation
 * string it reads first is the path prefix for every later step.
 */
namespace PostInstallAction
{
    using System;
    using System.Diagnostics;

    using Microsoft.Win32;

    using NetFwTypeLib;

    internal class Program
    {
        private const string INSTALL_PROPERTIES_KEY = "InstallProperties";
        private const string INSTALL_LOCATION_VALUE = "InstallLocation";
        private const string PRODUCT_SETUP_CODE = "{3F9811EF-7647-4190-8A8C-6925720D002C}";
        /// <summary>
        /// Subkey name that RecursiveFindKey searches for under the Installer tree.
        /// </summary>
        private const string PRODUCT_CODE = "FE1189F374670914A8C8965227D000C2";
        private static string GetLeaf(string key)
        {
            return key.Substring(key.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// Depth-first search for a subkey named target (case-insensitive) that has an
        /// InstallProperties child holding an InstallLocation value. It returns that
        /// InstallProperties key opened read-only, which the caller must close, or null if none is
        /// found.
        /// </summary>
        private static RegistryKey RecursiveFindKey(RegistryKey root, string target)
        {
            RegistryKey result = null;

            foreach (string key in root.GetSubKeyNames())
            {
                if (key.Equals(target, StringComparison.OrdinalIgnoreCase))
                {
                    RegistryKey subRoot = root.OpenSubKey(key);
                    foreach (string key2 in subRoot.GetSubKeyNames())
                    {
                        if (key2.Equals(INSTALL_PROPERTIES_KEY, StringComparison.OrdinalIgnoreCase))
                        {
                            RegistryKey foundKey = subRoot.OpenSubKey(key2);
                            if (foundKey.GetValue(INSTALL_LOCATION_VALUE) != null)
                            {
                                foundKey.Close();
                                subRoot.Close();
                                // Reopens the key by a path relative to root, so the returned
                                // handle outlives the two handles closed just above.
                                return root.OpenSubKey(target + @"\" + INSTALL_PROPERTIES_KEY);
                            }
                            foundKey.Close();
                        }
                    }
                    subRoot.Close();
                }

                // Every subkey is searched further, including a matching one that lacked
                // InstallLocation, and the first hit ends the whole walk.
                using (RegistryKey subKey = root.OpenSubKey(key))
                {
                    result = RecursiveFindKey(subKey, target);
                }
                if (result != null)
                {
                    return result;
                }
            }
            return result;
        }


        static private void InstallFonts(string fontsDir)
        {
            // Any exception, such as a missing fonts folder or a failed copy, is swallowed. This
            // stops the remaining copies but lets Main go on to the firewall steps.
            try
            {
                // Ends with a backslash because InstallIfNotExists appends file names directly.
                string systemFontsDir = Environment.GetEnvironmentVariable("SystemRoot") + @"\Fonts\";
                Console.WriteLine("System Fonts Dir: {0}\nPrancheta Fonts Dir: {1}", systemFontsDir, fontsDir);
                System.IO.DirectoryInfo fontsInfo = new System.IO.DirectoryInfo(fontsDir);
                foreach (System.IO.FileInfo fontFile in fontsInfo.GetFiles())
                {
                    Console.WriteLine("Installing file: {0}", fontFile.Name);
                    InstallIfNotExists(fontFile, systemFontsDir);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies only when no file of that name is already in the target folder, so existing fonts
        /// are never overwritten.
        /// </summary>
        static private void InstallIfNotExists(System.IO.FileInfo file, string windowsDirectory)
        {
            System.IO.FileInfo source = new System.IO.FileInfo(windowsDirectory + file.Name);
            if (!source.Exists)
            {
                file.CopyTo(source.ToString());
            }
        }

        public static INetFwMgr WinFirewallManager()
        {
            // Creates the COM object registered under this CLSID. The as cast yields null if the
            // object is not an INetFwMgr.
            Type objectType = Type.GetTypeFromCLSID(new Guid("{304CE942-6E39-40D8-943A-B913C40C9CD4}"));
            return Activator.CreateInstance(objectType) as INetFwMgr;
        }

        /// <summary>
        /// Returns false only when adding to the collection throws, after writing the error message
        /// to Trace.
        /// </summary>
        public static bool AuthorizeProgram(string title, string path, NET_FW_SCOPE_ scope, NET_FW_IP_VERSION_ ipver)
        {
            // Get the runtime instance of the authorization object.
            Type AuthApp = Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication");
            INetFwAuthorizedApplication authApp = Activator.CreateInstance(AuthApp) as INetFwAuthorizedApplication;

            // Set the properties of the authorization object.
            authApp.Name = title;
            authApp.ProcessImageFileName = path;
            authApp.Scope = scope;
            authApp.IpVersion = ipver;
            authApp.Enabled = true;

            // Update the collection to authorize the program.
            // If the application is already in the list then the collection is overwritten.
            INetFwMgr fwMgr = WinFirewallManager();
            try
            {
                // Changes only the currently active firewall profile.
                fwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(authApp);
            }
            catch (Exception err)
            {
                Trace.Write(err.Message);
                return false;
            }
            return true;
        }

        private static int Main(string[] args)
        {
            string installedAt = null;
            RegistryKey key = Registry.LocalMachine;

            key = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer");
            if (key != null)
            {
                key = RecursiveFindKey(key, PRODUCT_CODE);
            }
            if (key != null)
            {
                object location = key.GetValue(INSTALL_LOCATION_VALUE);
                // GetValue cannot return null here, since RecursiveFindKey checked that this value
                // exists.
                installedAt = location.ToString();
            }
            //set SolneVan icon
            key = Registry.LocalMachine;
            // Opens the key writable, trying the 32-bit registry view path first and falling back
            // to the native path.
            key = key.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + PRODUCT_SETUP_CODE, true);
            if (key == null)
            {
                key = Registry.LocalMachine;
                key = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + PRODUCT_SETUP_CODE, true);
            }

            if (key != null && installedAt != null)
            {
                // installedAt is joined without a separator, so InstallLocation must end with a
                // backslash. For example, "C:\App\" gives "C:\App\SolneVanIcon0.ico".
                key.SetValue("DisplayIcon", installedAt + @"SolneVanIcon0.ico");
                key.Close();
            }

            // Fonts and executables are found relative to the install folder, with the same
            // trailing-backslash assumption as the icon path.
            InstallFonts(installedAt + @"Fonts\");
            //set firewall
            AuthorizeProgram("SolneVan", installedAt + @"SolneVan.exe", NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);
            AuthorizeProgram("SolneVan3D", installedAt + @"Resources\Models3D\SoccerUnity\Solnevan3d.exe", NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);

            // Returns 0 whatever the results of the firewall calls.
            return 0;
        }
    }
}
