namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// One message of a firmware parser run: a Doxygen warning or error, a schema error of the
    /// code description, or the finding of a semantic check. File and Line are set where the
    /// message names a place in the sources (Line is 0 otherwise).
    /// </summary>
    public class ParsingMessage
    {
        public ParsingMessage(ParsingMessagePriority priority, string text, string file, int line)
        {
            Priority = priority;
            Text = text;
            File = file;
            Line = line;
        }

        public ParsingMessagePriority Priority { get; private set; }

        public string Text { get; private set; }

        public string File { get; private set; }

        public int Line { get; private set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(File) ? Priority + ": " + Text : File + "(" + Line + "): " + Priority + ": " + Text;
        }
    }
}
