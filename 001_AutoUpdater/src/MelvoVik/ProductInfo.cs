/*
 * Reads, edits and writes an XML product manifest that holds a product's name, GUID, version, the
 * files it ships and a change log. A ProductInfo is either filled by the URL constructors, which
 * load through XmlReader or over FTP, or built in code with the Add and Remove methods. Both load
 * paths end in the private Load(XmlDocument), which builds one FileInfo or ChangeLog object from
 * each File or Change element. Saving goes the other way: SaveToStream writes the header elements
 * and then asks each FileInfo and ChangeLog to write its own line. For each listed file,
 * NeedToUpdate resolves the path through GetFullPath and compares the file on disk with the size
 * and modified time in the manifest.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Collections;
using System.Security;

namespace MelvoVik
{
    /// <summary>
    /// Holds the manifest in memory; the file and change lists are private and change only through
    /// the methods below or through a Load.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Selects the base folder that GetFullPath resolves a file's relative name against.
        /// </summary>
        public enum RootDirectory
        {
            Local,
            MyDocument
        }

        /// <summary>
        /// About FileInfo
        /// </summary>
        public class FileInfo
        {
            /// <summary>
            /// Builds an entry from a File element. Every attribute is optional, and a missing or
            /// unparsable one falls back to the same default the parameterless constructor uses, so
            /// a bad attribute never throws here.
            /// </summary>
            internal FileInfo(XmlNode refNode)
            {
                Name = (refNode.InnerText != null) ? refNode.InnerText : string.Empty;

                XmlAttribute Bytes = refNode.Attributes["Bytes"];
                long parsedNum = 0;
                Size = (Bytes != null && long.TryParse(Bytes.Value, out parsedNum)) ? parsedNum : 0;

                XmlAttribute dt = refNode.Attributes["Modified"];
                DateTime parsedDateTime = DateTime.MinValue;
                Modified = (dt != null && DateTime.TryParse(dt.Value, out parsedDateTime)) ? parsedDateTime : DateTime.MinValue;

                XmlAttribute root = refNode.Attributes["Root"];
                try
                {
                    // Parsing ignores case, so "mydocument" matches. A numeric string also parses,
                    // and a number with no named member is kept and later handled by GetFullPath's
                    // default branch. Any other text throws and lands on Local.
                    Root = (root == null) ? RootDirectory.Local : (RootDirectory)Enum.Parse(typeof(RootDirectory), root.Value, true);
                }
                catch
                {
                    Root = RootDirectory.Local;
                }

                XmlAttribute force = refNode.Attributes["Force"];
                bool forceFlag = false;
                // bool.TryParse accepts "true" in any letter case, which matches the "True" text
                // that WriteEntry emits.
                ForceDownload = ((force != null) && (bool.TryParse(force.Value, out forceFlag)) ? forceFlag : false);

                XmlAttribute local = refNode.Attributes["Local"];
                bool localFlag = false;
                LocalFirst = ((local != null) && (bool.TryParse(local.Value, out localFlag)) ? localFlag : false);
            }

            /// <summary>
            /// Writes one File element on a single line. Its attribute set mirrors what the XmlNode
            /// constructor reads, so a saved entry loads back with the same values.
            /// </summary>
            internal void WriteEntry(StreamWriter rsw)
            {
                StringBuilder sb = new StringBuilder();
                // The "o" round-trip format keeps fractional seconds. This matters because
                // NeedToUpdate compares the parsed time for exact equality.
                sb.AppendFormat("<File Bytes=\"{0}\" Modified=\"{1:o}\"", Size, Modified);

                // Attributes at their default value are left out; the reader restores the same
                // defaults when they are missing.
                if (Root != RootDirectory.Local)
                {
                    sb.AppendFormat(" Root=\"{0}\"", Root);
                }

                if (ForceDownload)
                {
                    sb.AppendFormat(" Force=\"{0}\"", ForceDownload);
                }

                if (LocalFirst)
                {
                    sb.AppendFormat(" Local=\"{0}\"", LocalFirst);
                }

                // SecurityElement.Escape replaces XML special characters in the name, so the
                // element text stays well formed.
                sb.AppendFormat(">{0}</File>", SecurityElement.Escape(Name));

                rsw.WriteLine(sb.ToString());
            }

            public FileInfo()
            {
                Name = string.Empty;
                Size = 0;
                Modified = DateTime.MinValue;
                Root = RootDirectory.Local;
                ForceDownload = false;
                LocalFirst = false;
            }

            public FileInfo(string _name, long _size, DateTime _modified, RootDirectory _root = RootDirectory.Local, bool _force = false, bool _local = false)
            {
                Name = _name;
                Size = _size;
                Modified = _modified;
                Root = _root;
                ForceDownload = _force;
                LocalFirst = _local;
            }

            public string Name { get; set; }
            public long Size { get; set; }
            public DateTime Modified { get; set; }
            public RootDirectory Root { get; set; }
            public bool ForceDownload { get; set; }
            public bool LocalFirst { get; set; }

            /// <summary>
            /// Resolves the entry's name under the base folder chosen by Root. It throws
            /// InvalidDataException through CombineWithin when the name would point outside that
            /// folder.
            /// </summary>
            public string GetFullPath(string _local)
            {
                // Every occurrence of the text "PROGRAM\" is removed. For example,
                // "PROGRAM\bin\a.dll" under base "C:\App" becomes "C:\App\bin\a.dll".
                string name = Name.Replace(@"PROGRAM\", string.Empty);

                switch (Root)
                {
                    case RootDirectory.MyDocument:
                        return CombineWithin(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name);
                    case RootDirectory.Local:
                    default:
                        return CombineWithin(_local, name);
                }
            }

            /// <summary>
            /// Joins base and name, then checks that the normalized result still lies inside the
            /// base folder. Base "C:\App" with name "..\x.dll" resolves to "C:\x.dll", which does
            /// not start with "C:\App\", so InvalidDataException is thrown. A rooted name is also
            /// rejected unless it lies under the base, because Path.Combine returns a rooted second
            /// argument unchanged.
            /// </summary>
            private static string CombineWithin(string _base, string _name)
            {
                string combined = Path.Combine(_base, _name);
                // An empty base stands for the current directory, matching how Path.Combine treats
                // it.
                string root = Path.GetFullPath(string.IsNullOrEmpty(_base) ? "." : _base);

                // The trailing separator stops a sibling folder that shares the prefix from
                // passing the StartsWith check; for example, "C:\AppData" would otherwise pass
                // against "C:\App".
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }

                // The comparison ignores case, matching Windows file names.
                if (!Path.GetFullPath(combined).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException();
                }

                // The caller gets the combined path as built; only the check uses the normalized
                // full path.
                return combined;
            }

            /// <summary>
            /// Decides whether this entry should be downloaded. A difference in either last write
            /// time or length counts as needing an update. GetFullPath runs first, so a name
            /// outside the base folder throws before any file is touched.
            /// </summary>
            public bool NeedToUpdate(string _local)
            {
                string fullpath = GetFullPath(_local);

                // An entry whose file name equals Patch.PatchFilename is checked against the
                // running process's executable in the application base folder, not against the
                // path the entry resolves to.
                if (Path.GetFileName(fullpath).Equals(Patch.PatchFilename, StringComparison.CurrentCultureIgnoreCase))
                {
                    System.IO.FileInfo pfi = new System.IO.FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe"));

                    return ((pfi.LastWriteTime != Modified) || (pfi.Length != Size));
                }
                else if (File.Exists(fullpath))
                {
                    var afi = new System.IO.FileInfo(fullpath);

                    // With LocalFirst, a local copy newer than the manifest time is kept. With
                    // Modified at 10:00 and the local file at 10:05, this returns false; without
                    // LocalFirst the same pair returns true because the times differ.
                    if (this.LocalFirst)
                    {
                        if (afi.LastWriteTime > Modified)
                        {
                            return false;
                        }
                    }

                    return ((afi.LastWriteTime != Modified) || (afi.Length != Size));
                }
                else
                {
                    // A missing local file is fetched only when ForceDownload is set.
                    return this.ForceDownload;
                }
            }
        }

        // 変更ログ
        public class ChangeLog
        {
            /// <summary>
            /// Reads a Change element. A Version attribute that is present but not a valid version
            /// string throws from the Version constructor, while a missing one yields version 0.0.
            /// </summary>
            internal ChangeLog(XmlNode refNode)
            {
                XmlAttribute refVer = refNode.Attributes["Version"];
                Version = (refVer != null) ? new Version(refVer.Value) : new Version();

                XmlAttribute updated = refNode.Attributes["Updated"];
                DateTime dt = DateTime.Now;
                // A missing or unparsable Updated attribute is replaced by the current time, so
                // that value changes on every load.
                UpdatedTime = (updated == null) ? DateTime.Now : ((DateTime.TryParse(updated.Value, out dt)) ? dt : DateTime.Now);

                Log = refNode.InnerText;
            }

            public ChangeLog()
            {
                Version = new Version();
                UpdatedTime = DateTime.Now;
                Log = string.Empty;
            }

            public ChangeLog(Version _version, DateTime _updated, string _message)
            {
                Version = _version;
                UpdatedTime = _updated;
                Log = _message;
            }

            public Version Version { get; set; }
            public DateTime UpdatedTime { get; set; }
            public string Log { get; set; }

            /// <summary>
            /// Writes one Change element; the log text is escaped and the time uses the round-trip
            /// format, as in FileInfo.WriteEntry.
            /// </summary>
            internal void WriteEntry(StreamWriter rsw)
            {
                rsw.WriteLine(string.Format("<Change Version=\"{0}\" Updated=\"{1:o}\">{2}</Change>", Version, UpdatedTime, SecurityElement.Escape(Log)));
            }
        }
        // 製品ファイルが見つからない
        public class ProductFileNotFoundException : Exception
        {
            /// <summary>
            /// Thrown by both Load overloads when the server reports the manifest missing: HTTP 404
            /// or the FTP file-unavailable status.
            /// </summary>
            public ProductFileNotFoundException()
                : base()
            {
            }
        }

        // サーバーが接続を拒否
        public class ServerClosedException : Exception
        {
            public ServerClosedException()
                : base()
            {
            }
        }

        // 製品ファイルの読み込みに失敗
        public class CannotLoadProductFileException : Exception
        {
            /// <summary>
            /// Wraps any other load failure, including the InvalidDataException from a malformed
            /// manifest, and keeps the cause as the inner exception.
            /// </summary>
            public CannotLoadProductFileException(Exception e)
                : base("failed to load the product file", e)
            {
            }
        }

        ///////////////////////////////////////////////////////////////////////////

        public ProductInfo(string _name, Guid _guid, Version _version)
        {
            Name = _name;
            GUID = _guid;
            Version = _version;
        }

        /// <summary>
        /// Loads at once, so failures surface from the constructor as the exceptions that Load
        /// throws.
        /// </summary>
        public ProductInfo(string _url)
        {
            Load(_url);
        }

        public ProductInfo(string _url, string _username, string _password)
        {
            Load(_url, _username, _password);
        }
        public string Name { get; set; }
        public Guid GUID { get; set; }
        public Version Version { get; set; }

        /// <summary>
        /// Returns the internal list itself, typed as IEnumerable. Callers therefore see later
        /// changes, and calling AddFile or RemoveFile while enumerating makes List throw.
        /// </summary>
        public IEnumerable<FileInfo> Files
        {
            get { return _Files; }
        }

        public IEnumerable<ChangeLog> Changes
        {
            get { return _Changes; }
        }

        public void ClearFiles()
        {
            _Files.Clear();
        }

        public void AddFile(FileInfo _info)
        {
            _Files.Add(_info);
        }

        public void RemoveFile(FileInfo _info)
        {
            _Files.Remove(_info);
        }

        public void ClearChanges()
        {
            _Changes.Clear();
        }

        /// <summary>
        /// Each added change re-sorts the whole list into the default order, whereas Load keeps the
        /// document's order.
        /// </summary>
        public void AddChange(ChangeLog _log)
        {
            _Changes.Add(_log);
            SortChanges();
        }

        public void RemoveChange(ChangeLog _log)
        {
            _Changes.Remove(_log);
        }

        /// <summary>
        /// Orders by Version only, and List.Sort is unstable, so equal versions may swap places.
        /// With the default false, retvalue is 1 and a larger lhs returns -1, so 2.0 sorts before
        /// 1.5; passing true puts the lowest version first.
        /// </summary>
        public void SortChanges(bool _descending = false)
        {
            int retvalue = (!_descending) ? 1 : -1;

            _Changes.Sort((lhs, rhs) =>
            {
                if (lhs.Version > rhs.Version)
                {
                    return (-1 * retvalue);
                }
                else if (lhs.Version < rhs.Version)
                {
                    return (retvalue);
                }
                else
                {
                    return (0);
                }
            });
        }

        // ファイルに保存
        public void Save(string _filename)
        {
            // FileMode.Create truncates an existing file before writing.
            using (FileStream fs = new FileStream(_filename, FileMode.Create, FileAccess.Write))
            {
                SaveToStream(fs);
            }
        }

        // FTP を使用してサーバーに保存
        public bool Save(string _url, string _filename, string _username, string _password)
        {
            // Joins with exactly one slash and appends ".xml" when it is missing in any letter
            // case. Base "dir" and name "prod" give "dir/prod.xml", while "prod.XML" is kept as it
            // is.
            string url = (_url.EndsWith("/")) ? _url + _filename : _url + "/" + _filename;

            if (!url.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
            {
                url += ".xml";
            }

            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(url);

            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpRequest.Credentials = new NetworkCredential(_username, _password);

            try
            {
                // The request stream must be closed before GetResponse sends the upload and
                // returns the final status; SaveToStream closes it through its writer.
                using (Stream requestStream = ftpRequest.GetRequestStream())
                {
                    SaveToStream(requestStream);
                }

                using (FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    // Only the ClosingData (226) status counts as success; any other status
                    // returns false.
                    return (ftpResponse.StatusCode == FtpStatusCode.ClosingData);
                }
            }
            catch (Exception)
            {
                // Every failure, including network and credential errors, is reported only as
                // false, and the exception is dropped.
                return false;
            }
        }

        // Web 経由で読み込み
        public void Load(string _url)
        {
            try
            {
                XmlDocument refDoc = new XmlDocument();

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the fetched document are skipped instead of being processed or failing
                // the load.
                settings.DtdProcessing = DtdProcessing.Ignore;

                using (XmlReader reader = XmlReader.Create(_url, settings))
                {
                    refDoc.Load(reader);
                }

                Load(refDoc);
            }
            catch (WebException ex)
            {
                var response = ex.Response as HttpWebResponse;

                // Only an HTTP 404 response means a missing manifest. A failure with no response,
                // such as a refused connection, is wrapped instead.
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new ProductFileNotFoundException();
                }
                else
                {
                    throw new CannotLoadProductFileException(ex);
                }
            }
            catch (Exception ex)
            {
                throw new CannotLoadProductFileException(ex);
            }
        }

        // FTP 経由で読み込み
        public void Load(string _url, string _username, string _password)
        {
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(_url);

            ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            ftpRequest.Credentials = new NetworkCredential(_username, _password);
            // Closes the control connection after this single download.
            ftpRequest.KeepAlive = false;

            try
            {
                using (FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse())
                using (Stream responseStream = ftpResponse.GetResponseStream())
                {
                    Load(responseStream);
                }
            }
            catch (WebException ex)
            {
                var response = ex.Response as FtpWebResponse;

                // FTP status 550 (ActionNotTakenFileUnavailable) maps to the not-found exception.
                if (response != null && response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    throw new ProductFileNotFoundException();
                }
                else
                {
                    throw new CannotLoadProductFileException(ex);
                }
            }
            catch (Exception ex)
            {
                throw new CannotLoadProductFileException(ex);
            }
        }

        /// <summary>
        /// Builds the manifest text by hand. Name and log text are escaped; the GUID and Version
        /// strings contain no XML special characters.
        /// </summary>
        private void SaveToStream(Stream _stream)
        {
            // Encoding.UTF8 writes a byte order mark before the XML declaration.
            var sw = new StreamWriter(_stream, System.Text.Encoding.UTF8);

            sw.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
            sw.WriteLine(@"<ProductInfo>");
            sw.WriteLine(string.Format(@"  <Name>{0}</Name>", SecurityElement.Escape(Name)));
            sw.WriteLine(string.Format(@"  <GUID>{0}</GUID>", GUID));
            sw.WriteLine(string.Format(@"  <Version>{0}</Version>", Version.ToString()));
            sw.WriteLine(@"  <FileList>");

            foreach (var afi in _Files)
            {
                afi.WriteEntry(sw);
            }

            sw.WriteLine(@"  </FileList>");
            sw.WriteLine(@"  <ChangeList>");

            foreach (var cli in _Changes)
            {
                cli.WriteEntry(sw);
            }

            sw.WriteLine(@"  </ChangeList>");
            sw.WriteLine(@"</ProductInfo>");

            // Closing the writer flushes its buffer and also closes the given stream, so nothing
            // can be written to that stream afterwards.
            sw.Close();
        }

        private void Load(Stream _stream)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, loading does not fetch external entities or DTDs.
            xmldoc.XmlResolver = null;
            xmldoc.Load(_stream);

            Load(xmldoc);
        }

        /// <summary>
        /// Requires Name, GUID and Version under ProductInfo and throws InvalidDataException when
        /// one is missing. GUID or version text that does not parse throws from its constructor.
        /// Properties set before a failing step keep their new values.
        /// </summary>
        private void Load(XmlDocument xmldoc)
        {
            // The path is relative to the document, so it matches only a root element named
            // ProductInfo.
            XmlNode productNode = xmldoc.SelectSingleNode(@"ProductInfo");
            if (productNode == null)
            {
                throw new InvalidDataException();
            }

            XmlNode name = productNode.SelectSingleNode(@"Name");

            if (name == null)
            {
                throw new InvalidDataException();
            }

            Name = name.InnerText;

            XmlNode guid = productNode.SelectSingleNode(@"GUID");

            if (guid == null)
            {
                throw new InvalidDataException();
            }

            GUID = new Guid(guid.InnerText);

            XmlNode version = productNode.SelectSingleNode(@"Version");

            if (version == null)
            {
                throw new InvalidDataException();
            }

            Version = new Version(version.InnerText);

            XmlNode filelist = productNode.SelectSingleNode(@"FileList");

            // A missing FileList or ChangeList leaves the current list untouched; a present one,
            // even if empty, replaces it.
            if (filelist != null)
            {
                var nodeList = filelist.SelectNodes(@"File");
                _Files.Clear();

                foreach (XmlNode node in nodeList)
                {
                    _Files.Add(new FileInfo(node));
                }
            }

            XmlNode changes = productNode.SelectSingleNode(@"ChangeList");

            if (changes != null)
            {
                var nodeList = changes.SelectNodes(@"Change");
                _Changes.Clear();

                foreach (XmlNode node in nodeList)
                {
                    // Changes stay in document order; nothing re-sorts them after loading.
                    _Changes.Add(new ChangeLog(node));
                }
            }
        }

        /// <summary>
        /// Both lists are created at declaration, so every constructor, including the one that does
        /// not load, starts with empty lists.
        /// </summary>
        private List<FileInfo> _Files = new List<FileInfo>();
        private List<ChangeLog> _Changes = new List<ChangeLog>();
    }
}
