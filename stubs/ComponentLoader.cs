// Stand-in for the SDK's component loading, which can't be had: shared by ReaderManager and
// WriterManager.
using System;
using System.IO;
using System.Reflection;

namespace TORTEZA
{
    internal static class ComponentLoader
    {
        /// <summary>
        /// Loads the assembly from p_strDll when that file exists, else by assembly name, and
        /// creates p_strClassName with p_objArgs. Null when either fails, or the constructor throws.
        /// </summary>
        internal static object Create(string p_strDll, string p_strClassName, object[] p_objArgs)
        {
            try
            {
                Assembly assembly = File.Exists(p_strDll) ? Assembly.LoadFrom(p_strDll) : Assembly.Load(p_strDll);
                return Activator.CreateInstance(assembly.GetType(p_strClassName, true), p_objArgs);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
