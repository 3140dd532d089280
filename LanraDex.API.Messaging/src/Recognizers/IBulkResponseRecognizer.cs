namespace LanraDex.API.Messaging.Recognizers
{
    /// <summary>
    /// Recognizes the start, middle and end lines of a multi-line reply. ReceiveLine checks end
    /// first, then start, then part.
    /// </summary>
    public interface IBulkResponseRecognizer
    {
        /// <summary>
        /// Given a message, decides if it is the start of the bulk response to a request.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        bool IsStartOfBulkResponse(string request, string response);

        /// <summary>
        /// Given a message, decides if it is part of the block response to a request.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        bool IsPartOfBulkResponse(string request, string response);

        /// <summary>
        /// Given a message, decides if it is the end of the bulk response to a request.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        bool IsEndOfBulkResponse(string request, string response);
    }
}
