namespace RalveRo.Templates
{
    /// <summary>
    /// Contract for report layouts. Implementations pass args straight to String.Format, so the
    /// number of args picks the layout and must cover its placeholders.
    /// </summary>
    public abstract class Log
    {
        /**
         * Title of a summary with one parameter
         * 
         */
        public abstract string formatTitleLine(object[] args);

        /**
        * Header Explicit title has two columns with two parameters
        * And has one column with one column
        */
        public abstract string formatHeaderLine(object[] args, bool errorclass = false);


        /**
        * Detail entry of a processed file
        */
        public abstract string formatEntryLine(object[] args, bool errorclass = false);

        /// <summary>
        /// Summary line: label and value with two args, one spanning cell with one.
        /// </summary>
        public abstract string formatResumeLine(object[] args, bool errorclass = false);

        /**
        * A lot of info on the result of the process 
        * One column one parameter 
        */
        public abstract string formatResultLine(object[] args, bool errorclass = false);


        /**
         * Format Section of the file
         * here is the real skeleton
         */
        public abstract string formatFile(string title = "", string header = "", string resume = "", string entries = "");

        public Log()
        {
        }
    }
}
