/*
 * Matches single-line answers by prefix: for "@sensor get", the target is "sensor" and the command
 * "get", so a line starting with "[sensor:get] " is the answer. Requests without '@' never match.
 */
using System;
using System.Collections.Generic;

namespace LanraDex.API.Messaging.Recognizers
{
    public class DefaultSingleLineRecognizer : ISingleLineRecognizer
    {
        public bool IsAnswerOnRequest(string request, string response)
        {
            string[] reqparts = request.Split(' ');
            string command = string.Empty;

            if (reqparts[0].StartsWith("@"))
            {
                string target = reqparts[0].Remove(0, 1);

                command = reqparts[1];

                return response.StartsWith(String.Format("[{0}:{1}] ", target, command));
            }

            return false;
        }
    }
}
