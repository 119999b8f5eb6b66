/*
 * Keeps a local folder in step with a remote product listing, or publishes files and that listing
 * to an FTP folder. The two-string constructor sets up a downloader: UpdateFromServer queues the
 * listed files that need updating, then DownloadNextFile and its completion handler chain one
 * asynchronous WebClient download after another. The credentialed constructor sets up an uploader:
 * UpdateToServer queues the given files, UploadNextFile and its completion handler send them one
 * at a time, and the listing is saved back at the end. Both chains share the counters, the cancel
 * flag and IsUpdating, report through the events, and reset that state on completion, cancellation
 * or any error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MelvoVik
{
	public class Patch
	{
        #region Events
        /// <summary>
        /// Describes one local file to publish: SourcePath is read from disk, UploadPath is both
        /// the name recorded in the product and the path appended to the FTP base.
        /// </summary>
        public class UpdateFileInfo
		{
            public UpdateFileInfo(string _source, string _upload, ProductInfo.RootDirectory _root = ProductInfo.RootDirectory.Local, bool _force = false, bool _local = false)
			{
				SourcePath = _source;
				UploadPath = _upload;
				Root = _root;
				ForceDownload = _force;
				LocalFirst = _local;
		    }

			/// <summary>
			/// Takes size and last write time from the local source file, so the source file must
			/// exist when this is called.
			/// </summary>
			public ProductInfo.FileInfo GetFileInfo()
			{
				var info = new System.IO.FileInfo(SourcePath);
				return new ProductInfo.FileInfo(UploadPath, info.Length, info.LastWriteTime, Root, ForceDownload, LocalFirst);
			}

            public string SourcePath { get; set; }
            public string UploadPath { get; set; }
            public ProductInfo.RootDirectory Root { get; set; }
            public bool ForceDownload { get; set; }
            public bool LocalFirst { get; set; }
		}

		public class UpdateEventArgs : EventArgs
		{
            public UpdateEventArgs(ProductInfo info)
			{
				Product = info;
			}

            public ProductInfo Product { get; private set; }
		}

		public class UpdateFileArgs : EventArgs
		{
            /// <summary>
            /// Downloaded is the number of files already finished, so it doubles as the zero-based
            /// index of the file being started; Total is the queue size when the run began.
            /// </summary>
            public UpdateFileArgs(string _filename, int _downloaded, int _total)
			{
				Filename = _filename;
				Downloaded = _downloaded;
				Total = _total;
			}

            public string Filename { get; set; }
            public int Downloaded { get; set; }
            public int Total { get; set; }
		}

		public class UpdateFileProgressArgs : EventArgs
		{
            public UpdateFileProgressArgs(long _bytes, long _total, int _percent)
			{
				Bytes = _bytes;
				TotalBytes = _total;
				Percent = _percent;
			}

            public long Bytes { get; private set; }
            public long TotalBytes { get; private set; }
            public int Percent { get; private set; }
		}

		public class UpdateCanceledArgs : EventArgs
		{
            /// <summary>
            /// Downloaded counts only files that finished before the cancel took effect.
            /// </summary>
            public UpdateCanceledArgs(int _downloaded, int _total)
			{
				Downloaded = _downloaded;
				Total = _total;
			}

            public int Downloaded { get; private set; }
            public int Total { get; private set; }
		}

		public class UpdateFailedArgs : EventArgs
		{
            public UpdateFailedArgs(Exception e)
			{
				Exception = e;
			}

            public Exception Exception { get; private set; }
		}

		public class InvalidAccountException : Exception
		{
            public InvalidAccountException()
                : base("Invalid login and/or password")
            {}
		}

		public event EventHandler<UpdateEventArgs> UpdateBegin;
		public event EventHandler<UpdateFileArgs> UpdateFileStart;
		public event EventHandler<UpdateFileProgressArgs> UpdateFileProgress;
		public event EventHandler<UpdateFailedArgs> UpdateFailed;
		public event EventHandler UpdateCompleted;
		public event EventHandler<UpdateCanceledArgs> UpdateCanceled;
        #endregion

        #region Properties
        public static string PatchFilename = "weldenia.exe";

        /// <summary>
        /// Loaded in the constructor and updated in place during an upload, so its version, file
        /// list and change log are what the final Save writes.
        /// </summary>
        public ProductInfo Product         { get; private set; }
        public bool        IsUpdating      { get; private set; }
        const  string      c_productFile   = "product.xml";
        /// <summary>
        /// In download mode this is the HTTP source base, in upload mode the FTP base; either way
        /// it ends with "/" so names can be appended directly.
        /// </summary>
        string             c_fromFullUrl   = null;
        /// <summary>
        /// Local target folder, set only by the download constructor; it stays null for an
        /// uploader, which makes UpdateFromServer return at once.
        /// </summary>
        string             c_toFullUrl     = null;
        #endregion

        #region FileAccess
        /// <summary>
        /// One client is shared by every transfer, so only one file is in flight at a time; each
        /// constructor wires only its own pair of completion and progress handlers.
        /// </summary>
        WebClient                     c_webClient        = null;
        NetworkCredential             c_credentials      = null;

        Queue<ProductInfo.FileInfo>   c_downloadFiles    = null;
        Queue<UpdateFileInfo>         c_uploadFiles      = null;

        ProductInfo.FileInfo          c_downloadingFile  = null;
        UpdateFileInfo                c_uploadingFile    = null;

        /// <summary>
        /// Counts finished transfers in the current run; c_totalFiles is the queue length captured
        /// when the run began.
        /// </summary>
        int                           c_currentFile      = 0;
        int                           c_totalFiles       = 0;
        /// <summary>
        /// Only read between files, so a cancel lets the current transfer finish and stops before
        /// the next one starts.
        /// </summary>
        bool                          c_cancelAsked      = false;
        #endregion

        [DllImport("wininet.dll")]
        extern static bool InternetGetConnectedState(out int description, int reservedValue);

        #region Constructors
        public Patch(string _fromURL, string _toURL)
		{
			if (_fromURL == null) throw new ArgumentNullException("_fromURL");
            if (_toURL == null) throw new ArgumentNullException("_toURL");

			// The source gets a trailing "/" and the target a trailing "/" or "\", so file names
			// can be concatenated without a separator; "C:\App" becomes "C:\App\".
			c_fromFullUrl = _fromURL.EndsWith("/") ? _fromURL : _fromURL + "/";
            c_toFullUrl = _toURL.EndsWith("/") || _toURL.EndsWith("\\") ? _toURL : _toURL + "\\";

            if (System.IO.Directory.Exists(c_toFullUrl) == false) throw new DirectoryNotFoundException(c_toFullUrl);

            c_webClient = new WebClient();
			c_webClient.DownloadFileCompleted += OnDownload_FileCompleted;
            c_webClient.DownloadProgressChanged += OnDownload_FileProgressChanged;

            // Fetches product.xml from the source base; any failure here propagates out of the
            // constructor.
            Product = new ProductInfo(c_fromFullUrl + c_productFile);
		}

		public Patch(string _http, string _ftp, string _username, string _password)
		{
            if (_http      == null) throw new ArgumentNullException("_http");
            if (_ftp       == null) throw new ArgumentNullException("_ftp");
            if (_username  == null) throw new ArgumentNullException("_username");
            if (_password  == null) throw new ArgumentNullException("_password");

            // Only the FTP address is stored; _http is used only to choose where product.xml is
            // read from.
            c_fromFullUrl = _ftp.EndsWith("/") ? _ftp : _ftp + "/";
			c_credentials = new NetworkCredential(_username, _password);

			c_webClient = new WebClient();
			c_webClient.Credentials = c_credentials;
			c_webClient.UploadFileCompleted += OnUpload_FileCompleted;
            c_webClient.UploadProgressChanged += OnUpload_FileProgressChanged;

            try
            {
                // Lists the FTP base folder itself, because GetDirectoryPath drops the trailing
                // "/"; a rejected login surfaces as InvalidAccountException, and this generic
                // exception is not caught below, so both leave the constructor.
                if (!IsExistsDirectory(c_fromFullUrl))
                    throw new Exception("Error to find the directory on FTP :");

                // When _http starts with "http" in any case, product.xml is read from the FTP
                // folder with the credentials; otherwise _http is treated as a base path and the
                // file is read from it.
                if (_http.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
                {
                    Product = new ProductInfo(c_fromFullUrl + c_productFile, _username, _password);
                }
                else
                {
                    var httpPath = _http.EndsWith("/") ? _http : _http + "/";
                    Product = new ProductInfo(httpPath + c_productFile);
                }
            }
            catch (ProductInfo.ProductFileNotFoundException)
            {
                Product = new ProductInfo("WeldeNia", Guid.NewGuid(), new Version(1, 0, 0, 0));
            }
        }
		#endregion

		#region Download
		public void UpdateFromServer()
		{
            // An uploader has no local target, so there is nothing to update.
            if (c_toFullUrl == null)
                return;

			try
			{
				IsUpdating = true;

                if (UpdateBegin != null)
                    UpdateBegin(this, new UpdateEventArgs(Product));

                c_downloadFiles = new Queue<ProductInfo.FileInfo>();
				// Only files whose NeedToUpdate check against the local folder succeeds are
				// queued; if none qualify, DownloadNextFile raises UpdateCompleted synchronously.
				foreach (var file in Product.Files)
				{
                    if (file.NeedToUpdate(c_toFullUrl))
						c_downloadFiles.Enqueue(file);
				}
	            c_currentFile   = 0;
				c_totalFiles    = c_downloadFiles.Count;

				DownloadNextFile();
			}
			catch (Exception e)
			{
                // Covers failures raised while building the queue or starting the first download;
                // later failures are handled in DownloadNextFile and the completion handler.
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedArgs(e));

				c_currentFile   = 0;
				c_totalFiles    = 0;
				c_downloadFiles = null;
				c_cancelAsked   = false;
				IsUpdating      = false;
			}
		}

		/// <summary>
		/// Sets only a flag; nothing is aborted, and the chain reports UpdateCanceled once the file
		/// in progress finishes.
		/// </summary>
		public void Cancel()
		{
            c_cancelAsked = true;
		}

		private void DownloadNextFile()
		{
            // Terminal branch for an empty queue, a null queue or a pending cancel; exactly one of
            // UpdateCanceled or UpdateCompleted is raised, then all run state is reset so a new
            // run can start.
            if (c_downloadFiles == null || c_downloadFiles.Count == 0 || c_cancelAsked)
            {
                if (c_cancelAsked == true && UpdateCanceled != null)
                    UpdateCanceled(this, new UpdateCanceledArgs(c_currentFile, c_totalFiles));

                if (c_cancelAsked == false && UpdateCompleted != null)
                    UpdateCompleted(this, new EventArgs());

                c_currentFile      = 0;
                c_totalFiles       = 0;
                c_downloadingFile  = null;
                c_downloadFiles    = null;
                c_cancelAsked      = false;
                IsUpdating         = false;
				return;
            }

			try
			{
				c_downloadingFile = c_downloadFiles.Dequeue();

                // Names come from product.xml, so rooted names or names with a ".." segment are
                // rejected before any URL or local path is built from them.
                if (!IsRelativeFileName(c_downloadingFile.Name))
                    throw new InvalidDataException("Invalid file name in " + c_productFile + ": " + c_downloadingFile.Name);

                var url   = new Uri(c_fromFullUrl + c_downloadingFile.Name);
				var local = c_downloadingFile.GetFullPath(c_toFullUrl);
				var dir   = Path.GetDirectoryName(local);
                // Nested names such as "data/maps/a.bin" need their sub folders created before
                // WebClient can write the file.
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                if (UpdateFileStart != null)
				    UpdateFileStart(this, new UpdateFileArgs(c_downloadingFile.Name, c_currentFile, c_totalFiles));

                // Returns immediately; the chain continues in OnDownload_FileCompleted.
                c_webClient.DownloadFileAsync(url, local);
			}
			catch (Exception e)
			{
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedArgs(e));

                c_currentFile      = 0;
                c_totalFiles       = 0;
                c_downloadingFile  = null;
                c_downloadFiles    = null;
                c_cancelAsked      = false;
                IsUpdating         = false;
            }
		}

		/// <summary>
		/// Returns false for null, empty or rooted names and for any "/" or "\" separated segment
		/// that trims to "..": "lib/a.dll" passes, "lib/../a.dll" and "\a.dll" fail.
		/// </summary>
		private static bool IsRelativeFileName(string _name)
		{
			if (String.IsNullOrEmpty(_name) || Path.IsPathRooted(_name))
				return false;

			foreach (var part in _name.Split('/', '\\'))
			{
				if (part.Trim() == "..")
					return false;
			}
			return true;
		}

		private void OnDownload_FileProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			if (UpdateFileProgress != null)
				UpdateFileProgress(this, new UpdateFileProgressArgs(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage));
		}

		private void OnDownload_FileCompleted(object sender, AsyncCompletedEventArgs e)
		{
            // A failed download is not stamped as current, and it ends the update as the other errors do.
            if (e.Error != null)
            {
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedArgs(e.Error));

                c_currentFile      = 0;
                c_totalFiles       = 0;
                c_downloadingFile  = null;
                c_downloadFiles    = null;
                c_cancelAsked      = false;
                IsUpdating         = false;
                return;
            }

            // Stamps the downloaded file with the Modified time from the product rather than the
            // moment of download.
            File.SetLastWriteTime(c_downloadingFile.GetFullPath(c_toFullUrl), c_downloadingFile.Modified);

            // The counter advances only after a successful file, before the next file is dequeued.
            c_currentFile++;
            DownloadNextFile();
        }
		#endregion

		#region Upload
		public void UpdateToServer(Version _version, UpdateFileInfo[] _files, string _changes)
		{
			// Instances built by the download constructor have no credentials and cannot publish.
			if (c_credentials == null)
				throw new WebException("Invalid Login/Password");

            // Only a strictly lower version is refused, so republishing the same version is
            // allowed; the new version is written into Product before any file is sent.
            if (Product.Version > _version)
                throw new ArgumentException("New version is lower than last version", "_version");

            Product.Version = _version;

			IsUpdating = true;

            if (UpdateBegin != null)
                UpdateBegin(this, new UpdateEventArgs(Product));

            c_uploadFiles = new Queue<UpdateFileInfo>();
            foreach (var file in _files)
            {
                c_uploadFiles.Enqueue(file);
            }

			// A change log entry is added only when text is given, dated with the local time of
			// the call.
			if (!String.IsNullOrEmpty(_changes))
                Product.AddChange(new ProductInfo.ChangeLog(_version, DateTime.Now, _changes));

            c_currentFile = 0;
            c_totalFiles  = c_uploadFiles.Count;

			UploadNextFile();
		}

        /// <summary>
        /// Matches by exact, case-sensitive equality of Name and UploadPath and returns the first
        /// hit; on a match it also overwrites that entry's size, time and flags from the local
        /// source file.
        /// </summary>
        public ProductInfo.FileInfo FindFileInfoInProduct(UpdateFileInfo _file)
		{
			if (Product == null)
                return null;

            foreach (var file in Product.Files)
			{
                if (file.Name == _file.UploadPath)
				{
					var info          	= _file.GetFileInfo();
					file.Size         	= info.Size;
					file.Modified     	= info.Modified;
					file.Root         	= info.Root;
					file.ForceDownload  = info.ForceDownload;
		    		file.LocalFirst   	= info.LocalFirst;

					return file;
				}
			}

			return null;
		}

        private void UploadNextFile()
		{
            if (c_uploadFiles == null || c_uploadFiles.Count == 0 || c_cancelAsked)
			{
                // The listing is saved whenever the run ends normally, including after a cancel,
                // so it reflects the files uploaded so far; a failed save raises UpdateFailed
                // instead of UpdateCompleted or UpdateCanceled.
                if (!Product.Save(c_fromFullUrl, c_productFile, c_credentials.UserName, c_credentials.Password))
                {
                    if (UpdateFailed != null)
                        UpdateFailed(this, new UpdateFailedArgs(new WebException("Error transfering " + c_productFile)));
                }
                else
                {
                    if (c_cancelAsked == true && UpdateCanceled != null)
                        UpdateCanceled(this, new UpdateCanceledArgs(c_currentFile, c_totalFiles));

                    if (c_cancelAsked == false && UpdateCompleted != null)
                        UpdateCompleted(this, new EventArgs());
                }

                c_uploadingFile  = null;

                c_currentFile    = 0;
                c_totalFiles     = 0;
                c_uploadFiles    = null;
                c_cancelAsked    = false;
                IsUpdating       = false;
				return;
			}

			try
			{
                c_uploadingFile = c_uploadFiles.Dequeue();

                if (UpdateFileStart != null)
                    UpdateFileStart(this, new UpdateFileArgs(c_uploadingFile.UploadPath, c_currentFile, c_totalFiles));

                // This is the full file URL, not a folder: the directory helpers strip its last
                // segment and work on the parent, while the URL itself is the upload target.
                var dir = c_fromFullUrl + c_uploadingFile.UploadPath;
				if (!IsExistsDirectory(dir))
				{
					if (!(CreateDirectory(dir)))
						throw new WebException("Can't access / create directory.");
				}

                var url = new Uri(dir);
				// Returns immediately; the chain continues in OnUpload_FileCompleted.
				c_webClient.UploadFileAsync(url, WebRequestMethods.Ftp.UploadFile, c_uploadingFile.SourcePath);
			}
			catch (Exception e)
			{
                // A failure here ends the run without saving the product listing.
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedArgs(e));

                c_uploadingFile = null;

                c_currentFile      = 0;
                c_totalFiles       = 0;
                c_uploadFiles      = null;
                c_cancelAsked      = false;
                IsUpdating         = false;
			}
		}

		private void OnUpload_FileProgressChanged(object sender, UploadProgressChangedEventArgs e)
		{
			if (UpdateFileProgress != null)
				UpdateFileProgress(this, new UpdateFileProgressArgs(e.BytesSent, e.TotalBytesToSend, e.ProgressPercentage));
		}

		private void OnUpload_FileCompleted(object sender, UploadFileCompletedEventArgs e)
		{
            // A failed upload is not added to the product, and it ends the upload as the other errors do.
            if (e.Error != null)
            {
                if (UpdateFailed != null)
                    UpdateFailed(this, new UpdateFailedArgs(e.Error));

                c_uploadingFile    = null;

                c_currentFile      = 0;
                c_totalFiles       = 0;
                c_uploadFiles      = null;
                c_cancelAsked      = false;
                IsUpdating         = false;
                return;
            }

			// Check if the file exist
            var fileInfo = FindFileInfoInProduct(c_uploadingFile);

			// Don't exist add it to product
            if (fileInfo == null)
            {
                fileInfo = c_uploadingFile.GetFileInfo();
                Product.AddFile(fileInfo);
            }

            c_currentFile++;
            UploadNextFile();
        }
		#endregion

		#region Files/Directory functions
		public bool IsExistsDirectory(string _url)
		{
			var url         = GetDirectoryPath(_url);
			var request     = CreateFtpRequest(url, WebRequestMethods.Ftp.ListDirectory);
			return IsExistsDirectory(request);
		}

		public bool CreateDirectory(string _url)
		{
			var url         = GetDirectoryPath(_url);
			var request     = CreateFtpRequest(url, WebRequestMethods.Ftp.MakeDirectory);
			// First tries to make the whole parent path in one request; if that fails, builds each
			// level from the root downward.
			if (!IsExistsDirectory(request))
			{
				var dirs = GetDirectories(url + "/");
				for (int i = dirs.Length - 1; i >= 0; i--)
				{
					if (!IsExistsDirectory(dirs[i]))
					{
						if (!IsExistsDirectory(CreateFtpRequest(dirs[i], WebRequestMethods.Ftp.MakeDirectory)))
							return false;
					}
				}
			}
			return true;
		}

		FtpWebRequest CreateFtpRequest(string _uri, string _method)
		{
			var request          = (FtpWebRequest)WebRequest.Create(_uri);
			request.Method       = _method;
			request.Credentials  = c_credentials;
			// Each request closes its control connection rather than leaving it open for reuse.
			request.KeepAlive    = false;
			return request;
		}

        /// <summary>
        /// Treats any request that completes as success, whether it listed or created a folder; a
        /// NotLoggedIn reply becomes InvalidAccountException, other FTP errors or a missing
        /// response give false, and exceptions other than WebException propagate.
        /// </summary>
        bool IsExistsDirectory(FtpWebRequest _request)
		{
			try
			{
                using (FtpWebResponse response = _request.GetResponse() as FtpWebResponse)
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    // The listing body is read fully and discarded; only whether the request
                    // succeeded matters.
                    reader.ReadToEnd();
                }

				return true;
			}
			catch (WebException _e)
			{
                FtpWebResponse response = _e.Response as FtpWebResponse;

                if (response == null)
                    return false;

				FtpStatusCode status = response.StatusCode;
                response.Close();

				switch (status)
				{
                    case FtpStatusCode.NotLoggedIn:
						throw new InvalidAccountException();
					default:
						return false;
				}
			}
		}

		public string GetDirectoryPath(string _url)
		{
            var directoryPath = _url.Substring(0, _url.Replace(@"\", "/").LastIndexOf('/'));
            return directoryPath.Replace(@"\", "/");
		}

		public string[] GetDirectories(string url)
		{
			var workPath    = url;
            var returnValue = new System.Collections.Generic.List<string>();
			var pos         = url.LastIndexOf('/');

			while (pos != -1)
			{
				workPath = workPath.Substring(0, pos);
				if (workPath == "ftp:/")
				{
					returnValue.RemoveAt(returnValue.Count - 1);
					break;
				}
				
                returnValue.Add(workPath + "/");
				pos = workPath.LastIndexOf('/');
			}

			return returnValue.ToArray();
        }
        #endregion

        /// <summary>
        /// Asks wininet for the connection state; the description flags it returns are discarded.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }
	}
}
