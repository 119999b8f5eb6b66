/*
 * Models a product update manifest: the product's name, GUID and version, a list of file entries
 * and a list of change-log entries. Load reads the manifest as XML, either through XmlReader from
 * a URL or path or by FTP download, and builds nested FileInfo and ChangeLog objects from its
 * nodes. A 404 or an FTP file-unavailable reply becomes ProductFileNotFoundException, and any
 * other load or parse failure becomes CannotLoadProductFileException. Save writes the same
 * structure line by line to a local file or an FTP upload, with each entry writing its own line.
 * Each FileInfo decides whether its local copy needs updating and resolves its path, rejecting
 * names that lead outside their base folder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;

namespace AutoUpdater
{
    public class ProductInfo
    {
        /// <summary>
        /// GetFullPath resolves any value other than Local against the user's Personal folder.
        /// </summary>
        public enum RootDirectory
        {
            Local, MyDocument
        }

        /// <summary>
        /// Inside ProductInfo this nested name hides System.IO.FileInfo, which is why NeedToUpdate
        /// spells the framework type out in full.
        /// </summary>
        public class FileInfo
        {
            private string name;
            private long size;
            private DateTime modified;
            private RootDirectory root;
            private bool forceDownload;
            private bool localFirst;
            /// <summary>
            /// Read from and written back to the manifest, but NeedToUpdate does not consult it.
            /// </summary>
            private bool deleted;
            /// <summary>
            /// Null means no hash is known. When it is set, NeedToUpdate compares only by it and
            /// ignores time and size.
            /// </summary>
            private string hash;

            /// <summary>
            /// Hash stays null here, so NeedToUpdate falls back to time and size.
            /// </summary>
            public FileInfo()
            {
                this.Name = string.Empty;
                this.Size = 0;
                this.Modified = DateTime.MinValue;
                this.Root = RootDirectory.Local;
                this.ForceDownload = false;
                this.LocalFirst = false;
            }

            /// <summary>
            /// Deleted stays false and Hash stays null unless they are set afterwards.
            /// </summary>
            public FileInfo(string name, long size, DateTime modified, RootDirectory root = RootDirectory.Local, bool forceDownload = false, bool localFirst = false)
            {
                this.Name = name;
                this.Size = size;
                this.Modified = modified;
                this.Root = root;
                this.ForceDownload = forceDownload;
                this.LocalFirst = localFirst;
            }

            /// <summary>
            /// Every attribute is optional. A missing or unparseable value falls back to the same
            /// default the parameterless constructor uses, so a bad attribute never stops the
            /// manifest from loading.
            /// </summary>
            internal FileInfo(XmlNode node)
            {
                this.Name = node.InnerText ?? string.Empty;

                /* Size */
                XmlAttribute attr = node.Attributes[PackageEditor.CheckQueue(4348)];
                long tempSize = 0;
                // For example, a missing attribute or the text "abc" both give 0, and "2048" gives
                // 2048.
                this.Size = attr == null ? 0 : long.TryParse(attr.Value, out tempSize) ? tempSize : 0;
                
                /* Modified */
                attr = node.Attributes[PackageEditor.CheckQueue(4357)];
                DateTime tempModified = DateTime.MinValue;
                // An unreadable time becomes DateTime.MinValue, so without a hash, NeedToUpdate
                // will report a difference for any existing file whose write time is not MinValue.
                this.Modified = attr == null ? DateTime.MinValue : DateTime.TryParse(attr.Value, out tempModified) ? tempModified : DateTime.MinValue;

                /* Root */
                attr = node.Attributes[PackageEditor.CheckQueue(4374)];
                try
                {
                    // Parsing ignores case, so "mydocument" yields MyDocument. An unknown name
                    // throws, and the catch below turns that into Local.
                    this.Root = attr == null ? RootDirectory.Local : (RootDirectory)Enum.Parse(typeof(RootDirectory), attr.Value, true);
                }
                catch
                {
                    this.Root = RootDirectory.Local;
                }

                /* ForceDownload */
                attr = node.Attributes[PackageEditor.CheckQueue(4383)];
                bool tempForceDownload = false;
                // bool.TryParse accepts "true" or "false" in any case. Any other text, such as
                // "1", leaves the flag false.
                this.ForceDownload = attr != null && (bool.TryParse(attr.Value, out tempForceDownload) ? tempForceDownload : false);

                /* LocalFirst */
                attr = node.Attributes[PackageEditor.CheckQueue(4410)];
                bool tempLocalFirst = false;
                this.LocalFirst = attr != null && (bool.TryParse(attr.Value, out tempLocalFirst) ? tempLocalFirst : false);

                /* Deleted */
                attr = node.Attributes[PackageEditor.CheckQueue(4431)];
                bool tempDeleted = false;
                this.Deleted = attr != null && (bool.TryParse(attr.Value, out tempDeleted) ? tempDeleted : false);

                /* Hash */
                attr = node.Attributes[PackageEditor.CheckQueue(4446)];
                // The value is kept as written. Even an empty attribute counts as a hash here,
                // because only null switches NeedToUpdate to the time and size checks.
                this.Hash = attr != null ? attr.Value : null;
            }

            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }

            public long Size
            {
                get { return this.size; }
                set { this.size = value; }
            }

            public DateTime Modified
            {
                get { return this.modified; }
                set { this.modified = value; }
            }

            public RootDirectory Root
            {
                get { return this.root; }
                set { this.root = value; }
            }

            public bool ForceDownload
            {
                get { return this.forceDownload; }
                set { this.forceDownload = value; }
            }

            public bool LocalFirst
            {
                get { return this.localFirst; }
                set { this.localFirst = value; }
            }

            public bool Deleted
            {
                get { return this.deleted; }
                set { this.deleted = value; }
            }

            public string Hash
            {
                get { return this.hash; }
                set { this.hash = value; }
            }

            /// <summary>
            /// The name is first stripped of every occurrence of one fixed substring. It is then
            /// combined with the program folder passed in, or with the Personal folder for
            /// non-Local roots. CombineWithin throws if the result escapes that folder.
            /// </summary>
            public string GetFullPath(string localFolder)
            {
                string path = this.Name.Replace(PackageEditor.CheckQueue(4098), string.Empty);
                return this.Root != RootDirectory.Local
                    ? CombineWithin(Environment.GetFolderPath(Environment.SpecialFolder.Personal), path)
                    : CombineWithin(localFolder, path);
            }

            /// <summary>
            /// Returns the joined path, but only after checking that its normalized form lies under
            /// the base folder. For example, base C:\App with name ..\x.dll normalizes to C:\x.dll,
            /// which fails the check and throws.
            /// </summary>
            private static string CombineWithin(string baseFolder, string path)
            {
                string combined = Path.Combine(baseFolder, path);
                // An empty base is checked as the current directory, matching what Path.Combine
                // produces for an empty first argument.
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                // A trailing separator stops a sibling such as C:\AppData from passing a prefix
                // test against C:\App.
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    fullBase += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(combined);
                if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
                {
                    // Absolute names are caught here too, since Path.Combine returns a rooted
                    // second argument unchanged.
                    throw new InvalidDataException();
                }
                // The unnormalized combination is returned, so a relative base gives a relative
                // result.
                return combined;
            }

            /// <summary>
            /// Returns true when the local copy differs from this entry, checked in this order:
            /// hash if known, else write time, then size. LocalFirst lets a newer local file win. A
            /// missing file needs an update only when ForceDownload is set.
            /// </summary>
            public bool NeedToUpdate(string localFolder)
            {
                string localFileName = this.GetFullPath(localFolder);
                //special case for self
                if(Path.GetFileName(localFileName).Equals(Patch.PatchFilename, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The running process's own file is resolved against the program's own folder,
                    // not the listed path, however the program was started.
                    string assemblyLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Process.GetCurrentProcess().ProcessName + PackageEditor.CheckQueue(4115));
                    //Hash first
                    if (this.Hash != null)
                    {
                        // Any difference in the value returned for the running file triggers an
                        // update, whatever its time or size.
                        return VectorEditor.CheckQueue(assemblyLocation) != this.Hash;
                    }
                    System.IO.FileInfo info = new System.IO.FileInfo(assemblyLocation);
                    // An update is needed if the write time differs in either direction, or, when
                    // times match exactly, if the length differs.
                    return info.LastWriteTime != this.Modified ? true : info.Length != this.Size;
                }
                // For files other than the running program, the path from GetFullPath is used. It
                // may throw InvalidDataException for names outside the base folder.
                if (File.Exists(localFileName))
                {
                    //Hash first
                    if (this.Hash != null)
                    {
                        // As above, a known hash decides alone, so LocalFirst has no effect when
                        // Hash is set.
                        return VectorEditor.CheckQueue(localFileName) != this.Hash;
                    }
                    System.IO.FileInfo info = new System.IO.FileInfo(localFileName);
                    if (this.LocalFirst)
                    {
                        // For example, with Modified at 10:00 and a local write at 10:05,
                        // LocalFirst returns false here. Without LocalFirst, the time check below
                        // returns true.
                        if (info.LastWriteTime > this.Modified)
                        {
                            return false;
                        }
                    }
                    // A local file older than Modified still counts as needing an update even when
                    // LocalFirst is set.
                    return info.LastWriteTime != this.Modified ? true : info.Length != this.Size;
                }
                // Absent files are fetched only when flagged. Otherwise they are treated as not
                // needed.
                return this.ForceDownload;
            }

            #region Internal

            /// <summary>
            /// Writes one manifest line for this entry: size and modified time first, then optional
            /// attributes, then the name. ReadManifest later parses it back through the XmlNode
            /// constructor.
            /// </summary>
            internal void WriteEntry(StreamWriter writer)
            {
                var sb = new StringBuilder();
                sb.AppendFormat(PackageEditor.CheckQueue(4124), this.Size, this.Modified);
                // Default values are omitted, and the XML constructor restores them when they are
                // missing, so omitting them does not change what is read back.
                if (this.Root != RootDirectory.Local)
                {
                    sb.AppendFormat(PackageEditor.CheckQueue(4203), this.Root);
                }
                if (this.ForceDownload)
                {
                    sb.AppendFormat(PackageEditor.CheckQueue(4226), this.ForceDownload);
                }
                if (this.LocalFirst)
                {
                    sb.AppendFormat(PackageEditor.CheckQueue(4267), this.LocalFirst);
                }
                if (this.Deleted)
                {
                    // Uses the same attribute name the XML constructor reads for Deleted, so the
                    // flag survives a save and reload.
                    sb.AppendFormat(" {0}=\"{1}\"", PackageEditor.CheckQueue(4431), this.Deleted);
                }
                // An empty hash is not written and reads back as null, so after a reload that
                // entry falls back to time and size checks.
                if (!string.IsNullOrEmpty(this.Hash))
                {
                    sb.AppendFormat(PackageEditor.CheckQueue(4302), this.Hash);
                }
                sb.AppendFormat(PackageEditor.CheckQueue(4325), this.Name);
                writer.WriteLine(sb.ToString());
            }

            #endregion
        }

        /// <summary>
        /// One change-log entry: the version it applies to, when it was recorded, and free text.
        /// </summary>
        public class ChangeLog
        {
            private Version version;
            private DateTime updatedTime;
            private string log;

            public ChangeLog()
            {
                this.Version = new Version();
                // UpdatedTime defaults to the moment of construction.
                this.UpdatedTime = DateTime.Now;
                this.Log = string.Empty;
            }

            public ChangeLog(Version version, DateTime updatedTime, string log)
            {
                this.Version = version;
                this.UpdatedTime = updatedTime;
                this.Log = log;
            }

            internal ChangeLog(XmlNode node)
            {
                XmlAttribute attr = node.Attributes[PackageEditor.CheckQueue(4552)];
                // A missing attribute gives version 0.0, but malformed text makes the Version
                // constructor throw. During Load that becomes CannotLoadProductFileException.
                this.Version = attr == null ? new Version() : new Version(attr.Value);
                
                attr = node.Attributes[PackageEditor.CheckQueue(4567)];
                DateTime updated = DateTime.Now;
                // A missing or unreadable time falls back to the time of reading, so it changes
                // from one load to the next.
                this.UpdatedTime = attr == null ? DateTime.Now : DateTime.TryParse(attr.Value, out updated) ? updated : DateTime.Now;

                this.Log = node.InnerText;
            }

            public Version Version
            {
                get { return this.version; }
                set { this.version = value; }
            }

            public DateTime UpdatedTime
            {
                get { return this.updatedTime; }
                set { this.updatedTime = value; }
            }

            public string Log
            {
                get { return this.log; }
                set { this.log = value; }
            }

            internal void WriteEntry(StreamWriter writer)
            {
                // Version, time and log text are passed in that order to one format string and
                // written as a single line.
                writer.WriteLine(string.Format(PackageEditor.CheckQueue(4455), this.Version, this.UpdatedTime, this.Log));
            }
        }

        #region Exceptions

        public class ProductFileNotFoundException : Exception
        {
            public ProductFileNotFoundException() { }
        }

        public class ServerClosedException : Exception
        {
            public ServerClosedException() { }
        }

        /// <summary>
        /// Load wraps any failure other than not-found in this type, keeping the original as the
        /// inner exception.
        /// </summary>
        public class CannotLoadProductFileException : Exception
        {
            public CannotLoadProductFileException(Exception inner) : base(PackageEditor.CheckQueue(4582), inner) { }
        }

        #endregion

        private string name;
        private Guid guid;
        private Version version;
        /// <summary>
        /// The lists are created at declaration so the constructors that call Load have them ready
        /// before ReadManifest fills them.
        /// </summary>
        private List<FileInfo> files = new List<FileInfo>();
        private List<ChangeLog> changelogs = new List<ChangeLog>();

        /// <summary>
        /// Starts with empty file and change-log lists.
        /// </summary>
        public ProductInfo(string name, Guid guid, Version version)
        {
            this.Name = name;
            this.GUID = guid;
            this.Version = version;
        }

        /// <summary>
        /// Construction throws ProductFileNotFoundException when the manifest is not found and CannotLoadProductFileException for
        /// other failures.
        /// </summary>
        public ProductInfo(string url)
        {
            this.Load(url);
        }

        /// <summary>
        /// Reads the manifest over FTP with the given credentials and throws the same two exception
        /// types as the single-argument form.
        /// </summary>
        public ProductInfo(string url, string username, string password)
        {
            this.Load(url, username, password);
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public Guid GUID
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        public Version Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        /// <summary>
        /// Exposes the live list rather than a copy. Changes made through AddFile, RemoveFile or
        /// ClearFiles show up in an ongoing enumeration, which then throws.
        /// </summary>
        public IEnumerable<FileInfo> Files { get { return this.files; } }

        public IEnumerable<ChangeLog> Changes { get { return this.changelogs; } }

        public void ClearFiles()
        {
            this.files.Clear();
        }

        public void AddFile(FileInfo item)
        {
            this.files.Add(item);
        }

        public void RemoveFile(FileInfo item)
        {
            // Removal matches by reference, since this FileInfo class does not override
            // Equals.
            this.files.Remove(item);
        }

        public void ClearChanges()
        {
            this.changelogs.Clear();
        }

        public void AddChange(ChangeLog item)
        {
            this.changelogs.Add(item);
            // Each add re-sorts with the default direction, so the list stays ordered by version
            // after every addition.
            this.SortChanges();
        }

        public void RemoveChange(ChangeLog item)
        {
            // Removal leaves the order of the remaining entries sorted, so no re-sort is needed.
            this.changelogs.Remove(item);
        }

        public void SortChanges(bool desc = false)
        {
            // With the default desc=false, a larger version compares as -1 and sorts first. For
            // example, 1.0, 3.0, 2.0 becomes 3.0, 2.0, 1.0, and desc=true gives 1.0, 2.0, 3.0.
            // Equal versions compare as 0, and List.Sort does not keep their existing order.
            this.changelogs.Sort((x, y) => x.Version > y.Version ? -1 * (desc ? -1 : 1) : x.Version < y.Version ? 1 * (desc ? -1 : 1) : 0);
        }

        #region Save

        public void Save(string path)
        {
            // FileMode.Create replaces any existing file from the start.
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                // WriteManifest closes the writer, and with it this stream, before the using block
                // ends.
                this.WriteManifest(fs);
            }
        }

        public bool Save(string url, string filename, string username, string password)
        {
            // A separator is inserted only when the URL does not already end with one, so both
            // forms give the same URI.
            string uri = url.EndsWith(PackageEditor.CheckQueue(826)) ? url + filename : url + PackageEditor.CheckQueue(826) + filename;
            // A fixed suffix is added unless the name already ends with it, ignoring case, so
            // passing the full filename does not double it.
            if (!uri.EndsWith(PackageEditor.CheckQueue(1128), StringComparison.CurrentCultureIgnoreCase))
            {
                uri += PackageEditor.CheckQueue(1128);
            }

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = PackageEditor.CheckQueue(801);
            request.Credentials = new NetworkCredential(username, password);
            try
            {
                // The request stream must be closed before GetResponse, because FtpWebRequest
                // finishes the transfer on close and only then reports the server's final status.
                using (Stream stream = request.GetRequestStream())
                {
                    this.WriteManifest(stream);
                }

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    // Success means only the ClosingData reply (226). Any other status returns
                    // false.
                    return response.StatusCode == FtpStatusCode.ClosingData;
                }
            }
            catch (Exception)
            {
                // Every failure, including network and credential errors, is reported only as
                // false, with no exception.
                return false;
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// XmlReader.Create accepts both file paths and URIs, so the same method loads a local
        /// manifest or one from a web server.
        /// </summary>
        public void Load(string url)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignore skips a DTD instead of throwing on it or processing it.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create(url, settings))
                {
                    doc.Load(reader);
                }
                // Any failure here, including a missing required element, escapes as CannotLoadProductFileException.
                // Only a 404 becomes ProductFileNotFoundException.
                this.ReadManifest(doc);
            }
            catch (WebException webEx)
            {
                // Only WebExceptions carrying an HTTP response can be a 404. Timeouts and
                // name-resolution failures have no response and fall to the else branch.
                HttpWebResponse httpResponse = webEx.Response as HttpWebResponse;
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new ProductFileNotFoundException();
                }
                else
                {
                    throw new CannotLoadProductFileException(webEx);
                }
            }
            catch (Exception ex)
            {
                throw new CannotLoadProductFileException(ex);
            }
        }

        public void Load(string url, string username, string password)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = PackageEditor.CheckQueue(1137);
            request.Credentials = new NetworkCredential(username, password);
            // KeepAlive false closes the FTP control connection once this single download
            // completes.
            request.KeepAlive = false;
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    this.ReadManifest(stream);
                }
            }
            catch (WebException webEx)
            {
                FtpWebResponse ftpResponse = webEx.Response as FtpWebResponse;
                // A file-unavailable reply is reported as ProductFileNotFoundException, the same as a 404 on
                // the web path.
                if (ftpResponse != null && ftpResponse.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    throw new ProductFileNotFoundException();
                }
                else
                {
                    throw new CannotLoadProductFileException(webEx);
                }
            }
            catch (Exception ex)
            {
                throw new CannotLoadProductFileException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Emits the manifest as fixed lines: opening lines, then name, GUID and version, then a
        /// files block with one line per entry, then a change-log block in the current list order,
        /// then closing lines.
        /// </summary>
        private void WriteManifest(Stream stream)
        {
            // The writer is never disposed through using. Close at the end flushes it and also
            // closes the stream passed in, so callers cannot use that stream afterwards.
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
            writer.WriteLine(PackageEditor.CheckQueue(1146));
            writer.WriteLine(PackageEditor.CheckQueue(1225));
            writer.WriteLine(string.Format(PackageEditor.CheckQueue(1244), this.Name));
            writer.WriteLine(string.Format(PackageEditor.CheckQueue(1279), this.GUID));
            writer.WriteLine(string.Format(PackageEditor.CheckQueue(1314), this.Version.ToString()));
            writer.WriteLine(PackageEditor.CheckQueue(1361));
            foreach (FileInfo item in this.files)
            {
                item.WriteEntry(writer);
            }
            writer.WriteLine(PackageEditor.CheckQueue(1378));
            writer.WriteLine(PackageEditor.CheckQueue(1397));
            foreach (ChangeLog entry in this.changelogs)
            {
                entry.WriteEntry(writer);
            }
            writer.WriteLine(PackageEditor.CheckQueue(1418));
            writer.WriteLine(PackageEditor.CheckQueue(1441));
            writer.Close();
        }

        private void ReadManifest(Stream xmlStream)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external resources named inside the
            // downloaded XML.
            doc.XmlResolver = null;
            doc.Load(xmlStream);
            this.ReadManifest(doc);
        }

        /// <summary>
        /// Fills this instance from the parsed document. The root, name, GUID and version nodes are
        /// required and throw InvalidDataException when absent.
        /// </summary>
        private void ReadManifest(XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.SelectSingleNode(PackageEditor.CheckQueue(1462));
            if (node == null)
            {
                throw new InvalidDataException(PackageEditor.CheckQueue(1477));
            }

            XmlNode nameNode = node.SelectSingleNode(PackageEditor.CheckQueue(1518));
            if (nameNode == null)
            {
                throw new InvalidDataException(PackageEditor.CheckQueue(1527));
            }
            this.Name = nameNode.InnerText;

            XmlNode guidNode = node.SelectSingleNode(PackageEditor.CheckQueue(1554));
            if (guidNode == null)
            {
                throw new InvalidDataException(PackageEditor.CheckQueue(1563));
            }
            // Malformed GUID text makes the Guid constructor throw FormatException, which Load
            // reports as CannotLoadProductFileException.
            this.GUID = new Guid(guidNode.InnerText);

            XmlNode verNode = node.SelectSingleNode(PackageEditor.CheckQueue(1598));
            if (verNode == null)
            {
                throw new InvalidDataException(PackageEditor.CheckQueue(1613));
            }
            // Version text that does not parse makes the Version constructor throw, which Load
            // reports as CannotLoadProductFileException.
            this.Version = new Version(verNode.InnerText);

            XmlNode filesNode = node.SelectSingleNode(PackageEditor.CheckQueue(1646));
            // The files section is optional. When it is absent the existing list is left
            // untouched, so reloading into an existing instance keeps its previous entries.
            if (filesNode != null)
            {
                XmlNodeList list = filesNode.SelectNodes(PackageEditor.CheckQueue(1657));
                // Cleared only after the section is found, so a present but empty section empties
                // the list.
                this.files.Clear();
                foreach (XmlNode each in list)
                {
                    this.files.Add(new FileInfo(each));
                }
            }

            XmlNode changelogsNode = node.SelectSingleNode(PackageEditor.CheckQueue(1666));
            if (changelogsNode != null)
            {
                XmlNodeList list = changelogsNode.SelectNodes(PackageEditor.CheckQueue(1681));
                this.changelogs.Clear();
                foreach (XmlNode each in list)
                {
                    // Entries are kept in document order. Unlike AddChange, no sort is applied, so
                    // the order after a load follows the file, not the versions.
                    this.changelogs.Add(new ChangeLog(each));
                }
            }
        }
    }
}
