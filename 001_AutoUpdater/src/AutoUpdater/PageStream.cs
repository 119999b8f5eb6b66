using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace AutoUpdater
{
    public class PageStream
    {
        private EventHandler<ActionHelper> beforeUpdating;
        private EventHandler<ConnectionQueue> downloadingFile;
        private EventHandler<NodeInvoker> progressChanged;
        private EventHandler<EmulatorFactory> updatingError;
        private EventHandler afterUpdating;
        private EventHandler<DomainProvider> updateCancelled;
        private const string ProductFileName = "product.xml";
        private readonly List<Tuple<string, ActivatorQueue.DirectorySet>> downloadedFiles = new List<Tuple<string, ActivatorQueue.DirectorySet>>();
        private ActivatorQueue product;
        private bool isUpdating;
        private string url;
        private string installPath;
        private WebClient webClient;
        private NetworkCredential credentials;
        private Queue<ActivatorQueue.DirectorySet> downloadQueue;
        private Queue<BookmarkFactory> uploadQueue;
        private ActivatorQueue.DirectorySet currentDownload;
        private string tempFileName;
        private BookmarkFactory currentUpload;
        private int filesDone;
        private int filesTotal;
        private bool cancelled;
        public static string currentOutput = PackageEditor.CheckQueue(1097);

        public PageStream(string url, string installPath)
        { // download constructor to prepare for but not yet update
            if (url == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(958)));
            if (installPath == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(975)));

            this.url = url.EndsWith(PackageEditor.CheckQueue(826)) ? url : url + PackageEditor.CheckQueue(826);
            this.installPath = (installPath.EndsWith(PackageEditor.CheckQueue(826)) || installPath.EndsWith(PackageEditor.CheckQueue(841))) ? installPath : installPath + PackageEditor.CheckQueue(841);
            if (!Directory.Exists(this.installPath))
                throw (new DirectoryNotFoundException(this.installPath));

            webClient = new WebClient();
            webClient.DownloadFileCompleted += OnDownloadFileCompleted;
            webClient.DownloadProgressChanged += OnDownloadProgressChanged;

            Product = new ActivatorQueue(this.url + PackageEditor.CheckQueue(539));
        }

        public PageStream(string downloadUrl, string uploadUrl, string userName, string password)
        { // upload constructor to prepare for an upload
            if (downloadUrl == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(988)));
            if (uploadUrl == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(999)));
            if (userName == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(1008)));
            if (password == null) throw (new ArgumentNullException(PackageEditor.CheckQueue(1027)));

            // if the url points to main dir, product.xml file is expected
            url = uploadUrl.EndsWith(PackageEditor.CheckQueue(826)) ? uploadUrl : uploadUrl + PackageEditor.CheckQueue(826);

            credentials = new NetworkCredential(userName, password);

            webClient = new WebClient
            {
                Credentials = credentials
            };

            webClient.UploadFileCompleted += OnUploadFileCompleted;
            webClient.UploadProgressChanged += OnUploadProgressChanged;

            try
            {  // get the Product from the WebServer using the supplied url
                if (!ClearProcess(url))
                    throw new Exception(PackageEditor.CheckQueue(1046));  // if no directory, throw exception

                if (downloadUrl.StartsWith(PackageEditor.CheckQueue(1075), StringComparison.CurrentCultureIgnoreCase))
                {
                    Product = new ActivatorQueue(url + PackageEditor.CheckQueue(539), userName, password);
                    return;
                }

                // else create the Product from the download url
                var productUrl = downloadUrl.EndsWith(PackageEditor.CheckQueue(826)) ? downloadUrl : downloadUrl + PackageEditor.CheckQueue(826);
                Product = new ActivatorQueue(productUrl + PackageEditor.CheckQueue(539));
            }
            catch (ActivatorQueue.PartitionFactory)
            { // didn't find remote Product, so create blank Product
                Product = new ActivatorQueue(PackageEditor.CheckQueue(1088), Guid.NewGuid(), new Version(1, 0, 0, 0));
            }
        }

        // events
        public event EventHandler<ActionHelper> BeforeUpdating
        {
            add
            {
                EventHandler<ActionHelper> previousQueue;   // keep initial state for thread safetyness
                EventHandler<ActionHelper> nextQueue;
                do
                {
                    previousQueue = beforeUpdating;
                    nextQueue = (EventHandler<ActionHelper>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref beforeUpdating, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<ActionHelper> previousQueue;   // keep initial state for thread safetyness
                EventHandler<ActionHelper> nextQueue;
                do
                {
                    previousQueue = beforeUpdating;
                    nextQueue = (EventHandler<ActionHelper>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref beforeUpdating, nextQueue, previousQueue));
            }
        }

        public event EventHandler<ConnectionQueue> DownloadingFile
        {
            add
            {
                EventHandler<ConnectionQueue> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<ConnectionQueue> nextQueue;
                do
                {
                    previousQueue = downloadingFile;
                    nextQueue = (EventHandler<ConnectionQueue>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref downloadingFile, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<ConnectionQueue> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<ConnectionQueue> nextQueue;
                do
                {
                    previousQueue = downloadingFile;
                    nextQueue = (EventHandler<ConnectionQueue>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref downloadingFile, nextQueue, previousQueue));
            }
        }

        public event EventHandler<NodeInvoker> ProgressChanged
        {
            add
            {
                EventHandler<NodeInvoker> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<NodeInvoker> nextQueue;
                do
                {
                    previousQueue = progressChanged;
                    nextQueue = (EventHandler<NodeInvoker>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref progressChanged, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<NodeInvoker> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<NodeInvoker> nextQueue;
                do
                {
                    previousQueue = progressChanged;
                    nextQueue = (EventHandler<NodeInvoker>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref progressChanged, nextQueue, previousQueue));
            }
        }

        public event EventHandler<EmulatorFactory> UpdatingError
        {
            add
            {
                EventHandler<EmulatorFactory> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<EmulatorFactory> nextQueue;
                do
                {
                    previousQueue = updatingError;
                    nextQueue = (EventHandler<EmulatorFactory>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updatingError, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<EmulatorFactory> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<EmulatorFactory> nextQueue;
                do
                {
                    previousQueue = updatingError;
                    nextQueue = (EventHandler<EmulatorFactory>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updatingError, nextQueue, previousQueue));
            }
        }

        public event EventHandler AfterUpdating
        {
            add
            {
                EventHandler previousQueue;     // keep initial state variable for thread safetyness
                EventHandler nextQueue;
                do
                {
                    previousQueue = afterUpdating;
                    nextQueue = (EventHandler)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref afterUpdating, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler previousQueue;     // keep initial state variable for thread safetyness
                EventHandler nextQueue;
                do
                {
                    previousQueue = afterUpdating;
                    nextQueue = (EventHandler)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref afterUpdating, nextQueue, previousQueue));
            }
        }

        public event EventHandler<DomainProvider> UpdateCancelled
        {
            add
            {
                EventHandler<DomainProvider> previousQueue;     // keep initial state variable for thread safetyness
                EventHandler<DomainProvider> nextQueue;
                do
                {
                    previousQueue = updateCancelled;
                    nextQueue = (EventHandler<DomainProvider>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updateCancelled, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<DomainProvider> previousQueue;     // keep initial state variable for thread safetyness
                EventHandler<DomainProvider> nextQueue;
                do
                {
                    previousQueue = updateCancelled;
                    nextQueue = (EventHandler<DomainProvider>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updateCancelled, nextQueue, previousQueue));
            }
        }

        // public interface
        public ActivatorQueue Product
        {
            get => product;
            private set => product = value;
        }

        public bool IsUpdating
        {
            get => isUpdating;
            private set => isUpdating = value;
        }

        public void ToggleSolution()
        {
            if (installPath == null)
                return;

            try
            {
                IsUpdating = true;

                //send pre-update event
                beforeUpdating?.Invoke(this, new ActionHelper(Product));

                // build queue of files to download
                downloadQueue = new Queue<ActivatorQueue.DirectorySet>();
                foreach (var file in Product.AttachConfig)
                {
                    // file names must be relative and stay below the install folder
                    if (!IsRelativeName(file.Name))
                        throw new InvalidDataException("Invalid file name in product: " + file.Name);

                    // if delete flag is set, delete from client
                    if (file.Deleted)
                    {
                        var pathNode = file.CloneBitmap(installPath);
                        if (File.Exists(pathNode))
                        {
                            try
                            {
                                File.Delete(pathNode);
                            }
                            catch { }
                        }
                    }
                    // if the file needs downloading, queue it
                    else
                    {
                        if (file.ProcessMethod(installPath))
                            downloadQueue.Enqueue(file);
                    }
                }

                // prime the loop and start the update
                filesDone = 0;
                filesTotal = downloadQueue.Count;
                DownloadNext();
            }
            catch (Exception exception)
            { // some kind of file access error - let client know
                updatingError?.Invoke(this, new EmulatorFactory(exception));
                filesDone = 0;
                filesTotal = 0;
                downloadQueue = null;
                cancelled = false;
                IsUpdating = false;
            }
        }

        public void LoadPciture()
        { // cancels asynchronous update if event fired
            webClient.CancelAsync();
            cancelled = true;
        }

        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private extern static bool InternetGetConnectedState(out int flags, int reserved);

        // private methods
        private static bool IsRelativeName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
                return false;
            foreach (var segment in name.Split('/', '\\'))
            {
                if (segment.Trim() == "..")
                    return false;
            }
            return true;
        }

        private void DownloadNext()
        { // download next file or end the update

            // if no more files to download (queue is empty) or cancelled, end the updating process
            if (downloadQueue == null || (downloadQueue.Count == 0 || cancelled))
            {
                if (cancelled)
                { // update cancelled - send event
                    updateCancelled?.Invoke(this, new DomainProvider(filesDone, filesTotal));
                }
                else
                {
                    try
                    {
                        foreach (var entry in downloadedFiles)
                        {
                            var tempFile = entry.Item1;
                            var downloadedFile = entry.Item2;

                            // construct the path to the folder that holds the file 
                            // and create folder if it does not exist
                            string pathNode = downloadedFile.CloneBitmap(installPath);
                            var directory = Path.GetDirectoryName(pathNode);
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }

                            // copy the local temp file to the installation directory
                            File.Copy(tempFile, pathNode, true);

                            // delete the local temporary download file
                            File.Delete(tempFile);

                            // force the access timestamp to match the downloaded file
                            File.SetLastWriteTime(pathNode, downloadedFile.Modified);
                        }
                        // send after update event
                        afterUpdating?.Invoke(this, new EventArgs());
                    }
                    catch (Exception exception)
                    { // a file could not be put in place (locked or read-only) - let client know
                        updatingError?.Invoke(this, new EmulatorFactory(exception));
                    }
                }

                // delete the temporary download files that were not put in place
                foreach (var entry in downloadedFiles)
                    File.Delete(entry.Item1);
                downloadedFiles.Clear();
                filesDone = 0;
                filesTotal = 0;
                currentDownload = null;
                downloadQueue = null;
                cancelled = false;
                IsUpdating = false;
            }
            else
            { // download another file
                try
                {
                    // download the next file in the queue
                    var file = downloadQueue.Dequeue();
                    currentDownload = file;
                    var source = new Uri(url + file.Name);
                    tempFileName = Path.GetTempFileName();

                    // send before event
                    downloadingFile?.Invoke(this, new ConnectionQueue(file.Name, filesDone, filesTotal));

                    // start downloading file
                    webClient.DownloadFileAsync(source, tempFileName);
                }
                catch (Exception exception)
                { // some kind of file access error - let client know
                    updatingError?.Invoke(this, new EmulatorFactory(exception));
                    filesDone = 0;
                    filesTotal = 0;
                    currentDownload = null;
                    downloadQueue = null;
                    cancelled = false;
                    IsUpdating = false;
                }
            }
        }
        #region Upload


        public void Allocate(Version version, BookmarkFactory[] files, string publishPath)
        {
            if (credentials == null)
                throw new WebException(PackageEditor.CheckQueue(619));

            if (Product.Version > version)
                throw new ArgumentException(PackageEditor.CheckQueue(674), nameof(version));

            // set new version number
            Product.Version = version;

            IsUpdating = true;

            beforeUpdating?.Invoke(this, new ActionHelper(Product));

            // copy files into queue
            uploadQueue = new Queue<BookmarkFactory>();
            foreach (var file in files)
                uploadQueue.Enqueue(file);

            // if publish path supplied, record it with the version
            if (!string.IsNullOrEmpty(publishPath))
            {
                Product.EnablePartition(new ActivatorQueue.PathEditor(version, DateTime.Now, publishPath));
            }

            // prime loop and start upload
            filesDone = 0;
            filesTotal = uploadQueue.Count;
            UploadNext();
        }

        public ActivatorQueue.DirectorySet OpenTextFile(BookmarkFactory uploadFile)
        {
            if (Product == null)
                return null;

            // find client info for this file based on name
            foreach (var file in Product.AttachConfig)
            {
                if (file.Name == uploadFile.UploadPath)
                {
                    var newFile = uploadFile.AttachConfig();

                    // get rid of what server needs and replace with client
                    file.Size = newFile.Size;
                    file.Modified = newFile.Modified;
                    file.Root = newFile.Root;
                    file.ForceDownload = newFile.ForceDownload;
                    file.LocalFirst = newFile.LocalFirst;
                    return file;
                }
            }
            return null;
        }


        private void UploadNext()
        { // upload next file in queue

            // if uploading completed - inform event watchers, cleanup and leave
            if (uploadQueue == null || (uploadQueue.Count == 0 || cancelled))
            {
                // if upload completed, upload modified product definition file
                if (!Product.CloseAddin(url, PackageEditor.CheckQueue(539), credentials.UserName, credentials.Password))
                {
                    // upload of product.xml file failed
                    updatingError?.Invoke(this, new EmulatorFactory(new WebException(PackageEditor.CheckQueue(721))));
                }
                else
                {
                    // product.xml uploaded okay
                    if (cancelled)
                    { // update cancelled - send event
                        updateCancelled?.Invoke(this, new DomainProvider(filesDone, filesTotal));
                    }
                    if (!cancelled)
                    { // upload completed - send event
                        afterUpdating?.Invoke(this, new EventArgs());
                    }
                }

                currentUpload = null;
                filesDone = 0;
                filesTotal = 0;
                uploadQueue = null;
                cancelled = false;
                IsUpdating = false;
            }
            else
            { // upload another file
                try
                {
                    // get next file info in queue
                    currentUpload = uploadQueue.Dequeue();

                    // send before event
                    downloadingFile?.Invoke(this, new ConnectionQueue(currentUpload.UploadPath, filesDone, filesTotal));

                    // make sure all directories leading to file exist already
                    string path = url + currentUpload.UploadPath;
                    if (!ClearProcess(path))
                    {
                        if (!InsertVector(path))
                        {
                            throw new WebException(PackageEditor.CheckQueue(766));
                        }
                    }

                    // start uploading file
                    var target = new Uri(path);
                    webClient.UploadFileAsync(target, PackageEditor.CheckQueue(801), currentUpload.SourcePath);
                }
                catch (Exception exception)
                {
                    // some kind of file access error - let client know
                    updatingError?.Invoke(this, new EmulatorFactory(exception));
                    currentUpload = null;
                    filesDone = 0;
                    filesTotal = 0;
                    uploadQueue = null;
                    cancelled = false;
                    IsUpdating = false;
                }
            }
        }

        public bool ClearProcess(string fileUrl)
        {
            // the url has to have at least one directory seperator
            // to allow a web directory to be created in the first place
            var path = UnregisterResource(fileUrl);

            var request = CreateFtpRequest(path, PackageEditor.CheckQueue(810));
            return TryFtpRequest(request);
        }

        public bool InsertVector(string fileUrl)
        {
            // the url has to have at least one directory seperator
            // to allow a web directory to be created in the first place
            var path = UnregisterResource(fileUrl);

            // see if directory exists
            var request = CreateFtpRequest(path, PackageEditor.CheckQueue(819));
            if (!TryFtpRequest(request))
            { // need to make directory
                // make each parent directory in turn, starting at the root
                var parentDirectories = HidePartition(path + PackageEditor.CheckQueue(826));
                for (var i = parentDirectories.Length - 1; i >= 0; i--)
                {
                    if (!ClearProcess(parentDirectories[i]))
                    {
                        if (!TryFtpRequest(CreateFtpRequest(parentDirectories[i], PackageEditor.CheckQueue(819))))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private FtpWebRequest CreateFtpRequest(string requestUrl, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(requestUrl);
            request.Method = method;
            request.Credentials = credentials;
            request.KeepAlive = false;
            return request;
        }

        private bool TryFtpRequest(FtpWebRequest request)
        {
            try
            {
                using (var webResponse = (FtpWebResponse)request.GetResponse())
                using (var streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                    streamReader.ReadToEnd();
                }
                return true;
            }
            catch (WebException exception)
            { // find out is error is "user not logged in" - this method throws if user no permissions even when it returns false
                if (!(exception.Response is FtpWebResponse response))
                    return false;
                var status = response.StatusCode;
                response.Close();

                if (status == FtpStatusCode.NotLoggedIn)
                {
                    throw new Registry();
                }
                else
                {
                    return false;
                }

            }
        }

        public string UnregisterResource(string fileUrl)
        {
            // remove trailing filename
            var path1 = Path.GetDirectoryName(fileUrl);
            var path2 = path1.Replace(PackageEditor.CheckQueue(829), PackageEditor.CheckQueue(834));
            var path = path2.Replace(PackageEditor.CheckQueue(841), PackageEditor.CheckQueue(826));
            return path;
        }

        public string[] HidePartition(string path)
        {
            var workPath = path;
            var files = new List<string>();

            int pos = path.LastIndexOf('/');
            while (pos != -1)
            {
                workPath = workPath.Substring(0, pos);
                // stop at root
                if (workPath == PackageEditor.CheckQueue(844))
                {
                    files.RemoveAt(files.Count - 1);
                    break;
                }
                files.Add(workPath + PackageEditor.CheckQueue(826));
                pos = workPath.LastIndexOf('/');
            }

            return files.ToArray();
        }

        public static bool PrintSelection()
        {
            return (InternetGetConnectedState(out _, 0));
        }

        // network event handlers - wire up to public events
        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // send progress event
            progressChanged?.Invoke(this, new NodeInvoker(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage));
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // a cancel by the user ends the update; a failed transfer is an error
                if (e.Cancelled)
                {
                    File.Delete(tempFileName);
                    DownloadNext();
                    return;
                }
                if (e.Error != null)
                    throw new ApplicationException(e.Error.Message, e.Error);

                // check the download for integrity
                var newFile = new FileInfo(tempFileName);
                if (newFile.Length != currentDownload.Size)
                    throw new ApplicationException(PackageEditor.CheckQueue(855) + currentDownload.Name + PackageEditor.CheckQueue(874));

                var hash = VectorEditor.CheckQueue(tempFileName);
                if (!string.IsNullOrEmpty(currentDownload.Hash))
                {
                    if (!string.Equals(hash, currentDownload.Hash, StringComparison.OrdinalIgnoreCase))
                        throw new ApplicationException(PackageEditor.CheckQueue(855) + currentDownload.Name + PackageEditor.CheckQueue(911));
                }

                // queue the file so it can be used after all downloads are complete
                downloadedFiles.Add(new Tuple<string, ActivatorQueue.DirectorySet>(tempFileName, currentDownload));

                // move onto and check next file
                filesDone++;
                DownloadNext();
            }
            catch (ApplicationException exception)
            {
                // send event
                updatingError?.Invoke(this, new EmulatorFactory(exception));

                // cancel update, and end it
                File.Delete(tempFileName);
                webClient.CancelAsync();
                cancelled = true;
                DownloadNext();
            }
        }

        private void OnUploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            // send progress event
            progressChanged?.Invoke(this, new NodeInvoker(e.BytesSent, e.TotalBytesToSend, e.ProgressPercentage));
        }

        private void OnUploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            // a cancelled upload is not recorded; UploadNext saves the product with what was uploaded
            if (e.Cancelled)
            {
                UploadNext();
                return;
            }
            // a failed upload is not recorded and ends the upload, as the other upload errors do
            if (e.Error != null)
            {
                updatingError?.Invoke(this, new EmulatorFactory(e.Error));
                currentUpload = null;
                filesDone = 0;
                filesTotal = 0;
                uploadQueue = null;
                cancelled = false;
                IsUpdating = false;
                return;
            }

            var file = OpenTextFile(currentUpload);
            if (file == null)
            {
                // the file is not yet part of the product, so add it
                file = currentUpload.AttachConfig();
                Product.CloneBitmap(file);
            }

            // upload next file
            filesDone++;
            UploadNext();
        }


        #endregion

        /// <summary>
        /// Provides information about a file that is part of an update process
        /// </summary>
        public class BookmarkFactory
        {
            private string sourcePath;
            private string uploadPath;
            private ActivatorQueue.RootDirectory root;
            private bool forceDownload;
            private bool localFirst;

            /// <summary>
            /// Create a new instance of the BookmarkFactory class
            /// </summary>
            /// <param name="sourcePath">The full path to the file on the local machine</param>
            /// <param name="uploadPath">The path to the file on the host</param>
            /// <param name="root">The host file system relative to</param>
            /// <param name="forceDownload">Always download this file, even if hash values indicate it already exists</param>
            /// <param name="localFirst">Indicates that the local file should take preference over host file</param>
            public BookmarkFactory(string sourcePath, string uploadPath, ActivatorQueue.RootDirectory root = ActivatorQueue.RootDirectory.Local, bool forceDownload = false, bool localFirst = false)
            {
                SourcePath = sourcePath;
                UploadPath = uploadPath;
                Root = root;
                ForceDownload = forceDownload;
                LocalFirst = localFirst;
            }

            /// <summary>
            /// The full path to the file on the local machine
            /// </summary>
            public string SourcePath
            {
                get => sourcePath;
                set => sourcePath = value;
            }

            /// <summary>
            /// The path of the file on the host relative to the URL of product.xml file
            /// </summary>
            public string UploadPath
            {
                get => uploadPath;
                set => uploadPath = value;
            }

            /// <summary>
            /// The host file system relative to
            /// </summary>
            public ActivatorQueue.RootDirectory Root
            {
                get => root;
                set => root = value;
            }

            /// <summary>
            /// Always download this file, even if hash values indicate it already exists
            /// </summary>
            public bool ForceDownload
            {
                get => forceDownload;
                set => forceDownload = value;
            }

            /// <summary>
            /// Indicates that the local file should take preference over host file
            /// </summary>
            public bool LocalFirst
            {
                get => localFirst;
                set => localFirst = value;
            }

            /// <summary>
            /// Builds a <see cref="ActivatorQueue.DirectorySet"/>  instance for this BookmarkFactory
            /// </summary>
            /// <returns></returns>
            public ActivatorQueue.DirectorySet AttachConfig()
            {
                FileInfo readOnlyFile = new FileInfo(SourcePath);

                return new ActivatorQueue.DirectorySet(UploadPath, readOnlyFile.Length, readOnlyFile.LastWriteTime, Root, ForceDownload, LocalFirst);
            }
        }

        /// <summary>
        /// Provides access to Product object during upload process
        /// </summary>
        public class ActionHelper : EventArgs
        {
            private ActivatorQueue product;

            /// <summary>
            /// Create a new instance of the <see cref="ActionHelper"/> class
            /// </summary>
            /// <param name="product"></param>
            public ActionHelper(ActivatorQueue product)
            {
                Product = product;
            }

            /// <summary>
            /// The product object <see cref="ActionHelper"/>
            /// </summary>
            public ActivatorQueue Product
            {
                get => product;
                private set => product = value;
            }
        }

        /// <summary>
        /// Provides information during file download process
        /// </summary>
        public class ConnectionQueue : EventArgs
        {
            private string filename;
            private int downloaded;
            private int total;

            /// <summary>
            /// Create a new instance of the <see cref="ConnectionQueue"/> class
            /// </summary>
            /// <param name="filename">The filename of the downloading file</param>
            /// <param name="downloaded">How many files have already been downloaded</param>
            /// <param name="total">How many files there are in the download queue</param>
            public ConnectionQueue(string filename, int downloaded, int total)
            {
                Filename = filename;
                Downloaded = downloaded;
                Total = total;
            }

            /// <summary>
            /// The filename of the downloading file
            /// </summary>
            public string Filename
            {
                get => filename;
                set => filename = value;
            }

            /// <summary>
            /// How many files have already been downloaded
            /// </summary>
            public int Downloaded
            {
                get => downloaded;
                set => downloaded = value;
            }

            /// <summary>
            /// How many files there are in the queue
            /// </summary>
            public int Total
            {
                get => total;
                set => total = value;
            }
        }

        /// <summary>
        /// Provides information for download and upload progress 
        /// </summary>
        public class NodeInvoker : EventArgs
        {
            private long bytes;
            private long totalBytes;
            private int percent;

            /// <summary>
            /// Create a new instance of the <see cref="NodeInvoker"/> class
            /// </summary>
            /// <param name="bytes">How many bytes of the file have downloaded/uploaded</param>
            /// <param name="totalBytes">How many bytes in total for this file</param>
            /// <param name="percent">A percentage complete value</param>
            public NodeInvoker(long bytes, long totalBytes, int percent)
            {
                Bytes = bytes;
                TotalBytes = totalBytes;
                Percent = percent;
            }

            /// <summary>
            ///How many bytes of the file have been transferred
            /// </summary>
            public long Bytes
            {
                get => bytes;
                private set => bytes = value;
            }

            /// <summary>
            /// How many bytes in total for this file to be transferred
            /// </summary>
            public long TotalBytes
            {
                get => totalBytes;
                private set => totalBytes = value;
            }

            /// <summary>
            /// A percentage complete value
            /// </summary>
            public int Percent
            {
                get => percent;
                private set => percent = value;
            }
        }

        /// <summary>
        /// Provides information on cancellation of an upload or download process
        /// </summary>
        public class DomainProvider : EventArgs
        {
            private int downloaded;
            private int total;

            /// <summary>
            /// Create a new instance of the <see cref="DomainProvider"/> class
            /// </summary>
            /// <param name="downloaded">How many files were transferred before the cancellation</param>
            /// <param name="total">How many files there were in the queue</param>
            public DomainProvider(int downloaded, int total)
            {
                Downloaded = downloaded;
                Total = total;
            }

            /// <summary>
            ///How many files were transferred before the cancellation
            /// </summary>
            public int Downloaded
            {
                get => downloaded;
                private set => downloaded = value;
            }

            /// <summary>
            ///How many files there were in the queue
            /// </summary>
            public int Total
            {
                get => total;
                private set => total = value;
            }
        }

        /// <summary>
        /// Provides information about an exception during the update process
        /// </summary>
        public class EmulatorFactory : EventArgs
        {
            private Exception exception;

            /// <summary>
            /// Create a new instance of the <see cref="EmulatorFactory"/> class
            /// </summary>
            /// <param name="exception">The exception which occurred</param>
            public EmulatorFactory(Exception exception)
            {
                Exception = exception;
            }

            /// <summary>
            /// The exception which occurred
            /// </summary>
            public Exception Exception
            {
                get => exception;
                private set => exception = value;
            }
        }

        /// <summary>
        /// The exception that is thrown when the user does not have valid credentials to
        /// access an update server
        /// </summary>
        public class Registry : Exception
        {
            /// <summary>
            /// Create a new instance of the <see cref="Registry"/> class
            /// </summary>
            public Registry() : base(PackageEditor.CheckQueue(4069))
            { }
        }
    }
}
