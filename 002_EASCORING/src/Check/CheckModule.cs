using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace Check
{
    /// <summary>
    /// What the Excel and the Access check modules share: the list of exams (sources) read from directories
    /// and packages, and the engine that scores a document against an exam's check data.
    /// A package (.esp) is a zip of check data files (*.xml, protected by the encryption password) and the
    /// documents they name (protected by the package password); a directory holds the same files loose.
    /// </summary>
    public abstract class CheckModule
    {
        /// <summary>
        /// The key under which a failure outside a condition carries its step in Exception.Data: MainForm reads it
        /// under its hidden key DialogContext.CheckQueue(5386), which stands here as that key's token.
        /// </summary>
        public const string StepKey = "#5386";

        public class SourceFileInfo
        {
            internal SourceFileInfo(bool isInPackage, string sourceFilename, string checkFilename)
            {
                IsInPackage = isInPackage;
                SourceFilename = sourceFilename;
                CheckFilename = checkFilename;
            }

            public bool IsInPackage { get; private set; }
            /// <summary>The model answer: a path, or the entry's name in the package.</summary>
            public string SourceFilename { get; private set; }
            /// <summary>The check data: a path, or the entry's name in the package.</summary>
            public string CheckFilename { get; private set; }
        }

        private class Source
        {
            public CheckData Data;
            public string CheckFile, ExamFile, AnswerFile;
            public string Package, PackagePassword;
        }

        private readonly List<Source> sources = new List<Source>();

        /// <summary>Wraps a failure of a check into the module's InCheckingException.</summary>
        protected abstract Exception InChecking(Exception inner);

        /// <summary>Opens the model answer and the student's document.</summary>
        protected abstract CheckSession Open(string sourceFile, string targetFile);

        public IEnumerable<string> SourceNames
        {
            get { return sources.Select(s => s.Data.Name); }
        }

        public int FindIndexByName(string name)
        {
            return sources.FindIndex(s => s.Data.Name == name);
        }

        public SourceFileInfo GetSourceInfo(int index)
        {
            Source source = sources[index];
            return new SourceFileInfo(source.Package != null, source.AnswerFile, source.CheckFile);
        }

        public void AddSourceFromDirectory(string directory)
        {
            foreach (string file in Directory.GetFiles(directory, "*.xml"))
            {
                CheckData data = new CheckData(file);
                sources.Add(new Source
                {
                    Data = data,
                    CheckFile = file,
                    ExamFile = Path.Combine(directory, data.ExamDocument),
                    AnswerFile = Path.Combine(directory, data.AnswerDocument),
                });
            }
        }

        public void AddSourceFromPackage(string file, string encryptionPassword, string packagePassword)
        {
            using (ZipFile zip = ZipFile.Read(file))
            {
                foreach (ZipEntry entry in zip.Where(e => !e.IsDirectory && e.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)))
                {
                    var stream = new MemoryStream();
                    Extract(entry, encryptionPassword, stream);
                    stream.Position = 0;
                    CheckData data = new CheckData(stream);
                    sources.Add(new Source
                    {
                        Data = data,
                        CheckFile = entry.FileName,
                        ExamFile = data.ExamDocument,
                        AnswerFile = data.AnswerDocument,
                        Package = file,
                        PackagePassword = packagePassword,
                    });
                }
            }
        }

        /// <summary>Writes the exam document of a source into the directory and returns its file name.</summary>
        public string ExportExamToFile(int index, string directory)
        {
            Source source = sources[index];
            string name = Path.GetFileName(source.ExamFile);
            CopyDocument(source, source.ExamFile, Path.Combine(directory, name));
            return name;
        }

        /// <summary>Scores the file against the exam whose exam document has its name (extension and case aside).</summary>
        public CheckResultItem Check(string filename, ProgressItem.CallbackHandler callback)
        {
            string name = Path.GetFileNameWithoutExtension(filename);
            Source source = sources.FirstOrDefault(s => string.Equals(Path.GetFileNameWithoutExtension(s.ExamFile), name, StringComparison.OrdinalIgnoreCase));
            if (source == null)
                throw InChecking(new InvalidDataException(string.Format("'{0}' 파일에 맞는 시험이 없습니다. 파일 이름을 바꾸지 않았는지 확인하기 바랍니다.", Path.GetFileName(filename))));

            // The model answer is scored from a copy, so what a check writes into it stays out of the exam's own file.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                string answer = Path.Combine(folder, Path.GetFileName(source.AnswerFile));
                Step(callback, "정답 파일을 꺼내는 중", () =>
                {
                    Directory.CreateDirectory(folder);
                    CopyDocument(source, source.AnswerFile, answer);
                    return answer;
                });
                return Check(source.Data.Name, answer, filename, source.Data, callback);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>Scores the target file against the model answer with the given check data.</summary>
        public CheckResultItem Check(string name, string sourceFile, string targetFile, CheckData checkData, ProgressItem.CallbackHandler callback)
        {
            callback = callback ?? delegate { };
            CheckSession session = Step(callback, "정답 파일과 채점할 파일을 여는 중", () => Open(sourceFile, targetFile));
            try
            {
                callback(null, 0, "채점하는 중", 0);
                var root = new CheckResultItem(null, name, 0, false);
                int total = checkData.Categories.Sum(c => c.Children.Count), done = 0;
                foreach (CheckData.Entry category in checkData.Categories)
                {
                    var categoryItem = new CheckResultItem(root, category.Name, 0, false);
                    foreach (CheckData.Entry scored in category.Children)
                    {
                        var item = new CheckResultItem(categoryItem, scored.Name, scored.Score, false);
                        Conclude(item, scored.Children.Aggregate(true, (all, c) => Evaluate(session, item, c) && all));
                        item.Score = item.IsCorrect ? item.MaxScore : 0;
                        callback(new ProgressItem(item), item.Depth, item.Name, ++done / (double)total);
                    }
                    Sum(categoryItem);
                }
                Sum(root);
                return root;
            }
            finally
            {
                session.Dispose();
            }
        }

        private static bool Evaluate(CheckSession session, CheckResultItem parent, CheckData.Entry condition)
        {
            var item = new CheckResultItem(parent, condition.Name, 0, true);
            if (condition.Children.Count > 0)
            {
                Conclude(item, condition.Children.Aggregate(true, (all, c) => Evaluate(session, item, c) && all));
                return item.IsCorrect;
            }
            try
            {
                string comment;
                item.IsCorrect = session.Run(condition.Function, condition.Args, out comment);
                item.Description = comment ?? string.Empty;
            }
            catch (InvalidCheckDataException e)
            {
                item.IsWarning = true;
                item.Description = e.Message;
            }
            catch (Exception e)
            {
                item.IsError = true;
                item.Description = e.Message;
            }
            return item.IsCorrect;
        }

        /// <summary>An item of conditions: correct when all are, described by those that are not.</summary>
        private static void Conclude(CheckResultItem item, bool correct)
        {
            item.IsCorrect = correct;
            item.Description = string.Join("\r\n", item.Children.Where(c => !c.IsCorrect && c.Description.Length > 0).Select(c => c.Description));
        }

        private static void Sum(CheckResultItem item)
        {
            item.MaxScore = item.Children.Sum(c => c.MaxScore);
            item.Score = item.Children.Sum(c => c.Score);
            item.IsCorrect = item.Children.All(c => c.IsCorrect);
        }

        private T Step<T>(ProgressItem.CallbackHandler callback, string step, Func<T> action)
        {
            if (callback != null)
                callback(null, 0, step, 0);
            try
            {
                return action();
            }
            catch (Exception e)
            {
                e.Data[StepKey] = step;
                throw InChecking(e);
            }
        }

        private static void CopyDocument(Source source, string document, string target)
        {
            if (source.Package == null)
            {
                File.Copy(document, target, true);
                return;
            }
            using (ZipFile zip = ZipFile.Read(source.Package))
            using (var stream = new FileStream(target, FileMode.Create, FileAccess.Write))
            {
                ZipEntry entry = zip[document];
                if (entry == null)
                    throw new InvalidDataException(string.Format("패키지에 '{0}' 파일이 없습니다.", document));
                Extract(entry, source.PackagePassword, stream);
            }
        }

        private static void Extract(ZipEntry entry, string password, Stream stream)
        {
            try
            {
                entry.ExtractWithPassword(stream, password);
            }
            catch (BadPasswordException e)
            {
                throw new InvalidDataException("패키지의 암호가 맞지 않습니다.", e);
            }
        }
    }
}
