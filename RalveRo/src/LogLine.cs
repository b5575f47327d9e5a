namespace RalveRo
{
    /// <summary>
    /// One event of a task log, in the shape LogManager.WritetoFinalLogFile reads back: Type names
    /// the section (Title, Header, Entry, Resume, Result) and Message holds its cells. Serilog
    /// keeps public properties only, so both are properties.
    /// </summary>
    public class LogLine
    {
        public string Type { get; set; }
        public string[] Message { get; set; }

        public LogLine(string type, params string[] message)
        {
            Type = type;
            Message = message;
        }
    }
}
