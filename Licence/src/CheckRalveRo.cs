using System.Linq;
using System.Management;
using Microsoft.Win32;

namespace Licence {
    /// <summary>
    /// This is main class ,this class will do all the work for checking Licence validation
    /// </summary>
    public class CheckRalveRo {
        /// <summary>
        /// Get the unque finger print of device in which this library is running
        /// </summary>
        /// <returns>finger print as string</returns>
        public static string getFingerPrint() {
            // The key is tied to this value, because codeValidate appends it to the name, so a key
            // only validates on the device it was issued for.
            return FingerPrint.Value();
        }
        /// <summary>
        /// this function will check PerviouslyStored lic Key & U.Name is valid or not
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool check( string version="0") {
            // Reads return an empty string on any registry error, so a failed read makes this
            // check return false rather than throw.
            string licencekey = getLicenceKey();
            string name = getUserName();
            if( name==string.Empty && licencekey==string.Empty )
                return false;
            // A stored name without a key is never accepted; a stored key with an empty name is
            // still validated.
            if( licencekey!=string.Empty ) {
                string FP = getFingerPrint();
                return KV.codeValidate( licencekey, name, FP, version );
            }
            return false;
        }


        /// <summary>
        /// this function will check licence key  is valid or not
        /// if client want to register automatically set registration flag on
        /// else simple check serial is valid or not if yes register it on LM
        /// </summary>
        /// <param name="licencekey"></param>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <param name="doRegister"></param>
        /// <returns>return true if lic. validated else false </returns>
        public static bool check( string licencekey, string name, string version, bool doRegister = false ) {
            string FP = getFingerPrint();
            // Unlike the stored-key check, an explicit call requires both key and name to be
            // non-empty.
            if( licencekey != string.Empty && name != string.Empty ) {
                if( KV.codeValidate( licencekey, name, FP, version ) ) {
                    // The key is written to the registry only after it has validated, and only
                    // when the caller asks for it.
                    if( doRegister )
                        register( licencekey, name );
                    return true;
                } else
                    return false;
            } else
                return false;
        }
        /// <summary>
        /// This function will register the liceene key and user name at local m/c
        /// </summary>
        /// <param name="licencekey"></param>
        /// <param name="name"></param>
        public static void register( string licencekey, string name ) {
            // The key is written before the name, so if writing the name throws, the key stays
            // stored without it.
            saveLicenceKey( licencekey );
            saveUserName( name );
        }

        /// <summary>
        /// Get Licensekey from the registry
        /// </summary>
        /// <returns></returns>
        public static string getLicenceKey() {
            try {
                // Reads and writes all use the 32-bit registry view, so 32-bit and 64-bit hosts
                // see the same stored values.
                RegistryKey m1reg = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry32 );
                RegistryKey m2reg = m1reg.OpenSubKey( "Software\\" + Config.productName + "\\", false );
                if( m2reg != null )
                    return m2reg.GetValue( "Licence", string.Empty ).ToString();
                return string.Empty;
            } catch { }
            return string.Empty;
        }
        /// <summary>
        /// Get UName from the registry
        /// </summary>
        /// <returns></returns>
        public static string getUserName() {
            try {
                RegistryKey m1reg = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry32 );
                RegistryKey m2reg = m1reg.OpenSubKey( "Software\\" + Config.productName + "\\", false );
                if( m2reg != null )
                    return m2reg.GetValue( "Username", string.Empty ).ToString();

                return string.Empty;
            } catch { }
            return string.Empty;

        }
        /// <summary>
        /// Writes the lic key to the registry
        /// </summary>
        /// <param name="key"></param>
        public static void saveLicenceKey( string key ) {
            // Writing under LocalMachine usually needs elevated rights; exceptions here are not
            // caught and reach the caller.
            RegistryKey m1reg = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry32 );
            RegistryKey m2reg = m1reg.OpenSubKey( "Software\\" + Config.productName + "\\", true );
            if( m2reg != null ) {
                m2reg.SetValue( "Licence", key );
            } else {
                // The subkey is created on first registration when it does not exist yet.
                m2reg = m1reg.CreateSubKey( "Software\\" + Config.productName + "\\" );
                m2reg.SetValue( "Licence", key );
            }
        }
        /// <summary>
        /// Write the Uname to the registry
        /// </summary>
        /// <param name="name"></param>
        public static void saveUserName( string name ) {
            RegistryKey m1reg = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry32 );
            RegistryKey m2reg = m1reg.OpenSubKey( "Software\\" + Config.productName + "\\", true );
            if( m2reg != null ) {
                m2reg.SetValue( "Username", name );
            } else {
                m2reg = m1reg.CreateSubKey( "Software\\" + Config.productName + "\\" );
                m2reg.SetValue( "Username", name );
            }
        }

    }
}
