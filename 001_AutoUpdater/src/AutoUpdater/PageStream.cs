using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace AutoUpdater
{
    public class Patch
    {
        private EventHandler<UpdateEventArgs> beforeUpdating;
        private EventHandler<UpdateFileArgs> downloadingFile;
        private EventHandler<UpdateFileProgressArgs> progressChanged;
        private EventHandler<UpdateFailedArgs> updatingError;
        private EventHandler afterUpdating;
        private EventHandler<UpdateCanceledArgs> updateCancelled;
        private const string ProductFileName = "product.xml";
        private readonly List<Tuple<string, ProductInfo.FileInfo>> downloadedFiles = new List<Tuple<string, ProductInfo.FileInfo>>();
        private ProductInfo product;
        private bool isUpdating;
        private string url;
        private string installPath;
        private WebClient webClient;
        private NetworkCredential credentials;
        private Queue<ProductInfo.FileInfo> downloadQueue;
        private Queue<UpdateFileInfo> uploadQueue;
        private ProductInfo.FileInfo currentDownload;
        private string tempFileName;
        private UpdateFileInfo currentUpload;
        private int filesDone;
        private int filesTotal;
        private bool cancelled;
        public static string PatchFilename = PackageEditor.CheckQueue(1097);

        public Patch(string url, string installPath)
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

            Product = new ProductInfo(this.url + PackageEditor.CheckQueue(539));
        }

        public Patch(string downloadUrl, string uploadUrl, string userName, string password)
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
                if (!IsExistsDirectory(url))
                    throw new Exception(PackageEditor.CheckQueue(1046));  // if no directory, throw exception

                if (downloadUrl.StartsWith(PackageEditor.CheckQueue(1075), StringComparison.CurrentCultureIgnoreCase))
                {
                    Product = new ProductInfo(url + PackageEditor.CheckQueue(539), userName, password);
                    return;
                }

                // else create the Product from the download url
                var productUrl = downloadUrl.EndsWith(PackageEditor.CheckQueue(826)) ? downloadUrl : downloadUrl + PackageEditor.CheckQueue(826);
                Product = new ProductInfo(productUrl + PackageEditor.CheckQueue(539));
            }
            catch (ProductInfo.ProductFileNotFoundException)
            { // didn't find remote Product, so create blank Product
                Product = new ProductInfo(PackageEditor.CheckQueue(1088), Guid.NewGuid(), new Version(1, 0, 0, 0));
            }
        }

        // events
        public event EventHandler<UpdateEventArgs> BeforeUpdating
        {
            add
            {
                EventHandler<UpdateEventArgs> previousQueue;   // keep initial state for thread safetyness
                EventHandler<UpdateEventArgs> nextQueue;
                do
                {
                    previousQueue = beforeUpdating;
                    nextQueue = (EventHandler<UpdateEventArgs>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref beforeUpdating, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<UpdateEventArgs> previousQueue;   // keep initial state for thread safetyness
                EventHandler<UpdateEventArgs> nextQueue;
                do
                {
                    previousQueue = beforeUpdating;
                    nextQueue = (EventHandler<UpdateEventArgs>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref beforeUpdating, nextQueue, previousQueue));
            }
        }

        public event EventHandler<UpdateFileArgs> DownloadingFile
        {
            add
            {
                EventHandler<UpdateFileArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFileArgs> nextQueue;
                do
                {
                    previousQueue = downloadingFile;
                    nextQueue = (EventHandler<UpdateFileArgs>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref downloadingFile, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<UpdateFileArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFileArgs> nextQueue;
                do
                {
                    previousQueue = downloadingFile;
                    nextQueue = (EventHandler<UpdateFileArgs>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref downloadingFile, nextQueue, previousQueue));
            }
        }

        public event EventHandler<UpdateFileProgressArgs> ProgressChanged
        {
            add
            {
                EventHandler<UpdateFileProgressArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFileProgressArgs> nextQueue;
                do
                {
                    previousQueue = progressChanged;
                    nextQueue = (EventHandler<UpdateFileProgressArgs>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref progressChanged, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<UpdateFileProgressArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFileProgressArgs> nextQueue;
                do
                {
                    previousQueue = progressChanged;
                    nextQueue = (EventHandler<UpdateFileProgressArgs>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref progressChanged, nextQueue, previousQueue));
            }
        }

        public event EventHandler<UpdateFailedArgs> UpdatingError
        {
            add
            {
                EventHandler<UpdateFailedArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFailedArgs> nextQueue;
                do
                {
                    previousQueue = updatingError;
                    nextQueue = (EventHandler<UpdateFailedArgs>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updatingError, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<UpdateFailedArgs> previousQueue;    // keep initial state variable for thread safetyness
                EventHandler<UpdateFailedArgs> nextQueue;
                do
                {
                    previousQueue = updatingError;
                    nextQueue = (EventHandler<UpdateFailedArgs>)Delegate.Remove(previousQueue, value);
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

        public event EventHandler<UpdateCanceledArgs> UpdateCancelled
        {
            add
            {
                EventHandler<UpdateCanceledArgs> previousQueue;     // keep initial state variable for thread safetyness
                EventHandler<UpdateCanceledArgs> nextQueue;
                do
                {
                    previousQueue = updateCancelled;
                    nextQueue = (EventHandler<UpdateCanceledArgs>)Delegate.Combine(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updateCancelled, nextQueue, previousQueue));
            }

            remove
            {
                EventHandler<UpdateCanceledArgs> previousQueue;     // keep initial state variable for thread safetyness
                EventHandler<UpdateCanceledArgs> nextQueue;
                do
                {
                    previousQueue = updateCancelled;
                    nextQueue = (EventHandler<UpdateCanceledArgs>)Delegate.Remove(previousQueue, value);
                } while (previousQueue != Interlocked.CompareExchange(ref updateCancelled, nextQueue, previousQueue));
            }
        }

        // public interface
        public ProductInfo Product
        {
            get => product;
            private set => product = value;
        }

        public bool IsUpdating
        {
            get => isUpdating;
            private set => isUpdating = value;
        }

        public void UpdateFromServer()
        {
            if (installPath == null)
                return;

            try
            {
                IsUpdating = true;

                //send pre-update event
                beforeUpdating?.Invoke(this, new UpdateEventArgs(Product));

                // build queue of files to download
                downloadQueue = new Queue<ProductInfo.FileInfo>();
                foreach (var file in Product.Files)
                {
                    // file names must be relative and stay below the install folder
                    if (!IsRelativeName(file.Name))
                        throw new InvalidDataException("Invalid file name in product: " + file.Name);

                    // if delete flag is set, delete from client
                    if (file.Deleted)
                    {
                        var localPath = file.GetFullPath(installPath);
                        if (File.Exists(localPath))
                        {
                            try
                            {
                                File.Delete(localPath);
                            }
                            catch { }
                        }
                    }
                    // if the file needs downloading, queue it
                    else
                    {
                        if (file.NeedToUpdate(installPath))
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
                updatingError?.Invoke(this, new UpdateFailedArgs(exception));
                filesDone = 0;
                filesTotal = 0;
                downloadQueue = null;
                cancelled = false;
                IsUpdating = false;
            }
        }

        public void Cancel()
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
                    updateCancelled?.Invoke(this, new UpdateCanceledArgs(filesDone, filesTotal));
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
                            string localPath = downloadedFile.GetFullPath(installPath);
                            var directory = Path.GetDirectoryName(localPath);
                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }

                            // copy the local temp file to the installation directory
                            File.Copy(tempFile, localPath, true);

                            // delete the local temporary download file
                            File.Delete(tempFile);

                            // force the access timestamp to match the downloaded file
                            File.SetLastWriteTime(localPath, downloadedFile.Modified);
                        }
                        // send after update event
                        afterUpdating?.Invoke(this, new EventArgs());
                    }
                    catch (Exception exception)
                    { // a file could not be put in place (locked or read-only) - let client know
                        updatingError?.Invoke(this, new UpdateFailedArgs(exception));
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
                    downloadingFile?.Invoke(this, new UpdateFileArgs(file.Name, filesDone, filesTotal));

                    // start downloading file
                    webClient.DownloadFileAsync(source, tempFileName);
                }
                catch (Exception exception)
                { // some kind of file access error - let client know
                    updatingError?.Invoke(this, new UpdateFailedArgs(exception));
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


        public void UpdateToServer(Version version, UpdateFileInfo[] files, string changes)
        {
            if (credentials == null)
                throw new WebException(PackageEditor.CheckQueue(619));

            if (Product.Version > version)
                throw new ArgumentException(PackageEditor.CheckQueue(674), nameof(version));

            // set new version number
            Product.Version = version;

            IsUpdating = true;

            beforeUpdating?.Invoke(this, new UpdateEventArgs(Product));

            // copy files into queue
            uploadQueue = new Queue<UpdateFileInfo>();
            foreach (var file in files)
                uploadQueue.Enqueue(file);

            // if changes supplied, record them with the version
            if (!string.IsNullOrEmpty(changes))
            {
                Product.AddChange(new ProductInfo.ChangeLog(version, DateTime.Now, changes));
            }

            // prime loop and start upload
            filesDone = 0;
            filesTotal = uploadQueue.Count;
            UploadNext();
        }

        public ProductInfo.FileInfo FindFileInfoInProduct(UpdateFileInfo uploadFile)
        {
            if (Product == null)
                return null;

            // find client info for this file based on name
            foreach (var file in Product.Files)
            {
                if (file.Name == uploadFile.UploadPath)
                {
                    var newFile = uploadFile.GetFileInfo();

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
                if (!Product.Save(url, PackageEditor.CheckQueue(539), credentials.UserName, credentials.Password))
                {
                    // upload of product.xml file failed
                    updatingError?.Invoke(this, new UpdateFailedArgs(new WebException(PackageEditor.CheckQueue(721))));
                }
                else
                {
                    // product.xml uploaded okay
                    if (cancelled)
                    { // update cancelled - send event
                        updateCancelled?.Invoke(this, new UpdateCanceledArgs(filesDone, filesTotal));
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
                    downloadingFile?.Invoke(this, new UpdateFileArgs(currentUpload.UploadPath, filesDone, filesTotal));

                    // make sure all directories leading to file exist already
                    string path = url + currentUpload.UploadPath;
                    if (!IsExistsDirectory(path))
                    {
                        if (!CreateDirectory(path))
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
                    updatingError?.Invoke(this, new UpdateFailedArgs(exception));
                    currentUpload = null;
                    filesDone = 0;
                    filesTotal = 0;
                    uploadQueue = null;
                    cancelled = false;
                    IsUpdating = false;
                }
            }
        }

        public bool IsExistsDirectory(string fileUrl)
        {
            // the url has to have at least one directory seperator
            // to allow a web directory to be created in the first place
            var path = GetDirectoryPath(fileUrl);

            var request = CreateFtpRequest(path, PackageEditor.CheckQueue(810));
            return TryFtpRequest(request);
        }

        public bool CreateDirectory(string fileUrl)
        {
            // the url has to have at least one directory seperator
            // to allow a web directory to be created in the first place
            var path = GetDirectoryPath(fileUrl);

            // see if directory exists
            var request = CreateFtpRequest(path, PackageEditor.CheckQueue(819));
            if (!TryFtpRequest(request))
            { // need to make directory
                // make each parent directory in turn, starting at the root
                var parentDirectories = GetDirectories(path + PackageEditor.CheckQueue(826));
                for (var i = parentDirectories.Length - 1; i >= 0; i--)
                {
                    if (!IsExistsDirectory(parentDirectories[i]))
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
                    throw new InvalidAccountException();
                }
                else
                {
                    return false;
                }

            }
        }

        public string GetDirectoryPath(string fileUrl)
        {
            // remove trailing filename
            return Path.GetDirectoryName(fileUrl).Replace(PackageEditor.CheckQueue(829), PackageEditor.CheckQueue(834)).Replace(PackageEditor.CheckQueue(841), PackageEditor.CheckQueue(826));
        }

        public string[] GetDirectories(string path)
        {
            var workPath = path;
            var directories = new List<string>();

            int pos = path.LastIndexOf('/');
            while (pos != -1)
            {
                workPath = workPath.Substring(0, pos);
                // stop at root
                if (workPath == PackageEditor.CheckQueue(844))
                {
                    directories.RemoveAt(directories.Count - 1);
                    break;
                }
                directories.Add(workPath + PackageEditor.CheckQueue(826));
                pos = workPath.LastIndexOf('/');
            }

            return directories.ToArray();
        }

        public static bool IsConnectedToInternet()
        {
            return (InternetGetConnectedState(out _, 0));
        }

        // network event handlers - wire up to public events
        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // send progress event
            progressChanged?.Invoke(this, new UpdateFileProgressArgs(e.BytesReceived, e.TotalBytesToReceive, e.ProgressPercentage));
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
                downloadedFiles.Add(new Tuple<string, ProductInfo.FileInfo>(tempFileName, currentDownload));

                // move onto and check next file
                filesDone++;
                DownloadNext();
            }
            catch (ApplicationException exception)
            {
                // send event
                updatingError?.Invoke(this, new UpdateFailedArgs(exception));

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
            progressChanged?.Invoke(this, new UpdateFileProgressArgs(e.BytesSent, e.TotalBytesToSend, e.ProgressPercentage));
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
                updatingError?.Invoke(this, new UpdateFailedArgs(e.Error));
                currentUpload = null;
                filesDone = 0;
                filesTotal = 0;
                uploadQueue = null;
                cancelled = false;
                IsUpdating = false;
                return;
            }

            var file = FindFileInfoInProduct(currentUpload);
            if (file == null)
            {
                // the file is not yet part of the product, so add it
                file = currentUpload.GetFileInfo();
                Product.AddFile(file);
            }

            // upload next file
            filesDone++;
            UploadNext();
        }


        #endregion

        /// <summary>
        /// Provides information about a file that is part of an update process
        /// </summary>
        public class UpdateFileInfo
        {
            private string sourcePath;
            private string uploadPath;
            private ProductInfo.RootDirectory root;
            private bool forceDownload;
            private bool localFirst;

            /// <summary>
            /// Create a new instance of the UpdateFileInfo class
            /// </summary>
            /// <param name="sourcePath">The full path to the file on the local machine</param>
            /// <param name="uploadPath">The path to the file on the host</param>
            /// <param name="root">The host file system relative to</param>
            /// <param name="forceDownload">Always download this file, even if hash values indicate it already exists</param>
            /// <param name="localFirst">Indicates that the local file should take preference over host file</param>
            public UpdateFileInfo(string sourcePath, string uploadPath, ProductInfo.RootDirectory root = ProductInfo.RootDirectory.Local, bool forceDownload = false, bool localFirst = false)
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
            public ProductInfo.RootDirectory Root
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
            /// Builds a <see cref="ProductInfo.FileInfo"/>  instance for this UpdateFileInfo
            /// </summary>
            /// <returns></returns>
            public ProductInfo.FileInfo GetFileInfo()
            {
                FileInfo info = new FileInfo(SourcePath);

                return new ProductInfo.FileInfo(UploadPath, info.Length, info.LastWriteTime, Root, ForceDownload, LocalFirst);
            }
        }

        /// <summary>
        /// Provides access to Product object during upload process
        /// </summary>
        public class UpdateEventArgs : EventArgs
        {
            private ProductInfo product;

            /// <summary>
            /// Create a new instance of the <see cref="UpdateEventArgs"/> class
            /// </summary>
            /// <param name="product"></param>
            public UpdateEventArgs(ProductInfo product)
            {
                Product = product;
            }

            /// <summary>
            /// The product object <see cref="UpdateEventArgs"/>
            /// </summary>
            public ProductInfo Product
            {
                get => product;
                private set => product = value;
            }
        }

        /// <summary>
        /// Provides information during file download process
        /// </summary>
        public class UpdateFileArgs : EventArgs
        {
            private string filename;
            private int downloaded;
            private int total;

            /// <summary>
            /// Create a new instance of the <see cref="UpdateFileArgs"/> class
            /// </summary>
            /// <param name="filename">The filename of the downloading file</param>
            /// <param name="downloaded">How many files have already been downloaded</param>
            /// <param name="total">How many files there are in the download queue</param>
            public UpdateFileArgs(string filename, int downloaded, int total)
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
        public class UpdateFileProgressArgs : EventArgs
        {
            private long bytes;
            private long totalBytes;
            private int percent;

            /// <summary>
            /// Create a new instance of the <see cref="UpdateFileProgressArgs"/> class
            /// </summary>
            /// <param name="bytes">How many bytes of the file have downloaded/uploaded</param>
            /// <param name="totalBytes">How many bytes in total for this file</param>
            /// <param name="percent">A percentage complete value</param>
            public UpdateFileProgressArgs(long bytes, long totalBytes, int percent)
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
        public class UpdateCanceledArgs : EventArgs
        {
            private int downloaded;
            private int total;

            /// <summary>
            /// Create a new instance of the <see cref="UpdateCanceledArgs"/> class
            /// </summary>
            /// <param name="downloaded">How many files were transferred before the cancellation</param>
            /// <param name="total">How many files there were in the queue</param>
            public UpdateCanceledArgs(int downloaded, int total)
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
        public class UpdateFailedArgs : EventArgs
        {
            private Exception exception;

            /// <summary>
            /// Create a new instance of the <see cref="UpdateFailedArgs"/> class
            /// </summary>
            /// <param name="exception">The exception which occurred</param>
            public UpdateFailedArgs(Exception exception)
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
        public class InvalidAccountException : Exception
        {
            /// <summary>
            /// Create a new instance of the <see cref="InvalidAccountException"/> class
            /// </summary>
            public InvalidAccountException() : base(PackageEditor.CheckQueue(4069))
            { }
        }
    }
}
