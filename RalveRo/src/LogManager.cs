/*
 * Collects the log records of a run as compact JSON lines in a temporary file, then renders them
 * into the final text or HTML log. AddLine and AddError each build a new Serilog logger under the
 * instance mutex, write one event whose payload is stored under the property "C", and dispose the
 * logger so the file is closed again. WritetoFinalLogFile reads those JSON lines back and sorts
 * each record by its C.Type into title, header, entry and resume sections, which the chosen
 * template joins into one file. It must run after the Add calls, because it deletes the temporary
 * file and clears tmp_jsonlogPath.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading;
using RalveRo.Templates;
using System.Windows.Forms;
using Serilog;
using Serilog.Sinks;
using Serilog.Sinks.File;
using Serilog.Filters;
using Serilog.Formatting;
using Serilog.Formatting.Json;
using Serilog.Formatting.Compact;
using Serilog.Configuration;
using Serilog.Formatting.Display;
using Serilog.Core;
using Newtonsoft.Json.Linq;

namespace RalveRo {
	public class LogManager : IDisposable {
		public String logPath;
		public String tmp_jsonlogPath;
        private RalveRo.Templates.Log template;
        private Mutex m_mutex;
        protected Serilog.Core.Logger json_log;

        private bool disposedValue = false;

        public LogManager(String path, String type = "txt") {
			// For example, path "C:\logs\run" with type "html" gives "C:\logs\run.html", and the
			// temporary JSON file is "C:\logs\run.html_json.txt".
			logPath = path + "." + type;
			tmp_jsonlogPath = logPath + "_json.txt";
			// The mutex is unnamed, so it only serializes Add calls made on this instance within
			// this process.
			m_mutex = new Mutex();
			// Any type other than "html" selects the text template, while the extension still uses
			// the given type.
			if (type == "html") {
				template = new LogHtml();
			} else {
				template = new LogTxt();
			}
		}

		/// <summary>
		/// Each call returns a new logger that appends compact JSON to the temporary file and
		/// echoes only Error-level events to the console. TaskClass and FileCounters are turned
		/// into anonymous objects holding the listed properties, so only those fields reach the
		/// JSON and can be read back later.
		/// </summary>
		public Serilog.Core.Logger getLogger() {
            return new LoggerConfiguration()
                .WriteTo.Sink(new FileSink(tmp_jsonlogPath, new CompactJsonFormatter(), null))
                .WriteTo.ColoredConsole(Serilog.Events.LogEventLevel.Error, "[{Level}] {Message}{NewLine}{Exception}")
                .Destructure.ByTransforming<TaskClass>(
                    t => new {
                        t.Name,
                        t.CreateShortcut,
                        t.DaysBefore,
                        t.DeleteEmptyFolders,
                        t.DeleteOrphan,
                        t.EmailTo,
                        t.EndDate,
                        t.ExtensionExclude,
                        t.ExtensionInclude,
                        t.FoldersContains,
                        t.FoldersExclude,
                        t.OnlyReadOnly,
                        t.PathFrom,
                        t.PathTo,
                        t.SendEmail,
                        t.StartDate
                    }
                )
                .Destructure.ByTransforming<FileCounters>(
                    fc => new {
                        fc.archived,
                        fc.archivedVolume,
                        fc.deleted,
                        fc.ignored,
                        fc.inerror,
                        fc.keptInDestination,
                        fc.keptInSource,
                        fc.restored,
                        fc.restoredVolume,
                        fc.total
                    }
                )
                .CreateLogger();
        }

		public bool AddLine(Object args) {

			// WaitOne blocks until the mutex is free; the finally block releases it even when
			// logging throws.
			m_mutex.WaitOne();
			try {
				// Disposing the logger at the end of the block closes the file, so the next call
				// can open it again.
				using (Serilog.Core.Logger log = getLogger())
				{
					json_log = log;
					json_log.Information("{@C}", args);
					return true;
				}
			} catch {
				return false;
			} finally {
				m_mutex.ReleaseMutex();
			}
		}

		public bool AddError(Object args) {

			m_mutex.WaitOne();
			try {
                using (Serilog.Core.Logger log = getLogger())
                {
                    json_log = log;
                    json_log.Error("{@C}", args);
                    return true;
                }
			} catch {
				return false;
			} finally {
				m_mutex.ReleaseMutex();
			}
		}

		public void WritetoFinalLogFile() {
			// This read sits outside any try, so a missing temporary file, or a second call after
			// tmp_jsonlogPath was cleared, throws.
			String[] sLines = File.ReadAllLines(tmp_jsonlogPath);
			StringBuilder sbContent = new StringBuilder();
			StringBuilder sbEntry = new StringBuilder();
			StringBuilder sbHeader = new StringBuilder();
			StringBuilder sbResume = new StringBuilder();

            for (int j = 0; j < sLines.Length; j++)
            {
                // Each line holds one JSON event. Parsing and the C.Type lookup are not guarded,
                // so one malformed line aborts the whole render.
                JObject item = JObject.Parse(sLines[j]);
                // Records whose Type matches no case are skipped.
                switch (item["C"]["Type"].Value<string>())
                {
                    case "Title":
                        try {
                            // Message must convert to an array; in every case, a record that fails
                            // to convert or format is dropped silently by its empty catch.
                            sbContent.Append(template.formatTitleLine(item["C"]["Message"].ToObject<object[]>())); 
                        } catch { }
                        break;

                    case "Header":
                        try
                        {
                            // A header that carries a Task is expanded into labelled rows: source,
                            // destination, start date, end date and days only when they have a
                            // value, then the two Yes/No flags. Labels are translated through
                            // stringsCatalog.
                            if (item["C"]["Task"] != null)
                            {
                                TaskClass itask = item["C"]["Task"].ToObject<TaskClass>();
                                sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Source folder"), itask.PathFrom }));
                                sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Destination folder"), itask.PathTo }));
                                if (itask.StartDate.HasValue)
                                    sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Start date"), itask.StartDate.Value.ToShortDateString() }));
                                if (itask.EndDate.HasValue)
                                    sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("End date"), itask.EndDate.Value.ToShortDateString() }));
                                if (itask.DaysBefore.HasValue)
                                    sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Files older than (days)"), itask.DaysBefore.ToString() }));
                                sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Delete orphans"), itask.DeleteOrphan ? Program.stringsCatalog.GetString("Yes") : Program.stringsCatalog.GetString("No") }));
                                sbHeader.Append(template.formatHeaderLine(new object[] { Program.stringsCatalog.GetString("Only readonly files"), itask.OnlyReadOnly ? Program.stringsCatalog.GetString("Yes") : Program.stringsCatalog.GetString("No") }));
                            }
                            else
                            {
                                // The second argument is true when the record was written by
                                // AddError.
                                sbHeader.Append(template.formatHeaderLine(item["C"]["Message"].ToObject<object[]>(), item["@l"] != null));

                            }
                        }
                        catch { }
                        break;

                    case "Entry":
                        try
                        {
                            sbEntry.Append(template.formatEntryLine(item["C"]["Message"].ToObject<object[]>(), item["@l"] != null));
                        }
                        catch { }
                        break;

                    case "Resume":
                        try
                        {
                            // A resume that carries FileCounts becomes eight count rows. The two
                            // volume fields are not shown.
                            if (item["C"]["FileCounts"] != null)
                            {
                                FileCounters filecount = item["C"]["FileCounts"].ToObject<FileCounters>();
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Total files"), filecount.total.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Archived files"), filecount.archived.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Kept files in source"), filecount.keptInSource.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Kept files in destination"), filecount.keptInDestination.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Ignored files"), filecount.ignored.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Deleted files"), filecount.deleted.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Restored files"), filecount.restored.ToString() }));
                                sbResume.Append(template.formatResumeLine(new object[] { Program.stringsCatalog.GetString("Error files"), filecount.inerror.ToString() }));
                            }
                            else
                            {
                                sbResume.Append(template.formatResumeLine(item["C"]["Message"].ToObject<object[]>(), item["@l"] != null));
                            }
                        }
                        catch { }
                        break;

                    case "Result":
                        try
                        {
                            // Each Result is inserted at the start of the header, so later results
                            // appear above earlier ones: records A then B give "B, A, header
                            // rows".
                            sbHeader.Insert(0, template.formatResultLine(item["C"]["Message"].ToObject<object[]>(), item["@l"] != null));
                        }
                        catch { }
                        break;
                }
            }
            try
            {
                // The four sections go to formatFile as title, header, resume, entries. The final
                // file is overwritten in UTF-8.
                File.WriteAllText(this.logPath, template.formatFile(sbContent.ToString(), sbHeader.ToString(), sbResume.ToString(), sbEntry.ToString()), Encoding.UTF8);
                // The temporary file is deleted only after the final write succeeds; any failure
                // here is swallowed and leaves the temporary file in place.
                RalveRo.File32Manager.File.Delete(tmp_jsonlogPath);
                this.tmp_jsonlogPath = string.Empty;
                sLines = null;
                sbContent = null;
                sbHeader = null;
                sbResume = null;
                sbEntry = null;
            }
            catch { }
		}

        /// <summary>
        /// Only the mutex is released. disposedValue turns repeated calls into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {

                    m_mutex.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Ne changez pas ce code. Placez le code de nettoyage dans Dispose (bool disposing) ci-dessus.
            Dispose(true);
        }
    }
}
