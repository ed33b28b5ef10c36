// Stand-in for the SDK's writer manager, which can't be had: creates a writer component by name.
namespace TORTEZA.WriterManager
{
    public class WriterManager
    {
        /// <summary>
        /// The writer named p_strClassName from p_strDll (a file, or an assembly name), created
        /// with a CreateWriterParams; null when it can't be created.
        /// </summary>
        public object GetWriter(string p_strDll, string p_strClassName, object[] p_objArgs)
        {
            return ComponentLoader.Create(p_strDll, p_strClassName, p_objArgs);
        }
    }
}
