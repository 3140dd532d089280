/*
 * Single-line recognizer that accepts any line as the answer to any request.
 */
namespace LanraDex.API.Messaging.Recognizers
{
    public class DefaultInteractiveSingleLineRecognizer : ISingleLineRecognizer
    {
        public bool IsAnswerOnRequest(string request, string response)
        {
            return true;
        }
    }
}
