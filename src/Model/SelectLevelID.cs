/*
 * Plain holder of the large, middle and small level numbers that pick one item.
 * FormatSettingRequestMessage fills all three from hex IDs and puts the object in a request's
 * SelectLevelID.
 */
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;

namespace Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model
{
    /// <summary>
    /// 選択レベルID
    /// </summary>
    /// <remarks>
    /// 選択レベルのIDフォーマット化クラス。
    /// </remarks>
    public class SelectLevelID : ISelectLevelID
    {
        /// <summary>
        /// 大項目レベル
        /// </summary>
        private uint _largeLevel;

        /// <summary>
        /// 中項目レベル
        /// </summary>
        private uint _middleLevel;

        /// <summary>
        /// 小項目レベル
        /// </summary>
        private uint _smallLevel;
        #region ISelectLevelID メンバ

        /// <summary>
        /// 大項目レベル
        /// </summary>
        public uint LargeLevel
        {
            // There is no range or consistency check: any uint is stored as given, and a level
            // that is never set reads back 0.
            get
            {
                return _largeLevel;
            }
            set
            {
                _largeLevel = value;
            }
        }

        /// <summary>
        /// 中項目レベル
        /// </summary>
        public uint MiddleLevel
        {
            get
            {
                return _middleLevel;
            }
            set
            {
                _middleLevel = value;
            }
        }

        /// <summary>
        /// 小項目レベル
        /// </summary>
        public uint SmallLevel
        {
            // For a small ID of "0x0F", the request builder stores 15 here.
            get
            {
                return _smallLevel;
            }
            set
            {
                _smallLevel = value;
            }
        } 
        #endregion
    }
}
