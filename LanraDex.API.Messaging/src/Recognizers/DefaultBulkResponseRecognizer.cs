/*
 * Recognizes a multi-line response by prefix. For the request "@dev list", the command is "list",
 * and lines starting with "[list:start] ", "[list:cont] " and "[list:end] " mark the start, middle
 * and end.
 */
using System;
using System.Collections.Generic;

namespace LanraDex.API.Messaging.Recognizers
{
    public class DefaultBulkResponseRecognizer : IBulkResponseRecognizer
    {
        /// <summary>
        /// Cached from the first request that starts with '@'; every later check on this instance
        /// uses that command, whatever request it is given.
        /// </summary>
        private string _requestCommand = null;

        internal string RequestCommand(string request)
        {
            if (_requestCommand == null)
            {
                string[] reqparts = request.Split(' ');
                string command = string.Empty;

                // For a request without '@' the cache stays null and Format writes it as empty,
                // giving prefixes such as "[:start] ".
                if (reqparts[0].StartsWith("@"))
                {
                    string target = reqparts[0].Remove(0, 1);

                    _requestCommand = reqparts[1];
                }
            }

            return _requestCommand;
        }

        #region IBulkResponseRecognizer Members

        public bool IsStartOfBulkResponse(string request, string response)
        {
            return response.StartsWith(
                String.Format("[{0}:start] ", RequestCommand(request))
            );
        }

        public bool IsPartOfBulkResponse(string request, string response)
        {
            return response.StartsWith(
                String.Format("[{0}:cont] ", RequestCommand(request))
            ); 
        }

        public bool IsEndOfBulkResponse(string request, string response)
        {
            return response.StartsWith(
                String.Format("[{0}:end] ", RequestCommand(request))
            );
        }
        #endregion
    }
}
