/*
 * Sets up the main window of a checker that scores Excel and, when enabled, Access files. Load
 * first builds the Excel module, then the optional Access module, and then adds script packages
 * from two folders under the current directory. A file dropped on the form or picked in a dialog
 * goes to a background worker through CheckStart. Checking then turns the result tree into the
 * result view and the name tags. The IsEnable and IsChecking flags gate every later action: drops,
 * opening the file, closing the form and login. The result can also be saved as an indented text
 * report.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Microsoft.Win32;
using ExcelCM2007;
using AccessCM2007;
using MelvoVik;
using Check;

using Const = GilbutLib.Constant;
using Global = GilbutLib.Global;

namespace EASCORING
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// The steps run in a fixed order: both package loaders call ExcelCM, and may call AccessCM, so
    /// the modules must be built first. IsCreated is set only when every step succeeds; a false
    /// return or any caught exception leaves it unset.
    /// </summary>
    void MainFormLoad()
    {
      Program.Context = Lang.GetString("Context.Starting");
      Text = Program.Title;

      // Two exception types get short localized messages. Anything else goes to ShowException,
      // which prefers the inner exception when one exists and passes along the Extra text built by
      // the module constructors.
      try
      {
        if (CreateCheckModules() == false)
          return;

        if (Program.ACCESS_SUPPORT)
        {
          if (CreateAccessCheckModule() == false)
            return;
        }

        LoadCheckPackageFromCustomPakages();
        LoadCheckPackages();
      }
      catch (InvalidDataException ex)
      {
        MessageBox.Show(this, Lang.GetString("EXCEPTION_ERROR_HAS_OCCURRED") + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      catch (FileNotFoundException)
      {
        MessageBox.Show(this, Lang.GetString("EXCEPTION_CHECKMODULE_NOT_FOUND"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      catch (Exception ex)
      {
        if (ex.InnerException != null)
        {
          Program.GlobalInstance.ShowException(Program.USER_ID, Program.Context +
                                         Lang.GetString("EXCEPTION_ERROR_OF_SCRIPT_PACKAGE") +
                                         ex.InnerException.Message, ex.InnerException,
                                         null,
                                         Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                       Const.PROGRAM_NAME), Program.Extra);
        }
        else
        {
          Program.GlobalInstance.ShowException(Program.USER_ID, Program.Context +
                                         Lang.GetString("EXCEPTION_ERROR_OF_SCRIPT_PACKAGE") +
                                         ex.Message, ex, null,
                                         Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                       Const.PROGRAM_NAME), Program.Extra);
        }
        return;
      }
      IsCreated = true;
    }

    /// <summary>
    /// Returns false only for the two handled Excel errors, after showing a message. Any other
    /// exception propagates to MainFormLoad's handlers.
    /// </summary>
    private bool CreateCheckModules()
    {
      try
      {
        ExcelCM = new ExcelCM();
        // This plain assignment starts Program.Extra, and CreateAccessCheckModule later appends to
        // it, so this method must run first.
        Program.Extra = "Excel 버전 : " + ExcelCM.Version;

        // The bundled package is loaded only when a name is configured. It is read with
        // secretCode, the same code LoadCheckPackages uses.
        if (Program.excelCheckModule != null)
        {
          ExcelCM.AddSourceFromPackage(Path.Combine(Program.checkModulePath, Program.excelCheckModule), Program.secretCode, Program.icon);
        }

        // 사용자 지정 디렉토리의 모듈을 적재
        foreach (string modulePath in Program.moduleDirectories)
        {
          ExcelCM.AddSourceFromDirectory(modulePath);
        }

        return true;
      }
      catch (ExcelCM2007.ProgramNotInstalledException ex)
      {
        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      catch (ExcelCM2007.InvalidVersionException)
      {
        MessageBox.Show(this, string.Format(Lang.GetString("VERSIONOFEXCEL_WARNING2"), Program.MIN_OFFICE_VERSION),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
    }


    /// <summary>
    /// Mirrors CreateCheckModules for Access and is called only when ACCESS_SUPPORT is set.
    /// AccessCM therefore stays unassigned otherwise, and every later use of it is guarded by the
    /// same flag or by a ".mdb" type.
    /// </summary>
    private bool CreateAccessCheckModule()
    {
      try
      {
        AccessCM = new AccessCM();
        // Appends to the text started by CreateCheckModules, giving one string that names both
        // versions.
        Program.Extra += " + Access 버전 : " + AccessCM.Version;

        if (Program.accessCheckModule != null)
        {
          AccessCM.AddSourceFromPackage(Path.Combine(Program.checkModulePath, Program.accessCheckModule), Program.secretCode, Program.icon);
        }

        // 사용자 지정 디렉토리의 모듈을 적재
        foreach (string modulePath in Program.accessModuleDirectories)
        {
          AccessCM.AddSourceFromDirectory(modulePath);
        }

        return true;
      }
      catch (AccessCM2007.ProgramNotInstalledException ex)
      {
        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      catch (AccessCM2007.InvalidVersionException)
      {
        MessageBox.Show(this, string.Format(Lang.GetString("VERSIONOFACCESS_WARNING2"), Program.MIN_OFFICE_VERSION),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
    }

    /// <summary>
    /// When the Excel module reports a warning, the update panel is raised and the form is
    /// disabled. InvalidateLogin skips sign-in in the same case.
    /// </summary>
    void MainFormShown(object sender, EventArgs e)
    {
      if (ExcelCM.HasWarning)
      {
        SystemSounds.Exclamation.Play();
        panelUpdate.BringToFront();
        panelUpdate.Visible = true;
        IsEnable = false;
      }
    }

    void MainFormDragEnter(object sender, DragEventArgs e)
    {
      // Link is the default effect, and it is withdrawn unless the drag carries files and the form
      // is enabled and idle.
      e.Effect = DragDropEffects.Link;

      if (!e.Data.GetDataPresent(DataFormats.FileDrop) || IsEnable == false || IsChecking == true)
        e.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// The same conditions are checked again on drop, but only a running check produces a message.
    /// Only the first of several dropped files is checked.
    /// </summary>
    void MainFormDragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
        return;

      if (IsEnable == false)
        return;

      if (IsChecking == true)
      {
        MessageBox.Show(this, Lang.GetString("COMMENT_WAIT_CHECK"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_DROP);

      CheckStart(files[0]);
    }
    
    void MainFormLoadFileBoxClick(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();

      // With Access enabled, a second filter resource is used.
      if (Program.ACCESS_SUPPORT)
      {
        openFileDialog.Filter = Lang.GetString("UI_OPENFILEDIALOG_FILTER2"); 
      }
      else
      {
        openFileDialog.Filter = Lang.GetString("UI_OPENFILEDIALOG_FILTER");
      }

      DialogResult openResult = openFileDialog.ShowDialog();

      if (openResult == DialogResult.Cancel)
        return;

      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_TREE_OPENFILE_CLICK);

      CheckStart(openFileDialog.FileName);
    }

    void MainFormOpenFileClick(object sender, EventArgs e)
    {
      // Nothing happens until a check has set both the file and its type. Any type other than the
      // two cases below is ignored.
      if (string.IsNullOrEmpty(TargetFile) || string.IsNullOrEmpty(TargetFileType))
        return;

      try
      {
        switch(TargetFileType)
        {
          case ".xls":
            ExcelCM.OpenFile(TargetFile);
            break;
          case ".mdb":
            AccessCM.OpenFile(TargetFile);
            break;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK,MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Writes the last result as a text report. The header holds the name, file and score, and a
    /// score of 70 selects UI_FILE_CONTENT4 while 69 selects UI_FILE_CONTENT5. Then comes one line
    /// per item from each child's Traversal.
    /// </summary>
    void TsslbExportToHtmlClick(object sender, EventArgs e)
    {
      if (TargetResult == null)
        return;
      
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = Lang.GetString("UI_SAVEFILEDIALOG_FILTER");
      
      if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
        return;

      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_TREE_SAVEREPORT_CLICK);

      using (StreamWriter sw = new StreamWriter(new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write)))
      {
        sw.WriteLine(string.Format(Lang.GetString("UI_FILE_CONTENT"), TargetResult.Name));
        sw.WriteLine(new string('=', 60));
        sw.WriteLine(string.Format(Lang.GetString("UI_FILE_CONTENT2"), Path.GetFileName(TargetFile)));
        sw.WriteLine(string.Format(Lang.GetString("UI_FILE_CONTENT3"), TargetResult.Score, (TargetResult.Score >= 70 ? Lang.GetString("UI_FILE_CONTENT4") : Lang.GetString("UI_FILE_CONTENT5"))));
        sw.WriteLine(new string('=', 60));

        foreach (CheckResultItem item in TargetResult.Children)
        {
          foreach (CheckResultItem traversalItem in item.Traversal)
          {
            // Indentation uses full-width spaces, with depth 2 as the base. Depth 2 gives no
            // prefix, and depth 4 gives two spaces and "-". new string throws for a negative
            // count, so depth must be at least 2 here.
            string prefix = new string('　', traversalItem.Depth - 2) + ((traversalItem.Depth > 2) ? "-" : string.Empty);
            // Only leaf items get a mark, and only when they are incorrect; condition results
            // carry no score column.
            string isCorrect = (traversalItem.HasChild == true) ? string.Empty : ((traversalItem.IsCorrect == true) ? string.Empty : "\t★");
            string scoreText = (traversalItem.IsConditionResult == true) ? string.Empty : string.Format("\t{0} / {1}", traversalItem.Score, traversalItem.MaxScore);
            sw.WriteLine(string.Format("{0}{1}{2}{3}", prefix, traversalItem.Name, scoreText, isCorrect));

            if (traversalItem.IsCorrect == false)
            {
              if (string.IsNullOrEmpty(traversalItem.Description) == false)
              {
                // Indents every line of the description by the item's full depth, for example
                // three full-width spaces at depth 3, by inserting the indent after each newline.
                string inedent = new string('　', traversalItem.Depth);
                string description = inedent + traversalItem.Description.Replace(Environment.NewLine, Environment.NewLine + inedent);

                sw.WriteLine(description);
                sw.WriteLine();
              }
            }
          }
        }
      }
    }

    void TsslbHelpDocClick(object sender, EventArgs e)
    {
      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_TREE_HELP_CLICK);

      Process.Start(string.Format(Program.helpUrl, Program.ruleClientCode));
    }

    void TsslbUpdateCheckClick(object sender, EventArgs e)
    {
      // Builds the update folder under the current directory, adding a backslash only when one is
      // missing. For example, "C:\App" becomes "C:\App\" plus the name, while "C:\" gets no extra
      // slash.
      string appTempDir = Directory.GetCurrentDirectory();
      appTempDir += appTempDir.EndsWith(@"\") ? Program.updateDirName : @"\" + Program.updateDirName;

      if (Directory.Exists(appTempDir) == false)
      {
        Directory.CreateDirectory(appTempDir);
      }
      
      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_HELP_UPDATE_CLICK);
      
      GilbutLib.Update.DoUpdate(Program.Title + Lang.GetString("EXCEPTION_UPDATE_ERROR"), Program.caFile,
                                 appTempDir);
    }

    void TsslbReTestClick(object sender, EventArgs e)
    {
      Program.SendGATracking(Const.GA_CATEGORY_CHECK, Const.GA_ACTION_SCR_CONTEXTMENU_CLICK);

      FormReInstall fri = new FormReInstall();
      fri.ShowDialog(this);
    }


    /// <summary>
    /// IsChecking is set before the worker starts and stays true until Checking clears it.
    /// Meanwhile drops are refused and the form cannot close.
    /// </summary>
    void CheckStart(string filename)
    {
      TargetFile = filename;
      IsChecking = true;
      backgroundChecker.RunWorkerAsync(filename);
    }
    
    /// <summary>
    /// Receives either a result tree or a null root with a message. A null root clears the view and
    /// selects a panel by comparing the message with localized strings.
    /// </summary>
    void Checking(CheckResultItem rootItem, string exceptionMessage)
    {
      Program.Context = Lang.GetString("Context.CheckScript");
      IsChecking = false;

      if (rootItem == null)
      {
        SystemSounds.Beep.Play();
        resultView.Nodes.Clear();
        IsShowResult = false;

        if (exceptionMessage == Lang.GetString("MESSAGE_IS_REJECTED"))
        {
          panelAccdb.Visible = true;
        }
        else if (exceptionMessage == Lang.GetString("SECURITYDIALOG_TITLE_IMCOMPATIBLE"))
        {
          panelAccdb12.Visible = true;
        }
        else
        {
          // An empty message falls back to the generic "not a check object" text.
          ShowResultNone(string.IsNullOrEmpty(exceptionMessage) ? Lang.GetString("MESSAGE_ARE_NOT_CHECK_OBJECT") : exceptionMessage);
        }
        return;
      }

      SystemSounds.Asterisk.Play();

      TargetResult = rootItem;
      lblFilename.Text = Path.GetFileName(TargetFile);
      lblSourceName.Text = rootItem.Name + Lang.GetString("UI_RESULT");
      lblScore.Text = rootItem.Score + Lang.GetString("UI_SCORE");

      // A score of 70 or more shows the succeed image, so 70 succeeds and 69 fails, matching the
      // report header.
      if (rootItem.Score >= 70)
      {
        resultPicture.Image = Resource.succeed;
      }
      else
      {
        resultPicture.Image = Resource.failed;
      }

      TreeNode treeNode = CreateFileTree(rootItem);
      NameTag nt = null;
      // The root's Tag selects the file type used by MainFormOpenFileClick, the tree icon and the
      // tracking action. Any other tag only gets the category icon.
      switch (rootItem.Tag as string)
      {
        case ".xls":
          TargetFileType = ".xls";
          treeNode.ImageIndex = IMAGE_EXCEL;
          menuOpenFile.Image = Resource.excel;
          Program.SendGATracking(Const.GA_CATEGORY_RESULT, Const.GA_ACTION_SCR_TREE_CHECKRESULT + rootItem.Name);
          break;
        case ".mdb":
          TargetFileType = ".mdb";
          treeNode.ImageIndex = IMAGE_ACCESS;
          menuOpenFile.Image = Resource.access;
          Program.SendGATracking(Const.GA_CATEGORY_RESULT, Const.GA_ACTION_SCR_TREE_ACCESS_CHECKRESULT + rootItem.Name);
          break;
        default:
          treeNode.ImageIndex = IMAGE_CATEGORY;
          break;
      }
      treeNode.SelectedImageIndex = treeNode.ImageIndex;


      // Old name tags are removed before the new root tag is created, so tags from earlier checks
      // do not remain.
      NameTagFlowPanel.Controls.Clear();
      ChildNameTags.Clear();

      nt = CreateNameTag(treeNode);
      prepareNameTagToView(nt);
      
      IsShowResult = true;
    }

    void MainFormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancelling the close keeps the form open while the background check is still running.
      if (IsChecking == true)
      {
        MessageBox.Show(this, Lang.GetString("COMMENT_WAIT_CHECK_EXIT"), Text,
                                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
        e.Cancel = true;
      }
    }
    #region LoadCheckPackage
    /// <summary>
    /// Reads .esp files from the same update folder that TsslbUpdateCheckClick creates, using
    /// customPackageScriptCode. With Access enabled, each package is offered to both modules. A
    /// package that throws is skipped, and the others still load.
    /// </summary>
    private void LoadCheckPackageFromCustomPakages()
    {
      string customPackagePath = Directory.GetCurrentDirectory();
      customPackagePath += customPackagePath.EndsWith(@"\") ? Program.updateDirName : @"\" + Program.updateDirName;

      if (Directory.Exists(customPackagePath) == false)
        return;

      foreach (string package in Directory.EnumerateFiles(customPackagePath, "*.esp"))
      {
        try
        {
          ExcelCM.AddSourceFromPackage(package, Program.customPackageScriptCode, Program.icon);

          if (Program.ACCESS_SUPPORT)
          {
            AccessCM.AddSourceFromPackage(package, Program.customPackageScriptCode, Program.icon);
          }
        }
        catch (Exception)
        {
          continue;
        }
      }
    }

    /// <summary>
    /// Routes each .esp file from the custom package folder by its lowercased name. Because the
    /// prefixes are compared against that lowercased name, they only match if they are lowercase.
    /// Files matching neither prefix are ignored, and failures are skipped.
    /// </summary>
    private void LoadCheckPackages()
    {
      string customPackagePath = Directory.GetCurrentDirectory();
      customPackagePath += customPackagePath.EndsWith(@"\") ? Program.customPackageDirName : @"\" + Program.customPackageDirName;

      if (Directory.Exists(customPackagePath) == false)
        return;

      foreach (string package in Directory.EnumerateFiles(customPackagePath, "*.esp"))
      {
        try
        {
          string fname = Path.GetFileName(package.ToLower());
          if (fname.StartsWith(Program.EXCEL_PREFIX))
          {
            ExcelCM.AddSourceFromPackage(package, Program.secretCode, Program.icon);
          }
          else if (fname.StartsWith(Program.ACCESS_PREFIX) && Program.ACCESS_SUPPORT)
          {
            AccessCM.AddSourceFromPackage(package, Program.secretCode, Program.icon);
          }
        }
        catch (Exception)
        {
          continue;
        }
      }
    }
    #endregion

    #region InvalidateLogin

    /// <summary>
    /// Sign-in runs only when Excel has no warning and the registry-backed CHECKLOGIN flag is set.
    /// The form stays disabled during Certify, and the returned user ID is also given to the
    /// tracker.
    /// </summary>
    void InvalidateLogin(object sender, EventArgs e)
    {
      if (ExcelCM.HasWarning == false)
      {
        if (Program.ApplicationKeys[Const.REG_KEY_CHECKLOGIN])
        {
          try
          {
            Program.ChangeDisplay(Const.DISPLAY_CHECK_SIGNIN);

            IsEnable = false;
            Program.USER_ID =
              GilbutLib.WebLoginForm.Certify(Program.AUTH_SERVER_URL, Program.APP_CLASSNAME, 
                                              Program.APP_PRODCT_KEY, Program.APP_VERSION, this, true);
            Program.Tracker.UserID = Program.USER_ID;

            Program.SendGATracking(Const.GA_CATEGORY_LOGIN, Const.GA_ACTION_LOGIN_SUCCEED);

            IsEnable = true;
          }
          catch (GilbutLib.CertificationCancel)
          {
            Program.SendGATracking(Const.GA_CATEGORY_LOGIN, Const.GA_ACTION_LOGIN_CANCEL);
            Close();
            return;
          }
        }
      }

      Program.ChangeDisplay(Const.DISPLAY_VIEW_NOTHING);
    }
    #endregion

    void tsslbExitClick(object sender, EventArgs e)
    {
      Close();
    }
  }
}
