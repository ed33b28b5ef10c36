/*
 * Pins each ClientRequest keyword to its exact colon-prefixed text, so a change to any keyword's
 * spelling or case fails this test.
 */
using TORTEZA.SysMessagingItems;
using Xunit;

namespace RalteVik.Tests
{
    public class ClientRequestTests
    {
        [Fact]
        public void KeywordsAreTheStringsTheSearchServiceMatches()
        {
            // Assert.Equal compares strings ordinally, so the case and the leading colon must both
            // match exactly.
            Assert.Equal(":INDEX", ClientRequest.INDEX);
            Assert.Equal(":ResetVariables", ClientRequest.RESET);
            Assert.Equal(":LoadDll", ClientRequest.LOAD_DLL);
            Assert.Equal(":Search", ClientRequest.SEARCH);
            Assert.Equal(":CreateInstance", ClientRequest.CREATE);
            Assert.Equal(":IsSearchObjectInstantiated", ClientRequest.IS_INSTANTIATED);
            Assert.Equal(":GetListOfFieldsForIndexing", ClientRequest.GETLIST_OF_FIELDS);
            Assert.Equal(":GetDllNameAndCategoryFromXmlFile", ClientRequest.GETLIST_FROM_XML);
            Assert.Equal(":PARAMS", ClientRequest.PARAMS);
        }
    }
}
