/*
 * Loads the setting-mode tree once, in the constructor, by deserializing ItemInfoList.xml from the
 * folder that holds this assembly, and hands out that list on request.
 */
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    /// <summary>
    /// ※サンプルプログラムです、メーカープログラムでは使用しないでください。
    /// </summary>
    public class ItemInfoData
    {
        /// <summary>
        /// ItemInfo保存Object
        /// </summary>
        private ItemInfo _ItemInfo = new ItemInfo();

        /// <summary>
        /// コードが置かれいるフォルダのパス
        /// </summary>
        private string _ApplicationRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemInfoData()
        {
            // A missing file, or XML that does not match ItemInfo, makes the constructor throw;
            // the using declaration closes the reader when the constructor ends.
            XmlSerializer serializer = new XmlSerializer(typeof(ItemInfo));
            using TextReader reader = new StreamReader(Path.Combine(_ApplicationRootPath, "ItemInfoList.xml"));
            _ItemInfo = (ItemInfo)serializer.Deserialize(reader);
        }

        /// <summary>
        /// アイテム情報の取得。
        /// </summary>
        /// <returns>ItemInfoのリスト</returns>
        public List<SettingMode> GetItemInfo()
        {
            // Returns the stored list itself, not a copy.
            return _ItemInfo.SettingModeList;
        }
    }
}
