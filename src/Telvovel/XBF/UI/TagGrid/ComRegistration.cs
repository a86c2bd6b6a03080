/*
 * Creates and removes the ActiveX entries under HKEY_CLASSES_ROOT\CLSID\{type GUID}. Registration
 * adds the Control marker, MiscStatus, TypeLib and Version subkeys. Unregistration deletes only
 * those four subkeys and leaves the CLSID key itself. Any failure is rethrown as a
 * ComRegistrationException that names the type and carries the original exception.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Writes and removes the registry entries that make a COM host find a class as an ActiveX control.
    /// </summary>
    internal static class ComRegistration
    {
        // OLEMISC_RECOMPOSEONRESIZE | OLEMISC_CANTLINKINSIDE | OLEMISC_INSIDEOUT | OLEMISC_ACTIVATEWHENVISIBLE | OLEMISC_SETCLIENTSITEFIRST
        private const int MiscStatus = 131457;

        private static string clsidKey(Type t)
        {
            // The "B" format wraps the GUID in braces, and it is then upper-cased, matching the
            // casing used for the TypeLib value.
            return @"CLSID\" + t.GUID.ToString("B").ToUpperInvariant();
        }

        public static void RegisterControl(Type t)
        {
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(clsidKey(t)))
                {
                    key.CreateSubKey("Control").Close();
                    using (RegistryKey misc = key.CreateSubKey("MiscStatus"))
                    {
                        // The default value "0" belongs to MiscStatus itself; the subkey "1" holds
                        // the flags for drawing aspect 1.
                        misc.SetValue("", "0");
                        using (RegistryKey aspect = misc.CreateSubKey("1"))
                        {
                            aspect.SetValue("", MiscStatus.ToString());
                        }
                    }
                    using (RegistryKey typeLib = key.CreateSubKey("TypeLib"))
                    {
                        // The cast yields null for an assembly without a GuidAttribute, and
                        // reading Value then throws, which is reported as a
                        // ComRegistrationException.
                        typeLib.SetValue("", "{" + ((GuidAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(GuidAttribute))).Value.ToUpperInvariant() + "}");
                    }
                    using (RegistryKey version = key.CreateSubKey("Version"))
                    {
                        Version v = t.Assembly.GetName().Version;
                        version.SetValue("", v.Major + "." + v.Minor);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ComRegistrationException("Registering " + t.FullName + " as an ActiveX control failed.", ex);
            }
        }

        public static void UnregisterControl(Type t)
        {
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsidKey(t), true))
                {
                    // If the CLSID key is absent there is nothing to remove, so the method returns
                    // without error.
                    if (key == null)
                        return;
                    // Passing false skips missing subkeys instead of throwing, so unregistering
                    // twice succeeds.
                    key.DeleteSubKeyTree("Control", false);
                    key.DeleteSubKeyTree("MiscStatus", false);
                    key.DeleteSubKeyTree("TypeLib", false);
                    key.DeleteSubKeyTree("Version", false);
                }
            }
            catch (Exception ex)
            {
                throw new ComRegistrationException("Unregistering " + t.FullName + " as an ActiveX control failed.", ex);
            }
        }
    }
}
