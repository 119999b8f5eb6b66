using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using AccessCM2007.CheckObject;
using Access = Microsoft.Office.Interop.Access;

namespace AccessCM2007
{
    /// <summary>A database open in its own Access.</summary>
    public class ACMFile : IDisposable
    {
        private readonly Access.Dao.Database database;

        public ACMFile(string filename)
        {
            Application = new Access.Application();
            try
            {
                Application.OpenCurrentDatabase(filename);
                database = Application.CurrentDb();
            }
            catch (COMException e)
            {
                Application.Quit();
                if (Path.GetExtension(filename).Equals(".accdb", StringComparison.OrdinalIgnoreCase))
                    throw new NeedToInstallAccdbException(e);
                throw;
            }
        }

        public Access.Application Application { get; private set; }

        public ACMForm GetForm(string name)
        {
            return Has(Application.CurrentProject.AllForms, name) ? new ACMForm(this, name) : null;
        }

        public ACMReport GetReport(string name)
        {
            return Has(Application.CurrentProject.AllReports, name) ? new ACMReport(this, name) : null;
        }

        public ACMQueryDef GetQueryDef(string name)
        {
            Access.Dao.QueryDef query = database.QueryDefs.Cast<Access.Dao.QueryDef>().FirstOrDefault(q => string.Equals(q.Name, name, StringComparison.OrdinalIgnoreCase));
            return query == null ? null : new ACMQueryDef(query.SQL);
        }

        /// <summary>Reads the saved queries again.</summary>
        public void Reload()
        {
            database.QueryDefs.Refresh();
        }

        /// <summary>
        /// Runs a query: its rows joined by CRLF, their fields by ',', the field names first. Each parameter
        /// given stands for its [name] in the SQL, as a literal.
        /// </summary>
        public string ExecuteSQL(string sql, IDictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> parameter in parameters ?? new Dictionary<string, object>())
            {
                string literal = parameter.Value is string ? "'" + ((string)parameter.Value).Replace("'", "''") + "'" : Convert.ToString(parameter.Value, CultureInfo.InvariantCulture);
                sql = sql.Replace("[" + parameter.Key + "]", literal);
            }
            Access.Dao.Recordset records = database.OpenRecordset(sql);
            var result = new StringBuilder(string.Join(",", records.Fields.Cast<Access.Dao.Field>().Select(f => f.Name)));
            for (; !records.EOF; records.MoveNext())
                result.Append("\r\n").Append(string.Join(",", records.Fields.Cast<Access.Dao.Field>().Select(f => Convert.ToString(f.Value, CultureInfo.InvariantCulture))));
            records.Close();
            return result.ToString();
        }

        public void Dispose()
        {
            Application.Quit();
        }

        private static bool Has(Access.AllObjects objects, string name)
        {
            return objects.Cast<Access.AccessObject>().Any(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class ACMQueryDef
    {
        internal ACMQueryDef(string sql)
        {
            SQL = sql;
        }

        public string SQL { get; private set; }
    }

    public class ACMForm
    {
        private readonly ACMFile file;

        internal ACMForm(ACMFile file, string name)
        {
            this.file = file;
            Name = name;
        }

        public string Name { get; private set; }
        internal Access.Application Application { get { return file.Application; } }

        /// <summary>Open in form view (not design view).</summary>
        public bool IsFormOpen
        {
            get { return Application.CurrentProject.AllForms[Name].IsLoaded && Application.Forms[Name].CurrentView != 0; }
        }

        /// <summary>The form in Access; it must be open.</summary>
        public Access.Form GetForm()
        {
            return Application.Forms[Name];
        }

        /// <summary>Opens the form and sets the properties of the list "name=value;name=value".</summary>
        public void OpenForm(string propList)
        {
            try
            {
                Application.DoCmd.OpenForm(Name);
            }
            catch (COMException e)
            {
                throw new CheckException(string.Format("'{0}' 폼을 열 수 없습니다. {1}", Name, e.Message));
            }
            foreach (string pair in (propList ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equal = pair.IndexOf('=');
                if (equal < 0)
                    throw new InvalidCheckDataException(string.Format("폼 속성 '{0}'이(가) 잘못되었습니다.", pair));
                GetForm().Properties[pair.Substring(0, equal).Trim()].Value = pair.Substring(equal + 1).Trim();
            }
        }

        /// <summary>The control, or null; a closed form is opened in design view to read it.</summary>
        public ACMControl GetControl(string name)
        {
            bool loaded = Application.CurrentProject.AllForms[Name].IsLoaded;
            if (!loaded)
                Application.DoCmd.OpenForm(Name, Access.AcFormView.acDesign, WindowMode: Access.AcWindowMode.acHidden);
            try
            {
                Access.Control control = GetForm().Controls.Cast<Access.Control>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
                return control == null ? null : new ACMControl(this, control);
            }
            finally
            {
                if (!loaded)
                    Application.DoCmd.Close(Access.AcObjectType.acForm, Name);
            }
        }
    }

    public class ACMControl
    {
        private static readonly string[] EventNames = { "OnClick", "OnDblClick", "BeforeUpdate", "AfterUpdate", "OnChange", "OnEnter", "OnExit", "OnGotFocus", "OnLostFocus" };

        private readonly ACMForm form;
        private readonly Dictionary<string, string> events;
        private readonly string rowSourceType, rowSource;

        internal ACMControl(ACMForm form, Access.Control control)
        {
            this.form = form;
            Name = control.Name;
            events = EventNames.ToDictionary(e => e, e => Convert.ToString(control.Properties[e].Value));
            rowSourceType = Convert.ToString(control.Properties["RowSourceType"].Value);
            rowSource = Convert.ToString(control.Properties["RowSource"].Value);
        }

        public string Name { get; private set; }

        // What an event runs: for [Event Procedure], the procedure <control>_<event>; otherwise the property's text.
        public string OnClick { get { return Event("OnClick"); } }
        public string OnDblClick { get { return Event("OnDblClick"); } }
        public string BeforeUpdate { get { return Event("BeforeUpdate"); } }
        public string AfterUpdate { get { return Event("AfterUpdate"); } }
        public string OnChange { get { return Event("OnChange"); } }
        public string OnEnter { get { return Event("OnEnter"); } }
        public string OnExit { get { return Event("OnExit"); } }
        public string OnGotFocus { get { return Event("OnGotFocus"); } }
        public string OnLostFocus { get { return Event("OnLostFocus"); } }

        /// <summary>Selects an item of a list or combo box (its value list, or the first field of its query) on the open form.</summary>
        public void SelectItem(string item)
        {
            IEnumerable<string> items = rowSourceType == "Table/Query"
                ? Values(form.Application.CurrentDb().OpenRecordset(rowSource))
                : rowSource.Split(';').Select(v => v.Trim().Trim('"'));
            if (!items.Contains(item))
                throw new CheckException(string.Format("'{0}' 컨트롤에 '{1}' 항목이 없습니다.", Name, item));
            form.GetForm().Controls[Name].Value = item;
        }

        public void SetFocus()
        {
            form.GetForm().Controls[Name].SetFocus();
        }

        private string Event(string property)
        {
            string text = events[property];
            if (text == "[Event Procedure]")
                return Name + "_" + (property.StartsWith("On") ? property.Substring(2) : property);
            return text;
        }

        private static IEnumerable<string> Values(Access.Dao.Recordset records)
        {
            var values = new List<string>();
            for (; !records.EOF; records.MoveNext())
                values.Add(Convert.ToString(records.Fields[0].Value, CultureInfo.InvariantCulture));
            return values;
        }
    }
}
