/*
 * Defines colon-prefixed string constants as compile-time values that other code can reference by
 * name instead of repeating the literal text.
 */
namespace TORTEZA.SysMessagingItems
{
    public class ClientRequest
    {
        /// <summary>
        /// Being const, each value is baked into referencing assemblies at compile time, so
        /// changing one requires rebuilding those callers.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile";
        public const string PARAMS = ":PARAMS";
    }
}
