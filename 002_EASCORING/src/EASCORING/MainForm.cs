/*
 * Scores documents with two checking engines, ExcelCM and AccessCM, and shows the results in this
 * window. The constructor builds ExcelCM, and AccessCM too when Program.HasAccess is true, then
 * loads extra sources from the update and patch folders. A document arrives by file drop, the open
 * dialog, a force check or a timed exam. BeginScoreDocument or BeginForceCheck raises the progress
 * overlay and passes the work to a BackgroundWorker, which returns a dictionary holding an
 * optional result and an optional message. EndScoreDocument turns that dictionary into the score
 * header, one name tag per top-level result and a tree in resultView. The setters IsEnable,
 * IsChecking and IsShowResult group the panel, menu and state changes that each mode needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Media;

using Check;
using BrirovelLib;
using ObnoMex;
using MelvoVik;

namespace EASCORING
{
	public partial class MainForm : Form
	{
		private const string PROGRAM_EXCEL = "Excel";
		private const string PROGRAM_ACCESS = "Access";

		private const string RESULT_PROPERTY_RESULT = "Result";
		private const string RESULT_PROPERTY_EXCEPTION = "Exception";

		/// <summary>
		/// Indices into nodeImageList, which the designer fills with 13 images at positions 0 to
		/// 12. GetImageIndex and EndScoreDocument choose among them, so a new constant must match
		/// an image added at the same position.
		/// </summary>
		private const int IMAGE_EXCEL						= 0;
		private const int IMAGE_ACCESS						= 1;
		private const int IMAGE_CATEGORY					= 2;
		private const int IMAGE_SCORE_CORRECT				= 3;
		private const int IMAGE_SCORE_INCORRECT				= 4;
		private const int IMAGE_CONDITION_CORRECT			= 5;
		private const int IMAGE_CONDITION_INCORRECT			= 6;
		private const int IMAGE_WARNING						= 7;
		private const int IMAGE_ERROR						= 8;
		private const int IMAGE_CONDITION_GROUP_CORRECT		= 9;
		private const int IMAGE_CONDITION_GROUP_INCORRECT	= 10;
		private const int IMAGE_SCORE_GROUP_CORRECT			= 11;
		private const int IMAGE_SCORE_GROUP_INCORRECT		= 12;

		/// <summary>
		/// HTML wrapper for the description pane. The header's styles mark highlighted spans, error
		/// spans and small inline space markers, and the body's {0} slot takes the description
		/// text.
		/// </summary>
		private const string COMMENT_HEADER	= "<Html><Head><meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\"><Style type=\"text/css\">\r\np { font-size: 14px; } \r\nspan { background-color: red; } \r\nspan.error { background-color: white; color: red; } \r\ndiv.space { display: inline; position: relative; color: green; font-size: 8px; top: -6px; margin-left: 2px; margin-right: 2px; } \r\ntable { width: 100%; border-collapse: collapse; } \r\ntable, th, td { border: 1px solid black; padding: 2px; } \r\n</Style></Head>";
		private const string COMMENT_BODY	= "<Body style=\"padding:0px; margin:0px;\"><div style=\"width:100%; height:100%; padding: 8px; overflow:auto;\">{0}</div></Body></Html>";

		/// <summary>
		/// AccessCM is created only when Program.HasAccess is true. The paths that reach it depend
		/// on that flag or on the Access radio buttons, which are hidden without it.
		/// </summary>
		private ExcelCM2007.ExcelCM ExcelCM;
		private AccessCM2007.AccessCM AccessCM;

		/// <summary>
		/// Both arrays hold 14 entries and are passed together to the help viewer, so a page added
		/// to one belongs at the same position in the other.
		/// </summary>
		private Bitmap[] HelpImages = new Bitmap[] { Properties.Resources.help1, Properties.Resources.help2, 
		                                             Properties.Resources.help3, Properties.Resources.help4, 
		                                             Properties.Resources.help5, Properties.Resources.help6, 
		                                             Properties.Resources.help7, Properties.Resources.help8, 
		                                             Properties.Resources.help9, Properties.Resources.help10,
		                                             Properties.Resources.help11a, Properties.Resources.help11, 
		                                             Properties.Resources.help12, Properties.Resources.help13 };
		private string[] HelpComments = new string[] { DialogContext.CheckQueue(11936), DialogContext.CheckQueue(12047), 
		                                               DialogContext.CheckQueue(12195), DialogContext.CheckQueue(12329), 
		                                               DialogContext.CheckQueue(12473), DialogContext.CheckQueue(12621), 
		                                               DialogContext.CheckQueue(12827), DialogContext.CheckQueue(12914), 
		                                               DialogContext.CheckQueue(13056), DialogContext.CheckQueue(13270),
		                                               DialogContext.CheckQueue(13444), DialogContext.CheckQueue(13547), 
		                                               DialogContext.CheckQueue(13687), DialogContext.CheckQueue(13746) };

		/// <summary>
		/// State of the last scored document. BeginScoreDocument and BeginForceCheck set
		/// TargetFile, and EndScoreDocument sets TargetResult and, for the two engine tags,
		/// TargetFileType. Setting IsShowResult to false clears all three, and OpenTargetFile and
		/// DoExport read them.
		/// </summary>
		private string TargetFile;
		private string TargetFileType;
		private CheckResultItem TargetResult;

		/// <summary>
		/// One tag per top-level child of the current result, rebuilt by EndScoreDocument after
		/// clearing. SelectedNameTag is the tag whose tree resultView shows now.
		/// </summary>
		private List<NameTag> ChildNameTags = new List<NameTag>();
		private NameTag SelectedNameTag;

		/// <summary>
		/// Opens the force-check panel over a locked form; the panel's VisibleChanged handler,
		/// ForceCheckVisible, then fills its source list.
		/// </summary>
		private void ShowForceCheckPanel(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(2956));
			radioAccess.Visible = Program.HasAccess;

			panelForceCheck.BringToFront();
			panelForceCheck.Visible = true;
			IsEnable = false;
		}

		private void CloseForceCheck(object sender, EventArgs e)
		{
			IsEnable = true;
			panelForceCheck.Visible = false;
		}

		/// <summary>
		/// Runs on both show and hide, but only showing resets the panel. Checking radioExcelForce
		/// raises CheckedChanged, and so fills lstSource, only if it was not already checked;
		/// otherwise the list keeps its earlier contents.
		/// </summary>
		private void ForceCheckVisible(object sender, EventArgs e)
		{
			if ((sender as Panel).Visible)
			{
				radioAccessForce.Visible = Program.HasAccess;
				radioExcelForce.Checked = true;
			}
		}

		/// <summary>
		/// Shared CheckedChanged handler for both force-check radios, told apart by the same Text
		/// strings the designer gives them. The list is cleared on every call and refilled only for
		/// the radio that is now checked. A name that is already listed is skipped, so a name the
		/// engine lists twice shows once.
		/// </summary>
		private void ForceCheckClassSelected(object sender, EventArgs e)
		{
			RadioButton radio = sender as RadioButton;

			lstSource.Items.Clear();

			if (radio.Text == DialogContext.CheckQueue(2971))
			{
				if (!radio.Checked) return;

				foreach (string name in ExcelCM.SourceNames)
				{
					if (!lstSource.Items.Contains(name))
						lstSource.Items.Add(name);
				}
			}
			else if (radio.Text == DialogContext.CheckQueue(2976))
			{
				if (!radio.Checked) return;

				foreach (string name in AccessCM.SourceNames)
				{
					if (!lstSource.Items.Contains(name))
						lstSource.Items.Add(name);
				}
			}
		}

		/// <summary>
		/// Starts a force check: the user picks a source by name and then a target file. Any
		/// failure on the way closes the panel, unlocks the form and shows the message as a
		/// warning. Cancelling the file dialog returns with the panel still open.
		/// </summary>
		private void DoForceCheck(object sender, EventArgs args)
		{
			if (lstSource.SelectedItem == null)
			{
				MessageBox.Show(this,
								DialogContext.CheckQueue(2983),
								Text,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
				return;
			}

			string selected = lstSource.SelectedItem as string;

			try
			{
				if (radioExcelForce.Checked)
				{
					int index = ExcelCM.FindIndexByName(selected);
					if (index == -1) throw new Exception(DialogContext.CheckQueue(3008));

					ExcelCM2007.ExcelCM.SourceFileInfo info = ExcelCM.GetSourceInfo(index);
					// Sources marked IsInPackage are refused here; only the others go on to the
					// file dialog.
					if (info.IsInPackage) throw new Exception(DialogContext.CheckQueue(3081));

					OpenFileDialog dialogOf = new OpenFileDialog();
					dialogOf.Filter = DialogContext.CheckQueue(3132);
					if (dialogOf.ShowDialog(this) != DialogResult.OK) return;

					// The check definition comes from the source's CheckFilename, and the file the
					// user picked becomes the target.
					ForceCheckParam param = new ForceCheckParam() { 
						Type		    = ForceCheckParam.ProgramType.Excel, 
						Name		    = selected,
						SourceFilePath  = info.SourceFilename,
						TargetFilePath  = dialogOf.FileName,
						CheckData		= new CheckData(info.CheckFilename)
					};

					BeginForceCheck(param);
				}
				else
				{
					int index = AccessCM.FindIndexByName(selected);
					if (index == -1) throw new Exception(DialogContext.CheckQueue(3008));

					AccessCM2007.AccessCM.SourceFileInfo info = AccessCM.GetSourceInfo(index);
					if (info.IsInPackage) throw new Exception(DialogContext.CheckQueue(3081));

					OpenFileDialog dialogOf = new OpenFileDialog();
					dialogOf.Filter = DialogContext.CheckQueue(3201);
					if (dialogOf.ShowDialog(this) != DialogResult.OK) return;

					ForceCheckParam param = new ForceCheckParam() { 
						Type		    = ForceCheckParam.ProgramType.Access, 
						Name		    = selected,
						SourceFilePath  = info.SourceFilename,
						TargetFilePath  = dialogOf.FileName,
						CheckData		= new CheckData(info.CheckFilename)
					};

					BeginForceCheck(param);
				}
			}
			catch (Exception e)
			{
				panelForceCheck.Visible = false;
				IsEnable = true;

				ShowWarning(e.Message);
			}
		}

		/// <summary>
		/// Carries everything the force check needs to the worker thread through RunWorkerAsync's
		/// argument.
		/// </summary>
		private class ForceCheckParam
		{
			public enum ProgramType { Excel, Access };
			public ProgramType Type { get; set; }
			public string Name { get; set; }
			public string SourceFilePath { get; set; }
			public string TargetFilePath { get; set; }
			public CheckData CheckData { get; set; }
		}

		private void BeginForceCheck(ForceCheckParam param)
		{
			// Same ordering as BeginScoreDocument: EndScoreDocument reads TargetFile, and the progress
			// overlay and the busy flag come up before the worker starts.
			TargetFile = param.TargetFilePath;
			IsChecking = true;
			forceChecker.RunWorkerAsync(param);
		}

		/// <summary>
		/// Runs on the worker thread. It sets Program.Context for error reports and calls the
		/// engine's named-source Check. It tags the result with the same strings CheckDocument
		/// uses, so EndScoreDocument treats both paths alike.
		/// </summary>
		private CheckResultItem CheckForce(ForceCheckParam param, out string _exception)
		{
			// A null param comes from e.Argument failing the ForceCheckParam cast; it returns a
			// message with no result.
			if (param == null)
			{
				_exception = DialogContext.CheckQueue(3248);
				return null;
			}

			CheckResultItem checkResult = null;
			_exception                  = string.Empty;

			switch (param.Type)
			{
				case ForceCheckParam.ProgramType.Excel:
				{
					Program.Context = DialogContext.CheckQueue(2971);

					checkResult     = ExcelCM.Check(param.Name,
					                                param.SourceFilePath, 
					                                param.TargetFilePath,
					                                param.CheckData,
					                                new ProgressItem.CallbackHandler(ProcessHandler));

					if (checkResult != null) checkResult.Tag = DialogContext.CheckQueue(3291);

					break;
				}
				case ForceCheckParam.ProgramType.Access:
				{
					Program.Context = DialogContext.CheckQueue(2976);

					checkResult     = AccessCM.Check(param.Name,
					                                 param.SourceFilePath, 
					                                 param.TargetFilePath,
					                                 param.CheckData,
					                                 new ProgressItem.CallbackHandler(ProcessHandler));

					if (checkResult != null) checkResult.Tag = DialogContext.CheckQueue(3302);

					break;
				}
				default:
				{
					// Reached only for a Type outside the two enum values; the message chosen
					// depends on Program.HasAccess.
					_exception = Program.HasAccess ? DialogContext.CheckQueue(3354) : DialogContext.CheckQueue(3315);
					break;
				}
			}

			return checkResult;
		}

		/// <summary>
		/// DoWork handler for forceChecker. It packs the result and message the same way
		/// checkOnBackground does, so onForceCheckEnd can unpack them alike.
		/// </summary>
		private void onForceCheck(object sender, DoWorkEventArgs e)
		{
			string exceptionMessage = string.Empty;
			CheckResultItem result = CheckForce(e.Argument as ForceCheckParam, out exceptionMessage);

			// Keys are added only for a non-null result and a non-empty message, so readers must
			// use ContainsKey and treat a missing key as null.
			var dic = new Dictionary<string, object>();
			if (result != null)
				dic.Add(DialogContext.CheckQueue(3407), result);

			if (!string.IsNullOrEmpty(exceptionMessage))
				dic.Add(DialogContext.CheckQueue(3420), exceptionMessage);

			e.Result = dic;
		}

		private void onForceCheckEnd(object sender, RunWorkerCompletedEventArgs e)
		{
			// CheckForce catches nothing: a check that threw has no result, and its message is the warning.
			Dictionary<string, object> dic = e.Error == null ? e.Result as Dictionary<string, object>
				: new Dictionary<string, object> { { DialogContext.CheckQueue(3420), (e.Error.InnerException ?? e.Error).Message } };

			CheckResultItem result = dic.ContainsKey(DialogContext.CheckQueue(3407)) ? dic[DialogContext.CheckQueue(3407)] as CheckResultItem : null;
			string exceptionMessage = dic.ContainsKey(DialogContext.CheckQueue(3420)) ? dic[DialogContext.CheckQueue(3420)] as string : null;
			EndScoreDocument(result, exceptionMessage);
		}

		private bool isChecking;
		/// <summary>
		/// Busy flag for a running check. True clears any warning or download panel, resets the
		/// progress label and bar, brings up the progress overlay and locks the form. False hides
		/// the overlay and unlocks the form. Terminate and the drag handlers read it to refuse
		/// closing or a second check.
		/// </summary>
		public bool IsChecking
		{
			get { return isChecking; }
			set
			{
				isChecking = value;

				if (isChecking)
				{
					if (panelWarning.Visible)
						panelWarning.Visible = false;

					if (panelAccdb.Visible)
						panelAccdb.Visible = false;

					if (panelAccdb12.Visible)
						panelAccdb12.Visible = false;

					// Resets the label to the designer's text, so the last message of a previous
					// run does not linger.
					lblProgress.Text = DialogContext.CheckQueue(3439);

					progressBar.Value = 0;

					panelProgress.BringToFront();
					panelProgress.Visible = true;
					IsEnable = false;
				}
				else
				{
					panelProgress.Visible = false;
					IsEnable = true;
				}
			}
		}

		private bool isEnable = true;
		/// <summary>
		/// Locks or unlocks the form. Locking turns off the menu strip and shows the dimming
		/// disablePanel over the content; unlocking reverses both.
		/// </summary>
		public bool IsEnable
		{
			get { return isEnable; }
			set
			{
				isEnable = value;

				if (isEnable)
				{
					menuStrip.Enabled = true;
					disablePanel.Visible = false;
				}
				else
				{
					menuStrip.Enabled = false;
					// Clears the description pane whenever the form is locked.
					commentView.DocumentText = null;
					disablePanel.Visible = true;
				}
			}
		}

		/// <summary>
		/// Switches between the result layout and the empty start screen. The getter reads the
		/// inner splitContainer, whose Visible reports false while its parent mainSplitContainer,
		/// the control the setter toggles, is hidden.
		/// </summary>
		public bool IsShowResult
		{
			get
			{
				return splitContainer.Visible;
			}
			set
			{
				mainShadowPanel.Visible = !value;
				infoPanelShadow.Visible = value;
				resultPanelShadow.Visible = value;

				mainSplitContainer.Visible = value;
				menuOpenFile.Visible = value;
				menuExport.Visible = value;

				// Hiding the results forgets the scored file, so OpenTargetFile and DoExport do
				// nothing until the next result.
				if (!value)
				{
					TargetFile = null;
					TargetFileType = null;
					TargetResult = null;
				}
			}
		}

		/// <summary>
		/// Write-only; sets the exam overlay's time label to a fixed prefix followed by the given
		/// value.
		/// </summary>
		public string ElapsedTime
		{	
			set
			{
				lblTimeComment.Text = DialogContext.CheckQueue(3460) + value;
			}
		}

		/// <summary>
		/// Write-only; only true changes the label, and false leaves whatever ElapsedTime wrote
		/// last.
		/// </summary>
		public bool IsExamPaused
		{
			set
			{
				if (value)
				{
					lblTimeComment.Text = DialogContext.CheckQueue(3511);
				}
			}
		}

		public bool IsCreated { get; private set; }

		/// <summary>
		/// InitializeComponent must run first, because Initialize uses Text and shows message boxes
		/// owned by this form. The icon and background from Program then replace the designer's.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			Initialize();

			Icon = Program.Icon;
			BackgroundImage = Program.BackgroundImage;
		}

		protected override void WndProc(ref Message m)
		{
			// Program sends ACTIVATE_MESSAGE to bring this running copy forward.
			if (m.Msg == Program.ACTIVATE_MESSAGE)
			{
				if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
				Activate();
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Builds the engines and loads extra sources in order: ExcelCM, then AccessCM when
		/// available, then update and patch packages, which need the engines to exist. Each failure
		/// shows a message and returns early. IsCreated becomes true only when every step
		/// completes.
		/// </summary>
		private void Initialize()
		{
			Program.Context = DialogContext.CheckQueue(3554);
			Text = Program.Title;

			try
			{
				if (!InitializeExcel()) return;
				// When Program.HasAccess is false this step is skipped and AccessCM stays null.
				if (Program.HasAccess && !InitializeAccess()) return;

				LoadUpdateFiles();
				LoadPatchFiles();
			}
			catch (InvalidDataException e)
			{
				MessageBox.Show(this,
				                DialogContext.CheckQueue(3561) + e.Message,
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return;
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show(this,
				                DialogContext.CheckQueue(3624),
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return;
			}
			catch (Exception e)
			{
				// Uses the inner exception over the wrapper when one is present. It is sent with
				// Program.Context and the engine versions in Program.Extra to the exception
				// collector, with a log path in the user's Personal folder.
				if (e.InnerException != null)
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(3729) + e.InnerException.Message, e.InnerException, null, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);
				else
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(3729) + e.Message, e, null, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);

				return;
			}

			IsCreated = true;
		}

		/// <summary>
		/// Creates ExcelCM and adds its sources: first from the package file in the program
		/// directory when one is set, then from each listed directory. A missing program or an
		/// unsupported version is shown and returns false; any other exception rises to Initialize.
		/// </summary>
		private bool InitializeExcel()
		{
			try
			{
				ExcelCM = new ExcelCM2007.ExcelCM();
				// Assigns instead of appending, so Program.Extra starts fresh here and
				// InitializeAccess can append after it.
				Program.Extra = DialogContext.CheckQueue(3754) + ExcelCM.Version;

				if (Program.ExcelPackageFilename != null)
				{
					ExcelCM.AddSourceFromPackage(
						Path.Combine(Program.CurrentDirectory, Program.ExcelPackageFilename),
						Program.ENCRYPTION_PASSWORD,
						Program.PACKAGE_PASSWORD);
				}

				foreach (string directory in Program.DirectoriesForExcelPackage)
				{
					ExcelCM.AddSourceFromDirectory(directory);
				}

				return true;
			}
			catch (ExcelCM2007.ProgramNotInstalledException e)
			{
				MessageBox.Show(this,
				                e.Message,
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
			catch (ExcelCM2007.InvalidVersionException)
			{
				MessageBox.Show(this,
				                string.Format(DialogContext.CheckQueue(3785), Program.OfficeVersion),
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// AccessCM counterpart of InitializeExcel, with the same package-then-directories order
		/// and the same two caught exception kinds.
		/// </summary>
		private bool InitializeAccess()
		{
			try
			{
				AccessCM = new AccessCM2007.AccessCM();
				// Appends to the text InitializeExcel wrote, so this must run after it.
				Program.Extra += DialogContext.CheckQueue(4101) + AccessCM.Version;

				if (Program.AccessPackageFilename != null)
				{
					AccessCM.AddSourceFromPackage(
						Path.Combine(Program.CurrentDirectory, Program.AccessPackageFilename),
						Program.ENCRYPTION_PASSWORD,
						Program.PACKAGE_PASSWORD);
				}

				foreach (string directory in Program.DirectoriesForAccessPackage)
				{
					AccessCM.AddSourceFromDirectory(directory);
				}

				return true;
			}
			catch (AccessCM2007.ProgramNotInstalledException e)
			{
				MessageBox.Show(this,
				                e.Message,
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
			catch (AccessCM2007.InvalidVersionException)
			{
				MessageBox.Show(this,
				                string.Format(DialogContext.CheckQueue(4138), Program.OfficeVersion),
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// When ExcelCM reports a warning at load, the update panel is shown over a locked form.
		/// Its buttons either open the update or close the application, and FormShown skips sign-in
		/// in this state.
		/// </summary>
		private void FormLoad(object sender, EventArgs e)
		{
			if (ExcelCM.HasWarning)
			{
				SystemSounds.Exclamation.Play();

				panelUpdate.BringToFront();
				panelUpdate.Visible = true;
				IsEnable = false;
			}
		}

		/// <summary>
		/// Closing is refused while IsChecking is true, and the form stays open.
		/// </summary>
		private void Terminate(object sender, FormClosingEventArgs e)
		{
			if (IsChecking)
			{
				MessageBox.Show(this,
				                DialogContext.CheckQueue(4458),
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Loads packages from the update folder under the current directory, each decrypted with
		/// the update password. Both engines read the same file inside one try, so a file that
		/// ExcelCM rejects is never offered to AccessCM.
		/// </summary>
		private void LoadUpdateFiles()
		{
			string path = Directory.GetCurrentDirectory();
			// Adds the separator string only when the directory does not already end with it, so
			// the folder name is joined once either way.
			path += (path.EndsWith(DialogContext.CheckQueue(232)) ? Program.UPDATE_FOLDER : DialogContext.CheckQueue(232) + Program.UPDATE_FOLDER);

			if (!Directory.Exists(path)) return;

			foreach (string file in Directory.EnumerateFiles(path, DialogContext.CheckQueue(4513)))
			{
				try
				{
					ExcelCM.AddSourceFromPackage(file,
						                         Program.UPDATE_ENCRYPTION_PASSWORD,
						                         Program.PACKAGE_PASSWORD);

					if (Program.HasAccess)
					{
						AccessCM.AddSourceFromPackage(file,
							                          Program.UPDATE_ENCRYPTION_PASSWORD,
							                          Program.PACKAGE_PASSWORD);
					}
				}
				catch (Exception)
				{
					// 무조건 넘어간다.
				}
			}
		}

		/// <summary>
		/// Loads packages from the patch folder with the regular encryption password. The prefix of
		/// the lower-cased file name decides which engine gets each file, and files with the second
		/// prefix are ignored without Program.HasAccess.
		/// </summary>
		private void LoadPatchFiles()
		{
			string path = Directory.GetCurrentDirectory();
			path += (path.EndsWith(DialogContext.CheckQueue(232)) ? Program.PATCH_FOLDER : DialogContext.CheckQueue(232) + Program.PATCH_FOLDER);

			if (!Directory.Exists(path)) return;

			foreach (string file in Directory.EnumerateFiles(path, DialogContext.CheckQueue(4513)))
			{
				try
				{
					string filename = Path.GetFileName(file.ToLower());

					if (filename.StartsWith(DialogContext.CheckQueue(4524)))
					{
						ExcelCM.AddSourceFromPackage(file,
						                             Program.ENCRYPTION_PASSWORD,
						                             Program.PACKAGE_PASSWORD);
					}
					else if (filename.StartsWith(DialogContext.CheckQueue(4535)) && Program.HasAccess)
					{
						AccessCM.AddSourceFromPackage(file,
						                              Program.ENCRYPTION_PASSWORD,
						                              Program.PACKAGE_PASSWORD);
					}
				}
				catch (Exception)
				{
					// 무조건 넘어간다.
				}
			}
		}

		/// <summary>
		/// Sign-in runs only when ExcelCM has no warning and the preference flag is set. The form
		/// stays locked during certification, and the returned user id goes to the tracker. A
		/// cancelled sign-in closes the form before the final screen view is tracked.
		/// </summary>
		private void FormShown(object sender, EventArgs e)
		{
			if (!ExcelCM.HasWarning && Program.Preferences[DialogContext.CheckQueue(951)])
			{
				try
				{
					Program.TrackScreenView(DialogContext.CheckQueue(4548));
					IsEnable = false;
					Program.USER_ID = WebLoginForm.Certify(Program.BOOK_NAME,
					                                       Program.LOGIN_URL,
					                                       Program.LOG_URL,
					                                       Program.PROGRAM_CODE,
					                                       this,
					                                       true);
					Program.Tracker.UserID = Program.USER_ID;
					Program.TrackEvent(DialogContext.CheckQueue(4559), DialogContext.CheckQueue(4566));
					IsEnable = true;
				}
				catch (CertificationCancel)
				{
					Program.TrackEvent(DialogContext.CheckQueue(4559), DialogContext.CheckQueue(4571));
					Close();
					return;
				}
			}

			Program.TrackScreenView(DialogContext.CheckQueue(4576));
		}

		private void CloseApplication(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Offers a copy effect only for file drops while the form is unlocked and idle; otherwise
		/// the cursor shows the drop is refused.
		/// </summary>
		private void FileDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) == false || IsEnable == false || IsChecking == true)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Repeats DragEnter's checks, since the state may change between enter and drop. Only the
		/// first dropped file is scored.
		/// </summary>
		private void FileDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop) == false) return;

			if (IsEnable == false) return;

			if (IsChecking)
			{
				MessageBox.Show(this,
				                DialogContext.CheckQueue(4585),
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Exclamation);
				return;
			}

			string[] files = (string[]) e.Data.GetData(DataFormats.FileDrop);

			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(4638));
			BeginScoreDocument(files[0]);
		}

		/// <summary>
		/// Picks a file to score. The dialog filter differs with Program.HasAccess, and any result
		/// other than Cancel goes on to BeginScoreDocument.
		/// </summary>
		private void OpenFile(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (Program.HasAccess)
			{
				dialog.Filter = DialogContext.CheckQueue(4655);
			}
			else
			{
				dialog.Filter = DialogContext.CheckQueue(4805);
			}

			if (dialog.ShowDialog() == DialogResult.Cancel) return;

			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(4848));
			BeginScoreDocument(dialog.FileName);
		}

		/// <summary>
		/// Reopens the last scored file in its program. It does nothing until EndScoreDocument has
		/// set TargetFileType, which happens only for results tagged by one of the engines. Engine
		/// errors are shown as a warning.
		/// </summary>
		private void OpenTargetFile(object sender, EventArgs args)
		{
			if (string.IsNullOrEmpty(TargetFile) || string.IsNullOrEmpty(TargetFileType))
				return;

			try
			{
				if (TargetFileType == DialogContext.CheckQueue(3291))
				{
					ExcelCM.OpenFile(TargetFile);
				}
				else if (TargetFileType == DialogContext.CheckQueue(3302))
				{
					AccessCM.OpenFile(TargetFile);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this,
				                e.Message,
				                Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Writes a text report of TargetResult. A header gives the source name, file name and
		/// score, then each top-level child's Traversal follows, one line per item, with
		/// descriptions under incorrect items. Does nothing without a result.
		/// </summary>
		private void DoExport(object sender, EventArgs e)
		{
			if (TargetResult == null) return;

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = DialogContext.CheckQueue(4857);
			if (dialog.ShowDialog(this) == DialogResult.Cancel) return;

			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(4896));

			using (StreamWriter writer = new StreamWriter(new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write)))
			{
				writer.WriteLine(string.Format(DialogContext.CheckQueue(4917), TargetResult.Name));
				writer.WriteLine(new string('=', 60));
				writer.WriteLine(string.Format(DialogContext.CheckQueue(4934), Path.GetFileName(TargetFile)));
				// 70 is the pass mark, the same one EndScoreDocument uses for the success picture,
				// so changing one means changing both.
				writer.WriteLine(string.Format(DialogContext.CheckQueue(4949), TargetResult.Score, TargetResult.Score >= 70 ? DialogContext.CheckQueue(4983) : DialogContext.CheckQueue(4976)));
				writer.WriteLine(new string('=', 60));

				foreach (CheckResultItem child in TargetResult.Children)
				{
					foreach (CheckResultItem item in child.Traversal)
					{
						// Indents with full-width spaces, two fewer than the depth, plus a marker
						// for items deeper than 2. Depth 4 gives two spaces and the marker; Depth
						// 2 gives nothing.
						string depth   = new string('　', item.Depth - 2) + (item.Depth > 2 ? DialogContext.CheckQueue(4988) : string.Empty);
						// Only leaves carry the incorrect marker; groups and correct items leave
						// this column empty.
						string result  = item.HasChild ? string.Empty : (item.IsCorrect ? string.Empty : DialogContext.CheckQueue(4991));
						// Condition results are pass or fail only, so they get no score column;
						// other items show Score out of MaxScore.
						string score   = item.IsConditionResult ? string.Empty : string.Format(DialogContext.CheckQueue(4994), item.Score, item.MaxScore);

						writer.WriteLine(string.Format(DialogContext.CheckQueue(5013), depth, item.Name, score, result));

						if (!item.IsCorrect && !string.IsNullOrEmpty(item.Description))
						{
							string tab = new string('　', item.Depth);
							// Indents the first line by Depth full-width spaces. It also appends
							// the indent after each occurrence of the separator it replaces, so
							// every later segment is indented too.
							string description = tab + item.Description.Replace(DialogContext.CheckQueue(5044), DialogContext.CheckQueue(5044) + tab);

							writer.WriteLine(description);
							writer.WriteLine();
						}
					}
				}
			}
		}

		private void GoQnA(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(5049));
			System.Diagnostics.Process.Start(string.Format(Program.QNA_URL, Program.QNA_CODE));
		}

		/// <summary>
		/// Makes sure the update folder exists, then lets the update library download into it.
		/// LoadUpdateFiles reads that folder only from Initialize, so new packages take effect on
		/// the next start.
		/// </summary>
		private void UpdateLatestFiles(object sender, EventArgs e)
		{
			string path = Directory.GetCurrentDirectory();
			path += (path.EndsWith(DialogContext.CheckQueue(232)) ? Program.UPDATE_FOLDER : DialogContext.CheckQueue(232) + Program.UPDATE_FOLDER);

			if (!Directory.Exists(path)) Directory.CreateDirectory(path);

			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(5056));
			BrirovelLib.Update.DoUpdate(Program.Title + DialogContext.CheckQueue(5081), Program.UPDATE_URL, path);
		}

		private void ShowAbout(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(2921));

			About about = new About();
			about.ShowDialog(this);
		}

		/// <summary>
		/// Records the file EndScoreDocument will show, locks the form under the progress overlay,
		/// then passes the path to checkOnBackground.
		/// </summary>
		private void BeginScoreDocument(string filename)
		{
			TargetFile = filename;

			IsChecking = true;
			backgroundChecker.RunWorkerAsync(filename);
		}

		/// <summary>
		/// Runs on the UI thread from both completion handlers. Lowering IsChecking first hides the
		/// overlay and unlocks the form, whatever the outcome.
		/// </summary>
		private void EndScoreDocument(CheckResultItem result, string _exception)
		{
			Program.Context = DialogContext.CheckQueue(5108);
			IsChecking = false;

			if (result == null)
			{
				SystemSounds.Beep.Play();

				resultView.Nodes.Clear();
				IsShowResult = false;

				// These two messages are the ones CheckDocument sets for AccessCM failures, and
				// each opens its own download panel instead of the warning. Any other text, or
				// none, becomes a warning, with lblWarning's designer text as the default.
				if (_exception == DialogContext.CheckQueue(5119))
				{
					panelAccdb.Visible = true;
				}
				else if (_exception == DialogContext.CheckQueue(5168))
				{
					panelAccdb12.Visible = true;
				}
				else
				{
					ShowWarning(string.IsNullOrEmpty(_exception) ? DialogContext.CheckQueue(5191) : _exception);
				}

				return;
			}

			SystemSounds.Asterisk.Play();

			TargetResult = result;
			lblFilename.Text = Path.GetFileName(TargetFile);
			lblSourceName.Text = result.Name + DialogContext.CheckQueue(5252);
			lblScore.Text = result.Score + DialogContext.CheckQueue(5265);

			// The same pass mark as the exported report: a score of 70 shows the success picture,
			// 69 the failure picture.
			if (result.Score >= 70)
			{
				resultPicture.Image = Properties.Resources.succeed;
			}
			else
			{
				resultPicture.Image = Properties.Resources.failed;
			}

			TreeNode resultNode = MakeResultNode(result);

			// The tag set by CheckDocument or CheckForce picks the root icon, the file type
			// OpenTargetFile needs and the menu icon. An untagged result keeps the category icon
			// and gets no file type.
			string tag = result.Tag as string;
			if (tag == DialogContext.CheckQueue(3291))
			{
				TargetFileType = DialogContext.CheckQueue(3291);
				resultNode.ImageIndex = IMAGE_EXCEL;

				menuOpenFile.Image = Properties.Resources.excel;
				Program.TrackEvent(DialogContext.CheckQueue(5268), DialogContext.CheckQueue(5279) + result.Name);
			}
			else if (tag == DialogContext.CheckQueue(3302))
			{
				TargetFileType = DialogContext.CheckQueue(3302);
				resultNode.ImageIndex = IMAGE_ACCESS;

				menuOpenFile.Image = Properties.Resources.access;
				Program.TrackEvent(DialogContext.CheckQueue(5268), DialogContext.CheckQueue(5292) + result.Name);
			}
			else
			{
				resultNode.ImageIndex = IMAGE_CATEGORY;
			}

			// Keeps the root icon the same when the node is selected.
			resultNode.SelectedImageIndex = resultNode.ImageIndex;

			// Name tags from a previous result are dropped before the new ones are built. The root
			// tag is selected first, so resultView starts with the whole tree.
			NameTagFlowPanel.Controls.Clear();
			ChildNameTags.Clear();

			NameTag rootTag = MakeNameTags(resultNode);
			SelectNameTag(rootTag);

			IsShowResult = true;
		}

		/// <summary>
		/// Runs on the worker thread. The ending of the upper-cased path picks the engine, and the
		/// second branch applies only when Program.HasAccess is true. Anything else returns no
		/// result and the unsupported-file message. Engine exceptions end in the catches here
		/// instead of in the worker.
		/// </summary>
		private CheckResultItem CheckDocument(string filename, out string _exception)
		{
			CheckResultItem checkResult = null;
			_exception                  = string.Empty;

			try
			{
				// Despite its name, extension holds the whole path in upper case, and the branches
				// below test how it ends.
				string extension = filename.ToUpper();
				if (extension.EndsWith(DialogContext.CheckQueue(5307)))
				{
					Program.TrackEvent(DialogContext.CheckQueue(5318), DialogContext.CheckQueue(2971));

					Program.Context = DialogContext.CheckQueue(2971);
					checkResult = ExcelCM.Check(filename, new ProgressItem.CallbackHandler(ProcessHandler));

					if (checkResult != null) checkResult.Tag = DialogContext.CheckQueue(3291);
				}
				else if (extension.EndsWith(DialogContext.CheckQueue(5329)) && Program.HasAccess)
				{
					Program.TrackEvent(DialogContext.CheckQueue(5318), DialogContext.CheckQueue(2976));

					Program.Context = DialogContext.CheckQueue(2976);
					checkResult = AccessCM.Check(filename, new ProgressItem.CallbackHandler(ProcessHandler));

					if (checkResult != null) checkResult.Tag = DialogContext.CheckQueue(3302);
				}
				else
				{
					_exception = Program.HasAccess ? DialogContext.CheckQueue(3354) : DialogContext.CheckQueue(3315);
					Program.TrackEvent(DialogContext.CheckQueue(5342), _exception);
				}
			}
			catch (ExcelCM2007.InCheckingException e)
			{
				// For invalid data from ExcelCM, the message goes back as the warning text. Other
				// inner exceptions go to the exception collector, with the failure point when the
				// exception's Data holds one. They leave the message empty, so EndScoreDocument
				// shows the default warning.
				if (e.InnerException.GetType() == typeof(System.IO.InvalidDataException))
				{
					_exception = e.InnerException.Message;
					Program.TrackEvent(DialogContext.CheckQueue(5342), _exception);
				}
				else
				{
					string point = DialogContext.CheckQueue(5353);
					if (e.InnerException.Data.Contains(DialogContext.CheckQueue(5386)))
						point = DialogContext.CheckQueue(5405) + (e.InnerException.Data[DialogContext.CheckQueue(5386)] as string) + DialogContext.CheckQueue(5408);
					Program.TrackEvent(DialogContext.CheckQueue(5427), _exception);
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(5438) + point + DialogContext.CheckQueue(5438) + e.InnerException.Message, e.InnerException, filename, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);
				}
			}
			catch (AccessCM2007.InCheckingException e)
			{
				// For AccessCM, invalid data and NeedToInstallAccdbException map to the two
				// messages EndScoreDocument checks for, so each opens its own download panel.
				// Other errors are reported as for ExcelCM.
				if (e.InnerException.GetType() == typeof(System.IO.InvalidDataException))
				{
					_exception = DialogContext.CheckQueue(5168);
					Program.TrackEvent(DialogContext.CheckQueue(5342), _exception);
				}
				else if (e.InnerException.GetType() == typeof(AccessCM2007.NeedToInstallAccdbException))
				{
					_exception = DialogContext.CheckQueue(5119);
					Program.TrackEvent(DialogContext.CheckQueue(5342), DialogContext.CheckQueue(5441));
				}
				else
				{
					string point = DialogContext.CheckQueue(5353);
					if (e.InnerException.Data.Contains(DialogContext.CheckQueue(5386)))
						point = DialogContext.CheckQueue(5405) + (e.InnerException.Data[DialogContext.CheckQueue(5386)] as string) + DialogContext.CheckQueue(5408);
					Program.TrackEvent(DialogContext.CheckQueue(5427), _exception);
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(5438) + point + DialogContext.CheckQueue(5438) + e.InnerException.Message, e.InnerException, filename, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);
				}
			}
			catch (Exception e)
			{
				// Any other exception is reported, inner exception first when present, and no
				// message is set.
				if (e.InnerException != null)
				{
					Program.TrackEvent(DialogContext.CheckQueue(5427), e.InnerException.Message);
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(5506) + e.InnerException.Message, e.InnerException, filename, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);
				}
				else
				{
					Program.TrackEvent(DialogContext.CheckQueue(5427), e.Message);
					Program.ExceptionCollector.ShowException(Program.USER_ID, Program.Context + DialogContext.CheckQueue(5506) + e.Message, e, filename, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DialogContext.CheckQueue(186)), Program.Extra);
				}
			}

			return checkResult;
		}

		/// <summary>
		/// DoWork handler for backgroundChecker; packs CheckDocument's result and message into a
		/// dictionary under the same two keys onForceCheck uses.
		/// </summary>
		private void checkOnBackground(object sender, DoWorkEventArgs e)
		{
			string exceptionMessage = string.Empty;
			CheckResultItem result = CheckDocument(e.Argument as string, out exceptionMessage);

			var dic = new Dictionary<string, object>();
			if (result != null)
				dic.Add(DialogContext.CheckQueue(3407), result);

			if (!string.IsNullOrEmpty(exceptionMessage))
				dic.Add(DialogContext.CheckQueue(3420), exceptionMessage);

			e.Result = dic;
		}

		/// <summary>
		/// Unpacks on the UI thread and passes both values to EndScoreDocument, each null when its
		/// key is missing.
		/// </summary>
		private void checkEnd(object sender, RunWorkerCompletedEventArgs e)
		{
			Dictionary<string, object> dic = e.Result as Dictionary<string, object>;

			CheckResultItem result = dic.ContainsKey(DialogContext.CheckQueue(3407)) ? dic[DialogContext.CheckQueue(3407)] as CheckResultItem : null;
			string exceptionMessage = dic.ContainsKey(DialogContext.CheckQueue(3420)) ? dic[DialogContext.CheckQueue(3420)] as string : null;
			EndScoreDocument(result, exceptionMessage);
		}

		/// <summary>
		/// Progress callback the engines call on the worker thread while checking. A call with no
		/// item and a message only renames the current context for error reports. Otherwise any
		/// message goes to lblProgress and the percent goes to the bar, both through Invoke.
		/// </summary>
		private void ProcessHandler(Check.ProgressItem item, int depth, string message, double percent)
		{
			if (item == null && !string.IsNullOrEmpty(message))
			{
				if (string.IsNullOrEmpty(Program.Context))
				{
					Program.Context = message;
				}
				else
				{
					// Keeps the part before the first ':' and appends the new message after the
					// separator. With Context "A:old" and message "new", the result is "A" plus
					// separator plus "new", so stages do not pile up.
					Program.Context = Program.Context.Split(':')[0] + DialogContext.CheckQueue(5438) + message;
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(message)) SetText(lblProgress, message);
				// The bar's Maximum is 10000, so percent runs from 0 to 1: 0.25 gives 2500, a
				// quarter of the bar.
				SetProgressValue(progressBar, Convert.ToInt32(percent * 10000));
			}
		}

		private delegate void SetVisibleCallback(Control ctrl, bool visible);
		private delegate void SetTextCallback(Control ctrl, string text);
		private delegate void SetValueCallback(ProgressBar bar, int value);

		/// <summary>
		/// Each of these three setters uses Invoke to move onto the control's UI thread when called
		/// from the worker, and sets the property directly otherwise. Invoke waits until the UI
		/// thread has made the change.
		/// </summary>
		private void SetVisible(Control ctrl, bool value)
		{
			if (ctrl.InvokeRequired)
			{
				ctrl.Invoke(new SetVisibleCallback(SetVisible), ctrl, value);
			}
			else
			{
				ctrl.Visible = value;
			}
		}

		private void SetText(Control ctrl, string text)
		{
			if (ctrl.InvokeRequired)
			{
				ctrl.Invoke(new SetTextCallback(SetText), ctrl, text);
			}
			else
			{
				ctrl.Text = text;
			}
		}

		private void SetProgressValue(ProgressBar bar, int value)
		{
			if (bar.InvokeRequired)
			{
				bar.Invoke(new SetValueCallback(SetProgressValue), bar, value);
			}
			else
			{
				bar.Value = value;
			}
		}

		/// <summary>
		/// Builds the tree for a result recursively, one node per item. Each node keeps its item in
		/// Tag for SelectResultItem and MakeNameTags.
		/// </summary>
		private TreeNode MakeResultNode(CheckResultItem item)
		{
			// Items with MaxScore 0 show only their name; the others also show score and maximum.
			TreeNode newNode = new TreeNode((item.MaxScore == 0 ? item.Name : string.Format(DialogContext.CheckQueue(5557), item.Name, item.Score, item.MaxScore)));

			newNode.Tag = item;
			newNode.ImageIndex = GetImageIndex(item);
			newNode.SelectedImageIndex = newNode.ImageIndex;

			foreach (CheckResultItem child in item.Children)
			{
				TreeNode childNode = MakeResultNode(child);
				newNode.Nodes.Add(childNode);
			}

			return newNode;
		}

		/// <summary>
		/// Adds a root tag whose comment is the root marker string, then one tag per direct child
		/// of the root, each showing that child's score out of its maximum. Returns the root tag.
		/// </summary>
		private NameTag MakeNameTags(TreeNode rootNode)
		{
			NameTag rootTag = CreateNameTag(string.Empty, DialogContext.CheckQueue(5584));
			rootTag.Tag = rootNode;

			NameTagFlowPanel.Controls.Add(rootTag);

			foreach (TreeNode child in rootNode.Nodes)
			{
				CheckResultItem childItem = child.Tag as CheckResultItem;
				NameTag childTag = CreateNameTag(childItem.Name, string.Format(DialogContext.CheckQueue(5595), childItem.Score, childItem.MaxScore));
				childTag.Tag = child;

				ChildNameTags.Add(childTag);
				NameTagFlowPanel.Controls.Add(childTag);
			}

			return rootTag;
		}

		/// <summary>
		/// Copies the hidden NameTagReference template from the designer and hooks the click, so
		/// selection works on each copy.
		/// </summary>
		private NameTag CreateNameTag(string tag, string comment)
		{
			NameTag nt     = NameTagReference.Clone();
			nt.TagName     = tag;
			nt.Comment     = comment;
			nt.MouseClick += new MouseEventHandler(NameTagClick);
			return nt;
		}

		/// <summary>
		/// Shows the chosen tag's subtree in resultView and moves the selection highlight; choosing
		/// the tag that is already selected does nothing.
		/// </summary>
		private void SelectNameTag(NameTag select)
		{
			if (SelectedNameTag == select) return;

			if (SelectedNameTag != null) SelectedNameTag.Selected = false;

			TreeNode rootNode = select.Tag as TreeNode;
			// A child node still belongs to the root's Nodes collection, and a TreeNode can sit in
			// only one place, so it is cloned before being added. The root tag, found by its
			// marker comment, is added as it is.
			if (select.Comment != DialogContext.CheckQueue(5584))
				rootNode      = rootNode.Clone() as TreeNode;

			resultView.Nodes.Clear();
			resultView.Nodes.Add(rootNode);
			resultView.ExpandAll();
			// Scrolls back to the first node after expanding.
			resultView.TopNode = resultView.Nodes[0];

			select.Selected = true;
			SelectedNameTag = select;
		}

		private void NameTagClick(object sender, EventArgs e)
		{
			NameTag clicked = sender as NameTag;
			if (clicked == null) return;

			SelectNameTag(clicked);
		}

		/// <summary>
		/// Picks the tree icon. Error wins over warning. Leaves split by condition or score and by
		/// correctness. Groups split into condition groups, child-only-condition groups and plain
		/// categories, which have no correct or incorrect icon.
		/// </summary>
		private int GetImageIndex(CheckResultItem item)
		{
			if (item.IsError) return IMAGE_ERROR;
			else if (item.IsWarning) return IMAGE_WARNING;
			else
			{
				if (!item.HasChild)
				{
					if (item.IsConditionResult)
					{
						return item.IsCorrect ? IMAGE_CONDITION_CORRECT : IMAGE_CONDITION_INCORRECT;
					}
					else
					{
						return item.IsCorrect ? IMAGE_SCORE_CORRECT : IMAGE_SCORE_INCORRECT;
					}
				}
				else
				{
					if (item.IsConditionGroup)
					{
						return item.IsCorrect ? IMAGE_CONDITION_GROUP_CORRECT : IMAGE_CONDITION_GROUP_INCORRECT;
					}
					else if (item.IsChildOnlyCondition)
					{
						return item.IsCorrect ? IMAGE_SCORE_GROUP_CORRECT : IMAGE_SCORE_GROUP_INCORRECT;
					}
					else
					{
						return IMAGE_CATEGORY;
					}
				}
			}
		}

		/// <summary>
		/// Shows the selected item's description in the browser pane. Text without the marker
		/// string goes through four replacements before it is wrapped in the page header and body.
		/// </summary>
		private void SelectResultItem(object sender, TreeViewEventArgs e)
		{
			string text = (e.Node.Tag as CheckResultItem).Description;
			if (!text.Contains(DialogContext.CheckQueue(5610)))
			{
				text = text.Replace(DialogContext.CheckQueue(5044), DialogContext.CheckQueue(5645))
				           .Replace(DialogContext.CheckQueue(5654), DialogContext.CheckQueue(5657))
				           .Replace(DialogContext.CheckQueue(5710), DialogContext.CheckQueue(5715))
				           .Replace(DialogContext.CheckQueue(5756), DialogContext.CheckQueue(5761));
			}

			commentView.DocumentText = DialogContext.CheckQueue(5776)
            + string.Format(DialogContext.CheckQueue(6726), text);
		}

		/// <summary>
		/// Shows a message in the warning panel; IsChecking hides the panel when the next check
		/// starts.
		/// </summary>
		private void ShowWarning(string _message)
		{
			lblWarning.Text = _message;
			panelWarning.Visible = true;
		}

		/// <summary>
		/// Opens a fixed target through the shell and closes the application. If the shell call
		/// fails, the target is put on the clipboard and a message is shown instead, and the
		/// application stays open.
		/// </summary>
		private void UpdateServicePack(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(6986), DialogContext.CheckQueue(7001));

			try
			{
				System.Diagnostics.Process.Start(DialogContext.CheckQueue(7052));
				Close();
			}
			catch
			{
				Clipboard.SetText(DialogContext.CheckQueue(7052));
				System.Windows.Forms.MessageBox.Show(DialogContext.CheckQueue(7177),
				                                     DialogContext.CheckQueue(7337),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Uses the open-or-copy steps of UpdateServicePack for panelAccdb's target, without
		/// closing; DownlaodAccdb12 does the same for panelAccdb12.
		/// </summary>
		private void DownlaodAccdb(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(6986), DialogContext.CheckQueue(5119));

			try
			{
				System.Diagnostics.Process.Start(DialogContext.CheckQueue(7400));
			}
			catch
			{
				Clipboard.SetText(DialogContext.CheckQueue(7400));
				System.Windows.Forms.MessageBox.Show(DialogContext.CheckQueue(7534),
				                                     DialogContext.CheckQueue(7704),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Asterisk);
			}
		}

		private void DownlaodAccdb12(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(6986), DialogContext.CheckQueue(7773));

			try
			{
				System.Diagnostics.Process.Start(DialogContext.CheckQueue(7854));
			}
			catch
			{
				Clipboard.SetText(DialogContext.CheckQueue(7854));
				System.Windows.Forms.MessageBox.Show(DialogContext.CheckQueue(7534),
				                                     DialogContext.CheckQueue(7704),
				                                     MessageBoxButtons.OK,
				                                     MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Opens the exam setup panel over a locked form; ExamVisible resets its fields.
		/// </summary>
		private void ShowExamPanel(object sender, EventArgs e)
		{
			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(2956));
			radioAccess.Visible = Program.HasAccess;

			panelDoTest.BringToFront();
			panelDoTest.Visible = true;
			IsEnable = false;
		}

		private void CloseExamPanel(object sender, EventArgs e)
		{
			IsEnable = true;
			panelDoTest.Visible = false;
		}

		/// <summary>
		/// On show, the default time is 45 minutes with AccessCM available and 40 without, above
		/// the designer's Minimum of 10. Checking radioExcel fills lstExam through
		/// ExamClassSelected, but only if it was not already checked.
		/// </summary>
		private void ExamVisible(object sender, EventArgs e)
		{
			if ((sender as Panel).Visible)
			{
				numericTime.Value = Program.HasAccess ? 45 : 40;
				radioAccess.Visible = Program.HasAccess;
				radioExcel.Checked = true;
			}
		}

		/// <summary>
		/// Uses the same clear-then-refill steps as ForceCheckClassSelected, feeding lstExam.
		/// </summary>
		private void ExamClassSelected(object sender, EventArgs e)
		{
			RadioButton radio = sender as RadioButton;

			lstExam.Items.Clear();

			if (radio.Text == DialogContext.CheckQueue(2971))
			{
				if (!radio.Checked) return;

				foreach (string name in ExcelCM.SourceNames)
				{
					if (!lstExam.Items.Contains(name))
						lstExam.Items.Add(name);
				}
			}
			else if (radio.Text == DialogContext.CheckQueue(2976))
			{
				if (!radio.Checked) return;

				foreach (string name in AccessCM.SourceNames)
				{
					if (!lstExam.Items.Contains(name))
						lstExam.Items.Add(name);
				}
			}
		}

		/// <summary>
		/// Runs a timed practice exam. It exports the selected source's exam file, opens it in its
		/// program and shows a modal TimerForm. If the timer form returns Yes, the file is scored.
		/// </summary>
		private void DoTest(object sender, EventArgs args)
		{
			if (lstExam.SelectedItem == null)
			{
				MessageBox.Show(this,
								DialogContext.CheckQueue(2983),
								Text,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
				return;
			}

			// ExportExamToFile writes into this folder, so it is created first.
			if (!Directory.Exists(Program.ExamDirectory))
			{
				Directory.CreateDirectory(Program.ExamDirectory);
			}

			int index = -1;
			string examfile = string.Empty;

			try
			{
				if (radioExcel.Checked)
				{
					index = ExcelCM.FindIndexByName(lstExam.SelectedItem as string);
					if (index == -1) throw new Exception(DialogContext.CheckQueue(7979));

					// The returned value is a file name inside ExamDirectory; null or empty both
					// stop with a warning.
					examfile = ExcelCM.ExportExamToFile(index, Program.ExamDirectory);
					if (examfile == null) throw new Exception(DialogContext.CheckQueue(8050));

					ExcelCM2007.Logger.WriteLine(string.Format(DialogContext.CheckQueue(8099), index, examfile));
					Program.TrackEvent(DialogContext.CheckQueue(8144), DialogContext.CheckQueue(5279) + (lstExam.SelectedItem as string));
				}
				else
				{
					index = AccessCM.FindIndexByName(lstExam.SelectedItem as string);
					if (index == -1) throw new Exception(DialogContext.CheckQueue(7979));

					examfile = AccessCM.ExportExamToFile(index, Program.ExamDirectory);
					if (examfile == null) throw new Exception(DialogContext.CheckQueue(8050));

					AccessCM2007.Logger.WriteLine(string.Format(DialogContext.CheckQueue(8099), index, examfile));
					Program.TrackEvent(DialogContext.CheckQueue(8144), DialogContext.CheckQueue(5292) + (lstExam.SelectedItem as string));
				}

				if (string.IsNullOrEmpty(examfile)) throw new Exception(DialogContext.CheckQueue(8153));
			}
			catch (Exception e)
			{
				panelDoTest.Visible = false;
				IsEnable = true;

				// Errors go to the log of the chosen engine, with the stack trace, before the
				// warning is shown.
				if (radioExcel.Checked)
				{
					ExcelCM2007.Logger.WriteLine(e.Message);
					ExcelCM2007.Logger.WriteLine(e.StackTrace);
				}
				else
				{
					AccessCM2007.Logger.WriteLine(e.Message);
					AccessCM2007.Logger.WriteLine(e.StackTrace);
				}

				ShowWarning(e.Message);
				return;
			}

			string examFilename = Path.Combine(Program.ExamDirectory, examfile);
			string program = string.Empty;
			object dataAccess = null;
			int openSourceIndex = 0;

			// The radioExcel branch also covers any case without Program.HasAccess, which keeps
			// AccessCM out of reach when it was never created.
			if (radioExcel.Checked || !Program.HasAccess)
			{
				ExcelCM2007.Logger.WriteLine(string.Format(DialogContext.CheckQueue(8208), examFilename));

				program = DialogContext.CheckQueue(2971);
				openSourceIndex = ExcelCM.OpenDocument(examFilename, index);
			}
			else if (Program.HasAccess)
			{
				AccessCM2007.Logger.WriteLine(string.Format(DialogContext.CheckQueue(8208), examFilename));

				program = DialogContext.CheckQueue(2976);
				openSourceIndex = AccessCM.OpenDocument(examFilename, index, out dataAccess);
			}

			panelDoTest.Visible = false;
			panelExam.BringToFront();
			panelExam.Visible = true;
			IsEnable = false;

			// numericTime holds whole minutes, so a value of 45 becomes TimeSpan(0, 45, 0).
			// ShowDialog blocks here until the timer form closes, with the exam overlay up and the
			// form locked.
			TimerForm timerForm = new TimerForm(new TimeSpan(0, Convert.ToInt32(numericTime.Value), 0), program, openSourceIndex);
			DialogResult result = timerForm.ShowDialog(this);

			panelExam.Visible = false;
			IsEnable = true;

			// Yes sends the exam file to scoring. Any other result clears the previous result
			// view, or the warning panel if no result was shown.
			if (result == DialogResult.Yes)
			{
				BeginScoreDocument(examFilename);
			}
			else
			{
				if (IsShowResult) IsShowResult = false;
				else if (panelWarning.Visible) panelWarning.Visible = false;
			}
		}

		/// <summary>
		/// Shows help on the first run, tracked by a value under Program.RegistryKey in the current
		/// user hive.
		/// </summary>
		public void FirstRunHelp()
		{
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(Program.RegistryKey, true);

			bool showHelp = false;
			if (registryKey == null)
			{
				registryKey = Registry.CurrentUser.CreateSubKey(Program.RegistryKey);
				registryKey.SetValue(Program.IsFirstRunKey, true);
				showHelp = true;
			}
			else
			{
				// RegistryKey.SetValue stores a bool in its string form, which is why the value is
				// read back as a string. A missing key or value counts as a first run.
				string text = (string)registryKey.GetValue(Program.IsFirstRunKey);
				if (text == null)
				{
					registryKey.SetValue(Program.IsFirstRunKey, true);
					showHelp = true;
				}
				else
				{
					showHelp = text == DialogContext.CheckQueue(8237);
				}
			}

			if (showHelp)
			{
				// Writes false before showing help, so later runs read back that stored false.
				registryKey.SetValue(Program.IsFirstRunKey, false);
				registryKey.Close();

				ShowHelp(null, new System.EventArgs());
			}
			else
			{
				registryKey.Close();
			}
		}

		/// <summary>
		/// Passes both help arrays to the help viewer and shows any failure with its stack trace.
		/// </summary>
		private void ShowHelp(object sender, System.EventArgs args)
		{
			Program.TrackEvent(DialogContext.CheckQueue(2951), DialogContext.CheckQueue(8246));

			try
			{
				MelvoVik.Helper.ShowHelp(HelpImages, HelpComments);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + e.StackTrace, DialogContext.CheckQueue(8253), MessageBoxButtons.OK);
			}
		}
	}
}
