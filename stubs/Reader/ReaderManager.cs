// Stand-in for the SDK's reader manager, which can't be had: creates a reader component by name.
namespace TORTEZA.ReaderManager
{
    public class ReaderManager
    {
        /// <summary>
        /// The reader named p_strClassName from p_strDll (a file, or an assembly name), created
        /// with a CreateParam and a GUID string; null when it can't be created.
        /// </summary>
        public object GetReader(string p_strDll, string p_strClassName, object[] p_objArgs)
        {
            return ComponentLoader.Create(p_strDll, p_strClassName, p_objArgs);
        }
    }
}
