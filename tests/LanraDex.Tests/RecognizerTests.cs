/*
 * Checks the two response recognizers against request and response string pairs. The single-line
 * recognizer must accept only a response tagged with the addressed node number and the command.
 * The bulk recognizer must tell start, continuation and end lines of a request's response apart.
 */
using LanraDex.API.Messaging.Recognizers;
using Xunit;

namespace LanraDex.Tests
{
    public class RecognizerTests
    {
        [Fact]
        public void SingleLineAnswerNamesTheAddressedNodeAndCommand()
        {
            var recognizer = new DefaultSingleLineRecognizer();

            Assert.True(recognizer.IsAnswerOnRequest("@5 typeid", "[5:typeid] flowtest"));
            Assert.False(recognizer.IsAnswerOnRequest("@5 typeid", "[7:typeid] thermo"));
            // A '!' in the command slot is not taken as the answer, and the next assert shows that
            // a request without an @ node address matches nothing at all.
            Assert.False(recognizer.IsAnswerOnRequest("@5 typeid", "[5:!] typeid"));
            Assert.False(recognizer.IsAnswerOnRequest("typeid", "[5:typeid] flowtest"));
        }

        [Fact]
        public void BulkResponseHasStartPartsAndEnd()
        {
            var recognizer = new DefaultBulkResponseRecognizer();
            const string request = "@12 network";

            Assert.True(recognizer.IsStartOfBulkResponse(request, "[network:start] 2"));
            Assert.True(recognizer.IsPartOfBulkResponse(request, "[network:cont] (5) flowtest"));
            Assert.True(recognizer.IsEndOfBulkResponse(request, "[network:end] 2"));

            Assert.False(recognizer.IsEndOfBulkResponse(request, "[network:start] 2"));
            Assert.False(recognizer.IsStartOfBulkResponse(request, "[network:cont] (5) flowtest"));
            Assert.False(recognizer.IsPartOfBulkResponse(request, "[12:network] 2"));
        }
    }
}
