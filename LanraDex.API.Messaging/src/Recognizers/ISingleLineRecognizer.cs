namespace LanraDex.API.Messaging.Recognizers
{
    /// <summary>
    /// Decides which incoming line completes a pending single-line request.
    /// </summary>
    public interface ISingleLineRecognizer
    {
        /// <summary>
        /// Given a message, decides if it is an answer to a request
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        bool IsAnswerOnRequest(string request, string response);
    }
}
