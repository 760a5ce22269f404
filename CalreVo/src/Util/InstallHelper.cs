/*
 * Installs or uninstalls the installer components of an assembly file through AssemblyInstaller,
 * using a single lazily created instance. Both methods return false without setting error when the
 * file does not exist. On any exception they return false and put the exception message in error,
 * and on success they leave error unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;

namespace CalreVo.Util
{
    class InstallHelper
    {
        static InstallHelper _instance;
        InstallHelper() { }
        public static InstallHelper Instance
        {
            get
            {
                if (_instance == null) _instance = new InstallHelper();
                return _instance;
            }
        }
        public bool Install(string filePath,ref string error)
        {
            bool ok = false;
            if(!File.Exists(filePath))return ok;
            IDictionary ht = new Hashtable();
            try
            {
                using (AssemblyInstaller x = new AssemblyInstaller())
                {
 
                    x.Path = filePath;
                    // Gives this installation its own new install context.
                    x.UseNewContext = true;
                    ht.Clear();
                    // Install records its state in ht, and Commit reads that state back, so both
                    // calls must receive the same dictionary.
                    try
                    {
                        x.Install(ht);
                        x.Commit(ht);
                    }
                    catch
                    {
                        // Undoes what a failed Install or Commit left behind, then reports the first error.
                        try { x.Rollback(ht); } catch { }
                        throw;
                    }
                }
                ok = true;
            }catch(Exception ex)
            {
                error = ex.Message;
            }
            return ok;
        }

        public bool UnInstall(string filePath, ref string error)
        {
            bool ok = false;
            if (!File.Exists(filePath)) return ok;
            try
            {
                using (AssemblyInstaller x = new AssemblyInstaller())
                {
                    x.UseNewContext = true;
                    x.Path = filePath;
                    // Uninstall receives null saved state, so it runs without the state recorded
                    // at install time.
                    x.Uninstall(null);
                }
                ok = true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return ok;
        }
    }
}
