using System;
using Dradevio.Platform.Frameworks.Views;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain;
using System.Diagnostics;
using Dradevio.Platform.Frameworks.Interfaces;
using Dradevio.Consoles.Domain.Interfaces.MaintenanceDomain;
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;
using System.Xml.Serialization;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    public class BackupItemModel : IItemViewModel
    {
        public string Password { get; set; }

        /// <summary>
        /// アイテム情報
        /// </summary>
        private IItemInfo ItemInfo = null;

        private BackupDomainExtenderModel _DomainExtModel = null;
        /// <summary>
        /// Registers itself as the item's view model and reads the password at once, so DomainModel
        /// must already be attached when this runs.
        /// </summary>
        public BackupItemModel(IItemInfo itemInfo, BackupDomainExtenderModel model)
        {
            itemInfo.RelativeItemViewModel = this;
            ItemInfo = itemInfo;
            _DomainExtModel = model;
            GetPassword();
        }

        private Process externalExe;


        /// <summary>
        /// Runs the backup tool; SettingCompleted is called once each time it exits.
        /// </summary>
        public void PreparePage()
        {
            // A new process object for each run: one that has run takes no new StartInfo.
            externalExe = new Process();
            externalExe.StartInfo = new ProcessStartInfo(
                @"C:\DradeVio\Console\Bin\Backup.exe"
                );

            // The password is passed to the tool as one argument, spaces and quotes included.
            externalExe.StartInfo.ArgumentList.Add(Password);

            // 実行ファイルがexitされた後、exitedイベントが呼ばれるようにする。
            externalExe.EnableRaisingEvents = true;

            // 実行ファイルがexitされた時のイベント
            externalExe.Exited += new EventHandler(OnExeExited);

            // 生成されたプロセスを実行
            externalExe.Start();
        }

        /// <summary>
        /// 実行ファイルのexit時のハンドラ
        /// </summary>
        private void OnExeExited(object sender, EventArgs e)
        {
            // Runs on a thread-pool thread when the tool exits, not on the console UI thread.
            _DomainExtModel.SettingCompleted();
        }

        private IPasswordManage PasswordIf = null;

        public void DeletePage()
        {

        }
        public bool ReflectPage()
        {
            return true;
        }

        public bool ValidatePage()
        {
            return true;
        }

        internal void OnDefaultButtonClick(object param)
        {
        }

        public void CloseDomainExtender()
        {
            _DomainExtModel.SettingCompleted();
        }

        public void  GetPassword()
        {
            // Fails with an exception when DomainModel is null or does not supply IPasswordManage.
            PasswordIf = ((IQuery)_DomainExtModel.DomainModel).QueryInterface<IPasswordManage>();
            Password = PasswordIf.GetPassword();
        }


    }
}
