using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.ComponentModel;
using MelvoVik;

namespace MelvoVik
{
    /// <summary>
    /// 支持自动更新安装过程中对应用程序文件最后修改时间进行额外同步设置
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 创建一个新的 Installer 实例以自定义安装过程
        /// </summary>
        public Installer()
        {
            // This call is required by the Designer.
            InitializeComponent();
            // (hooks event handler to sync App file last modified time)
        }

        private void Installer_Committing(object sender, InstallEventArgs e)
        {
            string applicationPath = Path.GetDirectoryName(Context.Parameters[AutoUpdater.StringTable.Get(534)]);
            ProductInfo info = new ProductInfo(Path.Combine(applicationPath, AutoUpdater.StringTable.Get(559)));
            foreach (ProductInfo.FileInfo file in info.Files)
            {
                string filePath = file.GetFullPath(applicationPath);
                if (File.Exists(filePath))
                {
                    try
                    {
                        File.SetLastWriteTime(filePath, file.Modified);
                    }
                    catch (Exception ex)
                    {
                        string errorPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        if (!Directory.Exists(errorPath)) continue;
                        StreamWriter sw = new StreamWriter(new FileStream(Path.Combine(errorPath, AutoUpdater.StringTable.Get(582)), FileMode.Append, FileAccess.Write));
                        sw.WriteLine(ex.Message);
                        sw.Close();
                    }
                }
            }
        }

        private void Installer_BeforeUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                string directory = Path.Combine(Path.GetDirectoryName(Context.Parameters[AutoUpdater.StringTable.Get(534)]), AutoUpdater.StringTable.Get(609));
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// 事务处理安装:安装
        /// 将调用 <see cref="Installer.BeforeInstall">BeforeInstall</see> 和 <see cref="Installer.AfterInstall">AfterInstall</see> 事件的处理程序。
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        /// <summary>
        /// 事务处理安装:提交
        /// 将调用 <see cref="Committing">Committing</see> 和 <see cref="Committed">Committed</see> 事件的处理程序。
        /// </summary>
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
        }

        /// <summary>
        /// 事务处理安装:回滚
        /// 将调用 <see cref="Installer.BeforeRollback">BeforeRollback</see> 和 <see cref="Installer.AfterRollback">AfterRollback</see> 事件的处理程序。
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// 事务处理安装:卸载
        /// 将调用 <see cref="Installer.BeforeUninstall">BeforeUninstall</see> 和 <see cref="Installer.AfterUninstall">AfterUninstall</see> 事件的处理程序。
        /// 可以只进行部分取消安装而使应用程序不受影响。
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
        }

        /// <summary>
        /// 清空所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Committing += new System.Configuration.Install.InstallEventHandler(this.Installer_Committing);
            this.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.Installer_BeforeUninstall);

        }
        #endregion
    }
}
