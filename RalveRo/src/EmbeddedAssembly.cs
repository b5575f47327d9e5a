/*
 * Loads an assembly stored as a manifest resource of the executing assembly and caches it by full
 * name for later lookup through Get. Load first tries to load the raw bytes in memory. If that
 * throws, it writes the bytes to the temp folder under the given file name, reusing an existing
 * temp file whose SHA1 hash matches, and loads the assembly from that path. Get returns null when
 * nothing is loaded or the name is unknown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

public class EmbeddedAssembly
{
    static Dictionary<string, Assembly> dic;

    public static void Load(string embeddedResource, string fileName)
    {

        if (dic == null)
            dic = new Dictionary<string, Assembly>();

        byte[] ba = null;
        Assembly asm = null;

        Assembly curAsm = Assembly.GetExecutingAssembly();
        curAsm.GetManifestResourceNames();

        using (Stream stm = curAsm.GetManifestResourceStream(embeddedResource))
        {
            // No data found for assembly.
            if (stm == null)
                throw new Exception(embeddedResource + " is not found in Embedded Resources.");

            // The whole resource is read into one buffer sized from the stream length.
            ba = new byte[(int)stm.Length];
            stm.Read(ba, 0, (int)stm.Length);
            try
            {
                asm = Assembly.Load(ba);
                dic.Add(asm.FullName, asm);
                return;
            }
            catch
            {
            }
        }

        bool fileOk = false;
        string tempFile = "";

        using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
        {
            // Hex form of the hash with the dashes removed, e.g. 0A-FF becomes 0AFF, so it can be
            // compared as a string with the existing temp file's hash below.
            string fileHash = BitConverter.ToString(sha1.ComputeHash(ba)).Replace("-", string.Empty);

            tempFile = Path.GetTempPath() + fileName;

            if (File.Exists(tempFile))
            {
                byte[] tempFileBytes = File.ReadAllBytes(tempFile);
                string fileHash2 = BitConverter.ToString(sha1.ComputeHash(tempFileBytes)).Replace("-", string.Empty);

                if (fileHash == fileHash2)
                {
                    fileOk = true;
                }
                else
                {
                    fileOk = false;
                }
            }
            else
            {
                fileOk = false;
            }
        }

        if (!fileOk)
        {
            // Written only when the temp file is missing or its hash differs, so a matching copy
            // from an earlier run is reused.
            File.WriteAllBytes(tempFile, ba);
        }

        asm = Assembly.LoadFile(tempFile);

        // Keys are assembly full names; a second Load of the same assembly makes Dictionary.Add
        // throw.
        dic.Add(asm.FullName, asm);
    }

    public static Assembly Get(string assemblyFullName)
    {
        if (dic == null || dic.Count == 0)
            return null;

        if (dic.ContainsKey(assemblyFullName))
            return dic[assemblyFullName];
        else
            return null;
    }

}
