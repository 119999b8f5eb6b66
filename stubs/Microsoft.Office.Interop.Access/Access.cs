// Stand-in for Microsoft.Office.Interop.Access and its DAO part. Access is a host program and is not rebuilt
// here: this assembly keeps the interop names that AccessCM2007 calls, over a database that is an SQLite file
// (Mono.Data.Sqlite) laid out in its plainest form:
//   the database's own tables, as they are;
//   AccessQueries(name TEXT, sql TEXT): the saved queries;
//   AccessObjects(type TEXT, name TEXT, module TEXT): forms ('form'), reports ('report') and standard modules
//     ('module'), each with the VBA code of its module (NULL: the object has no module);
//   AccessProperties(object TEXT, control TEXT, property TEXT, value TEXT): the properties of a form or report
//     (control '') and of its controls; a control exists when it has a row. A property not stored reads as ''.
// Object names match without regard to case, as in Access; a file that is no SQLite database raises the
// COMException Access raises for a database it does not recognise.
// SQL runs in SQLite; a name SQLite does not know raises the COMException Access raises for a missing parameter.
// VBA is not run: a procedure or expression "runs" when a module holds it and it is given as many arguments as it
// takes, and then only the statements DoCmd.RunSQL "..." and CurrentDb.Execute "..." of its body are carried out
// (in SQLite); a missing one, or a wrong number of arguments, raises the COMException Access raises. Nothing is
// shown on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Microsoft.Office.Interop.Access
{
    public enum AcObjectType { acDefault = -1, acTable = 0, acQuery = 1, acForm = 2, acReport = 3, acMacro = 4, acModule = 5 }
    public enum AcFormView { acNormal = 0, acDesign = 1, acPreview = 2, acFormDS = 3 }
    public enum AcView { acViewNormal = 0, acViewDesign = 1, acViewPreview = 2 }
    public enum AcWindowMode { acWindowNormal = 0, acHidden = 1, acIcon = 2, acDialog = 3 }

    public class Application
    {
        private SqliteConnection connection;
        private readonly Dictionary<string, Module> modules = new Dictionary<string, Module>();
        internal readonly Dictionary<string, Form> OpenForms = new Dictionary<string, Form>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, Report> OpenReports = new Dictionary<string, Report>(StringComparer.OrdinalIgnoreCase);

        public Application()
        {
            DoCmd = new DoCmd(this);
            Forms = new Forms(this);
            Reports = new Reports(this);
            CurrentProject = new CurrentProject(this);
        }

        public string Version { get { return "16.0"; } }
        public bool Visible { get; set; }
        public DoCmd DoCmd { get; private set; }
        public Forms Forms { get; private set; }
        public Reports Reports { get; private set; }
        public CurrentProject CurrentProject { get; private set; }

        public void OpenCurrentDatabase(string filepath, bool Exclusive = false, string bstrPassword = "")
        {
            if (!File.Exists(filepath))
                throw new COMException(string.Format("'{0}' 파일을 찾을 수 없습니다.", filepath), unchecked((int)0x800A1EE8));
            connection = new SqliteConnection("Data Source=" + filepath);
            try
            {
                connection.Open();
                using (var command = new SqliteCommand("SELECT COUNT(*) FROM sqlite_master", connection))
                    command.ExecuteScalar();
            }
            catch (SqliteException)
            {
                connection.Dispose();
                connection = null;
                throw new COMException(string.Format("'{0}' 파일의 데이터베이스 형식을 인식할 수 없습니다.", filepath), unchecked((int)0x800A0D0F));
            }
        }

        public void CloseCurrentDatabase()
        {
            OpenForms.Clear();
            OpenReports.Clear();
            modules.Clear();
            if (connection != null)
                connection.Close();
            connection = null;
        }

        public void Quit()
        {
            CloseCurrentDatabase();
        }

        public Dao.Database CurrentDb()
        {
            return new Dao.Database(this);
        }

        /// <summary>Runs a procedure, "Module.Procedure" or one name looked for in every module.</summary>
        public object Run(string Procedure, params object[] Arg)
        {
            int dot = Procedure.LastIndexOf('.');
            string moduleName = dot > 0 ? Procedure.Substring(0, dot) : null, name = Procedure.Substring(dot + 1);
            foreach (string module in Rows("SELECT type, name FROM AccessObjects WHERE module IS NOT NULL", r => ModuleName(r.GetString(0), r.GetString(1))))
                if ((moduleName == null || moduleName == module) && GetModule(module).Execute(name, Arg.Length))
                    return null;
            throw new COMException(string.Format("Microsoft Access에서 '{0}' 프로시저를 찾을 수 없습니다.", Procedure), unchecked((int)0x800A09D5));
        }

        /// <summary>Evaluates a call of a procedure, as "Name(arguments)".</summary>
        public object Eval(string StringExpr)
        {
            Match call = Regex.Match(StringExpr, @"^\s*([\w.]+)\s*\((.*)\)\s*$");
            try
            {
                if (!call.Success)
                    throw new COMException();
                return Run(call.Groups[1].Value, call.Groups[2].Value.Trim().Length > 0 ? call.Groups[2].Value.Split(',') : new object[0]);
            }
            catch (COMException)
            {
                throw new COMException(string.Format("입력한 식에 정의되지 않은 함수 '{0}'이(가) 있습니다.", StringExpr.Trim()), unchecked((int)0x800A097A));
            }
        }

        internal static string ModuleName(string type, string name)
        {
            return type == "form" ? "Form_" + name : type == "report" ? "Report_" + name : name;
        }

        internal Module GetModule(string moduleName)
        {
            Module module;
            if (!modules.TryGetValue(moduleName, out module))
            {
                string code = Rows("SELECT type, name, module FROM AccessObjects WHERE module IS NOT NULL", r => ModuleName(r.GetString(0), r.GetString(1)) == moduleName ? r.GetString(2) : null)
                    .FirstOrDefault(c => c != null);
                if (code == null)
                    throw new COMException("식에 입력한 개체에 모듈이 없습니다.", unchecked((int)0x800A09F6));
                modules[moduleName] = module = new Module(this, moduleName, code);
            }
            return module;
        }

        /// <summary>The object's name as stored, found without regard to case as Access does; null when there is none.</summary>
        internal string FindObject(string type, string name)
        {
            return Rows("SELECT name FROM AccessObjects WHERE type = @p0 AND name = @p1 COLLATE NOCASE", r => r.GetString(0), type, name).FirstOrDefault();
        }

        internal Dictionary<string, Property> LoadProperties(string obj, string control)
        {
            return Rows("SELECT property, value FROM AccessProperties WHERE object = @p0 AND control = @p1", r => new Property(r.GetString(0), r.IsDBNull(1) ? null : r.GetString(1)), obj, control)
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        }

        internal List<T> Rows<T>(string sql, Func<SqliteDataReader, T> read, params object[] parameters)
        {
            var rows = new List<T>();
            using (SqliteCommand command = Command(sql, parameters))
            using (SqliteDataReader reader = Translate(command.ExecuteReader))
                while (reader.Read())
                    rows.Add(read(reader));
            return rows;
        }

        internal void Execute(string sql)
        {
            using (SqliteCommand command = Command(sql))
                Translate(command.ExecuteNonQuery);
        }

        private SqliteCommand Command(string sql, params object[] parameters)
        {
            if (connection == null)
                throw new COMException("열려 있는 데이터베이스가 없습니다.", unchecked((int)0x800A09C3));
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < parameters.Length; i++)
                command.Parameters.AddWithValue("@p" + i, parameters[i]);
            return command;
        }

        /// <summary>SQLite's errors as the COMExceptions Access raises.</summary>
        private static T Translate<T>(Func<T> run)
        {
            try
            {
                return run();
            }
            catch (SqliteException e)
            {
                if (e.Message.Contains("no such column"))
                    throw new COMException("매개 변수가 너무 적습니다. 1개가 필요합니다.", unchecked((int)0x800A0BED));
                throw new COMException(e.Message, unchecked((int)0x800A0C2B));
            }
        }
    }

    public class CurrentProject
    {
        internal CurrentProject(Application application)
        {
            AllForms = new AllObjects(application, "form");
            AllReports = new AllObjects(application, "report");
        }

        public AllObjects AllForms { get; private set; }
        public AllObjects AllReports { get; private set; }
    }

    public class AllObjects : IEnumerable
    {
        private readonly Application application;
        private readonly string type;

        internal AllObjects(Application application, string type)
        {
            this.application = application;
            this.type = type;
        }

        public AccessObject this[object var]
        {
            get
            {
                string name = application.FindObject(type, Convert.ToString(var));
                if (name == null)
                    throw new COMException(string.Format("'{0}' 개체를 찾을 수 없습니다.", var), unchecked((int)0x800A09B6));
                bool loaded = type == "form" ? application.OpenForms.ContainsKey(name) : application.OpenReports.ContainsKey(name);
                return new AccessObject(name, loaded);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return application.Rows("SELECT name FROM AccessObjects WHERE type = @p0", r => this[r.GetString(0)], type).GetEnumerator();
        }
    }

    public class AccessObject
    {
        internal AccessObject(string name, bool isLoaded)
        {
            Name = name;
            IsLoaded = isLoaded;
        }

        public string Name { get; private set; }
        public bool IsLoaded { get; private set; }
    }

    public class DoCmd
    {
        private readonly Application application;

        internal DoCmd(Application application)
        {
            this.application = application;
        }

        public void OpenForm(object FormName, AcFormView View = AcFormView.acNormal, object FilterName = null, object WhereCondition = null,
                             object DataMode = null, AcWindowMode WindowMode = AcWindowMode.acWindowNormal, object OpenArgs = null)
        {
            string name = Convert.ToString(FormName);
            Form form;
            if (!application.OpenForms.TryGetValue(name, out form))
            {
                application.OpenForms[name] = form = new Form(application, RequireObject("form", name));
            }
            form.CurrentView = View == AcFormView.acDesign ? 0 : View == AcFormView.acFormDS ? 2 : 1;
        }

        public void OpenReport(object ReportName, AcView View = AcView.acViewNormal)
        {
            string name = Convert.ToString(ReportName);
            if (!application.OpenReports.ContainsKey(name))
            {
                application.OpenReports[name] = new Report(application, RequireObject("report", name));
            }
        }

        public void Close(AcObjectType ObjectType = AcObjectType.acDefault, object ObjectName = null, object Save = null)
        {
            string name = Convert.ToString(ObjectName);
            if (ObjectType == AcObjectType.acForm)
                application.OpenForms.Remove(name);
            else if (ObjectType == AcObjectType.acReport)
                application.OpenReports.Remove(name);
        }

        public void SelectObject(AcObjectType ObjectType, object ObjectName = null, object InDatabaseWindow = null)
        {
            RequireObject(ObjectType == AcObjectType.acReport ? "report" : "form", Convert.ToString(ObjectName));
        }

        public void RunSQL(object SQLStatement, object UseTransaction = null)
        {
            application.Execute(Convert.ToString(SQLStatement));
        }

        private string RequireObject(string type, string name)
        {
            string stored = application.FindObject(type, name);
            if (stored == null)
                throw new COMException(string.Format("'{0}' 개체를 찾을 수 없습니다.", name), unchecked((int)0x800A09B6));
            return stored;
        }
    }

    public class Forms : IEnumerable
    {
        private readonly Application application;

        internal Forms(Application application)
        {
            this.application = application;
        }

        public int Count { get { return application.OpenForms.Count; } }

        /// <summary>An open form.</summary>
        public Form this[object Index]
        {
            get
            {
                Form form;
                if (!application.OpenForms.TryGetValue(Convert.ToString(Index), out form))
                    throw new COMException(string.Format("'{0}' 폼을 찾을 수 없습니다.", Index), unchecked((int)0x800A0992));
                return form;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return application.OpenForms.Values.GetEnumerator();
        }
    }

    public class Reports
    {
        private readonly Application application;

        internal Reports(Application application)
        {
            this.application = application;
        }

        /// <summary>An open report.</summary>
        public Report this[object Index]
        {
            get
            {
                Report report;
                if (!application.OpenReports.TryGetValue(Convert.ToString(Index), out report))
                    throw new COMException(string.Format("'{0}' 보고서를 찾을 수 없습니다.", Index), unchecked((int)0x800A0993));
                return report;
            }
        }
    }

    public class Form
    {
        private readonly Application application;

        internal Form(Application application, string name)
        {
            this.application = application;
            Name = name;
            Properties = new Properties(application.LoadProperties(name, string.Empty));
            Controls = new Controls(this, application.Rows("SELECT DISTINCT control FROM AccessProperties WHERE object = @p0 AND control <> ''",
                r => new Control(this, r.GetString(0), application.LoadProperties(name, r.GetString(0))), name));
        }

        public string Name { get; private set; }
        /// <summary>0 design view, 1 form view, 2 datasheet.</summary>
        public int CurrentView { get; internal set; }
        public Properties Properties { get; private set; }
        public Controls Controls { get; private set; }
        public Control ActiveControl { get; internal set; }
        public Module Module { get { return application.GetModule(Application.ModuleName("form", Name)); } }
        internal Application Application { get { return application; } }
    }

    public class Report
    {
        internal Report(Application application, string name)
        {
            Name = name;
            Properties = new Properties(application.LoadProperties(name, string.Empty));
        }

        public string Name { get; private set; }
        public Properties Properties { get; private set; }
    }

    public class Controls : IEnumerable
    {
        private readonly Form form;
        private readonly List<Control> controls;

        internal Controls(Form form, List<Control> controls)
        {
            this.form = form;
            this.controls = controls;
        }

        public int Count { get { return controls.Count; } }

        public Control this[object Index]
        {
            get
            {
                Control control = controls.FirstOrDefault(c => string.Equals(c.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
                if (control == null)
                    throw new COMException(string.Format("'{0}' 폼에 '{1}' 컨트롤이 없습니다.", form.Name, Index), unchecked((int)0x800A09B5));
                return control;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return controls.GetEnumerator();
        }
    }

    public class Control
    {
        private readonly Form form;

        internal Control(Form form, string name, Dictionary<string, Property> properties)
        {
            this.form = form;
            Name = name;
            Properties = new Properties(properties);
        }

        public string Name { get; private set; }
        public Properties Properties { get; private set; }
        public object Value { get; set; }

        /// <summary>Gives the control the focus, which raises its GotFocus event.</summary>
        public void SetFocus()
        {
            if (form.CurrentView == 0)
                throw new COMException(string.Format("'{0}' 컨트롤로 포커스를 이동할 수 없습니다.", Name), unchecked((int)0x800A0866));
            form.ActiveControl = this;
            string handler = Convert.ToString(Properties["OnGotFocus"].Value);
            if (handler == "[Event Procedure]")
                form.Application.Run(form.Module.Name + "." + Name + "_GotFocus");
            else if (handler.StartsWith("="))
                form.Application.Eval(handler.Substring(1));
        }
    }

    public class Properties
    {
        private readonly Dictionary<string, Property> properties;

        internal Properties(Dictionary<string, Property> properties)
        {
            this.properties = properties;
        }

        public Property this[object Index]
        {
            get
            {
                string name = Convert.ToString(Index);
                Property property;
                if (!properties.TryGetValue(name, out property))
                    properties[name] = property = new Property(name, string.Empty);
                return property;
            }
        }
    }

    public class Property
    {
        internal Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; set; }
    }

    /// <summary>The VBA code of a form's, report's or standard module, held in memory while the database is open.</summary>
    public class Module
    {
        private readonly Application application;
        private readonly List<string> lines;

        internal Module(Application application, string name, string code)
        {
            this.application = application;
            Name = name;
            lines = code.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
        }

        public string Name { get; private set; }
        public int CountOfLines { get { return lines.Count; } }

        /// <summary>NumLines lines from Line (1-based), joined by CRLF.</summary>
        public string get_Lines(int Line, int NumLines)
        {
            return string.Join("\r\n", lines.Skip(Line - 1).Take(NumLines));
        }

        public void ReplaceLine(int Line, string String)
        {
            lines[Line - 1] = String;
        }

        /// <summary>
        /// Carries out the procedure's SQL statements; false when the module has no such procedure. As in Access, it
        /// must be given as many arguments as it takes (its Optional ones may be left out).
        /// </summary>
        internal bool Execute(string procedure, int argumentCount)
        {
            var start = new Regex(@"^\s*(Public\s+|Private\s+)?(Sub|Function)\s+" + Regex.Escape(procedure) + @"\s*\((.*?)\)", RegexOptions.IgnoreCase);
            int first = lines.FindIndex(l => start.IsMatch(l));
            if (first < 0)
                return false;
            string[] parameters = start.Match(lines[first]).Groups[3].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (argumentCount > parameters.Length || argumentCount < parameters.Count(p => !p.Trim().StartsWith("Optional", StringComparison.OrdinalIgnoreCase)))
                throw new COMException("인수의 개수가 잘못되었거나 속성 할당이 잘못되었습니다.", unchecked((int)0x800A01C2));
            var statement = new Regex("^\\s*(DoCmd\\.RunSQL|CurrentDb(\\(\\))?\\.Execute)\\s+\"((?:[^\"]|\"\")*)\"", RegexOptions.IgnoreCase);
            foreach (string line in lines.Skip(first + 1).TakeWhile(l => !Regex.IsMatch(l, @"^\s*End\s+(Sub|Function)", RegexOptions.IgnoreCase)))
            {
                Match sql = statement.Match(line);
                if (sql.Success)
                    application.Execute(sql.Groups[3].Value.Replace("\"\"", "\""));
            }
            return true;
        }
    }
}

namespace Microsoft.Office.Interop.Access.Dao
{
    public class Database
    {
        private readonly Application application;

        internal Database(Application application)
        {
            this.application = application;
            QueryDefs = new QueryDefs(application);
        }

        public QueryDefs QueryDefs { get; private set; }

        public Recordset OpenRecordset(string Name, object Type = null, object Options = null, object LockEdit = null)
        {
            string[] columns = null;
            List<object[]> rows = application.Rows(Name, r =>
            {
                columns = columns ?? Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray();
                var values = new object[r.FieldCount];
                r.GetValues(values);
                return values;
            });
            if (columns == null)
                columns = new string[0];
            return new Recordset(columns, rows);
        }

        public void Execute(string Query, object Options = null)
        {
            application.Execute(Query);
        }

        public void Close()
        {
        }
    }

    public class QueryDefs : IEnumerable
    {
        private readonly Application application;
        private List<QueryDef> queries;

        internal QueryDefs(Application application)
        {
            this.application = application;
            Refresh();
        }

        public int Count { get { return queries.Count; } }

        public QueryDef this[object Item]
        {
            get
            {
                QueryDef query = queries.FirstOrDefault(q => string.Equals(q.Name, Convert.ToString(Item), StringComparison.OrdinalIgnoreCase));
                if (query == null)
                    throw new COMException("이 컬렉션에서 항목을 찾을 수 없습니다.", unchecked((int)0x800A0CC1));
                return query;
            }
        }

        public void Refresh()
        {
            queries = application.Rows("SELECT name, sql FROM AccessQueries", r => new QueryDef(r.GetString(0), r.GetString(1)));
        }

        public IEnumerator GetEnumerator()
        {
            return queries.GetEnumerator();
        }
    }

    public class QueryDef
    {
        internal QueryDef(string name, string sql)
        {
            Name = name;
            SQL = sql;
        }

        public string Name { get; private set; }
        public string SQL { get; private set; }
    }

    public class Recordset
    {
        private readonly List<object[]> rows;
        private int position;

        internal Recordset(string[] columns, List<object[]> rows)
        {
            this.rows = rows;
            Fields = new Fields(columns, () => rows[position]);
        }

        public Fields Fields { get; private set; }
        public bool EOF { get { return position >= rows.Count; } }

        public void MoveNext()
        {
            position++;
        }

        public void Close()
        {
        }
    }

    public class Fields : IEnumerable
    {
        private readonly string[] columns;
        private readonly Func<object[]> current;

        internal Fields(string[] columns, Func<object[]> current)
        {
            this.columns = columns;
            this.current = current;
        }

        public int Count { get { return columns.Length; } }

        public Field this[object Item]
        {
            get
            {
                int index = Item is string ? Array.IndexOf(columns, (string)Item) : Convert.ToInt32(Item);
                return new Field(columns[index], () => current()[index]);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
        }
    }

    public class Field
    {
        private readonly Func<object> value;

        internal Field(string name, Func<object> value)
        {
            Name = name;
            this.value = value;
        }

        public string Name { get; private set; }
        public object Value { get { object v = value(); return v is DBNull ? null : v; } }
    }
}
