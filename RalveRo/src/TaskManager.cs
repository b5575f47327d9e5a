/*
 * Loads, saves, copies, renames and deletes one task, which is stored as an XML-serialized
 * TaskClass file. The field path names that file. When it is null, LoadTask and SaveTask derive it
 * from the settings task folder plus the safe form of the task name and ".xml". Load and save
 * failures are rethrown as plain Exceptions with a message prefix. Copy and rename point this same
 * instance at the new file.
 */
using System;
using System.Xml.Serialization;
using RalveRo.File32Manager;

namespace RalveRo {
	public class TaskManager {
		/// <summary>
		/// Starts as an empty TaskClass, so Task and the name-based path can be used before any
		/// load.
		/// </summary>
		private TaskClass task_instance = new TaskClass();
		public String path;
		public TaskManager(String path) {
			this.path = path;
		}

		public TaskManager() {
		}

		public TaskClass Task {
			get { return this.task_instance; }
			set { this.task_instance = value; }
		}

        public void LoadTask()
        {
			// For a task named "Backup", the path becomes TaskPath combined with the safe form of
			// "Backup" plus ".xml".
			if (this.path == null && this.task_instance != null)
				this.path = RalveRo.File32Manager.Path.Combine(Program.settings.TaskPath, RalveRo.File32Manager.Path.getSafeName(this.task_instance.Name) + ".xml");
            if (this.path != null && File.Exists(this.path))
            {
                FileInfo fi = new FileInfo(this.path);
                // A zero-length file is reported as empty instead of being deserialized.
                if (fi.Length > 0)
                {
                    try
                    {
                        using (System.IO.FileStream fs = File.Open(path, System.IO.FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(task_instance.GetType());
                            this.task_instance = (TaskClass)xs.Deserialize(fs);
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception(Program.stringsCatalog.GetString("Error in file") + " : " + e.Message);
                    }
                }
                else
                {
                    throw new Exception(Program.stringsCatalog.GetString("File is empty") + ".");
                }
            }
            else
            {
                throw new Exception(Program.stringsCatalog.GetString("File not found") + ".");
            }
        }

        public void SaveTask()
        {
            Type type = this.task_instance.GetType();
            // When the type is not marked serializable, SaveTask writes nothing and reports
            // nothing.
            if (type.IsSerializable)
            {
                try
                {
                    if (this.path == null)
                        this.path = RalveRo.File32Manager.Path.Combine(Program.settings.TaskPath, RalveRo.File32Manager.Path.getSafeName(this.task_instance.Name) + ".xml");
                    using (System.IO.FileStream fs = File.OpenWrite(path))
                    {
                        // OpenWrite does not truncate, so shortening the stream first stops a
                        // shorter XML from leaving bytes of the old content at the end.
                        fs.SetLength(0);
                        XmlSerializer xs = new XmlSerializer(type);
                        xs.Serialize(fs, this.task_instance);
                    }
                    if (this.task_instance == null)
                        this.LoadTask();
                }
                catch (Exception e)
                {
                    throw new Exception("Erreur dans le fichier : " + e.Message);
                }
            }
        }

        public void DeleteTask(bool alsowintasks = true)
        {
            // Only when the file exists and its delete succeeds are the scheduler tasks removed by
            // task name and this instance reset to an empty task with an empty path.
            if (File.Exists(this.path) && File.Delete(this.path))
            {
                if (alsowintasks) {
                    WindowsTaskScheduler.deleteTasks(this.Task.Name);
				}
				this.Task = new TaskClass();
				this.path = String.Empty;
            }
        }

		/// <summary>
		/// For "tasks\Backup.xml" the copy is "tasks\Backup_copy.xml", and the copy is named
		/// "Backup_copy", or name + "_copy" when a name is given. Returns false when the source is
		/// missing or the copy file already exists.
		/// </summary>
		public Boolean CopyTask(String name = "") {
			if (File.Exists(this.path)) {
				string rootPath = Path.GetDirectoryName(this.path);
				string fileName = Path.GetFileNameWithoutExtension(this.path);
				string fileExt = Path.GetExtension(this.path);
				string fileDest = rootPath + "\\" + fileName + "_copy" + fileExt;
				string copyName = fileName + "_copy";
				if (name != String.Empty) {
					copyName = name + "_copy";
				}

				if (!File.Exists(fileDest)) {
					File.Copy(this.path, fileDest, false);
					this.path = fileDest;
					// The copy is reloaded, renamed and saved, so only the copy's file carries the
					// new name, and this instance now points at it.
					this.LoadTask();
					this.Task.Name = copyName;
					this.SaveTask();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The new file keeps the directory and extension and takes the safe new name. An unchanged
		/// path returns true with nothing done. An existing target returns false.
		/// </summary>
		public Boolean RenameTask(String newname) {
			string taskOldName = Path.getSafeName(this.Task.Name);
			string taskNewName = Path.getSafeName(newname);
			string file = Path.GetDirectoryName(this.path) +"\\"+ taskNewName + Path.GetExtension(this.path);
			if (this.path != file) {
				if (File.Exists(file)) return false;
				// A move that fails leaves the logs and scheduled tasks under the old name.
				if (!FileHelpers.Move(this.path, file)) return false;
				this.path = file;
				string logOldPath = RalveRo.File32Manager.Path.Combine(Program.settings.LogPath, taskOldName);
				string logNewPath = RalveRo.File32Manager.Path.Combine(Program.settings.LogPath, taskNewName);
				// The log folder is moved only when it exists and the new one does not; the move
				// result is ignored.
				if (Directory.Exists(logOldPath) && !Directory.Exists(logNewPath)) {
					FileHelpers.Move(logOldPath, logNewPath);
				}
				// Scheduler tasks are renamed using the safe names, not the raw task names.
				WindowsTaskScheduler.renameTasks(taskOldName, taskNewName);
			}
			return true;
		}
	}
}
